using System.Collections.Generic;
using System.Drawing;
using HxData.Model;

/// <summary>
/// Specialises the bolted-frame drawing by changing how nuts and top bars are placed. Both
/// overrides take their vertical offsets from CreateNutsPoints: DrawNuts draws a groove and a
/// turned bolt at each offset on both the left and right edges, while DrawBolts draws one top bar
/// per offset with a flag that depends on the axis and the position of the bar. The constructor
/// passes every argument to the base unchanged.
/// </summary>
public class SuperChangerDrawing : BoltFrameDrawer
{
    public SuperChangerDrawing(Measurement2 frameHeight, Measurement2 frameWidth, Measurement2 frameThickness, Measurement2 moveableFrameHeight, bool drawBackPost, TileSpan boltAssy, Annotations plateAssy, Measurement2 upperGuideBarLength, Measurement2 lowerGuideBarLength, Measurement2 aDim, Measurement2 bBaseDim, Measurement2 cDim, PressureClassCodes pressureClass, NozzleFlange s1, NozzleFlange s2, NozzleFlange s3, NozzleFlange s4, NozzleFlange m1, NozzleFlange m2, NozzleFlange m3, NozzleFlange m4, NozzleCode superChangerType)
        : base(frameHeight, frameWidth, frameThickness, moveableFrameHeight, drawBackPost, boltAssy, plateAssy, upperGuideBarLength, lowerGuideBarLength, aDim, bBaseDim, cDim, pressureClass, s1, s2, s3, s4, m1, m2, m3, m4, superChangerType)
    {
    }

    protected override void DrawNuts(Point p, Graphics g)
    {
        List<float> offsets = CreateNutsPoints();
        // For example, with width 20, PreferredSize 2 and diameter 1 in alternate units, rightX =
        // 20 − 2 − 0.5 = 17.5 and leftX = 2 + 0.5 = 2.5, so each bolt centre sits PreferredSize
        // plus half a diameter in from its edge.
        float rightX = Geometry.Width.ToAlternateValue() - Settings.PreferredSize.ToAlternateValue() - Geometry.BoltSetItem.Diameter.ToAlternateValue() / 2f;
        float leftX = Settings.PreferredSize.ToAlternateValue() + Geometry.BoltSetItem.Diameter.ToAlternateValue() / 2f;

        for (int i = 0; i < offsets.Count; i++)
        {
            // The casts to int truncate, so 17.5 and 2.5 become 17 and 2 pixels from p.
            Point location = Point.Add(p, new Size((int)leftX, (int)offsets[i]));
            DrawBoltGroove(BoltSide.Left, location, g);
            Geometry.BoltSetItem.DrawTurned(location, g);

            location = Point.Add(p, new Size((int)rightX, (int)offsets[i]));
            DrawBoltGroove(BoltSide.Right, location, g);
            Geometry.BoltSetItem.DrawTurned(location, g);
        }
    }

    internal override void DrawBolts(Point start, Point end, Graphics g)
    {
        List<float> offsets = CreateNutsPoints();
        Measurement2 measure = BaseMeasure;
        bool outerBar = true;
        bool innerBar = false;
        // Any axis other than Vertical keeps outer true and inner false; Vertical swaps both.
        if (Settings.Axis == Orientation2.Vertical)
        {
            outerBar = false;
            innerBar = true;
        }

        List<bool> barFlags = new List<bool>();
        for (int i = 0; i < offsets.Count; i++)
        {
            barFlags.Add(outerBar);
        }
        // The second and second-to-last bars get the other flag. With five offsets on a vertical
        // axis the flags are false, true, false, true, false, and with three offsets both writes
        // hit index 1. Fewer than two offsets makes the indexer throw ArgumentOutOfRangeException.
        barFlags[1] = innerBar;
        barFlags[barFlags.Count - 2] = innerBar;

        for (int i = 0; i < offsets.Count; i++)
        {
            // Only the start point moves by each offset, truncated to int, while end is passed
            // unchanged to every bar.
            Point location = Point.Add(start, new Size(0, (int)offsets[i]));
            DrawTopBar(measure, barFlags[i], location, end, g);
        }
    }
}
