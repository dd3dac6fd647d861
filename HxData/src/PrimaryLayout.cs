/*
 * Defines a frame configuration whose DefaultOffset and BoltOffset are computed on every read from
 * SketchBase.CurrentMode and the owning frame's PressureClass, falling back to the base values for
 * unlisted metric classes. The constructor sets mode-specific defaults, and OnFrameChanged sets
 * TopGap by pressure class in Metric mode before calling the base handler. The BasePanel getters
 * accept only Imperial and Metric and throw for any other mode.
 */
using System;
using HxData.Model;

internal sealed class PrimaryLayout : FrameConfigBase
{
    public PrimaryLayout()
    {
        // The metric branch sets no TopGap; in Metric mode it is set by OnFrameChanged for classes
        // N, P and S.
        if (SketchBase.CurrentMode != ComponentMode.Imperial)
        {
            RightEndType = BoltMode.Single;
            Alignment = ArrowKind.Open;
            MainSpan = new Dimension(105, DimensionUnit.mm);
            FrameStyle = AlignKind.Center;
            LabelSize = new Dimension(30, DimensionUnit.mm);
            LeftOffset = new Dimension(56, DimensionUnit.mm);
            MountType = ClampKind.Default;
            LabelOffset = new Dimension(30, DimensionUnit.mm);
            RightOffset = new Dimension(126, DimensionUnit.mm);
            ShowLabel = true;
            LayoutMode = BoltPattern.Standard;
        }
        else
        {
            Alignment = ArrowKind.Closed;
            ShelfWidth = new Dimension(1, DimensionUnit.@in);
            LabelOffset = new Dimension(1.2f, DimensionUnit.@in);
            MountType = ClampKind.Default;
            Direction = Emphasis.Default;
            TopGap = new Dimension(1.5f, DimensionUnit.@in);
            SpanLength = new Dimension(34, DimensionUnit.@in);
            LeftOffset = new Dimension(3.3f, DimensionUnit.@in);
            IsSimple = false;
            RightOffset = new Dimension(7, DimensionUnit.@in);
            TopClearance = new Dimension(3, DimensionUnit.@in);
            LabelSize = new Dimension(1.2f, DimensionUnit.@in);
            ShowLabel = true;
            FrameStyle = AlignKind.Center;
        }
        // Applied after both branches, so FrameType is BoltCount.Default in either mode.
        FrameType = BoltCount.Default;
    }
    protected override void OnFrameChanged()
    {
        if (SketchBase.CurrentMode == ComponentMode.Metric)
        {
            // Example: class S gives a 20 mm TopGap, N or P gives 10 mm; any other class keeps the
            // current TopGap.
            switch (OwnerFrame.PressureClass)
            {
                case PressureClassCodes.N:
                case PressureClassCodes.P:
                    TopGap = new Dimension(10, DimensionUnit.mm);
                    break;
                case PressureClassCodes.S:
                    TopGap = new Dimension(20, DimensionUnit.mm);
                    break;
            }
        }

        base.OnFrameChanged();
    }
    /// <summary>
    /// No stored value is read except base.DefaultOffset, which is returned only for metric classes
    /// other than S, P and N. Any mode other than Imperial is treated as metric here. Example:
    /// class N yields 196 mm, S or P 16 mm, and Imperial always 1.8375 in whatever the class.
    /// </summary>
    public override Dimension DefaultOffset
    {
        get
        {
            if (SketchBase.CurrentMode != ComponentMode.Imperial)
            {
                switch (OwnerFrame.PressureClass)
                {
                    case PressureClassCodes.S:
                    case PressureClassCodes.P:
                        return new Dimension(16, DimensionUnit.mm);
                    case PressureClassCodes.N:
                        return new Dimension(196, DimensionUnit.mm);
                    default:
                        return base.DefaultOffset;
                }

            }
            else
            {
                return new Dimension(1.8375f, DimensionUnit.@in);
            }
        }
    }

    /// <summary>
    /// Follows the same pattern as DefaultOffset with its own figures: Imperial gives 4.42 in, S or
    /// P 75 mm, N 256 mm, other classes base.BoltOffset. Because only Imperial is tested first,
    /// every other mode reads OwnerFrame.PressureClass.
    /// </summary>
    internal override Dimension BoltOffset
    {
        get
        {
            if (SketchBase.CurrentMode == ComponentMode.Imperial)
            {
                return new Dimension(4.42f, DimensionUnit.@in);
            }

            switch (OwnerFrame.PressureClass)
            {
                case PressureClassCodes.S:
                case PressureClassCodes.P:
                    return new Dimension(75, DimensionUnit.mm);
                case PressureClassCodes.N:
                    return new Dimension(256, DimensionUnit.mm);
                default:
                    return base.BoltOffset;
            }
        }
    }

    internal override Dimension BasePanelWidth
    {
        get
        {
            // These getters switch on the mode explicitly, so a mode that is neither Imperial nor
            // Metric throws instead of getting a metric size; the exception message comes from
            // StringTable.GetText2.
            switch (SketchBase.CurrentMode)
            {
                case ComponentMode.Imperial:
                    return new Dimension(5.32f, DimensionUnit.@in);
                case ComponentMode.Metric:
                    return new Dimension(135, DimensionUnit.mm);
                default:
                    throw new Exception(StringTable.GetText2(109445));
            }
        }
    }

    internal override Dimension BasePanelHeight
    {
        get
        {
            switch (SketchBase.CurrentMode)
            {
                case ComponentMode.Imperial:
                    return new Dimension(23.3f, DimensionUnit.@in);
                case ComponentMode.Metric:
                    return new Dimension(592, DimensionUnit.mm);
                default:
                    throw new Exception(StringTable.GetText2(109445));
            }
        }
    }

    internal override Dimension BasePanelDepth
    {
        get
        {
            switch (SketchBase.CurrentMode)
            {
                case ComponentMode.Imperial:
                    return new Dimension(7.64f, DimensionUnit.@in);
                case ComponentMode.Metric:
                    return new Dimension(140, DimensionUnit.mm);
                default:
                    throw new Exception(StringTable.GetText2(109445));
            }
        }
    }
}
