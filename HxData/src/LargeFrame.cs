/// <summary>
/// The frame with the largest minor extent of these designs: 22.4375 in. or 570 mm.
/// </summary>
sealed class LargeFrame : FrameBase
{
    /// <summary>
    /// The detail flag, like the sketch style, is read only here. Toggling it later affects
    /// OnFrameChanged but not these defaults.
    /// </summary>
    public LargeFrame()
    {
        // The body runs after the base constructors, so any property a branch leaves unset keeps
        // what they gave it. English style takes the inch preset; any other style takes one of two
        // millimetre presets, chosen by ShowDetails.
        if (SketchRenderer.SketchStyle == global::Alignment.English)
        {
            // Only the inch preset sets Direction; the two millimetre presets leave it as the base
            // constructors set it.
            this.Direction = ChangerKind._4_Sides;
            this.HeaderKind = ArrangementMode.Modified;
            this.FooterKind = ArrangementMode.Modified;
            this.SeparatorWidth = new Measurement2(8f, DimensionUnit.Inches);
            this.SeparatorHeight = new Measurement2(4f, DimensionUnit.Inches);
            this.RightMargin = new Measurement2(-1f, DimensionUnit.Inches);
            this.ItemSpacing = new Measurement2(2f, DimensionUnit.Inches);
            this.LeftMargin = new Measurement2(7.16f, DimensionUnit.Inches);
            this.Style = Priority.NotAllowed;
            this.Inset = new Measurement2(2.88f, DimensionUnit.Inches);
            this.Offset = new Measurement2(10f, DimensionUnit.Inches);
            this.Mode = FlangeKind.Flanges;
            this.Radius = new Measurement2(0.25f, DimensionUnit.Inches);
            this.LabelOffset = new Measurement2(2.25f, DimensionUnit.Inches);
            this.Margin = new Measurement2(7.25f, DimensionUnit.Inches);
            this.LabelScale = new Glyph(0.75f, DimensionUnit.Inches);
            this.BorderWidth = new Measurement2(3.8f, DimensionUnit.Inches);
            this.BodyWidth = new Measurement2(3.2126f, DimensionUnit.Inches);
            this.Alignment = AlignmentMode.F;
            // In inches, DefaultSize and ThumbPosition are the same 6.36 in. Both metric presets
            // instead put ThumbPosition 1 mm below DefaultSize: 164.5 against 165.5 mm.
            this.DefaultSize = new Measurement2(6.36f, DimensionUnit.Inches);
            this.ThumbPosition = new Measurement2(6.36f, DimensionUnit.Inches);
        }
        else if (BoltFrameDrawer.ShowDetails)
        {
            // The detailed metric preset has a modified header over a standard footer, while the
            // plain preset below has standard on both.
            this.HeaderKind = ArrangementMode.Modified;
            this.FooterKind = ArrangementMode.Standard;
            // Only the detailed preset sets ContentHeight (10 mm); the plain preset sets
            // ContentWidth (100 mm) instead.
            this.ContentHeight = new Measurement2(10f, DimensionUnit.Millimeters);
            this.Alignment = AlignmentMode.F;
            this.IsVisible = false;
            this.DefaultSize = new Measurement2(165.5f, DimensionUnit.Millimeters);
            this.ThumbPosition = new Measurement2(164.5f, DimensionUnit.Millimeters);
            this.Alignment = AlignmentMode.F;
            this.RightMargin = new Measurement2(-5f, DimensionUnit.Millimeters);
            this.SeparatorWidth = new Measurement2(200f, DimensionUnit.Millimeters);
            this.SeparatorHeight = new Measurement2(100f, DimensionUnit.Millimeters);
            this.LeftMargin = new Measurement2(198f, DimensionUnit.Millimeters);
            this.ItemSpacing = new Measurement2(90f, DimensionUnit.Millimeters);
            this.IsCompact = true;
            this.Layout = ExportFormat.DoNotAllocateLength;
            this.Mode = FlangeKind.Flanges;
            this.LabelScale = new Glyph(20f, DimensionUnit.Millimeters);
            this.LabelOffset = new Measurement2(68f, DimensionUnit.Millimeters);
            this.Radius = new Measurement2(12f, DimensionUnit.Millimeters);
            // Style is Required with details, Allowed without them and NotAllowed in inches.
            this.Style = Priority.Required;
            this.Inset = new Measurement2(80f, DimensionUnit.Millimeters);
            // With details the offset is 220 mm, 10 mm less than the plain preset's 230 mm.
            this.Offset = new Measurement2(220f, DimensionUnit.Millimeters);
            this.Origin = new Measurement2(1910f, DimensionUnit.Millimeters);
            this.BorderWidth = new Measurement2(70f, DimensionUnit.Millimeters);
            this.BodyWidth = new Measurement2(83f, DimensionUnit.Millimeters);
            // TitleWidth is set only in the detailed preset, to 93 mm.
            this.TitleWidth = new Measurement2(93f, DimensionUnit.Millimeters);
        }
        else
        {
            this.HeaderKind = ArrangementMode.Standard;
            this.FooterKind = ArrangementMode.Standard;
            this.ContentWidth = new Measurement2(100f, DimensionUnit.Millimeters);
            this.IsVisible = false;
            // Axis is set only in the plain metric preset.
            this.Axis = Orientation2.L;
            this.Alignment = AlignmentMode.F;
            this.DefaultSize = new Measurement2(165.5f, DimensionUnit.Millimeters);
            this.ThumbPosition = new Measurement2(164.5f, DimensionUnit.Millimeters);
            // The plain preset's right margin is −10 mm, twice the detailed preset's −5 mm.
            this.RightMargin = new Measurement2(-10f, DimensionUnit.Millimeters);
            this.SeparatorWidth = new Measurement2(200f, DimensionUnit.Millimeters);
            this.SeparatorHeight = new Measurement2(60f, DimensionUnit.Millimeters);
            this.LeftMargin = new Measurement2(198f, DimensionUnit.Millimeters);
            this.ItemSpacing = new Measurement2(90f, DimensionUnit.Millimeters);
            this.IsCompact = true;
            this.Layout = ExportFormat.DoNotAllocateLength;
            this.Mode = FlangeKind.Flanges;
            this.LabelScale = new Glyph(20f, DimensionUnit.Millimeters);
            this.LabelOffset = new Measurement2(68f, DimensionUnit.Millimeters);
            this.Radius = new Measurement2(12f, DimensionUnit.Millimeters);
            this.Style = Priority.Allowed;
            this.Inset = new Measurement2(80f, DimensionUnit.Millimeters);
            this.Offset = new Measurement2(230f, DimensionUnit.Millimeters);
            this.Origin = new Measurement2(1895f, DimensionUnit.Millimeters);
            this.BorderWidth = new Measurement2(82f, DimensionUnit.Millimeters);
            this.BodyWidth = new Measurement2(90f, DimensionUnit.Millimeters);
        }
    }

    /// <summary>
    /// Class adjustments are made before base.OnFrameChanged, which can still change Direction for
    /// a sealed frame.
    /// </summary>
    protected override void OnFrameChanged()
    {
        // Only SI and English styles get class adjustments; with any other style the method goes
        // straight to the base call.
        if (SketchRenderer.SketchStyle == global::Alignment.SI)
        {
            if (BoltFrameDrawer.ShowDetails)
            {
                // With details, only class M gets a gap. Without details, S and P are adjusted and
                // every other class keeps the constructor values.
                if (Frame.PressureClass == HxData.Model.PressureClassCodes.M)
                {
                    // With details, class M's extended gap is 444 mm, 14 mm more than the 430 mm
                    // class P gets without details.
                    this.Gap = new AnchoredPoint(AnchorKind.Extended, 444f, DimensionUnit.Millimeters);
                }
            }
            else if (Frame.PressureClass == HxData.Model.PressureClassCodes.S)
            {
                // Class S without details switches to the pyramidal arrangement and widens the
                // border from the constructor's 82 mm to 85 mm.
                this.Kind = ArrangementMode.Pyramidal;
                // MinimumWidth and IconSize are set only for class S, and before the base call, so
                // they are already in place whenever it runs.
                this.MinimumWidth = new Measurement2(817f, DimensionUnit.Millimeters);
                this.IconSize = new Measurement2(100f, DimensionUnit.Millimeters);
                this.BorderWidth = new Measurement2(85f, DimensionUnit.Millimeters);
            }
            else if (Frame.PressureClass == HxData.Model.PressureClassCodes.P)
            {
                // Without details, class P keeps its arrangement and border and only gets this
                // gap.
                this.Gap = new AnchoredPoint(AnchorKind.Extended, 430f, DimensionUnit.Millimeters);
            }
        }
        else if (SketchRenderer.SketchStyle == global::Alignment.English)
        {
            // Class N's gap of 17.75 in. is 450.85 mm.
            if (Frame.PressureClass == HxData.Model.PressureClassCodes.N)
            {
                // Classes other than N keep their existing Gap in inches.
                this.Gap = new AnchoredPoint(AnchorKind.Extended, new Measurement2(17.75f, DimensionUnit.Inches));
            }
        }
        // Runs for every style and class, after any class adjustment above.
        base.OnFrameChanged();
        // Assigned after the base call, so in inches Origin always ends equal to the frame's
        // overall length, whatever the base handlers set. Metric frames keep the constructor's
        // 1910 or 1895 mm.
        if (SketchRenderer.SketchStyle == global::Alignment.English)
        {
            this.Origin = Frame.Height;
        }
    }

    /// <summary>
    /// These extents depend only on the sketch style, not on class or detail mode. 22.4375 in. is
    /// 569.9 mm, close to but not equal to 570 mm.
    /// </summary>
    internal override Measurement2 MinorExtent
    {
        // Any style other than English gets the millimetre value.
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.English)
            {
                return new Measurement2(22.4375f, DimensionUnit.Inches);
            }
            return new Measurement2(570f, DimensionUnit.Millimeters);
        }
    }

    /// <summary>
    /// Each style's major extent is twice its minor extent: 2 × 22.4375 = 44.875 in. and 2 × 570 =
    /// 1140 mm.
    /// </summary>
    internal override Measurement2 MajorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.English)
            {
                return new Measurement2(44.875f, DimensionUnit.Inches);
            }
            return new Measurement2(1140f, DimensionUnit.Millimeters);
        }
    }

    /// <summary>
    /// The two styles differ more here than for the other extents: 15.25 in. is 387.35 mm, against
    /// the 360 mm returned otherwise.
    /// </summary>
    internal override Measurement2 ExtraExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.English)
            {
                return new Measurement2(15.25f, DimensionUnit.Inches);
            }
            // SI style and any other style that is not English share this millimetre value.
            return new Measurement2(360f, DimensionUnit.Millimeters);
        }
    }
}
