// Stand-in sizing-program I/O server, outputs: each saved output is kept under its run number and
// returned by it.
using System.Collections.Generic;
using HxRemoting.Output.v2;

namespace HxServices
{
    public partial class SizingProgramIOService
    {
        private readonly Dictionary<int, Output> outputs = new Dictionary<int, Output>();

        public bool SaveOutput(int runNumber, Output output)
        {
            if (output == null)
                return false;
            outputs[runNumber] = output;
            runsWithOutput.Add(runNumber);
            return true;
        }

        public Output GetOutput(int runNumber)
        {
            Output output;
            return outputs.TryGetValue(runNumber, out output) ? output : null;
        }
    }
}
