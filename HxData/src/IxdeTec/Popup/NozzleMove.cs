/*
 * Records one nozzle field and the move operation to apply to it. Both are fixed at construction
 * and the object is serializable.
 */
using System;

namespace IxdeTec.Popup
{
    [Serializable]
    internal sealed class NozzleMove
    {
        public NozzleMove(EditableField nozzle, MoveOperation operation)
        {
            Nozzle = nozzle;
            Operation = operation;
        }

        public EditableField Nozzle { get; private set; }
        public MoveOperation Operation { get; private set; }
    }
}
