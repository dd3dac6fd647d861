using Common;

namespace IxdeTec
{
    /// <summary>
    /// A run type as the sizing form's mode list shows it: the list binds to RunType and shows
    /// the item's text.
    /// </summary>
    public class RunTypeGUI
    {
        public RunTypeGUI(RunType runType)
        {
            RunType = runType;
        }

        public RunType RunType { get; private set; }

        public override string ToString()
        {
            return RunType.ToString();
        }
    }
}
