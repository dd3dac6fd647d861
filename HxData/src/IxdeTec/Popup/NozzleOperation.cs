namespace IxdeTec.Popup
{
    /// <summary>
    /// What a nozzle label's move menu does with the nozzle it picked up: move it, copy it, or
    /// swap it with the target.
    /// </summary>
    internal enum NozzleOperation
    {
        Move,
        Copy,
        Swap
    }
}
