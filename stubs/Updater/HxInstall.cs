// Stand-in for HxInstall.exe, the installer that MelnoNia.InstallUpdate starts; the installer is
// another program, not in the tree. It installs nothing: it writes the arguments it was given, one
// a line, to HxInstall.args in its working directory.
using System.IO;

namespace HxInstall
{
    public static class HxInstallStandIn
    {
        public static void Main(string[] args)
        {
            File.WriteAllLines("HxInstall.args", args);
        }
    }
}
