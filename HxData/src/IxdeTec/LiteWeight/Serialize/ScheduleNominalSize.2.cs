/*
 * Serializable pair of nominal size and schedule strings.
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
