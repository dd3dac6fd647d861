/// <summary>
/// Sets up a frame layout whose sizes and kinds depend on the sketch style, the frame's pressure
/// class and whether bolt frame details are shown. The constructor runs after FrameBase's
/// constructor. In English style it overwrites FrameBase's inch defaults; for every other style it
/// fills in a millimetre set. OnFrameChanged then applies values for the style and class, and hands
/// control to FrameBase last, which can still change Direction when a back post is drawn. The three
/// extent properties are worked out again on each read from the same inputs, rather than stored.
/// </summary>
sealed class ClassicFrame : FrameBase
{
    /// <summary>
    /// FrameBase's constructor has already run, so assignments here win over its English values.
    /// Values it leaves alone stay as FrameBase set them, such as RightMargin at 0.25 inches, and
    /// HeaderKind is changed from Flat to Modified.
    /// </summary>
    public ClassicFrame()
    {
        if (SketchRenderer.SketchStyle == global::Alignment.English)
        {
            this.Direction = ChangerKind._4_Sides;
            this.Alignment = AlignmentMode.F;
            this.Mode = FlangeKind.Integral;
            this.HeaderKind = ArrangementMode.Modified;
            this.Anchor = SortOrder.Straight;
            this.Style = Priority.NotAllowed;
            this.SeparatorWidth = new Measurement2(5f, DimensionUnit.Inches);
            this.SeparatorHeight = new Measurement2(2f, DimensionUnit.Inches);
            this.ItemSpacing = new Measurement2(2f, DimensionUnit.Inches);
            this.LeftMargin = new Measurement2(7.5899f, DimensionUnit.Inches);
            this.Offset = new Measurement2(6f, DimensionUnit.Inches);
            this.Inset = new Measurement2(2f, DimensionUnit.Inches);
            this.BorderWidth = new Measurement2(5.25f, DimensionUnit.Inches);
            this.BodyWidth = new Measurement2(2.2874f, DimensionUnit.Inches);
            this.LabelOffset = new Measurement2(1.25f, DimensionUnit.Inches);
            this.Radius = new Measurement2(0.25f, DimensionUnit.Inches);
        }
        else
        {
            // Every style other than English gets this millimetre set. Direction _8_Sides replaces
            // nothing from FrameBase, whose constructor sets Direction only for English.
            this.Mode = FlangeKind.Welded;
            this.HeaderKind = ArrangementMode.Modified;
            this.FooterKind = ArrangementMode.Standard;
            this.ContentHeight = new Measurement2(80f, DimensionUnit.Millimeters);
            this.Axis = Orientation2.L;
            this.Alignment = AlignmentMode.R;
            this.IsVisible = false;
            this.DefaultSize = new Measurement2(58f, DimensionUnit.Millimeters);
            this.ThumbPosition = new Measurement2(74f, DimensionUnit.Millimeters);
            this.Style = Priority.NotAllowed;
            this.Inset = new Measurement2(42f, DimensionUnit.Millimeters);
            this.Offset = new Measurement2(65f, DimensionUnit.Millimeters);
            this.Anchor = SortOrder.Straight;
            this.SeparatorWidth = new Measurement2(50f, DimensionUnit.Millimeters);
            this.SeparatorHeight = new Measurement2(40f, DimensionUnit.Millimeters);
            this.RightMargin = new Measurement2(15.5f, DimensionUnit.Millimeters);
            this.ItemSpacing = new Measurement2(50f, DimensionUnit.Millimeters);
            this.LeftMargin = new Measurement2(98.5f, DimensionUnit.Millimeters);
            this.Direction = ChangerKind._8_Sides;
            this.IsCompact = true;
            this.BodyWidth = new Measurement2(26f, DimensionUnit.Millimeters);
        }
    }

    /// <summary>
    /// Its own assignments come first and base is called last, so FrameBase's back-post rule for
    /// Direction is applied after them and overrides any Direction set here.
    /// </summary>
    protected override void OnFrameChanged()
    {
        // Any style other than SI only takes its label offset from Frame.Clearance; the
        // pressure-class layouts below apply to SI alone.
        if (SketchRenderer.SketchStyle != global::Alignment.SI)
        {
            this.LabelOffset = Frame.Clearance;
        }
        else if (Frame.PressureClass != HxData.Model.PressureClassCodes.K)
        {
            // Reached in SI for every pressure class except K; class K sets nothing in this
            // method. Without details, a shared millimetre layout is set first and the class S
            // test then picks the flange mode, border and sizes. Direction is not set here, so
            // FrameBase sets it to _8_Sides when a back post is drawn.
            if (!BoltFrameDrawer.ShowDetails)
            {
                this.BodyWidth = new Measurement2(73.5f, DimensionUnit.Millimeters);
                this.HeaderKind = ArrangementMode.Standard;
                this.FooterKind = ArrangementMode.Standard;
                this.ContentWidth = new Measurement2(80f, DimensionUnit.Millimeters);
                this.Alignment = AlignmentMode.F;
                this.RightMargin = new Measurement2(4f, DimensionUnit.Millimeters);
                this.SeparatorWidth = new Measurement2(120f, DimensionUnit.Millimeters);
                this.LeftMargin = new Measurement2(160f, DimensionUnit.Millimeters);
                this.Inset = new Measurement2(45f, DimensionUnit.Millimeters);
                this.Offset = new Measurement2(80f, DimensionUnit.Millimeters);
                // Class S gets the Sloped anchor and much larger sizes: DefaultSize 335.75 and
                // ThumbPosition 368.75 mm, against 106 and 120 mm for other classes.
                if (Frame.PressureClass == HxData.Model.PressureClassCodes.S)
                {
                    this.BorderWidth = new Measurement2(40.5f, DimensionUnit.Millimeters);
                    this.Anchor = SortOrder.Sloped;
                    this.Mode = FlangeKind.Flanges;
                    this.DefaultSize = new Measurement2(335.75f, DimensionUnit.Millimeters);
                    this.ThumbPosition = new Measurement2(368.75f, DimensionUnit.Millimeters);
                }
                else
                {
                    this.BorderWidth = new Measurement2(41f, DimensionUnit.Millimeters);
                    this.Mode = FlangeKind.Bolted;
                    this.DefaultSize = new Measurement2(106f, DimensionUnit.Millimeters);
                    this.ThumbPosition = new Measurement2(120f, DimensionUnit.Millimeters);
                }
            }
            else
            {
                // With details shown, Direction becomes None, and FrameBase keeps it so because
                // its non-English rule applies only when details are hidden.
                this.BorderWidth = new Measurement2(35f, DimensionUnit.Millimeters);
                this.BodyWidth = new Measurement2(74f, DimensionUnit.Millimeters);
                this.TitleWidth = new Measurement2(78f, DimensionUnit.Millimeters);
                this.HeaderKind = ArrangementMode.Modified;
                this.FooterKind = ArrangementMode.Modified;
                this.Direction = ChangerKind.None;
                this.Mode = FlangeKind.Bolted;
                this.Alignment = AlignmentMode.F;
                this.DefaultSize = new Measurement2(115f, DimensionUnit.Millimeters);
                this.ThumbPosition = new Measurement2(110f, DimensionUnit.Millimeters);
                this.RightMargin = new Measurement2(4f, DimensionUnit.Millimeters);
                this.SeparatorWidth = new Measurement2(120f, DimensionUnit.Millimeters);
                this.SeparatorHeight = new Measurement2(40f, DimensionUnit.Millimeters);
                this.LeftMargin = new Measurement2(160f, DimensionUnit.Millimeters);
                this.ItemSpacing = new Measurement2(50f, DimensionUnit.Millimeters);
                this.Inset = new Measurement2(45f, DimensionUnit.Millimeters);
                this.Offset = new Measurement2(80f, DimensionUnit.Millimeters);
                if (Frame.PressureClass == HxData.Model.PressureClassCodes.S)
                {
                    // Only class S gets a Gap here; no Gap is assigned for any other class.
                    this.Gap = new AnchoredPoint(AnchorKind.Extended, 236f, DimensionUnit.Millimeters);
                }
            }
        }
        base.OnFrameChanged();
    }

    /// <summary>
    /// English style gives 9 inches. Any other style gives 237 mm for class S and 226 mm for every
    /// other class, with no check of ShowDetails.
    /// </summary>
    internal override Measurement2 MinorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.English)
            {
                return new Measurement2(9f, DimensionUnit.Inches);
            }
            if (Frame.PressureClass == HxData.Model.PressureClassCodes.S)
            {
                return new Measurement2(237f, DimensionUnit.Millimeters);
            }
            return new Measurement2(226f, DimensionUnit.Millimeters);
        }
    }

    /// <summary>
    /// The checks run in order, so outside English style ShowDetails gives 1188.5 mm whatever the
    /// class. Without details, classes N and P also get 1188.5 mm and all others 1188 mm.
    /// </summary>
    internal override Measurement2 MajorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.English)
            {
                return new Measurement2(46.8125f, DimensionUnit.Inches);
            }
            if (BoltFrameDrawer.ShowDetails)
            {
                return new Measurement2(1188.5f, DimensionUnit.Millimeters);
            }
            switch (Frame.PressureClass)
            {
                case HxData.Model.PressureClassCodes.N:
                case HxData.Model.PressureClassCodes.P:
                    return new Measurement2(1188.5f, DimensionUnit.Millimeters);
            }
            return new Measurement2(1188f, DimensionUnit.Millimeters);
        }
    }

    /// <summary>
    /// Depends only on the style: 9.8125 inches for English, 220 mm for any other.
    /// </summary>
    internal override Measurement2 ExtraExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.English)
            {
                return new Measurement2(9.8125f, DimensionUnit.Inches);
            }
            return new Measurement2(220f, DimensionUnit.Millimeters);
        }
    }
}
