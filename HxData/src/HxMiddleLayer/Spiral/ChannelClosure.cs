/*
 * Lists channel closure kinds, numbered 0 to 7 by declaration order.
 */
namespace HxMiddleLayer.Spiral
{
    public enum ChannelClosure
    {
        OpenRoll,
        OneSideAccessilble,
        TwoSideAccessilble,
        OpenBar,
        BarBar,
        RollBar,
        OpenOpen,
        RollRoll
    }
}
