/*
 * Paints three tank sketches onto a caller-supplied PaintEventArgs: a cylinder with an elliptical
 * dished bottom, a cylinder with a sloped bottom ending in a centre outlet, and a rectangular box
 * in oblique view. Each method reads the form's inputs (volumeInput, diameterControl,
 * dimension1Input, dimension3Input, flangeLengthInput) to compute capacity and fill level. It
 * builds GraphicsPath shapes whose coordinates are the ToImperialValue numbers themselves, with
 * the origin at the top-left and y growing downward. Liquid is filled in light blue first, and
 * black outlines are drawn last so they stay on top.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

partial class PlatecoilForm : CustomForms.PersistStateForm, IModelSelectionView {
    #region Private Methods (3)
    /// <summary>
    /// The liquid volume comes from volumeInput, not from a parameter, and the width parameter is
    /// never read.
    /// </summary>
    private void DrawSideProfile(PaintEventArgs e, ElementOption element, LengthValue length, LengthValue diameter, LengthValue width) {
        float shellWidth = diameter.ToImperialValue();
        // The head ellipse is a quarter of the width tall, so the head bulges headRadius below the
        // end of the straight wall.
        float headHeight = shellWidth * 0.25f;
        // The diameter in meters, cubed and scaled by 0.1309, gives the head volume; comparing it
        // with the liquid volume picks the fill branch below.
        double headVolume = 0.1309 * Math.Pow(diameterControl.Convert(Measurements.LengthType.Meter), 3d);
        float liquidVolume = System.Convert.ToSingle(volumeInput.Convert(Measurements.VolumeType.CubicMeters));
        double totalVolume = element.ComputeVolume(dimension1Input, diameterControl, dimension3Input).Convert(Measurements.VolumeType.CubicMeters);
        double shellVolume = totalVolume - headVolume;
        // This is negative when the liquid fits inside the head, but only the second branch reads
        // it.
        double shellLiquid = liquidVolume - headVolume;
        float headRadius = headHeight / 2f;
        // Rim ellipses are a tenth of the width tall, so the circular rims appear in perspective.
        float rimHeight = shellWidth * 0.1f;
        float rimRadius = rimHeight / 2f;

        var outline = new GraphicsPath();
        // A full ellipse started at 180 degrees ends at its left point, (0, rimHeight / 2), which
        // becomes the top of the left wall.
        outline.AddArc(0f, 0f, shellWidth, rimHeight, 180f, 360f);
        PointF rimLeft = outline.GetLastPoint();
        outline.AddLine(rimLeft.X, rimLeft.Y, rimLeft.X, length.ToImperialValue() + rimLeft.Y);
        PointF shellBottomLeft = outline.GetLastPoint();
        // A negative sweep from 180 degrees passes through 90, the lowest point when y grows
        // downward, so this traces the bottom half of the head and ends at its right point.
        outline.AddArc(0f, shellBottomLeft.Y - headRadius, shellWidth, headHeight, 180f, -180f);
        PointF headRight = outline.GetLastPoint();
        outline.AddLine(headRight.X, headRight.Y, shellWidth, rimLeft.Y);

        // This branch runs only for positive liquid below the head volume; every other case falls
        // to the else-if, which also needs a nonzero volume.
        if (headVolume > liquidVolume && liquidVolume > 0f) {
            // liquid stays inside the bottom head
            float fillRatio = System.Convert.ToSingle(liquidVolume / headVolume);
            float halfWidth = shellWidth / 2f;
            // Depth scales linearly with the volume fraction; for example, headRadius 5 half full
            // gives 2.5.
            float liquidDepth = headRadius * fillRatio;
            // From the ellipse equation x = a·sqrt(1 − dy²/b²), with a = halfWidth, b = headRadius
            // and dy the surface's drop below the head centre line. With width 40, headRadius 5
            // and depth 2.5: sqrt(400 × 0.75) + 20 ≈ 37.32.
            float surfaceRight = System.Convert.ToSingle(Math.Sqrt(Math.Pow(halfWidth, 2d) * (1d - Math.Pow(liquidDepth - headRadius, 2d) / Math.Pow(headRadius, 2d))) + halfWidth);
            // This is the angle, in degrees, from the head centre down to the right intersection;
            // in the example it is atan(2.5 / 17.32) ≈ 8.2.
            float surfaceAngle = System.Convert.ToSingle(Math.Atan((headRadius - liquidDepth) / (surfaceRight - halfWidth)) * (180d / Math.PI));
            // The arc between the two intersections through the bottom; in the example 180 − 16.4
            // ≈ 163.6.
            float sweep = 180f - 2f * surfaceAngle;

            var headLiquid = new GraphicsPath();
            // The arc sweeps from the left intersection, under the bottom, to the right one. The
            // following line returns at surface height to the left intersection, which by symmetry
            // lies at shellWidth − surfaceRight.
            headLiquid.AddArc(0f, shellBottomLeft.Y - headRadius, shellWidth, headHeight, 180f - surfaceAngle, -sweep);
            PointF arcEnd = headLiquid.GetLastPoint();
            headLiquid.AddLine(arcEnd.X, arcEnd.Y, shellWidth - surfaceRight, arcEnd.Y);
            e.Graphics.FillPath(Brushes.LightBlue, headLiquid);

            var surface = new GraphicsPath();
            // This is the chord between the two intersections, 2·surfaceRight − shellWidth; it is
            // 34.64 in the example.
            float surfaceWidth = shellWidth - (shellWidth - surfaceRight) * 2f;
            float widthRatio = surfaceWidth / shellWidth;
            // Multiplying by the width ratio flattens narrow surfaces near the bottom; in the
            // example 34.64 × 0.1 × 0.866 ≈ 3.0.
            float surfaceHeight = surfaceWidth * 0.1f * widthRatio;
            // The rectangle starts half its height above the surface line, so the ellipse is
            // centred on it.
            surface.AddArc(shellWidth - surfaceRight, shellBottomLeft.Y + headRadius - liquidDepth - surfaceHeight + surfaceHeight / 2f, surfaceWidth, surfaceHeight, 180f - surfaceAngle, 360f);
            e.Graphics.DrawPath(Pens.Gray, surface);
            e.Graphics.FillPath(Brushes.LightBlue, surface);
        } else if (volumeInput.Convert(Measurements.VolumeType.CubicFeet) != 0d) {
            // liquid reaches into the cylindrical shell
            float surfaceTop = length.ToImperialValue() * (1f - (float)Math.Round(shellLiquid / shellVolume, 2));
            // surfaceTop is the length times the unfilled shell fraction, rounded to two decimals;
            // for example, length 100 at 40% full gives 60. An overfilled shell gives a negative
            // value, which is held at the top.
            if (surfaceTop < 0f) {
                surfaceTop = 0f;
            }

            var surfaceBack = new GraphicsPath();
            // The top half (180 to 360 degrees) is the far side of the surface, drawn as a thin
            // line behind the body.
            surfaceBack.AddArc(0f, surfaceTop, shellWidth, rimHeight, 180f, 180f);
            PointF surfaceEnd = surfaceBack.GetLastPoint();
            e.Graphics.DrawPath(Pens.LightBlue, surfaceBack);

            var liquidBody = new GraphicsPath();
            // The body runs down the left wall, around the bottom head and up the right wall;
            // FillPath closes it across the surface.
            liquidBody.AddLine(0f, surfaceEnd.Y, 0f, headRight.Y);
            liquidBody.AddArc(0f, headRight.Y - headRadius, shellWidth, headHeight, 180f, -180f);
            liquidBody.AddLine(headRight.X, headRight.Y, headRight.X, surfaceEnd.Y);
            e.Graphics.FillPath(Brushes.LightBlue, liquidBody);

            var surface = new GraphicsPath();
            surface.AddArc(0f, surfaceTop, shellWidth, rimHeight, 180f, 360f);
            e.Graphics.FillPath(Brushes.LightBlue, surface);
            e.Graphics.DrawPath(Pens.Gray, surface);
        }

        // The outline and seams come after the liquid so the black lines are not covered by the
        // fill.
        e.Graphics.DrawPath(Pens.Black, outline);
        // The head-to-shell seam uses a dashed far half (2 on, 5 off) and a solid near half,
        // matching the rim's perspective.
        using (var seamBack = new GraphicsPath()) {
            seamBack.AddArc(0f, shellBottomLeft.Y - rimRadius, shellWidth, shellWidth * 0.1f, 180f, 180f);
            Graphics graphics = e.Graphics;
            var dashedPen = new Pen(Color.Black);
            dashedPen.DashStyle = DashStyle.Custom;
            dashedPen.DashPattern = new float[] { 2f, 5f };
            graphics.DrawPath(dashedPen, seamBack);
        }
        using (var seamFront = new GraphicsPath()) {
            seamFront.AddArc(0f, shellBottomLeft.Y - rimRadius, shellWidth, rimHeight, 180f, -180f);
            e.Graphics.DrawPath(Pens.Black, seamFront);
        }
    }

    /// <summary>
    /// The vessel's bottom slopes from each wall down to a centre outlet outletDrop below the wall
    /// ends; the cone volume decides whether the liquid reaches the straight walls.
    /// </summary>
    private void DrawHorizontalEndCaps(PaintEventArgs e, ElementOption element, LengthValue length, LengthValue diameter, LengthValue outletOffset) {
        double totalVolume = element.ComputeVolume(dimension1Input, diameterControl, dimension3Input).Convert(Measurements.VolumeType.CubicMeters);
        // This is π/3·r²·h, with r half of diameterControl and h from dimension3Input, all in
        // meters.
        double coneVolume = Math.PI / 3d * Math.Pow(diameterControl.Convert(Measurements.LengthType.Meter) / 2d, 2d) * dimension3Input.Convert(Measurements.LengthType.Meter);
        float rimRatio = 0.05f;
        float surfaceTop = 0f;
        float shellWidth = diameter.ToImperialValue();
        float shellLength = length.ToImperialValue();
        float outletDrop = outletOffset.ToImperialValue();
        double liquidVolume = volumeInput.Convert(Measurements.VolumeType.CubicMeters);

        if (liquidVolume > coneVolume) {
            // surfaceTop stays 0, the top rim, when the rounded straight-part fraction reaches 1.
            if (Math.Round((liquidVolume - coneVolume) / (totalVolume - coneVolume), 2) < 1d) {
                surfaceTop = shellLength * (1f - (float)Math.Round((liquidVolume - coneVolume) / (totalVolume - coneVolume), 2));
                if (surfaceTop < 0f) {
                    surfaceTop = 0f;
                }
            }

            // The liquid path runs along the far surface arc, down the right wall, down the slope
            // to the outlet, up the other slope, and back up the left wall.
            var liquid = new GraphicsPath();
            liquid.AddArc(0f, surfaceTop, shellWidth, shellWidth * rimRatio, 180f, 180f);
            PointF surfaceEnd = liquid.GetLastPoint();
            liquid.AddLine(surfaceEnd.X, surfaceEnd.Y, surfaceEnd.X, shellLength);
            PointF wallBottom = liquid.GetLastPoint();
            liquid.AddLine(wallBottom.X, wallBottom.Y, shellWidth / 2f, wallBottom.Y + outletDrop);
            PointF outlet = liquid.GetLastPoint();
            liquid.AddLine(outlet.X, outlet.Y, 0f, outlet.Y - outletDrop);
            PointF leftBottom = liquid.GetLastPoint();
            liquid.AddLine(0f, leftBottom.Y, 0f, surfaceEnd.Y);
            e.Graphics.FillPath(Brushes.LightBlue, liquid);

            var surface = new GraphicsPath();
            surface.AddArc(0f, surfaceTop, shellWidth, shellWidth * rimRatio, 180f, 360f);
            e.Graphics.DrawPath(Pens.Gray, surface);
        } else if (volumeInput.Convert(Measurements.VolumeType.Gallons) != 0d) {
            // liquid stays inside the conical bottom
            var coneDepth = new Measurements.Length(Measurements.LengthType.Meter, Math.Pow(3d * liquidVolume / (Math.PI * Math.Tan(Math.Atan(dimension1Input.Convert(Measurements.LengthType.Meter) / (diameterControl.Convert(Measurements.LengthType.Meter) / 2d)))), 0.3333333));
            // coneDepth above is used as the surface radius. With k = dimension1 / (diameter / 2),
            // the volume is π·r³·k / 3, so r = cube root of 3V/(π·k), since tan(atan(k)) is k. For
            // example, V = 0.1 m³ with k = 1 gives r ≈ 0.457 m.
            var flangeLength = new Measurements.Length(Measurements.LengthType.Meter, flangeLengthInput.Convert(Measurements.LengthType.Meter));

            PointF outlet;
            // This path only locates the outlet point and is disposed without being drawn.
            using (var shell = new GraphicsPath()) {
                shell.AddArc(0f, 0f, shellWidth, shellWidth * rimRatio, 180f, 180f);
                PointF wallTop = shell.GetLastPoint();
                shell.AddLine(wallTop.X, wallTop.Y, wallTop.X, length.ToImperialValue());
                PointF wallBottom = shell.GetLastPoint();
                shell.AddLine(wallBottom.X, wallBottom.Y, shellWidth / 2f, wallBottom.Y + outletDrop);
                outlet = shell.GetLastPoint();
            }

            var liquid = new GraphicsPath();
            var flangeHeight = new LengthValue((float)flangeLength.Convert(Measurements.LengthType.Inch), LengthScale.Inch);
            var coneRadius = (LengthValue)coneDepth;
            // This centres a surface ellipse twice the radius wide.
            float coneLeft = (shellWidth - coneRadius.ToImperialValue() * 2f) / 2f;
            // The surface line sits flangeHeight above the outlet, so the flange length sets its
            // height while the liquid volume sets only its width.
            float coneTop = outlet.Y - flangeHeight.ToImperialValue() - coneRadius.ToImperialValue() * rimRatio / 2f;
            liquid.AddArc(coneLeft, coneTop, coneRadius.ToImperialValue() * 2f, coneRadius.ToImperialValue() * rimRatio, 180f, 180f);
            PointF surfaceEnd = liquid.GetLastPoint();
            // The sides slope from the surface ends to the outlet; FillPath closes the shape
            // across the top.
            liquid.AddLine(surfaceEnd.X, surfaceEnd.Y, outlet.X, outlet.Y);
            liquid.AddLine(outlet.X, outlet.Y, coneLeft, outlet.Y - flangeHeight.ToImperialValue());
            e.Graphics.DrawPath(Pens.Gray, liquid);
            e.Graphics.FillPath(Brushes.LightBlue, liquid);

            var surfaceFront = new GraphicsPath();
            surfaceFront.AddArc(coneLeft, coneTop, coneRadius.ToImperialValue() * 2f, coneRadius.ToImperialValue() * rimRatio, 180f, -180f);
            e.Graphics.DrawPath(Pens.Gray, surfaceFront);
        }

        // The black outline is drawn last: far top rim, right wall, both slopes, a full bottom rim
        // ellipse, the left wall and the near top rim.
        var endCaps = new GraphicsPath();
        endCaps.AddArc(0f, 0f, shellWidth, shellWidth * rimRatio, 180f, 180f);
        PointF capTop = endCaps.GetLastPoint();
        endCaps.AddLine(capTop.X, capTop.Y, capTop.X, length.ToImperialValue());
        PointF capWallBottom = endCaps.GetLastPoint();
        endCaps.AddLine(capWallBottom.X, capWallBottom.Y, shellWidth / 2f, capWallBottom.Y + outletDrop);
        PointF capOutlet = endCaps.GetLastPoint();
        endCaps.AddLine(capOutlet.X, capOutlet.Y, 0f, capOutlet.Y - outletDrop);
        // The bottom rim ellipse is centred at shellLength and ends at its left point, where the
        // left wall continues.
        endCaps.AddArc(0f, endCaps.GetLastPoint().Y - shellWidth * rimRatio / 2f, shellWidth, shellWidth * rimRatio, 180f, 360f);
        endCaps.AddLine(0f, endCaps.GetLastPoint().Y, 0f, capTop.Y);
        endCaps.AddArc(0f, 0f, shellWidth, shellWidth * rimRatio, 180f, -180f);
        e.Graphics.DrawPath(Pens.Black, endCaps);
    }

    /// <summary>
    /// The box is drawn in oblique view. height and width size the faces, and the level is
    /// volumeInput divided by the element's computed capacity.
    /// </summary>
    private void DrawDimensionLines(PaintEventArgs e, ElementOption element, LengthValue height, LengthValue diameter, LengthValue width) {
        var outer = new RectangleF(0f, 0f, width.ToImperialValue(), height.ToImperialValue());
        RectangleF inner = outer;
        // Shifting right and down by a quarter of the diameter makes inner the front face and
        // outer the back, which creates the depth.
        inner.Offset(diameter.ToImperialValue() / 4f, diameter.ToImperialValue() / 4f);

        PointF outerTopLeft = outer.Location;
        PointF outerBottomLeft = PointF.Add(outerTopLeft, new SizeF(0f, outer.Height));
        PointF outerTopRight = PointF.Add(outerTopLeft, new SizeF(outer.Width, 0f));
        PointF innerTopLeft = inner.Location;
        PointF innerBottomLeft = PointF.Add(innerTopLeft, new SizeF(0f, inner.Height));
        PointF innerBottomRight = PointF.Add(innerBottomLeft, new SizeF(inner.Width, 0f));
        PointF innerTopRight = PointF.Add(innerTopLeft, new SizeF(inner.Width, 0f));

        var sideFace = new GraphicsPath();
        sideFace.AddLine(outerTopLeft, innerTopLeft);
        sideFace.AddLine(innerTopLeft, innerBottomLeft);
        sideFace.AddLine(innerBottomLeft, outerBottomLeft);
        sideFace.AddLine(outerBottomLeft, outerTopLeft);

        var frontFace = new GraphicsPath();
        frontFace.AddLine(innerTopLeft, innerTopRight);
        frontFace.AddLine(innerTopRight, innerBottomRight);
        frontFace.AddLine(innerBottomRight, innerBottomLeft);
        frontFace.AddLine(innerBottomLeft, innerTopLeft);

        Measurements.Volume capacity = element.ComputeVolume(dimension1Input, diameterControl, dimension3Input);
        var filled = volumeInput.SelectedItem as Measurements.Volume;
        // Both volumes are converted to the same database unit, so the ratio has no unit.
        double fillRatio = filled.Convert(Measurements.Measurement<Measurements.VolumeType, Measurements.Volume>.GetDatabaseUOM())
            / capacity.Convert(Measurements.Measurement<Measurements.VolumeType, Measurements.Volume>.GetDatabaseUOM());
        // A ratio above 1 is drawn as full.
        if (fillRatio > 1d || fillRatio == 0d) {
            fillRatio = 1d;
        }
        // For example, height 80 at a quarter full puts the level 60 below the top.
        float gasHeight = height.ToImperialValue() - height.ToImperialValue() * (float)fillRatio;

        PointF outerLevel = PointF.Add(outerTopLeft, new SizeF(0f, gasHeight));
        PointF innerLevelLeft = PointF.Add(innerTopLeft, new SizeF(0f, gasHeight));
        PointF innerLevelRight = PointF.Add(innerTopRight, new SizeF(0f, gasHeight));

        // The liquid covers the front face and the left side face below the level.
        var liquidBody = new GraphicsPath();
        liquidBody.AddLine(outerLevel, innerLevelLeft);
        liquidBody.AddLine(innerLevelLeft, innerLevelRight);
        liquidBody.AddLine(innerLevelRight, innerBottomRight);
        liquidBody.AddLine(innerBottomRight, innerBottomLeft);
        liquidBody.AddLine(innerBottomLeft, outerBottomLeft);
        liquidBody.AddLine(outerBottomLeft, outerLevel);

        // The liquid's top face is a parallelogram: across to the back right, forward to the front
        // right, across to the front left, and back to the start.
        var surface = new GraphicsPath();
        surface.AddLine(outerLevel.X, outerLevel.Y, outerTopRight.X, outerLevel.Y);
        surface.AddLine(surface.GetLastPoint().X, outerLevel.Y, innerLevelRight.X, innerLevelRight.Y);
        PointF surfaceCorner = surface.GetLastPoint();
        surface.AddLine(surfaceCorner.X, surfaceCorner.Y, innerTopLeft.X, surfaceCorner.Y);
        PointF surfaceEnd = surface.GetLastPoint();
        surface.AddLine(surfaceEnd.X, surfaceEnd.Y, outerLevel.X, outerLevel.Y);

        // Fills come before the black edges so the edges stay visible.
        e.Graphics.DrawPath(Pens.Gray, surface);
        e.Graphics.FillPath(Brushes.LightBlue, surface);
        e.Graphics.FillPath(Brushes.LightBlue, liquidBody);
        e.Graphics.DrawPath(Pens.Black, sideFace);
        e.Graphics.DrawPath(Pens.Black, frontFace);
        e.Graphics.DrawLine(Pens.Black, outerTopLeft, outerTopRight);
        e.Graphics.DrawLine(Pens.Black, outerTopLeft, innerTopLeft);
        e.Graphics.DrawLine(Pens.Black, outerBottomLeft, innerBottomLeft);
        e.Graphics.DrawLine(Pens.Black, outerTopRight, innerTopRight);

        // The back bottom edge and the back right vertical edge use outlinePen, as does the depth
        // edge to the front bottom-right corner.
        var backEdge = new GraphicsPath();
        backEdge.AddLine(outerBottomLeft.X, outerBottomLeft.Y, width.ToImperialValue(), outerBottomLeft.Y);
        PointF backCorner = backEdge.GetLastPoint();
        backEdge.AddLine(backCorner.X, backCorner.Y, backCorner.X, 0f);
        e.Graphics.DrawPath(outlinePen, backEdge);

        var depthEdge = new GraphicsPath();
        depthEdge.AddLine(backCorner.X, backCorner.Y, innerBottomRight.X, innerBottomRight.Y);
        e.Graphics.DrawPath(outlinePen, depthEdge);
    }
    #endregion
}
