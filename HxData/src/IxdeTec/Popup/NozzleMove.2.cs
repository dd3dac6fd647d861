/*
 * Serializable pair of an EditableControl and a NozzleOperation, both fixed at construction by
 * private setters.
 */
using System;

namespace IxdeTec.Popup
{
	[Serializable]
	internal sealed class NozzleMove
	{
		public NozzleMove(EditableControl nozzle, NozzleOperation operation)
		{
			Nozzle = nozzle;
			Operation = operation;
		}

		public EditableControl Nozzle { get; private set; }
		public NozzleOperation Operation { get; private set; }
	}
}
