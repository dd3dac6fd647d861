/// <summary>
/// Defines the standard frame layout, which ShortFrame extends. Its constructor adds English
/// settings on top of FrameBase, or a full millimetre set for other styles. OnFrameChanged first
/// adjusts class M in SI and runs FrameBase's rule, then in English style trims DefaultSize by the
/// bolt set diameter. Extents are fixed per style, except that class P narrows the millimetre
/// MinorExtent.
/// </summary>
class StandardFrame : FrameBase
{
    public StandardFrame()
    {
        if (SketchRenderer.SketchStyle == global::Alignment.English)
        {
            this.Direction = ChangerKind._4_Sides;
            this.HeaderKind = ArrangementMode.Flat;
            this.LeftMargin = new Measurement2(7.5f, DimensionUnit.Inches);
            this.BorderWidth = new Measurement2(5f, DimensionUnit.Inches);
        }
        else
        {
            this.HeaderKind = ArrangementMode.Standard;
            this.FooterKind = ArrangementMode.Standard;
            this.ContentWidth = new Measurement2(55f, DimensionUnit.Millimeters);
            this.Axis = Orientation2.L;
            this.Alignment = AlignmentMode.F;
            this.DefaultSize = new Measurement2(90.5f, DimensionUnit.Millimeters);
            this.ThumbPosition = new Measurement2(182.5f, DimensionUnit.Millimeters);
            this.Anchor = SortOrder.Straight;
            this.RightMargin = new Measurement2(0f, DimensionUnit.Millimeters);
            this.SeparatorWidth = new Measurement2(120f, DimensionUnit.Millimeters);
            this.SeparatorHeight = new Measurement2(40f, DimensionUnit.Millimeters);
            this.LeftMargin = new Measurement2(210f, DimensionUnit.Millimeters);
            this.ItemSpacing = new Measurement2(85f, DimensionUnit.Millimeters);
            this.IsCompact = true;
            this.Layout = ExportFormat.DoNotAllocateLength;
            this.Mode = FlangeKind.Flanges;
            this.Style = Priority.NotAllowed;
            this.Inset = new Measurement2(45f, DimensionUnit.Millimeters);
            this.Offset = new Measurement2(80f, DimensionUnit.Millimeters);
            this.BorderWidth = new Measurement2(44.5f, DimensionUnit.Millimeters);
            this.BodyWidth = new Measurement2(110f, DimensionUnit.Millimeters);
            this.IsVisible = false;
        }
    }

    protected override void OnFrameChanged()
    {
        if (SketchRenderer.SketchStyle == global::Alignment.SI)
        {
            // Only SI class M gets these smaller values, such as DefaultSize 75.5 and
            // ThumbPosition 169.5 mm in place of the constructor's 90.5 and 182.5 mm.
            if (Frame.PressureClass == HxData.Model.PressureClassCodes.M)
            {
                this.HeaderKind = ArrangementMode.Modified;
                this.DefaultSize = new Measurement2(75.5f, DimensionUnit.Millimeters);
                this.ThumbPosition = new Measurement2(169.5f, DimensionUnit.Millimeters);
                this.BodyWidth = new Measurement2(95f, DimensionUnit.Millimeters);
            }
        }
        base.OnFrameChanged();
        // Runs after base, so it starts from DefaultSize as the base chain left it. The display
        // values of DefaultSize and the bolt diameter are subtracted and stored as inches, for
        // example 10 less 0.75 gives 9.25 inches.
        if (SketchRenderer.SketchStyle == global::Alignment.English)
        {
            this.DefaultSize = new Measurement2(this.DefaultSize.ToDisplayValue() - Frame.BoltSetItem.Diameter.ToDisplayValue(), DimensionUnit.Inches);
        }
    }

    /// <summary>
    /// English style gives 11.25 inches. Other styles give 285 mm for class P and 300 mm for every
    /// other class.
    /// </summary>
    internal override Measurement2 MinorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.English)
            {
                return new Measurement2(11.25f, DimensionUnit.Inches);
            }
            if (Frame.PressureClass == HxData.Model.PressureClassCodes.P)
            {
                return new Measurement2(285f, DimensionUnit.Millimeters);
            }
            return new Measurement2(300f, DimensionUnit.Millimeters);
        }
    }

    /// <summary>
    /// ShortFrame overrides this with 52 inches or 1320 mm.
    /// </summary>
    internal override Measurement2 MajorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.English)
            {
                return new Measurement2(70.875f, DimensionUnit.Inches);
            }
            return new Measurement2(1800f, DimensionUnit.Millimeters);
        }
    }

    /// <summary>
    /// Depends only on the style: 11.375 inches for English, 300 mm for any other.
    /// </summary>
    internal override Measurement2 ExtraExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.English)
            {
                return new Measurement2(11.375f, DimensionUnit.Inches);
            }
            return new Measurement2(300f, DimensionUnit.Millimeters);
        }
    }
}
