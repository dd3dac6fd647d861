/*
 * Draws three kinds of tank picture onto the paint surface, each with a light-blue fill for the
 * liquid in it. The three kinds are a tank with elliptical heads, a shell on a cone, and an
 * oblique box. Each method gets its fill level from the form's volume and size inputs compared
 * with source.CalculateVolume. It builds GraphicsPath shapes sized by the Dimension2 arguments
 * through AsFloat. It paints the liquid first and the black outline after, so the outline stays
 * visible on top of the fill. None of the methods reads or changes state shared with the others.
 */
using CustomForms;
using Measurements;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using static System.Convert;
using static System.Math;

public partial class ConversionForm : PersistStateForm, IConversionView
{
    #region Paint Methods

    /// <summary>
    /// Tank with an elliptical head at each end. If the liquid is smaller than headVolume, only
    /// part of the bottom head is filled. Otherwise the level is set by the share of the shell that
    /// is filled. The depth argument is not used.
    /// </summary>
    private void DrawLiquidLevel(PaintEventArgs e, ConversionSource source, Dimension2 height, Dimension2 width, Dimension2 depth)
    {
        float tankWidth = width.AsFloat();
        // Head heights are fixed fractions of the width. For example, width 100 gives a bottom
        // head 25 tall (half 12.5) and a top head 10 tall (half 5).
        float bottomHeadHeight = tankWidth * 0.25f;
        float bottomHalf = bottomHeadHeight / 2f;
        float topHeadHeight = tankWidth * 0.1f;
        float topHalf = topHeadHeight / 2f;

        // Scales the cube of the diameter in meters. Every volume here is in cubic meters, so the
        // ratios below have no units.
        double headVolume = 0.1309 * Pow(diameterInput.Convert(LengthType.Meter), 3d);
        float liquidVolume = ToSingle(volumeInput.Convert(VolumeType.CubicMeters));
        double tankVolume = source.CalculateVolume(coneHeightInput, diameterInput, cylinderLengthInput).Convert(VolumeType.CubicMeters);
        double shellVolume = tankVolume - headVolume;
        // Liquid above the bottom head. It is negative when the liquid is less than headVolume.
        double shellLiquid = liquidVolume - headVolume;

        GraphicsPath outline = new GraphicsPath();
        // A full 360° ellipse that starts at 180° ends back at its left point. So topLeft is (0,
        // topHalf), where the straight side begins.
        outline.AddArc(0f, 0f, tankWidth, topHeadHeight, 180f, 360f);
        PointF topLeft = outline.GetLastPoint();
        outline.AddLine(topLeft.X, topLeft.Y, topLeft.X, height.AsFloat() + topLeft.Y);
        PointF bottomLeft = outline.GetLastPoint();
        // The bounding box is centered on the bottom of the side. Sweeping -180° from 180° runs
        // through the lowest point and ends at the right edge.
        outline.AddArc(0f, outline.GetLastPoint().Y - bottomHalf, tankWidth, bottomHeadHeight, 180f, -180f);
        PointF bottomRight = outline.GetLastPoint();
        outline.AddLine(bottomRight.X, bottomRight.Y, tankWidth, topLeft.Y);

        // The liquid only partly fills the bottom head. Its depth is taken as linear in volume:
        // bottomHalf times fillRatio.
        if (headVolume > liquidVolume && liquidVolume > 0f)
        {
            float fillRatio = ToSingle(liquidVolume / headVolume);
            float halfWidth = tankWidth / 2f;
            float liquidDepth = bottomHalf * fillRatio;
            // Solves the ellipse equation for the right x where the surface meets the head.
            // Example: width 100, bottomHalf 12.5 and fillRatio 0.5 give liquidDepth 6.25,
            // sqrt(2500 × 0.75) = 43.30, so surfaceRight = 93.30.
            float surfaceRight = ToSingle(Sqrt(Pow(halfWidth, 2d) * (1d - Pow(liquidDepth - bottomHalf, 2d) / Pow(bottomHalf, 2d))) + halfWidth);
            // Atan returns radians, and the constant turns them into degrees. In the example,
            // atan(6.25 / 43.30) gives about 8.21°, so sweep is about 163.6°.
            float angle = ToSingle(Atan((bottomHalf - liquidDepth) / (surfaceRight - halfWidth)) * 57.29577951308232);
            float sweep = 180f - 2f * angle;

            GraphicsPath liquid = new GraphicsPath();
            // Goes from the left crossing point through the bottom of the head to the right
            // crossing point. The line that follows closes the shape at the surface height.
            liquid.AddArc(0f, bottomLeft.Y - bottomHalf, tankWidth, bottomHeadHeight, 180f - angle, -sweep);
            PointF arcEnd = liquid.GetLastPoint();
            liquid.AddLine(arcEnd.X, arcEnd.Y, tankWidth - surfaceRight, arcEnd.Y);
            e.Graphics.FillPath(Brushes.LightBlue, liquid);

            // The surface is as wide as the gap between the two crossing points. Its height
            // shrinks with the square of that width, so a narrow puddle looks flatter. Example:
            // width 86.6 gives height 7.5.
            float surfaceWidth = tankWidth - (tankWidth - surfaceRight) * 2f;
            float surfaceScale = surfaceWidth / tankWidth;
            float surfaceHeight = surfaceWidth * 0.1f * surfaceScale;
            GraphicsPath surface = new GraphicsPath();
            // Centers the surface ellipse on the liquid level. That level is the bottom of the
            // head raised by liquidDepth.
            surface.AddArc(tankWidth - surfaceRight, bottomLeft.Y + bottomHalf - liquidDepth - surfaceHeight + surfaceHeight / 2f, surfaceWidth, surfaceHeight, 180f - angle, 360f);
            e.Graphics.FillPath(Brushes.LightBlue, surface);
            e.Graphics.DrawPath(Pens.Gray, surface);
        }
        else if (volumeInput.Convert(VolumeType.CubicFeet) != 0d)
        {
            // The level is rounded to two places and measured down from the top. Example: a ratio
            // of 0.604 rounds to 0.6, and with height 200 the top sits at 80. It is clamped at 0
            // so an overfilled tank stops at the top head.
            float levelTop = height.AsFloat() * (1f - (float)Round(shellLiquid / shellVolume, 2));
            if (levelTop < 0f)
                levelTop = 0f;

            GraphicsPath surfaceFront = new GraphicsPath();
            // Sweeping +180° from 180° traces the upper, back half of the surface. Its end gives
            // the right side's y where the filled body starts.
            surfaceFront.AddArc(0f, levelTop, tankWidth, topHeadHeight, 180f, 180f);
            PointF surfaceEnd = surfaceFront.GetLastPoint();
            e.Graphics.DrawPath(Pens.LightBlue, surfaceFront);

            // Left side down, the lower half of the bottom head, then the right side back up to
            // the surface. Filling this and then the full surface ellipse makes the liquid column.
            GraphicsPath body = new GraphicsPath();
            body.AddLine(0f, surfaceEnd.Y, 0f, bottomRight.Y);
            body.AddArc(0f, bottomRight.Y - bottomHalf, tankWidth, bottomHeadHeight, 180f, -180f);
            body.AddLine(bottomRight.X, bottomRight.Y, bottomRight.X, surfaceEnd.Y);
            e.Graphics.FillPath(Brushes.LightBlue, body);

            GraphicsPath surface = new GraphicsPath();
            surface.AddArc(0f, levelTop, tankWidth, topHeadHeight, 180f, 360f);
            e.Graphics.FillPath(Brushes.LightBlue, surface);
            e.Graphics.DrawPath(Pens.Gray, surface);
        }

        // The outline is drawn after the fills so the liquid does not cover it.
        e.Graphics.DrawPath(Pens.Black, outline);

        using (GraphicsPath hiddenEdge = new GraphicsPath())
        {
            // The back half of the seam where the side meets the bottom head is dashed, as a
            // hidden edge. The solid front half is drawn next.
            hiddenEdge.AddArc(0f, bottomLeft.Y - topHalf, tankWidth, tankWidth * 0.1f, 180f, 180f);
            Graphics graphics = e.Graphics;
            Pen dashed = new Pen(Color.Black);
            dashed.DashStyle = DashStyle.Custom;
            dashed.DashPattern = new float[] { 2f, 5f };
            graphics.DrawPath(dashed, hiddenEdge);
        }

        using (GraphicsPath frontEdge = new GraphicsPath())
        {
            frontEdge.AddArc(0f, bottomLeft.Y - topHalf, tankWidth, topHeadHeight, 180f, -180f);
            e.Graphics.DrawPath(Pens.Black, frontEdge);
        }
    }

    /// <summary>
    /// Draws a vertical shell on a cone whose tip is at the bottom center. If the volume is larger
    /// than coneVolume, the shell is filled to a level. If it is smaller but not zero, only a
    /// smaller cone of liquid is drawn.
    /// </summary>
    private void DrawVolumeOutline(PaintEventArgs e, ConversionSource source, Dimension2 height, Dimension2 width, Dimension2 coneHeight)
    {
        double tankVolume = source.CalculateVolume(coneHeightInput, diameterInput, cylinderLengthInput).Convert(VolumeType.CubicMeters);
        // π/3 times radius squared times cylinderLengthInput, all in meters.
        double coneVolume = 1.0471975511965976 * Pow(diameterInput.Convert(LengthType.Meter) / 2d, 2d) * cylinderLengthInput.Convert(LengthType.Meter);
        float ellipseRatio = 0.05f;
        float levelTop = 0f;
        float tankWidth = width.AsFloat();
        float tankHeight = height.AsFloat();
        float coneLength = coneHeight.AsFloat();

        if (volumeInput.Convert(VolumeType.CubicMeters) > coneVolume)
        {
            // The share of the shell above the cone that is filled, rounded to two places.
            // Example: tank 10, cone 2 and volume 6 give 4/8 = 0.5, so levelTop is half the tank
            // height. At 1 or more, levelTop stays 0 (full).
            double fillRatio = Round((volumeInput.Convert(VolumeType.CubicMeters) - coneVolume) / (tankVolume - coneVolume), 2);
            if (fillRatio < 1d)
            {
                levelTop = tankHeight * (1f - (float)fillRatio);
                if (levelTop < 0f)
                    levelTop = 0f;
            }

            // Traces the back half of the surface, down the right side, to the cone tip, up to the
            // left shell bottom and up to the surface. The whole liquid is one closed shape.
            GraphicsPath liquid = new GraphicsPath();
            liquid.AddArc(0f, levelTop, tankWidth, tankWidth * ellipseRatio, 180f, 180f);
            PointF surfaceRight = liquid.GetLastPoint();
            liquid.AddLine(surfaceRight.X, surfaceRight.Y, surfaceRight.X, tankHeight);
            PointF shellBottom = liquid.GetLastPoint();
            liquid.AddLine(shellBottom.X, shellBottom.Y, tankWidth / 2f, shellBottom.Y + coneLength);
            PointF coneTip = liquid.GetLastPoint();
            liquid.AddLine(coneTip.X, coneTip.Y, 0f, coneTip.Y - coneLength);
            PointF shellLeft = liquid.GetLastPoint();
            liquid.AddLine(0f, shellLeft.Y, 0f, surfaceRight.Y);
            e.Graphics.FillPath(Brushes.LightBlue, liquid);

            GraphicsPath surface = new GraphicsPath();
            surface.AddArc(0f, levelTop, tankWidth, tankWidth * ellipseRatio, 180f, 360f);
            e.Graphics.DrawPath(Pens.Gray, surface);
        }
        else if (volumeInput.Convert(VolumeType.Gallons) != 0d)
        {
            // Radius of a cone of the given volume with the slope of coneHeightInput over the tank
            // radius. Tan(Atan(x)) returns x, and raising to 0.3333333 takes the cube root.
            // Example: V = π/3 m³ with height 1 and radius 1 gives radius 1.
            Length coneRadius = new Length(LengthType.Meter, Pow(3d * volumeInput.Convert(VolumeType.CubicMeters) / (PI * Tan(Atan(coneHeightInput.Convert(LengthType.Meter) / (diameterInput.Convert(LengthType.Meter) / 2d)))), 0.3333333));
            Length capHeight = new Length(LengthType.Meter, capHeightInput.Convert(LengthType.Meter));

            PointF coneTip;
            // This path is built only to find the cone tip, (tankWidth/2, tankHeight +
            // coneLength). It is never drawn.
            using (GraphicsPath shell = new GraphicsPath())
            {
                shell.AddArc(0f, 0f, tankWidth, tankWidth * ellipseRatio, 180f, 180f);
                PointF rimRight = shell.GetLastPoint();
                shell.AddLine(rimRight.X, rimRight.Y, rimRight.X, tankHeight);
                PointF shellBottom = shell.GetLastPoint();
                shell.AddLine(shellBottom.X, shellBottom.Y, tankWidth / 2f, shellBottom.Y + coneLength);
                coneTip = shell.GetLastPoint();
            }

            Dimension2 liquidHeight = new Dimension2((float)capHeight.Convert(LengthType.Inch), UnitSystem2.Inches);
            Dimension2 liquidRadius = (Dimension2)coneRadius;
            float liquidLeft = (tankWidth - liquidRadius.AsFloat() * 2f) / 2f;
            // Puts the center of the surface ellipse liquidHeight above the tip. The half ellipse
            // height is subtracted so the ellipse is centered there. liquidLeft centers the
            // surface across the tank.
            float liquidTop = coneTip.Y - liquidHeight.AsFloat() - liquidRadius.AsFloat() * ellipseRatio / 2f;

            GraphicsPath liquid = new GraphicsPath();
            liquid.AddArc(liquidLeft, liquidTop, liquidRadius.AsFloat() * 2f, liquidRadius.AsFloat() * ellipseRatio, 180f, 180f);
            PointF surfaceRight = liquid.GetLastPoint();
            liquid.AddLine(surfaceRight.X, surfaceRight.Y, coneTip.X, coneTip.Y);
            liquid.AddLine(coneTip.X, coneTip.Y, liquidLeft, coneTip.Y - liquidHeight.AsFloat());
            // The fill comes after the gray outline, so it covers the inner half of that stroke.
            // The front half of the surface is then drawn over it.
            e.Graphics.DrawPath(Pens.Gray, liquid);
            e.Graphics.FillPath(Brushes.LightBlue, liquid);

            GraphicsPath surface = new GraphicsPath();
            surface.AddArc(liquidLeft, liquidTop, liquidRadius.AsFloat() * 2f, liquidRadius.AsFloat() * ellipseRatio, 180f, -180f);
            e.Graphics.DrawPath(Pens.Gray, surface);
        }

        // Draws the tank last, over the liquid. In order: the back half of the rim, the right
        // side, the cone, the left cone edge, a full ellipse at the shell bottom, the left side,
        // then the front half of the rim.
        GraphicsPath tank = new GraphicsPath();
        tank.AddArc(0f, 0f, tankWidth, tankWidth * ellipseRatio, 180f, 180f);
        PointF tankRim = tank.GetLastPoint();
        tank.AddLine(tankRim.X, tankRim.Y, tankRim.X, tankHeight);
        PointF tankShellEnd = tank.GetLastPoint();
        tank.AddLine(tankShellEnd.X, tankShellEnd.Y, tankWidth / 2f, tankShellEnd.Y + coneLength);
        PointF tankApex = tank.GetLastPoint();
        tank.AddLine(tankApex.X, tankApex.Y, 0f, tankApex.Y - coneLength);
        tank.AddArc(0f, tank.GetLastPoint().Y - tankWidth * ellipseRatio / 2f, tankWidth, tankWidth * ellipseRatio, 180f, 360f);
        tank.AddLine(0f, tank.GetLastPoint().Y, 0f, tankRim.Y);
        tank.AddArc(0f, 0f, tankWidth, tankWidth * ellipseRatio, 180f, -180f);
        e.Graphics.DrawPath(Pens.Black, tank);
    }

    /// <summary>
    /// A box tank drawn in oblique view, filled to a level, with accent lines marking its width and
    /// depth.
    /// </summary>
    private void DrawDimensionLines(PaintEventArgs e, ConversionSource source, Dimension2 height, Dimension2 depth, Dimension2 width)
    {
        RectangleF front = new RectangleF(0f, 0f, width.AsFloat(), height.AsFloat());
        RectangleF back = front;
        // Shifting the back face by a quarter of the depth in both x and y gives the oblique view.
        // Example: depth 80 moves it 20 right and 20 down.
        back.Offset(depth.AsFloat() / 4f, depth.AsFloat() / 4f);

        PointF frontTopLeft = front.Location;
        PointF frontBottomLeft = PointF.Add(frontTopLeft, new SizeF(0f, front.Height));
        PointF frontTopRight = PointF.Add(frontTopLeft, new SizeF(front.Width, 0f));
        PointF backTopLeft = back.Location;
        PointF backBottomLeft = PointF.Add(backTopLeft, new SizeF(0f, back.Height));
        PointF backBottomRight = PointF.Add(backBottomLeft, new SizeF(back.Width, 0f));
        PointF backTopRight = PointF.Add(backTopLeft, new SizeF(back.Width, 0f));

        GraphicsPath leftFace = new GraphicsPath();
        leftFace.AddLine(frontTopLeft, backTopLeft);
        leftFace.AddLine(backTopLeft, backBottomLeft);
        leftFace.AddLine(backBottomLeft, frontBottomLeft);
        leftFace.AddLine(frontBottomLeft, frontTopLeft);

        GraphicsPath backFace = new GraphicsPath();
        backFace.AddLine(backTopLeft, backTopRight);
        backFace.AddLine(backTopRight, backBottomRight);
        backFace.AddLine(backBottomRight, backBottomLeft);
        backFace.AddLine(backBottomLeft, backTopLeft);

        Volume tankVolume = source.CalculateVolume(coneHeightInput, diameterInput, cylinderLengthInput);
        Volume liquidVolume = volumeInput.SelectedItem as Volume;
        // Both volumes are converted to the same database unit so the ratio has no units. It is
        // capped at 1 so the liquid never rises above the top.
        double fillRatio = liquidVolume.Convert(Measurement<VolumeType, Volume>.GetDatabaseUOM()) / tankVolume.Convert(Measurement<VolumeType, Volume>.GetDatabaseUOM());
        if (fillRatio > 1d)
            fillRatio = 1d;

        // Distance from the top down to the liquid. Example: height 200 and fillRatio 0.25 give
        // 150.
        float emptyHeight = height.AsFloat() - height.AsFloat() * (float)fillRatio;
        PointF frontLevelLeft = PointF.Add(frontTopLeft, new SizeF(0f, emptyHeight));
        PointF backLevelLeft = PointF.Add(backTopLeft, new SizeF(0f, emptyHeight));
        PointF backLevelRight = PointF.Add(backTopRight, new SizeF(0f, emptyHeight));

        // A six-sided shape across the left and back faces below the level. Together with the
        // surface it shows the liquid body.
        GraphicsPath liquid = new GraphicsPath();
        liquid.AddLine(frontLevelLeft, backLevelLeft);
        liquid.AddLine(backLevelLeft, backLevelRight);
        liquid.AddLine(backLevelRight, backBottomRight);
        liquid.AddLine(backBottomRight, backBottomLeft);
        liquid.AddLine(backBottomLeft, frontBottomLeft);
        liquid.AddLine(frontBottomLeft, frontLevelLeft);

        // The liquid surface at the level: front left, front right, back right, back left. It is
        // outlined and then filled.
        GraphicsPath surface = new GraphicsPath();
        surface.AddLine(frontLevelLeft.X, frontLevelLeft.Y, frontTopRight.X, frontLevelLeft.Y);
        PointF surfaceEnd = surface.GetLastPoint();
        surface.AddLine(surfaceEnd.X, frontLevelLeft.Y, backLevelRight.X, backLevelRight.Y);
        surfaceEnd = surface.GetLastPoint();
        surface.AddLine(surfaceEnd.X, surfaceEnd.Y, backTopLeft.X, surfaceEnd.Y);
        surfaceEnd = surface.GetLastPoint();
        surface.AddLine(surfaceEnd.X, surfaceEnd.Y, frontLevelLeft.X, frontLevelLeft.Y);

        e.Graphics.DrawPath(Pens.Gray, surface);
        e.Graphics.FillPath(Brushes.LightBlue, surface);
        e.Graphics.FillPath(Brushes.LightBlue, liquid);
        e.Graphics.DrawPath(Pens.Black, leftFace);
        e.Graphics.DrawPath(Pens.Black, backFace);
        e.Graphics.DrawLine(Pens.Black, frontTopLeft, frontTopRight);
        e.Graphics.DrawLine(Pens.Black, frontTopLeft, backTopLeft);
        e.Graphics.DrawLine(Pens.Black, frontBottomLeft, backBottomLeft);
        e.Graphics.DrawLine(Pens.Black, frontTopRight, backTopRight);

        // Runs along the front bottom edge, then up the front right edge to y = 0, in the accent
        // pen. The depth marker starts at the same corner.
        GraphicsPath widthMarker = new GraphicsPath();
        widthMarker.AddLine(frontBottomLeft.X, frontBottomLeft.Y, width.AsFloat(), frontBottomLeft.Y);
        PointF markerCorner = widthMarker.GetLastPoint();
        widthMarker.AddLine(markerCorner.X, markerCorner.Y, markerCorner.X, 0f);
        e.Graphics.DrawPath(accentPen, widthMarker);

        GraphicsPath depthMarker = new GraphicsPath();
        depthMarker.AddLine(markerCorner.X, markerCorner.Y, backBottomRight.X, backBottomRight.Y);
        e.Graphics.DrawPath(accentPen, depthMarker);
    }

    #endregion
}
