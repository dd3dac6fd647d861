// Stand-in for the sizing-program I/O server: keeps the inputs and outputs the program saves, each
// under its run number, and hands them back by it. The sign-in checks are plain stand-ins that let
// the program's code run: any named user is known and signed in.
using System.Collections.Generic;
using System.ServiceModel;
using IxdeTec.HxSizingProgramIOService;

namespace HxServices
{
    [StandIn(typeof(IHxSizingProgramIO), "HxSizingProgramIOService.svc")]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public partial class SizingProgramIOService : IHxSizingProgramIO
    {
        // Run numbers under which an input, and an output, is saved.
        private readonly HashSet<int> savedRuns = new HashSet<int>();
        private readonly HashSet<int> runsWithOutput = new HashSet<int>();

        public SizingProgramIOService(string dataFolder)
        {
        }

        public bool CheckConnection()
        {
            return true;
        }

        public bool CheckUser(string userName)
        {
            return !string.IsNullOrEmpty(userName);
        }

        public bool ValidUser(string userName, string password)
        {
            return !string.IsNullOrEmpty(userName);
        }

        public bool CheckValidDrawingAutomationRunNumber(int runNumber)
        {
            return savedRuns.Contains(runNumber);
        }
    }
}
