/*
 * Groups the input heat streams, a list of passes and flags.
 */
using System.Collections.Generic;

public class ProcessState
{
    public HeatStreams Input { get; set; }
    public List<ExchangerSegment2> Passes { get; set; }
    public bool[] ActiveFlags { get; set; }
}
