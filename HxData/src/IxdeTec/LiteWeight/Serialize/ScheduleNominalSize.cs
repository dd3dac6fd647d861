/*
 * Holds one nominal size and schedule pair as plain serializable strings.
 */
using System;

namespace IxdeTec.LiteWeight.Serialize
{
    [Serializable]
    public class ScheduleNominalSize
    {
        public string NominalSize;
        public string Schedule;
    }
}
