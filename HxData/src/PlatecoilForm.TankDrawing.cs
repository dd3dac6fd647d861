/*
 * Paints schematic tank pictures with a liquid level onto a form's paint surface. Each of the
 * three methods works out where the liquid surface falls from the ratio of the entered volume
 * (`volumeInput`) to the tank volume from `ElementOption.ComputeVolume`. That volume is taken from
 * the same three dimension controls in every method, with both volumes in cubic meters. Each
 * method first fills the liquid in light blue and then strokes the outline in black, or with the
 * form's `outlinePen`, so the edges stay visible over the fill. The two size arguments are used
 * straight as drawing coordinates, with the origin at the tank's top-left.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

public partial class PlatecoilForm : CustomForms.PersistStateForm, IModelSelectionView {
    
    /// <summary>
    /// Draws an upright cylinder. `c` gives the height and `d` the width, and the top and bottom
    /// rims are flattened ellipses.
    /// </summary>
    private void DrawTankOutline(System.Windows.Forms.PaintEventArgs a, ElementOption b, LengthValue c, LengthValue d) {
        
        // The tank volume is converted to cubic meters so that it divides cleanly with
        // `volumeInput` below.
        double TotalVolume = b.ComputeVolume(this.dimension1Input, this.diameterControl, this.dimension3Input).Convert(Measurements.VolumeType.CubicMeters);
        
        float LiquidDepth;
        LiquidDepth = 0;
        
        float TotalDepth;
        TotalDepth = c.ToImperialValue();
        
        float Inches;
        Inches = d.ToImperialValue();
        
        float EllipseRadius;
        // The rim ellipse is 10% of the width tall. For example, a width of 50 gives
        // `EllipseHeight` 5 and `EllipseRadius` 2.5.
        EllipseRadius = ((Inches * 0.1F) / 2);
        
        float EllipseHeight;
        EllipseHeight = (Inches * 0.1F);
        
        float val;
        val = Convert.ToSingle((this.volumeInput.Convert(Measurements.VolumeType.CubicMeters) / TotalVolume));
        
        // `LiquidDepth` is the surface's distance from the top. It stays 0, which draws the tank
        // as full, when the volume reaches the tank volume or the ratio is not below 1. For
        // example, `TotalDepth` 100 and a ratio of 0.374 round to 0.37, which gives 63.
        if ((this.volumeInput.Convert(Measurements.VolumeType.CubicMeters) < TotalVolume)) {
            if ((this.volumeInput.Value != 0)) {
                if ((val < 1)) {
                    LiquidDepth = (TotalDepth 
                                * (1 - (float)Math.Round(val, 2)));
                }
            }
        }
        // Nothing liquid is drawn for a zero volume, which leaves only the empty outline.
        if ((this.volumeInput.Value != 0)) {
            System.Drawing.Drawing2D.GraphicsPath LiquidArc;
            LiquidArc = new System.Drawing.Drawing2D.GraphicsPath();
            // This is the upper half of the surface ellipse, from its left end (180°) clockwise to
            // its right end. `lastArcPoint` is the right end, at `LiquidDepth` + `EllipseRadius`.
            LiquidArc.AddArc(0, LiquidDepth, Inches, 
                    EllipseHeight, 180, 180);
            System.Drawing.PointF lastArcPoint;
            lastArcPoint = LiquidArc.GetLastPoint();
            a.Graphics.DrawPath(System.Drawing.Pens.LightBlue, LiquidArc);
            
            System.Drawing.Drawing2D.GraphicsPath ll;
            ll = new System.Drawing.Drawing2D.GraphicsPath();
            // The column runs from the surface down the left side, along the lower half of the
            // bottom rim, and back up the right side. `FillPath` closes it.
            ll.AddLine(0, LiquidArc.GetLastPoint().Y, 0, (TotalDepth + EllipseRadius));
            // The box starts `EllipseRadius` above the line's end, so the rim's end points sit on
            // that line. The -180 sweep traces the lower half.
            ll.AddArc(0, (ll.GetLastPoint().Y - EllipseRadius), Inches, 
                    EllipseHeight, 180, -180);
            ll.AddLine(LiquidArc.GetLastPoint().X, ll.GetLastPoint().Y, Inches, lastArcPoint.Y);
            System.Drawing.PointF pointF;
            pointF = ll.GetLastPoint();
            a.Graphics.FillPath(System.Drawing.Brushes.LightBlue, ll);
            
            System.Drawing.Drawing2D.GraphicsPath lb;
            lb = new System.Drawing.Drawing2D.GraphicsPath();
            // This is a full ellipse centred on the surface height (`pointF.Y`), drawn after the
            // column so that the top face covers it.
            lb.AddArc(0, (pointF.Y - EllipseRadius), Inches, 
                    EllipseHeight, 180, 360);
            a.Graphics.DrawPath(System.Drawing.Pens.Gray, lb);
            a.Graphics.FillPath(System.Drawing.Brushes.LightBlue, lb);
        }
        System.Drawing.Drawing2D.GraphicsPath UpperArc;
        UpperArc = new System.Drawing.Drawing2D.GraphicsPath();
        // The outline path is a full top rim, then the left wall, the lower half of the bottom rim
        // and the right wall back up. `point` is the rim's left end, where the 360° sweep
        // finishes.
        UpperArc.AddArc(0, 0, Inches, EllipseHeight, 180, 360);
        System.Drawing.PointF point;
        point = UpperArc.GetLastPoint();
        UpperArc.AddLine(0, UpperArc.GetLastPoint().Y, 0, TotalDepth);
        // This box starts at `TotalDepth`, so the arc's ends lie `EllipseRadius` lower than the
        // wall's end. `AddArc` bridges the gap with a straight segment.
        UpperArc.AddArc(0, UpperArc.GetLastPoint().Y, Inches, EllipseHeight, 180, -180);
        System.Drawing.PointF bottomPoint;
        bottomPoint = UpperArc.GetLastPoint();
        UpperArc.AddLine(UpperArc.GetLastPoint().X, UpperArc.GetLastPoint().Y, UpperArc.GetLastPoint().X, point.Y);
        a.Graphics.DrawPath(System.Drawing.Pens.Black, UpperArc);
        
        System.Drawing.Drawing2D.GraphicsPath FrontArc;
        FrontArc = new System.Drawing.Drawing2D.GraphicsPath();
        // This is the upper half of the bottom rim, centred on the bottom of the right wall. It is
        // stroked with `outlinePen` rather than black.
        FrontArc.AddArc(0, (bottomPoint.Y - EllipseRadius), Inches, EllipseHeight, 180, 180);
        a.Graphics.DrawPath(this.outlinePen, FrontArc);
    }
    
    /// <summary>
    /// Draws a horizontal tank in side view. `c` gives the length and `d` the height. The end caps
    /// are half-ellipses a quarter of the height wide, so they stick out `BottomRadius` past each
    /// end of the body.
    /// </summary>
    private void DrawLiquidLevel(System.Windows.Forms.PaintEventArgs a, ElementOption b, LengthValue c, LengthValue d) {
        
        double TotalVolume = b.ComputeVolume(this.dimension1Input, this.diameterControl, this.dimension3Input).Convert(Measurements.VolumeType.CubicMeters);
        
        float EllipseRadius;
        EllipseRadius = (d.ToImperialValue() * 0.25F);
        
        float EllipseHeight;
        EllipseHeight = (d.ToImperialValue() * 0.1F);
        
        float LiquidRatio;
        LiquidRatio = 0;
        
        float CenterY;
        CenterY = 0;
        
        float TankLength;
        TankLength = c.ToImperialValue();
        
        float TotalDepth;
        TotalDepth = d.ToImperialValue();
        
        float SideRadius;
        SideRadius = EllipseHeight / 2F;
        
        float BottomRadius;
        BottomRadius = EllipseRadius / 2F;
        
        // `CenterY` is the surface's distance from the top. It stays 0 when the volume is zero or
        // at least the tank volume, or when the ratio rounds to 1.00. For example, 0.996 ends up
        // on the full-tank branch below.
        if ((this.volumeInput.Convert(Measurements.VolumeType.CubicMeters) < TotalVolume)) {
            if ((this.volumeInput.Convert(Measurements.VolumeType.Gallons) != 0)) {
                LiquidRatio = Convert.ToSingle((this.volumeInput 
                            .Convert(Measurements.VolumeType.CubicMeters) / TotalVolume));
                if ((LiquidRatio < 1)) {
                    CenterY = (TotalDepth 
                                * (1 - (float)Math.Round((this.volumeInput 
                                            .Convert(Measurements.VolumeType.CubicMeters) / TotalVolume), 2)));
                }
            }
        }
        // For a partial fill, a rectangle from the surface to the bottom is filled out to
        // `TankLength` + `BottomRadius`. The masks below trim it to the curved ends.
        if ((CenterY != 0)) {
            System.Drawing.Drawing2D.GraphicsPath LiquidLine;
            LiquidLine = new System.Drawing.Drawing2D.GraphicsPath();
            // The surface line is drawn in gray across the full width, before the body fill is
            // laid under it.
            LiquidLine.AddLine(0, CenterY, (TankLength + BottomRadius), CenterY);
            a.Graphics.DrawPath(System.Drawing.Pens.Gray, LiquidLine);
            
            System.Drawing.Drawing2D.GraphicsPath LiquidBody;
            LiquidBody = new System.Drawing.Drawing2D.GraphicsPath();
            LiquidBody.AddLine(LiquidLine.GetLastPoint().X, CenterY, LiquidLine.GetLastPoint().X, TotalDepth);
            LiquidBody.AddLine(LiquidBody.GetLastPoint().X, LiquidBody.GetLastPoint().Y, 0, TotalDepth);
            LiquidBody.AddLine(LiquidBody.GetLastPoint().X, TotalDepth, LiquidBody.GetLastPoint().X, CenterY);
            a.Graphics.FillPath(System.Drawing.Brushes.LightBlue, LiquidBody);
        }
        else if ((this.volumeInput.Convert(Measurements.VolumeType.Gallons) != 0)) {
            System.Drawing.Drawing2D.GraphicsPath BottomLine;
            BottomLine = new System.Drawing.Drawing2D.GraphicsPath();
            BottomLine.AddLine(EllipseRadius, CenterY, TankLength, CenterY);
            BottomLine.AddLine(BottomLine.GetLastPoint().X, 0, BottomLine.GetLastPoint().X, TotalDepth);
            BottomLine.AddLine(BottomLine.GetLastPoint().X, BottomLine.GetLastPoint().Y, BottomRadius, TotalDepth);
            BottomLine.AddLine(BottomLine.GetLastPoint().X, TotalDepth, BottomLine.GetLastPoint().X, 0);
            a.Graphics.FillPath(System.Drawing.Brushes.LightBlue, BottomLine);
            
            System.Drawing.Drawing2D.GraphicsPath BottomBack;
            BottomBack = new System.Drawing.Drawing2D.GraphicsPath();
            // A start of 270 with a -180 sweep traces the left half of the cap box, from the top
            // through the left side to the bottom. This is the left cap.
            BottomBack.AddArc(1, CenterY, EllipseRadius, TotalDepth, 270, -180);
            a.Graphics.FillPath(System.Drawing.Brushes.LightBlue, BottomBack);
            
            System.Drawing.Drawing2D.GraphicsPath BackArc;
            BackArc = new System.Drawing.Drawing2D.GraphicsPath();
            // A start of 270 with a +180 sweep traces the right half, which gives the right cap.
            BackArc.AddArc((TankLength - BottomRadius - 1), 0, EllipseRadius, TotalDepth, 270, 180);
            a.Graphics.FillPath(System.Drawing.Brushes.LightBlue, BackArc);
        }
        
        System.Drawing.Drawing2D.GraphicsPath TankMask;
        TankMask = new System.Drawing.Drawing2D.GraphicsPath();
        // The region outside the right cap's curve is painted white, up to the clip edge. This
        // erases liquid fill that spilled past the rounded end. `FillPath` closes the region from
        // the clip's top back to the arc's start.
        TankMask.AddArc((TankLength - BottomRadius), 1, EllipseRadius, TotalDepth, 270, 180);
        TankMask.AddLine(TankMask.GetLastPoint().X, TankMask.GetLastPoint().Y, a.ClipRectangle.Right, TankMask.GetLastPoint().Y);
        TankMask.AddLine(TankMask.GetLastPoint().X, TankMask.GetLastPoint().Y, TankMask.GetLastPoint().X, a.ClipRectangle.Top);
        a.Graphics.FillPath(System.Drawing.Brushes.White, TankMask);
        
        System.Drawing.Drawing2D.GraphicsPath LeftMask;
        LeftMask = new System.Drawing.Drawing2D.GraphicsPath();
        // This mirrors the right mask for the left cap. It erases fill between the left edge and
        // the curve.
        LeftMask.AddArc(0, 1, EllipseRadius, TotalDepth, 270, -180);
        LeftMask.AddLine(LeftMask.GetLastPoint().X, LeftMask.GetLastPoint().Y, a.ClipRectangle.Left, LeftMask.GetLastPoint().Y);
        LeftMask.AddLine(LeftMask.GetLastPoint().X, LeftMask.GetLastPoint().Y, LeftMask.GetLastPoint().X, a.ClipRectangle.Top);
        a.Graphics.FillPath(System.Drawing.Brushes.White, LeftMask);
        
        System.Drawing.Drawing2D.GraphicsPath FrontArc;
        FrontArc = new System.Drawing.Drawing2D.GraphicsPath();
        // A start of 90 with a 180 sweep runs from bottom through left to top. `StartPoint`
        // therefore ends as the cap's top point (`BottomRadius`, 0), which is where the body's top
        // edge begins.
        FrontArc.AddArc(0, 0, EllipseRadius, TotalDepth, 90, 180);
        System.Drawing.PointF StartPoint;
        StartPoint = FrontArc.GetLastPoint();
        a.Graphics.DrawPath(System.Drawing.Pens.Black, FrontArc);
        
        System.Drawing.Drawing2D.GraphicsPath Tank;
        Tank = new System.Drawing.Drawing2D.GraphicsPath();
        Tank.AddLine(StartPoint.X, 0, TankLength, 0);
        System.Drawing.PointF EndPoint;
        EndPoint = Tank.GetLastPoint();
        // The right cap's box is offset by `BottomRadius`, so the arc starts at `EndPoint` and
        // ends at (`TankLength`, `TotalDepth`), where the bottom edge returns.
        Tank.AddArc((Tank.GetLastPoint().X - BottomRadius), 0, EllipseRadius, TotalDepth, 270, 180);
        System.Drawing.PointF BottomPoint;
        BottomPoint = Tank.GetLastPoint();
        Tank.AddLine(BottomPoint.X, TotalDepth, StartPoint.X, TotalDepth);
        a.Graphics.DrawPath(System.Drawing.Pens.Black, Tank);
        
        System.Drawing.Drawing2D.GraphicsPath LeftEndBack;
        LeftEndBack = new System.Drawing.Drawing2D.GraphicsPath();
        // Narrow seam ellipses centred on x = `BottomRadius` and x = `TankLength` mark where each
        // cap meets the body. Their left halves are drawn in black, and their right halves with
        // `outlinePen`.
        LeftEndBack.AddArc((BottomRadius - SideRadius), 0, EllipseHeight, TotalDepth, 270, -180);
        a.Graphics.DrawPath(System.Drawing.Pens.Black, LeftEndBack);
        
        System.Drawing.Drawing2D.GraphicsPath LeftEndFront;
        LeftEndFront = new System.Drawing.Drawing2D.GraphicsPath();
        LeftEndFront.AddArc((BottomRadius - SideRadius), 0, EllipseHeight, TotalDepth, 270, 180);
        a.Graphics.DrawPath(this.outlinePen, LeftEndFront);
        
        System.Drawing.Drawing2D.GraphicsPath RightEndBack;
        RightEndBack = new System.Drawing.Drawing2D.GraphicsPath();
        RightEndBack.AddArc((EndPoint.X - SideRadius), 0, EllipseHeight, TotalDepth, 270, -180);
        a.Graphics.DrawPath(System.Drawing.Pens.Black, RightEndBack);
        
        System.Drawing.Drawing2D.GraphicsPath RightEndFront;
        RightEndFront = new System.Drawing.Drawing2D.GraphicsPath();
        RightEndFront.AddArc((EndPoint.X - SideRadius), 0, EllipseHeight, TotalDepth, 270, 180);
        a.Graphics.DrawPath(this.outlinePen, RightEndFront);
    }
    
    /// <summary>
    /// Draws an upright tank with dished top and bottom heads. It splits the liquid volume into
    /// bottom head, cylinder and top head, and shades each part it reaches.
    /// </summary>
    private void DrawDishedHeads(System.Windows.Forms.PaintEventArgs a, ElementOption b, LengthValue c, LengthValue d) {
        float Inches;
        Inches = d.ToImperialValue();
        
        float EllipseRadius;
        EllipseRadius = (Inches * 0.25F);
        
        double HeadVolume;
        // `HeadVolume` is the diameter in meters cubed, times 0.1309. The cylinder part is the
        // tank volume minus two of these.
        HeadVolume = (0.1309 
                    * Math.Pow(this.diameterControl.Convert(Measurements.LengthType.Meter), 3));
        
        float LiquidVolume;
        LiquidVolume = Convert.ToSingle(this.volumeInput.Convert(Measurements.VolumeType.CubicMeters));
        
        double TankVolume;
        TankVolume = b.ComputeVolume(this.dimension1Input, this.diameterControl, this.dimension3Input).Convert(Measurements.VolumeType.CubicMeters);
        
        double CylinderVolume;
        CylinderVolume = (TankVolume - (HeadVolume * 2));
        
        float EllipseHeight;
        EllipseHeight = (Inches * 0.1F);
        
        float HalfEllipseHeight;
        HalfEllipseHeight = (EllipseHeight / 2);
        
        float HalfRadius;
        HalfRadius = (EllipseRadius / 2);
        
        double remaining;
        remaining = 0;
        
        double tank;
        tank = 0;
        
        double tankarea;
        tankarea = 0;
        // This splits the volume across the parts. With a head of 0.1 and a cylinder of 1.0, a
        // volume of 0.05 gives `tankarea` 0.05. A volume of 0.5 gives 0.1 and `tank` 0.4. A volume
        // of 1.25 gives 0.1, 1.0 and `remaining` 0.15.
        if ((LiquidVolume <= HeadVolume)) {
            tankarea = LiquidVolume;
        }
        else if ((LiquidVolume <= (CylinderVolume + HeadVolume))) {
            tankarea = HeadVolume;
            tank = (LiquidVolume - HeadVolume);
        }
        else {
            tankarea = HeadVolume;
            tank = CylinderVolume;
            remaining = (LiquidVolume 
                        - CylinderVolume 
                        - HeadVolume);
        }
        
        System.Drawing.Drawing2D.GraphicsPath TopHead;
        TopHead = new System.Drawing.Drawing2D.GraphicsPath();
        // The top head is the upper half of a box that is the width wide and `EllipseRadius` tall.
        // `TopPoint` is its left end, at `HalfRadius` below the top, which is where the straight
        // walls start.
        TopHead.AddArc(0, 0, Inches, EllipseRadius, 180, 180);
        System.Drawing.PointF TopPoint;
        TopPoint = new System.Drawing.PointF(0, TopHead.GetLastPoint().Y);
        
        System.Drawing.Drawing2D.GraphicsPath RightSide;
        RightSide = new System.Drawing.Drawing2D.GraphicsPath();
        // This is the lower half of the top seam ellipse, centred on the wall top. The right wall
        // then runs down to `c`, and `RightBottom` is its foot.
        RightSide.AddArc(0, (TopHead.GetLastPoint().Y - HalfEllipseHeight), Inches, EllipseHeight, 180, -180);
        System.Drawing.PointF RightTop;
        RightTop = RightSide.GetLastPoint();
        RightSide.AddLine(RightTop.X, RightTop.Y, RightTop.X, c.ToImperialValue());
        System.Drawing.PointF RightBottom;
        RightBottom = RightSide.GetLastPoint();
        
        System.Drawing.Drawing2D.GraphicsPath LeftSide;
        LeftSide = new System.Drawing.Drawing2D.GraphicsPath();
        LeftSide.AddLine(0, TopPoint.Y, 0, c.ToImperialValue());
        System.Drawing.PointF BottomPoint;
        BottomPoint = LeftSide.GetLastPoint();
        // The bottom head is a lower-half ellipse centred on the wall foot (`BottomPoint.Y`), so
        // its depth below the walls is `HalfRadius`.
        LeftSide.AddArc(0, (BottomPoint.Y - HalfRadius), Inches, EllipseRadius, 180, -180);
        
        // Liquid shading begins in the bottom head, and its height there is in linear proportion
        // to its share of `HeadVolume`.
        if ((this.volumeInput.Convert(Measurements.VolumeType.CubicFeet) != 0)) {
            float HeadDepth;
            HeadDepth = (EllipseRadius / 2);
            
            float fillRatio;
            fillRatio = Convert.ToSingle((tankarea / HeadVolume));
            
            float Radius;
            Radius = (Inches / 2);
            
            float levelHeight;
            levelHeight = (HeadDepth * fillRatio);
            
            float chordX;
            // `chordX` is the right x where the surface meets the head ellipse. The ellipse has
            // half-width `Radius` and half-depth `HeadDepth`, and `levelHeight` is measured up
            // from the head's lowest point. At full height it equals the width, and at zero height
            // it equals `Radius`.
            chordX = Convert.ToSingle((Math.Sqrt((Math.Pow(Radius, 2) 
                            * (1 - (Math.Pow((levelHeight - HeadDepth), 2) / Math.Pow(HeadDepth, 2))))) + Radius));
            
            float elliptical;
            // `elliptical` is the angle, in degrees, of the surface point seen from the head
            // centre. `otherAngle` is the sweep from the left surface point, under the bottom, to
            // the right one.
            elliptical = Convert.ToSingle((Math.Atan(((HeadDepth - levelHeight) 
                            / (chordX - Radius))) * (180 / Math.PI)));
            
            float otherAngle;
            otherAngle = (180 - (2 * elliptical));
            
            using (System.Drawing.Drawing2D.GraphicsPath BottomLiquid = new System.Drawing.Drawing2D.GraphicsPath()) {
                // The arc starts just below the left end (180 - `elliptical`) and sweeps
                // counterclockwise to the right surface point. The line back to `Inches` -
                // `chordX` closes the liquid segment along the surface.
                BottomLiquid.AddArc(0, (BottomPoint.Y - HeadDepth), Inches, EllipseRadius, (180 - elliptical), -otherAngle);
                BottomLiquid.AddLine(BottomLiquid.GetLastPoint().X, BottomLiquid.GetLastPoint().Y, 
                        (Inches - chordX), BottomLiquid.GetLastPoint().Y);
                a.Graphics.FillPath(System.Drawing.Brushes.LightBlue, BottomLiquid);
            }
            if ((tank == 0)) {
                using (System.Drawing.Drawing2D.GraphicsPath lah = new System.Drawing.Drawing2D.GraphicsPath()) {
                    float lah1;
                    // The surface ellipse spans the chord `2*chordX - Inches`, and its height
                    // shrinks with the square of the chord's share of the width. For example, a
                    // width of 40 and `chordX` 35 give a chord of 30, a share of 0.75 and a height
                    // of 2.25.
                    lah1 = (Inches - ((Inches - chordX) * 2));
                    float lah2;
                    lah2 = (lah1 / Inches);
                    float lah3;
                    lah3 = ((lah1 * 0.1F) * lah2);
                    // The box's y is placed so that the ellipse centres on the surface line.
                    lah.AddArc((Inches - chordX), (BottomPoint.Y + HeadDepth - levelHeight - lah3 + (lah3 / 2)), 
                            lah1, lah3, (180 - elliptical), 360);
                    a.Graphics.DrawPath(System.Drawing.Pens.Gray, lah);
                    a.Graphics.FillPath(System.Drawing.Brushes.LightBlue, lah);
                }
            }
            else {
                float Height;
                // This gives the top of the cylinder surface ellipse's box. It is `TopPoint.Y`
                // plus the unfilled share of the wall span, minus half the ellipse height. For
                // example, `TopPoint.Y` 10, a span of 100, a fill of 0.25 and `HalfEllipseHeight`
                // 4 give 81, which centres the ellipse at 85.
                Height = (((BottomPoint.Y - TopPoint.Y) 
                            * (1 - (float)Math.Round((tank / CylinderVolume), 2))) 
                            + (HalfRadius - HalfEllipseHeight));
                
                System.Drawing.Drawing2D.GraphicsPath slice;
                slice = new System.Drawing.Drawing2D.GraphicsPath();
                slice.AddArc(0, Height, Inches, EllipseHeight, 180, 180);
                System.Drawing.PointF sliceEnd;
                sliceEnd = slice.GetLastPoint();
                a.Graphics.DrawPath(System.Drawing.Pens.LightBlue, slice);
                
                System.Drawing.Drawing2D.GraphicsPath column;
                column = new System.Drawing.Drawing2D.GraphicsPath();
                // The column covers the cylinder from the surface down and also the whole lower
                // half of the bottom head.
                column.AddLine(0, sliceEnd.Y, 0, RightBottom.Y);
                column.AddArc(0, (RightBottom.Y - HalfRadius), Inches, EllipseRadius, 180, -180);
                column.AddLine(RightBottom.X, RightBottom.Y, RightBottom.X, sliceEnd.Y);
                a.Graphics.FillPath(System.Drawing.Brushes.LightBlue, column);
                
                if ((remaining == 0)) {
                    using (System.Drawing.Drawing2D.GraphicsPath lst = new System.Drawing.Drawing2D.GraphicsPath()) {
                        lst.AddArc(0, Height, Inches, EllipseHeight, 180, 360);
                        a.Graphics.FillPath(System.Drawing.Brushes.LightBlue, lst);
                        a.Graphics.DrawPath(System.Drawing.Pens.Gray, lst);
                    }
                }
                else {
                    // The top head's share is capped at 1. The level is measured up from the
                    // head's base line, so this formula drops the offset used for the bottom head.
                    fillRatio = Convert.ToSingle((remaining / HeadVolume));
                    if ((fillRatio > 1)) {
                        fillRatio = 1;
                    }
                    levelHeight = (HeadDepth * fillRatio);
                    chordX = Convert.ToSingle((Math.Sqrt((Math.Pow(Radius, 2) 
                                    * (1 - (Math.Pow(levelHeight, 2) / Math.Pow(HeadDepth, 2))))) + Radius));
                    elliptical = Convert.ToSingle((Math.Atan((levelHeight / (chordX - Radius))) * (180 / Math.PI)));
                    using (System.Drawing.Drawing2D.GraphicsPath RightEllArc = new System.Drawing.Drawing2D.GraphicsPath()) {
                        // The path goes from the head's left end up to the left surface point. The
                        // next arc starts at the right surface point and continues to the right
                        // end, and `AddArc`'s joining segment forms the surface chord. `FillPath`
                        // closes the path along the base line.
                        RightEllArc.AddArc(0, 0, Inches, EllipseRadius, 180, elliptical);
                        RightEllArc.AddLine(RightEllArc.GetLastPoint().X, RightEllArc.GetLastPoint().Y, 
                                (Inches - chordX), RightEllArc.GetLastPoint().Y);
                        RightEllArc.AddArc(0, 0, Inches, EllipseRadius, (360 - elliptical), elliptical);
                        a.Graphics.FillPath(System.Drawing.Brushes.LightBlue, RightEllArc);
                    }
                    float outerR;
                    // When the top head is full, `levelHeight` equals `HeadDepth`, `chordX` equals
                    // `Radius`, and the angle becomes 90°. The chord width is then 0, so the check
                    // below skips the surface ellipse.
                    outerR = (Inches - ((Inches - chordX) * 2));
                    float figure;
                    figure = (outerR / Inches);
                    float stuff;
                    stuff = ((outerR * 0.1F) * figure);
                    if ((stuff > 0)) {
                        using (System.Drawing.Drawing2D.GraphicsPath ellArc = new System.Drawing.Drawing2D.GraphicsPath()) {
                            // `TopPoint.Y` is the top head's base line. Subtracting `levelHeight`
                            // and half of `stuff` centres the ellipse on the surface.
                            ellArc.AddArc((Inches - chordX), (TopPoint.Y - levelHeight - stuff + (stuff / 2)), outerR, stuff, 0, 360);
                            a.Graphics.DrawPath(System.Drawing.Pens.Gray, ellArc);
                            a.Graphics.FillPath(System.Drawing.Brushes.LightBlue, ellArc);
                        }
                    }
                }
            }
        }
        // The outlines are drawn after all fills so that liquid never hides them.
        a.Graphics.DrawPath(System.Drawing.Pens.Black, TopHead);
        a.Graphics.DrawPath(System.Drawing.Pens.Black, LeftSide);
        a.Graphics.DrawPath(System.Drawing.Pens.Black, RightSide);
        
        // The upper halves of both seam ellipses use `outlinePen`. The bottom seam's lower half is
        // added in black, while the top seam's lower half comes from `RightSide`.
        a.Graphics.DrawArc(this.outlinePen, 0, (TopPoint.Y - HalfEllipseHeight), Inches, 
                EllipseHeight, 180, 180);
        a.Graphics.DrawArc(this.outlinePen, 0, (BottomPoint.Y - HalfEllipseHeight), Inches, 
                EllipseHeight, 180, 180);
        a.Graphics.DrawArc(System.Drawing.Pens.Black, 0, (BottomPoint.Y - HalfEllipseHeight), Inches, 
                EllipseHeight, 180, -180);
    }
}
