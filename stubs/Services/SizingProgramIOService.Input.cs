// Stand-in sizing-program I/O server, inputs: each saved input is kept under its run number (a new
// run number when it comes without one) and returned by it.
using System;
using System.Collections.Generic;
using HxRemoting.Input;

namespace HxServices
{
    public partial class SizingProgramIOService
    {
        private readonly Dictionary<int, InputInfo> inputs = new Dictionary<int, InputInfo>();
        private int lastRunNumber;
        private int lastInputId;

        public InputInfo SaveInput(InputInfo inputInfo)
        {
            if (inputInfo.RunNumber <= 0)
                inputInfo.RunNumber = ++lastRunNumber;
            lastRunNumber = Math.Max(lastRunNumber, inputInfo.RunNumber);
            if (inputInfo.InputId <= 0)
                inputInfo.InputId = ++lastInputId;
            lastInputId = Math.Max(lastInputId, inputInfo.InputId);
            inputs[inputInfo.RunNumber] = inputInfo;
            savedRuns.Add(inputInfo.RunNumber);
            return inputInfo;
        }

        public InputInfo GetInput(int runNumber, string userName, int version)
        {
            InputInfo inputInfo;
            if (!inputs.TryGetValue(runNumber, out inputInfo))
                return null;
            inputInfo.HasOutputAttached = runsWithOutput.Contains(runNumber);
            return inputInfo;
        }

        // No call of the program saves a platecoil input of this kind, so none is found.
        public PlatecoilInput GetCD2PlatecoilInput(int runNumber, string userName)
        {
            return null;
        }
    }
}
