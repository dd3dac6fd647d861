/*
 * Tests for the MelnoNia updater service. The service is reached through a separately started host
 * over TCP remoting, or is created directly to check UnZip, InstallUpdate and
 * HxFile.GetVersionFiles. Each test works in its own fresh temp folder from NewDir, and
 * MakePackage builds the zip packages they feed to UnZip. Registry values are written under the
 * MONO_REGISTRY_PATH folder, which the static constructor sets once before any test runs. The
 * tests delete that subkey again afterwards, so the test that needs it missing is not affected.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using HxRemoting;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using Xunit;
using Install = MelnoNia.Install;
using MelnoNiaService = MelnoNia.MelnoNia;

namespace HxData.Tests.Updater
{
    public class MelnoNiaTests
    {
        private static readonly string BinDir = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Runs once, before the first test touches Registry, so every registry read and write in
        /// these tests lands in a fresh temp folder.
        /// </summary>
        static MelnoNiaTests()
        {
            // Mono keeps HKEY_LOCAL_MACHINE in this folder: the tests' registry stays apart from the machine's.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", NewDir());
        }

        [Fact]
        public void HostServesMelnoNiaOnItsPort()
        {
            string dir = NewDir();
            string package = Path.Combine(dir, "package.txt");
            File.WriteAllText(package, "");
            string target = Path.Combine(dir, "target");

            using (Process host = Process.Start(new ProcessStartInfo(Path.Combine(BinDir, "MelnoNia.exe")) { UseShellExecute = false }))
            {
                try
                {
                    // GetObject only builds a proxy and does not connect, so the first calls can
                    // fail while the host is still starting to listen.
                    var melnoNia = (MelnoNiaService)Activator.GetObject(typeof(MelnoNiaService), "tcp://127.0.0.1:" + MelnoNiaService.Port + "/MelnoNia");
                    bool done = false;
                    // Retries every 200 ms. Once i reaches 50 (about 10 seconds) or the host has
                    // exited, the filter no longer matches and the last exception fails the test.
                    for (int i = 0; !done; i++)
                    {
                        try
                        {
                            // A package that is no .zip only makes the target folder, in the host's process.
                            Assert.True(melnoNia.UnZip(package, target));
                            done = true;
                        }
                        catch (Exception) when (i < 50 && !host.HasExited)
                        {
                            Thread.Sleep(200);
                        }
                    }
                    Assert.True(Directory.Exists(target));
                }
                finally
                {
                    // Killed in finally so the host never outlives the test, even when an
                    // assertion throws.
                    host.Kill();
                }
            }
        }

        [Fact]
        public void UnZipInstallsThePackageInsideTheFolder()
        {
            string dir = NewDir();
            string target = Path.Combine(dir, "program");
            Directory.CreateDirectory(target);
            File.WriteAllText(Path.Combine(target, "old.txt"), "old");
            // The name and text arguments come in pairs, so six entries here.
            string package = MakePackage(dir,
                "a.txt", "plain",
                "b.dll.gz", "gzipped",
                "c.dll.32", "32",
                "c.dll.64", "64",
                "../outside.txt", "escaped",
                "HxStart.exe", "starter");

            Assert.True(new MelnoNiaService().UnZip(package, target));

            // old.txt is gone, and the .gz suffix is dropped. The .32/.64 pair yields one c.dll.
            // The "../" entry and HxStart.exe do not land in the folder, so only three names
            // remain.
            Assert.Equal(new[] { "a.txt", "b.dll", "c.dll" }, Directory.GetFiles(target).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("plain", File.ReadAllText(Path.Combine(target, "a.txt")));
            Assert.Equal("gzipped", File.ReadAllText(Path.Combine(target, "b.dll")));
            // IntPtr.Size is 8 in a 64-bit process, so the variant matching the test's own bitness
            // must win.
            Assert.Equal(IntPtr.Size == 8 ? "64" : "32", File.ReadAllText(Path.Combine(target, "c.dll")));
            // The entry that climbs out with "../" must not be written next to the target either.
            Assert.False(File.Exists(Path.Combine(dir, "outside.txt")));
            // The starter that replaces itself goes beside the program folder.
            Assert.Equal("starter", File.ReadAllText(Path.Combine(dir, "HxStart.exe")));
        }

        [Fact]
        public void UnZipMakesThePackagesFolders()
        {
            string dir = NewDir();
            string target = Path.Combine(dir, "program");
            // A folder entry, a file in it, and a file whose folder has no entry of its own.
            string package = MakePackage(dir, "sub/", "", "sub/d.txt", "in sub", "deep/e.txt", "in deep");

            Assert.True(new MelnoNiaService().UnZip(package, target));

            Assert.Equal("in sub", File.ReadAllText(Path.Combine(target, "sub", "d.txt")));
            Assert.Equal("in deep", File.ReadAllText(Path.Combine(target, "deep", "e.txt")));
        }

        [Fact]
        public void UnZipRestoresTheOldFilesWhenOneCannotBeDeleted()
        {
            string dir = NewDir();
            string target = Path.Combine(dir, "program");
            Directory.CreateDirectory(target);
            // A fixed write time lets the test tell restored originals from rewritten copies.
            DateTime written = new DateTime(2020, 5, 6, 7, 8, 9);
            foreach (string name in new[] { "a.dll", "b.dll", "c.dll", "d.dll" })
            {
                File.WriteAllText(Path.Combine(target, name), name);
                File.SetLastWriteTime(Path.Combine(target, name), written);
            }
            // The last file that UnZip meets cannot be deleted, so all before it are deleted and must come back.
            string locked = Directory.GetFiles(target).Last();
            // chattr +i sets the immutable flag, so deleting the file fails.
            Chattr("+i", locked);
            string package = MakePackage(dir, "new.dll", "new");
            try
            {
                Assert.False(new MelnoNiaService().UnZip(package, target));
            }
            finally
            {
                // Cleared in finally, or the temp file could never be removed.
                Chattr("-i", locked);
            }

            Assert.Equal(new[] { "a.dll", "b.dll", "c.dll", "d.dll" }, Directory.GetFiles(target).Select(Path.GetFileName).OrderBy(n => n));
            foreach (string path in Directory.GetFiles(target))
            {
                Assert.Equal(Path.GetFileName(path), File.ReadAllText(path));
                // Restoration must keep the original timestamps, not just names and contents.
                Assert.Equal(written, File.GetLastWriteTime(path));
            }
        }

        [Theory]
        [InlineData("HxData")]
        [InlineData("Hx Data")]
        public void InstallUpdateStartsTheInstallerWithRegionAndUser(string folder)
        {
            string dir = NewDir();
            string program = Path.Combine(dir, folder);
            Directory.CreateDirectory(program);
            File.Copy(Path.Combine(BinDir, "HxInstall.exe"), Path.Combine(dir, "HxInstall.exe"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\" + MelnoNiaService.SUBKEY))
            {
                // The padded region must come out trimmed as "/region:EU".
                key.SetValue("RegionInstalled", " EU ");
                key.SetValue("Username", "Jane Doe");
            }
            // Saved because the current directory is restored afterwards. The error-file test
            // resolves its path from that directory.
            string cwd = Directory.GetCurrentDirectory();
            int id;
            try
            {
                id = new MelnoNiaService().InstallUpdate(new Install { ProgramLocation = program });
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
                // The false argument makes the delete a no-op if the key is already gone.
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\" + MelnoNiaService.SUBKEY, false);
            }

            Assert.True(id > 0);
            string recorded = Path.Combine(dir, "HxInstall.args");
            // The installer copy runs in its own process. The test polls up to 100 × 100 ms for
            // HxInstall.args beside it to hold all four arguments.
            for (int i = 0; i < 100 && !(File.Exists(recorded) && File.ReadAllLines(recorded).Length == 4); i++)
            {
                Thread.Sleep(100);
            }
            // program_location carries only the folder name, and a name with a space must stay one
            // argument.
            Assert.Equal(new[] { "/install:Jane Doe", "/region:EU", "/program_location:" + folder, "/restart_service2" }, File.ReadAllLines(recorded));
        }

        [Fact]
        public void InstallUpdateWithoutTheRegistryKeyLogsTheErrorAndFails()
        {
            // Removes the key that InstallUpdate needs, so the call must take its error path.
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\" + MelnoNiaService.SUBKEY, false);
            // The error file is looked for in the parent of the current directory. Seeding it
            // checks that a new error replaces the old text rather than appending.
            string errorFile = Path.Combine(Directory.GetParent(Directory.GetCurrentDirectory()).FullName, "MelnoNia.err");
            File.WriteAllText(errorFile, "an earlier error");
            try
            {
                Assert.Equal(-1, new MelnoNiaService().InstallUpdate(new Install { ProgramLocation = NewDir() }));
                string logged = File.ReadAllText(errorFile);
                Assert.StartsWith("Message: ", logged);
                Assert.DoesNotContain("an earlier error", logged);
            }
            finally
            {
                File.Delete(errorFile);
            }
        }

        [Fact]
        public void GetVersionFilesListsDllsThenOcxsWithTheirVersions()
        {
            string dir = NewDir();
            File.WriteAllText(Path.Combine(dir, "a.ocx"), "no assembly");
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "");
            // Copying the assembly that holds HxFile gives z.dll a real assembly version to
            // compare against.
            File.Copy(typeof(HxFile).Assembly.Location, Path.Combine(dir, "z.dll"));

            List<HxFile> files = HxFile.GetVersionFiles(dir);

            // The .dll comes first although "a" sorts before "z", and the .txt is left out.
            Assert.Equal(new[] { "z.dll", "a.ocx" }, files.Select(f => f.FileName));
            Assert.Equal(typeof(HxFile).Assembly.GetName().Version, files[0].Version);
            // A file that is no assembly gets the default Version, 0.0.
            Assert.Equal(new Version(), files[1].Version);
            Assert.Equal(File.GetLastWriteTime(Path.Combine(dir, "a.ocx")), files[1].DateModified);
        }

        private static string NewDir()
        {
            // The "N" format gives 32 hex digits without dashes, a unique folder name for each
            // call.
            string dir = Path.Combine(Path.GetTempPath(), "updater-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Writes a zip of the given name and text pairs; a .gz entry holds its text gzipped.
        /// </summary>
        private static string MakePackage(string dir, params string[] entries)
        {
            // Every package is named update.zip in the given folder, so a second call in the same
            // folder overwrites the first.
            string path = Path.Combine(dir, "update.zip");
            using (var zip = new ZipOutputStream(File.Create(path)))
            {
                // Steps by two over name and text pairs. An odd count would make entries[i + 1]
                // throw IndexOutOfRangeException.
                for (int i = 0; i < entries.Length; i += 2)
                {
                    byte[] data = Encoding.UTF8.GetBytes(entries[i + 1]);
                    if (entries[i].EndsWith(".gz"))
                    {
                        var gz = new MemoryStream();
                        using (var gzip = new GZipOutputStream(gz))
                        {
                            gzip.Write(data, 0, data.Length);
                        }
                        // Read only after the gzip stream is disposed, so its trailer is written.
                        // ToArray still works on a closed MemoryStream.
                        data = gz.ToArray();
                    }
                    // Names go in unchanged, including "../" and folder entries ending in "/", so
                    // UnZip sees them exactly as given.
                    zip.PutNextEntry(new ZipEntry(entries[i]));
                    zip.Write(data, 0, data.Length);
                }
            }
            return path;
        }

        private static void Chattr(string flag, string path)
        {
            // The path is quoted so temp paths with spaces reach chattr as one argument.
            using (Process chattr = Process.Start(new ProcessStartInfo("chattr", flag + " \"" + path + "\"") { UseShellExecute = false }))
            {
                chattr.WaitForExit();
                // A nonzero exit, such as from lacking the rights to set the flag, fails the test
                // here rather than later.
                Assert.Equal(0, chattr.ExitCode);
            }
        }
    }
}
