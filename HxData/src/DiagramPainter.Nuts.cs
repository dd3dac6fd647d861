/*
 * Paints the bolts, their grooves and the elbow flange parts of a diagram onto a Graphics surface.
 * Every position is measured from the top-left point p and converted to pixels from the shared
 * layout and Parameters. DrawNuts places the end bolts, then the inner bolts as left/right pairs.
 * At each position it calls DrawBoltGroove before layout.BoltGeometry.Draw, so the bolt is painted
 * over the groove's white fill. DrawEndCaps draws flanges for up to four elbow mount plates and
 * may lengthen those plates while painting. ComputeNutPositions returns vertical bolt positions,
 * either evenly spaced or pulled toward the ends by LinkSettings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public partial class DiagramPainter : ComponentBase<SettingsDefaults> {

    #region Drawing

    /// <summary>
    /// Handles the mount plates in the order 4, 1, 3, 2, skipping any that is null or not an elbow.
    /// Plates 4 and 3 sit at the left x and get a flange seat; plates 1 and 2 sit at the mirrored
    /// right x and get a flange outline. Plates 4 and 1 use BoltSide.Top, EdgeMargin + EdgeSpacing
    /// above the bottom edge; plates 3 and 2 use BoltSide.Bottom, EdgeMargin above it.
    /// </summary>
    private void DrawEndCaps (Point p, Graphics g) {
        Point nutP;
        // Target reach from the centre to just past a bolt end. Example in pixels: Width 400,
        // BoltLength 100 and 2 mm taken as 8 give 200 − 50 + 8 = 158.
        float period = layout.Width.ToPixels() / 2f - this.Parameters.BoltLength.ToPixels() / 2f + Dimension.MillimetersToPixels(2);
        Dimension length = new Dimension(period, DimensionUnit.Pixels);

        if (layout.MountPlate4 != null && layout.MountPlate4.IsElbow) {
            // A plate is only lengthened, never shortened. When 1.5 × NominalSize + Length falls
            // short of the target, Length is set so the sum equals it exactly. With target 158,
            // NominalSize 40 and Length 50, the sum is 60 + 50 = 110 < 158, so Length becomes 98.
            // The change is made before the flange is drawn.
            if (length.ToPixels() > layout.MountPlate4.NominalSize.ToPixels() * 1.5f + layout.MountPlate4.Length.ToPixels()) {
                layout.MountPlate4.Length = new Dimension(length.ToPixels() - layout.MountPlate4.NominalSize.ToPixels() * 1.5f, DimensionUnit.Pixels);
            }
            // The left x is (Width − BoltLength)/2. With Width 400 and BoltLength 100 that is 150
            // px from p.
            nutP = Point.Add(p, new Size((int)((layout.Width.ToPixels() - this.Parameters.BoltLength.ToPixels()) / 2f), (int)(layout.Height.ToPixels() - (this.Parameters.EdgeMargin.ToPixels() + this.Parameters.EdgeSpacing.ToPixels()))));
            layout.MountPlate4.DrawFlangeSeat(BoltSide.Top, nutP, g);
        }

        if (layout.MountPlate1 != null && layout.MountPlate1.IsElbow) {
            if (length.ToPixels() > layout.MountPlate1.NominalSize.ToPixels() * 1.5f + layout.MountPlate1.Length.ToPixels()) {
                layout.MountPlate1.Length = new Dimension(length.ToPixels() - layout.MountPlate1.NominalSize.ToPixels() * 1.5f, DimensionUnit.Pixels);
            }
            // The right x mirrors the left: Width − (Width − BoltLength)/2, which gives 250 with
            // the numbers above.
            nutP = Point.Add(p, new Size((int)(layout.Width.ToPixels() - (layout.Width.ToPixels() - this.Parameters.BoltLength.ToPixels()) / 2f), (int)(layout.Height.ToPixels() - (this.Parameters.EdgeMargin.ToPixels() + this.Parameters.EdgeSpacing.ToPixels()))));
            layout.MountPlate1.DrawFlangeOutline(BoltSide.Top, nutP, g);
        }

        if (layout.MountPlate3 != null && layout.MountPlate3.IsElbow) {
            if (length.ToPixels() > layout.MountPlate3.NominalSize.ToPixels() * 1.5f + layout.MountPlate3.Length.ToPixels()) {
                layout.MountPlate3.Length = new Dimension(length.ToPixels() - layout.MountPlate3.NominalSize.ToPixels() * 1.5f, DimensionUnit.Pixels);
            }
            // The bottom pair of plates sits EdgeSpacing lower than the top pair, at EdgeMargin
            // above the lower edge.
            nutP = Point.Add(p, new Size((int)((layout.Width.ToPixels() - this.Parameters.BoltLength.ToPixels()) / 2f), (int)(layout.Height.ToPixels() - this.Parameters.EdgeMargin.ToPixels())));
            layout.MountPlate3.DrawFlangeSeat(BoltSide.Bottom, nutP, g);
        }

        // This early return acts like the guards above. Any code added after this block would be
        // skipped when plate 2 is absent or not an elbow.
        if (layout.MountPlate2 == null || !layout.MountPlate2.IsElbow) {
            return;
        }
        if (length.ToPixels() > layout.MountPlate2.NominalSize.ToPixels() * 1.5f + layout.MountPlate2.Length.ToPixels()) {
            layout.MountPlate2.Length = new Dimension(length.ToPixels() - layout.MountPlate2.NominalSize.ToPixels() * 1.5f, DimensionUnit.Pixels);
        }
        nutP = Point.Add(p, new Size((int)(layout.Width.ToPixels() - (layout.Width.ToPixels() - this.Parameters.BoltLength.ToPixels()) / 2f), (int)(layout.Height.ToPixels() - this.Parameters.EdgeMargin.ToPixels())));
        layout.MountPlate2.DrawFlangeOutline(BoltSide.Bottom, nutP, g);
    }

    /// <summary>
    /// First draws the end bolts, chosen by arrangement.FirstSize and SketchBase.Mode. Then it
    /// draws BoltCount − 2 inner pairs, each a left and a right bolt at the same height, using one
    /// of two spacing schemes. Every bolt is a groove followed by layout.BoltGeometry.Draw at the
    /// same point.
    /// </summary>
    protected virtual void DrawNuts (Point p, Graphics g) {

        int boltCount = layout.BoltCount;

        // topSpace and bottomSpace are the distances in millimetres from the top and bottom edges
        // to the end bolts' centres. d is how far EdgeMargin reaches past bottomSpace, and it is
        // negative when EdgeMargin is the smaller of the two.
        Dimension topSpace = new Dimension(this.Parameters.DefaultOffset.ToMillimeters() + layout.BoltGeometry.Diameter.ToMillimeters() / 2f, DimensionUnit.Millimeters);
        Dimension bottomSpace = new Dimension(this.Parameters.BoltOffset.ToMillimeters() + layout.BoltGeometry.Diameter.ToMillimeters() / 2f, DimensionUnit.Millimeters);
        Dimension d = new Dimension(this.Parameters.EdgeMargin.ToMillimeters() - bottomSpace.ToMillimeters(), DimensionUnit.Millimeters);

        Point nut;

        // When the first group has more than two bolts, the four-corner layout is used whatever
        // the mode. x is Spacing + radius in from each side. y is DefaultOffset + radius from the
        // top, or BoltOffset + radius from the bottom.
        if (arrangement.FirstSize > 2) {
            nut = Point.Add(p, new Size((int)(this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)(this.Parameters.DefaultOffset.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f)));
            DrawBoltGroove(BoltSide.Left, nut, g);
            layout.BoltGeometry.Draw(nut, g);

            nut = Point.Add(p, new Size((int)(layout.Width.ToPixels() - this.Parameters.Spacing.ToPixels() - layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)(this.Parameters.DefaultOffset.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f)));
            DrawBoltGroove(BoltSide.Right, nut, g);
            layout.BoltGeometry.Draw(nut, g);

            nut = Point.Add(p, new Size((int)(this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)(layout.Height.ToPixels() - (this.Parameters.BoltOffset.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f))));
            DrawBoltGroove(BoltSide.Left, nut, g);
            layout.BoltGeometry.Draw(nut, g);

            nut = Point.Add(p, new Size((int)(layout.Width.ToPixels() - this.Parameters.Spacing.ToPixels() - layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)(layout.Height.ToPixels() - (this.Parameters.BoltOffset.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f))));
            DrawBoltGroove(BoltSide.Right, nut, g);
            layout.BoltGeometry.Draw(nut, g);
        } else {
            // Reached only when FirstSize is at most 2. Square draws the same four corners as
            // above. Row draws one centred bolt at the top and one at the bottom, but only when
            // FirstSize is exactly 2; otherwise it draws none. Any other mode throws before the
            // inner rows are drawn.
            switch (SketchBase.Mode) {
                case ComponentMode.Square:
                    nut = Point.Add(p, new Size((int)(this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)(this.Parameters.DefaultOffset.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f)));
                    DrawBoltGroove(BoltSide.Left, nut, g);
                    layout.BoltGeometry.Draw(nut, g);

                    nut = Point.Add(p, new Size((int)(layout.Width.ToPixels() - this.Parameters.Spacing.ToPixels() - layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)(this.Parameters.DefaultOffset.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f)));
                    DrawBoltGroove(BoltSide.Right, nut, g);
                    layout.BoltGeometry.Draw(nut, g);

                    nut = Point.Add(p, new Size((int)(this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)(layout.Height.ToPixels() - (this.Parameters.BoltOffset.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f))));
                    DrawBoltGroove(BoltSide.Left, nut, g);
                    layout.BoltGeometry.Draw(nut, g);

                    nut = Point.Add(p, new Size((int)(layout.Width.ToPixels() - this.Parameters.Spacing.ToPixels() - layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)(layout.Height.ToPixels() - (this.Parameters.BoltOffset.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f))));
                    DrawBoltGroove(BoltSide.Right, nut, g);
                    layout.BoltGeometry.Draw(nut, g);
                    break;
                case ComponentMode.Row:
                    if (arrangement.FirstSize == 2) {
                        nut = Point.Add(p, new Size((int)(layout.Width.ToPixels() / 2f), (int)(this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f)));
                        DrawBoltGroove(BoltSide.Top, nut, g);
                        layout.BoltGeometry.Draw(nut, g);

                        // bolt is 6.2% of Height. When RightEndType is Down, the bottom bolt is
                        // raised by that much; for example, a Height of 500 mm lifts it 31 mm.
                        Dimension bolt = new Dimension(layout.Height.ToMillimeters() * 0.062f, DimensionUnit.Millimeters);
                        if (this.Parameters.RightEndType != BoltMode.Down) {
                            nut = Point.Add(p, new Size((int)(layout.Width.ToPixels() / 2f), (int)(layout.Height.ToPixels() - (this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f))));
                        } else {
                            nut = Point.Add(p, new Size((int)(layout.Width.ToPixels() / 2f), (int)(layout.Height.ToPixels() - bolt.ToPixels() - (this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f))));
                        }

                        DrawBoltGroove(BoltSide.Bottom, nut, g);
                        layout.BoltGeometry.Draw(nut, g);
                    }
                    break;
                default: throw new Exception("Bolt count error.");
            }
        }

        // bold is the height taken up by the end bolts: topSpace + bottomSpace, plus three
        // ClearanceGaps once BoltCount exceeds 99. Example: topSpace 25 px, bottomSpace 25 px and
        // BoltCount 6 give 50.
        float bold;
        if (boltCount > 99) {
            bold = topSpace.ToPixels() + bottomSpace.ToPixels() + layout.ClearanceGap.ToPixels() * 3f;
        } else {
            bold = topSpace.ToPixels() + bottomSpace.ToPixels();
        }

        // This first nutsS serves only to choose a scheme below. With Height 400, bold 50 and
        // BoltCount 6 it is 350 / (4 + 1) = 70.
        float span = layout.Height.ToPixels() - bold;
        int rowCount = boltCount - 2;
        float nutsS = span / (rowCount + 1);
        // The inward shift of 1.5 diameters applies only in the crowded scheme below, and that
        // scheme drops it for its last row.
        Dimension nutsOffset = this.Parameters.LeftEndType == BoltMode.Offset ? new Dimension(layout.BoltGeometry.Diameter.ToPixels() * 1.5f, DimensionUnit.Pixels) : new Dimension(0f, DimensionUnit.Pixels);

        // Crowded scheme, taken when the even spacing is under 2d. One pair sits EdgeMargin + d
        // above the bottom, and the remaining pairs are spread upward over EdgeSpacing − 2d.
        // Example: d of 15 px gives a threshold of 30, so the spacing of 70 above skips this
        // branch.
        if (nutsS < 2f * d.ToPixels()) {
            nut = Point.Add(p, new Size((int)(this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)(layout.Height.ToPixels() - this.Parameters.EdgeMargin.ToPixels() - d.ToPixels())));
            DrawBoltGroove(BoltSide.Left, nut, g);
            layout.BoltGeometry.Draw(nut, g);

            nut = Point.Add(p, new Size((int)(layout.Width.ToPixels() - this.Parameters.Spacing.ToPixels() - layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)(layout.Height.ToPixels() - this.Parameters.EdgeMargin.ToPixels() - d.ToPixels())));
            DrawBoltGroove(BoltSide.Right, nut, g);
            layout.BoltGeometry.Draw(nut, g);

            // One pair is already drawn, so one fewer row is left. If rowCount reaches zero here,
            // the float division raises no exception and the loop below draws nothing.
            --rowCount;
            span = this.Parameters.EdgeSpacing.ToPixels() - 2f * d.ToPixels();
            nutsS = span / rowCount;

            // Rows climb from the first pair by nutsS each. Resetting nutsOffset on the last pass
            // means that, when LeftEndType is Offset, every row except the topmost is pulled 1.5
            // diameters inward.
            for (int i = 1; i <= rowCount; ++i) {
                if (i == rowCount) nutsOffset = new Dimension(0f, DimensionUnit.Pixels);
                nut = Point.Add(p, new Size((int)(this.Parameters.Spacing.ToPixels() + nutsOffset.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)(layout.Height.ToPixels() - (this.Parameters.EdgeMargin.ToPixels() + d.ToPixels()) - i * nutsS)));
                DrawBoltGroove(BoltSide.Left, nut, g);
                layout.BoltGeometry.Draw(nut, g);
                nut = Point.Add(p, new Size((int)(layout.Width.ToPixels() - this.Parameters.Spacing.ToPixels() - nutsOffset.ToPixels() - layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)(layout.Height.ToPixels() - (this.Parameters.EdgeMargin.ToPixels() + d.ToPixels()) - i * nutsS)));
                DrawBoltGroove(BoltSide.Right, nut, g);
                layout.BoltGeometry.Draw(nut, g);
            }
            return;
        }

        // Spaced scheme: rowCount pairs split EdgeSpacing + 2d into rowCount + 1 gaps, counted
        // upward from DefaultOffset above the bottom. Example: EdgeSpacing 300 and d 15 give 330 /
        // 5 = 66, so the rows sit 66, 132, 198 and 264 px above that line.
        span = this.Parameters.EdgeSpacing.ToPixels() + 2f * d.ToPixels();
        nutsS = span / (rowCount + 1);
        for (int i = 1; i <= rowCount; ++i) {
            nut = Point.Add(p, new Size((int)(this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)(layout.Height.ToPixels() - this.Parameters.DefaultOffset.ToPixels() - i * nutsS)));
            DrawBoltGroove(BoltSide.Left, nut, g);
            layout.BoltGeometry.Draw(nut, g);
            nut = Point.Add(p, new Size((int)(layout.Width.ToPixels() - this.Parameters.Spacing.ToPixels() - layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)(layout.Height.ToPixels() - this.Parameters.DefaultOffset.ToPixels() - i * nutsS)));
            DrawBoltGroove(BoltSide.Right, nut, g);
            layout.BoltGeometry.Draw(nut, g);
        }
    }

    /// <summary>
    /// Returns bolt centres measured down from the top. The first value is DefaultOffset + radius,
    /// the last is BoltOffset + radius above the bottom, and BoltCount − 2 inner values lie between
    /// them. When BoltCount is below 2 the loop does not run, and the list still holds the two end
    /// values.
    /// </summary>
    internal virtual List<float> ComputeNutPositions () {
        List<float> result = new List<float>();

        float half = this.Layout.BoltGeometry.Diameter.ToPixels() / 2f;
        float first = this.Parameters.DefaultOffset.ToPixels() + half;
        float last = this.Layout.Height.ToPixels() - (this.Parameters.BoltOffset.ToPixels() + half);
        result.Add(first);

        int inner = this.Layout.BoltCount - 2;
        // Example: first 20, last 420 and BoltCount 6 give an interval of 400 / 5 = 80 and the
        // list 20, 100, 180, 260, 340, 420.
        float interval = Math.Abs(first - last) / (inner + 1);
        for (int i = 1; i <= inner; ++i) {
            result.Add(first + interval * i);
        }
        result.Add(last);

        // Written as !(x > 0) so that a zero, negative or NaN EndPitch all keep the even spacing.
        // So do fewer than two inner bolts, as no two sit between the end bolts to move in.
        if (!(this.Parameters.LinkSettings.ToPixels() > 0f) || inner < 2) {
            return result;
        }

        if (this.Parameters.LinkSettings.Reference == Anchor.Edge) {
            // With the Edge reference, inner spacing starts one LinkSettings distance plus one
            // radius beyond each end bolt.
            float start = first + this.Parameters.LinkSettings.ToPixels() + half;
            float end = last - this.Parameters.LinkSettings.ToPixels() - half;
            // With the Edge reference this rewrites indexes 1, 2, Count-3 and Count-2 and divides
            // by inner-3. With three inner bolts (BoltCount 5) index 2 is the middle bolt, which
            // keeps its even place midway; with two only indexes 1 and Count-2 move. The
            // loop's last pass writes index Count-3 again, with the value end. Example: first 20,
            // last 420, EndPitch 40, half 5 and BoltCount 8 give start 65, end 375, step about
            // 103.3 and the list 20, 40, 65, 168.3, 271.7, 375, 400, 420.
            float step = Math.Abs(start - end) / (inner - 3);
            if (inner > 3) {
                result[2] = start;
                result[result.Count - 3] = end;
            }
            for (int i = 1; i <= inner - 3; ++i) {
                result[i + 2] = start + step * i;
            }
            // Indexes 1 and Count−2 are written after the loop, which only touches indexes 3
            // through Count−3. So the bolts next to the ends always land half a LinkSettings
            // distance inward from them.
            result[1] = first + this.Parameters.LinkSettings.ToPixels() / 2f;
            result[result.Count - 2] = last - this.Parameters.LinkSettings.ToPixels() / 2f;
            return result;
        }

        // Other references move the bolts next to the ends a full LinkSettings distance inward,
        // and the other inner bolts split the gap evenly. Example: first 20, last 420,
        // LinkSettings 40 and BoltCount 6 give min 60, max 380, pitch about 106.7 and the list 20,
        // 60, 166.7, 273.3, 380, 420.
        float min = first + this.Parameters.LinkSettings.ToPixels();
        float max = last - this.Parameters.LinkSettings.ToPixels();
        float pitch = Math.Abs(min - max) / (inner - 1);
        result[1] = min;
        result[result.Count - 2] = max;
        for (int i = 1; i <= inner - 2; ++i) {
            result[i + 1] = min + pitch * i;
        }

        return result;
    }

    /// <summary>
    /// Picks the groove shape from FrameStyle: Fixed draws a wedge, Half a straight slot, and any
    /// other style a sloping side slot or a vertical top/bottom slot. Each shape first fills white
    /// to erase what lies beneath, then draws black edges. The caller draws the bolt afterwards,
    /// over this groove.
    /// </summary>
    protected virtual void DrawBoltGroove (BoltSide direction, Point nutP, Graphics g) {
        // Fixed handles only Left and Right. Top and Bottom reach the throw, so a Row layout under
        // this style makes DrawNuts raise an exception.
        if (this.Parameters.FrameStyle == AlignKind.Fixed) {
            // grooveH goes through Dimension.Scaled before each use, so the drawn height depends
            // on that scaling rather than being 10 pixels.
            float grooveH = 10f;
            switch (direction) {
                case BoltSide.Left: {
                    // top lies Spacing + radius left of the nut and half a groove above it. Both
                    // lines run Spacing to the right and half a groove toward the centre, so they
                    // meet at the nut's height, one radius left of nutP, forming a wedge that
                    // points at the bolt.
                    Point top = Point.Subtract(nutP, new Size((int)(this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)Dimension.Scaled(grooveH / 2f)));
                    Rectangle rect = new Rectangle(Point.Subtract(top, new Size(2, 0)), new Size((int)(layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)Dimension.Scaled(grooveH)));
                    Point bottom = Point.Add(top, new Size(0, (int)Dimension.Scaled(grooveH)));
                    g.FillRectangle(Brushes.White, rect);
                    g.DrawLine(Pens.Black, top, Point.Add(top, new Size((int)this.Parameters.Spacing.ToPixels(), (int)Dimension.Scaled(grooveH * 0.5f))));
                    g.DrawLine(Pens.Black, bottom, Point.Add(bottom, new Size((int)this.Parameters.Spacing.ToPixels(), -(int)Dimension.Scaled(grooveH * 0.5f))));
                    return;
                }
                case BoltSide.Right: {
                    // Mirror of Left: the lines run Spacing leftward and meet one radius right of
                    // nutP.
                    Point top = Point.Add(nutP, new Size((int)(this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f), -(int)Dimension.Scaled(grooveH / 2f)));
                    Rectangle rect = new Rectangle(Point.Subtract(top, new Size(2, 0)), new Size((int)(layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)Dimension.Scaled(grooveH)));
                    Point bottom = Point.Add(top, new Size(0, (int)Dimension.Scaled(grooveH)));
                    g.FillRectangle(Brushes.White, rect);
                    g.DrawLine(Pens.Black, top, Point.Add(top, new Size(-(int)this.Parameters.Spacing.ToPixels(), (int)Dimension.Scaled(grooveH * 0.5f))));
                    g.DrawLine(Pens.Black, bottom, Point.Subtract(bottom, new Size((int)this.Parameters.Spacing.ToPixels(), (int)Dimension.Scaled(grooveH * 0.5f))));
                    return;
                }
            }
            throw new Exception("BoltDirection type error.");
        }

        if (this.Parameters.FrameStyle == AlignKind.Half) {
            // Two horizontal edges, one radius above and one radius below the nut's height. They
            // run from Spacing + radius outside the nut to its centre x, over a white strip one
            // diameter tall.
            float half = layout.BoltGeometry.Diameter.ToPixels() / 2f;
            switch (direction) {
                case BoltSide.Left:
                    g.FillRectangle(Brushes.White, new Rectangle(Point.Add(nutP, new Size(-(int)(2f + this.Parameters.Spacing.ToPixels() + half), -(int)half)), new Size((int)half, (int)layout.BoltGeometry.Diameter.ToPixels())));
                    g.DrawLine(Pens.Black, Point.Subtract(nutP, new Size((int)(this.Parameters.Spacing.ToPixels() + half), (int)half)), Point.Subtract(nutP, new Size(0, (int)half)));
                    g.DrawLine(Pens.Black, Point.Subtract(nutP, new Size((int)(this.Parameters.Spacing.ToPixels() + half), -(int)half)), Point.Add(nutP, new Size(0, (int)half)));
                    return;
                case BoltSide.Right:
                    g.FillRectangle(Brushes.White, new Rectangle(Point.Add(nutP, new Size((int)(this.Parameters.Spacing.ToPixels() + half - 1f), -(int)half)), new Size((int)half, (int)layout.BoltGeometry.Diameter.ToPixels())));
                    g.DrawLine(Pens.Black, Point.Add(nutP, new Size((int)(this.Parameters.Spacing.ToPixels() + half), -(int)half)), Point.Subtract(nutP, new Size(0, (int)half)));
                    g.DrawLine(Pens.Black, Point.Add(nutP, new Size((int)(this.Parameters.Spacing.ToPixels() + half), (int)half)), Point.Add(nutP, new Size(0, (int)half)));
                    return;
                default: throw new Exception("BoltDirection type error.");
            }
        }

        switch (direction) {
            // The edges start one diameter apart at Spacing + radius outside the nut: the upper
            // one a diameter above nutP, the lower one level with it. They end a quarter diameter
            // above and below nutP, so the slot narrows and slopes down toward the bolt.
            case BoltSide.Left:
                g.FillRectangle(Brushes.White, new Rectangle(Point.Add(nutP, new Size(-(int)(2f + this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f), -(int)layout.BoltGeometry.Diameter.ToPixels())), new Size((int)(layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)layout.BoltGeometry.Diameter.ToPixels())));
                g.DrawLine(Pens.Black, Point.Subtract(nutP, new Size((int)(this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)layout.BoltGeometry.Diameter.ToPixels())), Point.Add(nutP, new Size(0, -(int)(layout.BoltGeometry.Diameter.ToPixels() / 4f))));
                g.DrawLine(Pens.Black, Point.Subtract(nutP, new Size((int)(this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f), 0)), Point.Add(nutP, new Size(0, (int)(layout.BoltGeometry.Diameter.ToPixels() / 4f))));
                return;
            case BoltSide.Right:
                g.FillRectangle(Brushes.White, new Rectangle(Point.Add(nutP, new Size((int)(this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f - 1f), -(int)layout.BoltGeometry.Diameter.ToPixels())), new Size((int)(layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)layout.BoltGeometry.Diameter.ToPixels())));
                g.DrawLine(Pens.Black, Point.Subtract(nutP, new Size(-(int)(this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f), (int)layout.BoltGeometry.Diameter.ToPixels())), Point.Add(nutP, new Size(0, -(int)(layout.BoltGeometry.Diameter.ToPixels() / 4f))));
                g.DrawLine(Pens.Black, Point.Subtract(nutP, new Size(-(int)(this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f), 0)), Point.Add(nutP, new Size(0, (int)(layout.BoltGeometry.Diameter.ToPixels() / 4f))));
                return;
            // Outlines a slot one diameter wide and two tall, ending at the nut's height. The
            // first white fill is shifted 10 px up, so it erases the slot's top edge when twice
            // the diameter is at least 11 px, leaving the slot open upward. The second fill clears
            // a band 9 px tall and eight diameters wide, ending just above Spacing + radius over
            // the nut.
            case BoltSide.Top:
                g.DrawRectangle(Pens.Black, new Rectangle(Point.Add(nutP, new Size(-(int)(layout.BoltGeometry.Diameter.ToPixels() / 2f), -(int)(layout.BoltGeometry.Diameter.ToPixels() * 2f))), new Size((int)layout.BoltGeometry.Diameter.ToPixels(), (int)(layout.BoltGeometry.Diameter.ToPixels() * 2f))));
                g.FillRectangle(Brushes.White, new Rectangle(Point.Add(nutP, new Size(-(int)(layout.BoltGeometry.Diameter.ToPixels() / 2f) + 1, -(int)(layout.BoltGeometry.Diameter.ToPixels() * 2f) - 10)), new Size((int)layout.BoltGeometry.Diameter.ToPixels() - 2, (int)(layout.BoltGeometry.Diameter.ToPixels() * 2f))));
                g.FillRectangle(Brushes.White, new Rectangle(Point.Add(nutP, new Size(-(int)(layout.BoltGeometry.Diameter.ToPixels() * 4f), -(int)(this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f + 10f))), new Size((int)(layout.BoltGeometry.Diameter.ToPixels() * 8f), 9)));
                return;
            case BoltSide.Bottom:
                // Outlines a slot running down Spacing + radius + 3 px from the nut. The first
                // fill clears its inside. The second fill, a 3 px strip slightly wider than the
                // slot, erases the bottom edge so the slot is open downward.
                g.DrawRectangle(Pens.Black, new Rectangle(Point.Add(nutP, new Size(-(int)(layout.BoltGeometry.Diameter.ToPixels() / 2f), 0)), new Size((int)layout.BoltGeometry.Diameter.ToPixels(), (int)(this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f + 3f))));
                g.FillRectangle(Brushes.White, new Rectangle(Point.Add(nutP, new Size(-(int)(layout.BoltGeometry.Diameter.ToPixels() / 2f) + 1, 0)), new Size((int)layout.BoltGeometry.Diameter.ToPixels() - 2, (int)(this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f) + 2)));
                g.FillRectangle(Brushes.White, new Rectangle(Point.Add(nutP, new Size(-(int)(layout.BoltGeometry.Diameter.ToPixels() / 2f) - 2, (int)(this.Parameters.Spacing.ToPixels() + layout.BoltGeometry.Diameter.ToPixels() / 2f) + 2)), new Size((int)(layout.BoltGeometry.Diameter.ToPixels() + 5f), 3)));
                return;
            default: throw new Exception("BoltDirection type error.");
        }
    }
    #endregion
}
