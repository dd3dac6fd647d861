/*
 * Support set whose constructor fixes bolt, plate, label and spacing values in sixteenths and
 * turns automatic layout off. OnFrameChanged re-derives FrameStyle, and sometimes Alignment, from
 * the owning frame each time it runs, and only then calls the base handler. The panel sizes are
 * constant values in sixteenths.
 */
using HxData.Model;

internal sealed class FrameVariantFive : SupportSetBase
{
    public FrameVariantFive()
    {
        FrameType = BoltCount.Single;
        PlateMode = Anchor3.Center;
        Alignment = ArrowKind.None;
        LeftEndType = BoltMode.None;
        TopClearance = new Dimension(5f, DimensionUnit.Sixteenths);
        TopGap = new Dimension(2f, DimensionUnit.Sixteenths);
        IsAutoLayout = false;
        DefaultOffset = new Dimension(3.1875f, DimensionUnit.Sixteenths);
        BoltOffset = new Dimension(5f, DimensionUnit.Sixteenths);
        LeftOffset = new Dimension(5.17f, DimensionUnit.Sixteenths);
        LabelSize = new Dimension(2.5f, DimensionUnit.Sixteenths);
        RightOffset = new Dimension(7.9f, DimensionUnit.Sixteenths);
        LabelOffset = new Dimension(1.5f, DimensionUnit.Sixteenths);
        LabelPosition = new Dimension(2.5f, DimensionUnit.Sixteenths);
        EdgeSpacing = new Dimension(8.25f, DimensionUnit.Sixteenths);
        BoltLength = new Dimension(15f, DimensionUnit.Sixteenths);
    }

    protected override void OnFrameChanged()
    {
        // FrameStyle is recomputed on every call: pressure class R centers it and any other class
        // sets it to the left. The constructor therefore leaves FrameStyle unset.
        if (OwnerFrame.PressureClass == PressureClassCodes.R)
        {
            FrameStyle = AlignKind.Center;
        }
        else
        {
            FrameStyle = AlignKind.Left;
        }
        // Alignment becomes Both only for a reversed owner. Otherwise it is left alone and keeps
        // its last value: None from the constructor, or Both if an earlier reversed call set it.
        if (OwnerFrame.IsReversed)
        {
            Alignment = ArrowKind.Both;
        }
        // The base handler is called after both assignments, so it reads the style and alignment
        // chosen above.
        base.OnFrameChanged();
    }

    internal override Dimension BasePanelWidth
    {
        get { return new Dimension(10.25f, DimensionUnit.Sixteenths); }
    }

    internal override Dimension BasePanelHeight
    {
        get { return new Dimension(43.3125f, DimensionUnit.Sixteenths); }
    }

    internal override Dimension BasePanelDepth
    {
        get { return new Dimension(9.25f, DimensionUnit.Sixteenths); }
    }
}
