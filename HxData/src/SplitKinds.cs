/// <summary>
/// How TableSplitter shares the pieces between the two halves.
/// </summary>
internal enum SplitOutcome
{
    Swap,
    SwapWhenFits,
    KeepOrder,
    Uniform,
}

/// <summary>
/// How LayoutSplitter shares the seats between the two sides.
/// </summary>
internal enum PartitionKind
{
    黑木栓,
    红木栓,
    蓝木栓,
    黄木栓,
}
