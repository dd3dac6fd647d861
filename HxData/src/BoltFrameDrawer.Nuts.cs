using System;
using System.Collections.Generic;
using System.Drawing;

public partial class BoltFrameDrawer : TableRenderer<DefaultSettings>
{
    /// <summary>
    /// Draws the flange symbols of the elbow mounts. D and C sit on the left column at (Width −
    /// MarkerOffset) / 2, A and B on the right column at (Width + MarkerOffset) / 2. D and A share the upper row
    /// Height − TickOffset − TickSize, C and B the lower row Height − TickOffset. Example: Width 400 and MarkerOffset 100 put
    /// the columns at 150 and 250. Mounts that are null or not elbows are skipped.
    /// </summary>
    private void DrawNozzles(Point p, Graphics g)
    {
        // doesExTop is the x of the left nozzle column, (Width − MarkerOffset) / 2, plus two scaled units.
        // Every elbow mount below is stretched to reach it.
        var startX = barLayout.Width.ToAlternateValue() / 2 - Settings.MarkerOffset.ToAlternateValue() / 2 + Measurement2.ScaleUpInt(2);
        var doesExTop = new Measurement2(startX, DimensionUnit.Pixel);

        var hasTop = barLayout.MountD != null;
        if (hasTop && barLayout.MountD.IsElbow)
        {
            // The elbow's Length is only ever lengthened, until NominalSize × 1.5 + Length reaches
            // doesExTop, and never shortened. The new Length is written back to the mount and
            // stays after drawing. Example: doesExTop 120, NominalSize 40 and Length 30 give 90 <
            // 120, so Length becomes 60.
            if (doesExTop.ToAlternateValue() > barLayout.MountD.NominalSize.ToAlternateValue() * 1.5f + barLayout.MountD.Length.ToAlternateValue())
            {
                barLayout.MountD.Length = new Measurement2(doesExTop.ToAlternateValue() - barLayout.MountD.NominalSize.ToAlternateValue() * 1.5f, DimensionUnit.Pixel);
            }

            var tPt = p + new Size(
                (int)((barLayout.Width.ToAlternateValue() - Settings.MarkerOffset.ToAlternateValue()) / 2),
                (int)(barLayout.Height.ToAlternateValue() - (Settings.TickOffset.ToAlternateValue() + Settings.TickSize.ToAlternateValue()))
            );
            barLayout.MountD.DrawSlipOnSymbol(BoltSide.Top, tPt, g);
        }

        var hasLeft = barLayout.MountA != null;
        if (hasLeft && barLayout.MountA.IsElbow)
        {
            if (doesExTop.ToAlternateValue() > barLayout.MountA.NominalSize.ToAlternateValue() * 1.5f + barLayout.MountA.Length.ToAlternateValue())
            {
                barLayout.MountA.Length = new Measurement2(doesExTop.ToAlternateValue() - barLayout.MountA.NominalSize.ToAlternateValue() * 1.5f, DimensionUnit.Pixel);
            }

            var ltPt = p + new
                Size(
                (int)(barLayout.Width.ToAlternateValue() - (barLayout.Width.ToAlternateValue() - Settings.MarkerOffset.ToAlternateValue()) / 2),
                (int)(barLayout.Height.ToAlternateValue() - (Settings.TickOffset.ToAlternateValue() + Settings.TickSize.ToAlternateValue()))
                );
            barLayout.MountA.DrawWeldNeckSymbol(BoltSide.Top, ltPt, g);
        }

        var hasBottom = (barLayout.MountC != null);
        if (hasBottom && barLayout.MountC.IsElbow)
        {

            if (doesExTop.ToAlternateValue() > barLayout.MountC.NominalSize.ToAlternateValue() * 1.5f + barLayout.MountC.Length.ToAlternateValue())
            {
                barLayout.MountC.Length = new Measurement2(doesExTop.ToAlternateValue() - barLayout.MountC.NominalSize.ToAlternateValue() * 1.5f, DimensionUnit.Pixel);
            }

            var uPt = p + new
                Size(
                    (int)((barLayout.Width.ToAlternateValue() - Settings.MarkerOffset.ToAlternateValue()) / 2),
                    (int)(barLayout.Height.ToAlternateValue() - Settings.TickOffset.ToAlternateValue())
                );
            barLayout.MountC.DrawSlipOnSymbol(BoltSide.Bottom, uPt, g);
        }

        var hasRight = barLayout.MountB != null;
        if (hasRight && barLayout.MountB.IsElbow)
        {
            if (doesExTop.ToAlternateValue() > barLayout.MountB.NominalSize.ToAlternateValue() * 1.5f + barLayout.MountB.Length.ToAlternateValue())
            {
                barLayout.MountB.Length = new Measurement2(doesExTop.ToAlternateValue() - barLayout.MountB.NominalSize.ToAlternateValue() * 1.5f, DimensionUnit.Pixel);
            }

            var rPt = p + new
                Size(
                    (int)(barLayout.Width.ToAlternateValue() - (barLayout.Width.ToAlternateValue() - Settings.MarkerOffset.ToAlternateValue()) / 2),
                    (int)(barLayout.Height.ToAlternateValue() - Settings.TickOffset.ToAlternateValue())
                );
            barLayout.MountB.DrawWeldNeckSymbol(BoltSide.Bottom, rPt, g);
        }
    }

    protected virtual void DrawNuts(Point p, Graphics g)
    {
        var noNut = barLayout.BoltCount;

        // changeTableY and nutTableY are DefaultSize and ThumbPosition each plus half of Diameter. TableBoundTable is TickOffset
        // minus nutTableY and serves as the end margin in the spacing below.
        Measurement2 changeTableY = new Measurement2(this.Settings.DefaultSize.ToDisplayValue() + barLayout.BoltSetItem.Diameter.ToDisplayValue() / 2, DimensionUnit.Inch),
            nutTableY = new Measurement2(this.Settings.ThumbPosition.ToDisplayValue() + barLayout.BoltSetItem.Diameter.ToDisplayValue() / 2, DimensionUnit.Inch),
            TableBoundTable = new Measurement2(this.Settings.TickOffset.ToDisplayValue() - nutTableY.ToDisplayValue(), DimensionUnit.Inch);

        int noStep;
        //  提取出第一橦材螺栓、螺帽的位置
        if (this.layout.Width > 2)
        {
            // Corner nuts: left x is PreferredSize + Diameter/2 from p, right x the same distance in from the far
            // edge. Top y is DefaultSize + Diameter/2, and bottom y sits ThumbPosition + Diameter/2 above Height. With
            // layout.Width 2 or less, only the Horizontal style repeats these four. Vertical with
            // Width exactly 2 draws one nut centred at top and one at bottom, and narrower
            // Vertical draws no end nuts. Any other style throws.
            var pNutLUp = Point.Add(p, new Size(
                (int)(this.Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                (int)(this.Settings.DefaultSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2)));
            // Each groove is drawn before its nut, because the groove paints white rectangles and
            // the nut must lie on top where they overlap.
            this.DrawBoltGroove(BoltSide.Left, pNutLUp, g);
            barLayout.BoltSetItem.DrawCircle(pNutLUp, g);

            var pNutRUp = Point.Add(p, new Size(
                (int)(barLayout.Width.ToAlternateValue() - this.Settings.PreferredSize.ToAlternateValue() - barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                (int)(this.Settings.DefaultSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2)));
            this.DrawBoltGroove(BoltSide.Right, pNutRUp, g);
            barLayout.BoltSetItem.DrawCircle(pNutRUp, g);

            var pNutLDn = Point.Add(p, new Size(
                (int)(this.Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                (int)(barLayout.Height.ToAlternateValue() - (this.Settings.ThumbPosition.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2))));
            this.DrawBoltGroove(BoltSide.Left, pNutLDn, g);
            barLayout.BoltSetItem.DrawCircle(pNutLDn, g);

            var pNutRDn = Point.Add(p, new Size(
                (int)(barLayout.Width.ToAlternateValue() - this.Settings.PreferredSize.ToAlternateValue() - barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                (int)(barLayout.Height.ToAlternateValue() - (this.Settings.ThumbPosition.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2))));
            this.DrawBoltGroove(BoltSide.Right, pNutRDn, g);
            barLayout.BoltSetItem.DrawCircle(pNutRDn, g);
        }
        else
        {
            switch (SketchRenderer.SketchStyle)
            {
                case Alignment.Horizontal:
                    {
                        var pNutLUp = Point.Add(p, new Size(
                            (int)(this.Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                            (int)(this.Settings.DefaultSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2)));
                        this.DrawBoltGroove(BoltSide.Left, pNutLUp, g);
                        barLayout.BoltSetItem.DrawCircle(pNutLUp, g);

                        var pNutRUp = Point.Add(p, new Size(
                            (int)(barLayout.Width.ToAlternateValue() - this.Settings.PreferredSize.ToAlternateValue() - barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                            (int)(this.Settings.DefaultSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2)));
                        this.DrawBoltGroove(BoltSide.Right, pNutRUp, g);
                        barLayout.BoltSetItem.DrawCircle(pNutRUp, g);

                        var pNutLDn = Point.Add(p, new Size(
                            (int)(this.Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                            (int)(barLayout.Height.ToAlternateValue() - (this.Settings.ThumbPosition.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2))));
                        this.DrawBoltGroove(BoltSide.Left, pNutLDn, g);
                        barLayout.BoltSetItem.DrawCircle(pNutLDn, g);

                        var pNutRDn = Point.Add(p, new Size(
                            (int)(barLayout.Width.ToAlternateValue() - this.Settings.PreferredSize.ToAlternateValue() - barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                            (int)(barLayout.Height.ToAlternateValue() - (this.Settings.ThumbPosition.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2))));
                        this.DrawBoltGroove(BoltSide.Right, pNutRDn, g);
                        barLayout.BoltSetItem.DrawCircle(pNutRDn, g);
                        break;
                    }

                case Alignment.Vertical:
                    if (this.layout.Width == 2)
                    {
                        var pNutUp = Point.Add(p, new Size(
                            (int)(barLayout.Width.ToAlternateValue() / 2),
                            (int)(this.Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2)));
                        // BoltSide.Top and BoltSide.Bottom grooves are drawn only when Alignment is neither
                        // Straight nor Slotted; those two modes throw for them.
                        this.DrawBoltGroove(BoltSide.Top, pNutUp, g);
                        barLayout.BoltSetItem.DrawCircle(pNutUp, g);

                        // In Offset mode the bottom nut is raised by 6.2% of the frame height.
                        // Example: Height 500 raises it by 31.
                        var raise = new Measurement2(barLayout.Height.ToDisplayValue() * 0.062f, DimensionUnit.Inch);
                        Point pNutDn;
                        if (this.Settings.FooterKind != ArrangementMode.Offset)
                        {
                            pNutDn = Point.Add(p, new Size(
                                (int)(barLayout.Width.ToAlternateValue() / 2),
                                (int)(barLayout.Height.ToAlternateValue() - (this.Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2))));
                        }
                        else
                        {
                            pNutDn = Point.Add(p, new Size(
                                (int)(barLayout.Width.ToAlternateValue() / 2),
                                (int)(barLayout.Height.ToAlternateValue() - raise.ToAlternateValue() - (this.Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2))));
                        }
                        this.DrawBoltGroove(BoltSide.Bottom, pNutDn, g);
                        barLayout.BoltSetItem.DrawCircle(pNutDn, g);
                    }
                    break;

                default:
                    throw new Exception(StringTable.Tne(110902));
            }
        }

        float Surplus_Len = 0f;
        // More than 99 bolts reserves three extra Clearance lengths. That shortens mHeight and
        // makes the pinned-pair branch below more likely.
        if (noNut > 99)
        {
            Surplus_Len = changeTableY.ToAlternateValue() + nutTableY.ToAlternateValue() + barLayout.Clearance.ToAlternateValue() * 3;
        }
        else
        {
            Surplus_Len = changeTableY.ToAlternateValue() + nutTableY.ToAlternateValue();
        }

        float mHeight = barLayout.Height.ToAlternateValue() - Surplus_Len;
        // noStep counts the bolts on each side between the two end bolts. When it is zero or
        // negative the evenly spaced loops draw nothing, and a float division by zero gives an
        // infinite step instead of throwing.
        noStep = (noNut - 2);                              //  杆件螺栓數量
        float noStepHeight = mHeight / (noStep + 1);       //  var step height

        Measurement2 caseVerticalPadding;

        switch (this.Settings.HeaderKind)
        {
            case ArrangementMode.Staggered: caseVerticalPadding = new Measurement2(barLayout.BoltSetItem.Diameter.ToAlternateValue() * 1.5f, DimensionUnit.Pixel); break;
            default: caseVerticalPadding = new Measurement2(0f, DimensionUnit.Pixel); break;
        }


        // The spacing from the full frame height only picks a branch. When it is less than two
        // TableBoundTable lengths, one extra pair is pinned just above the TickOffset band and the rest
        // are spread over TickSize minus that margin at each end. Otherwise they are spread over TickSize
        // plus the margin. Both branches recompute noStepHeight, so the value above never
        // positions a nut.
        if (noStepHeight < 2 * TableBoundTable.ToAlternateValue())
        {
            var pNutUp_ext = Point.Add(p, new Size(
                (int)(Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                (int)(barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue() - TableBoundTable.ToAlternateValue())));
            this.DrawBoltGroove(BoltSide.Left, pNutUp_ext, g);
            barLayout.BoltSetItem.DrawCircle(pNutUp_ext, g);

            var pNutDn_ext = Point.Add(p, new Size(
                (int)(barLayout.Width.ToAlternateValue() - this.Settings.PreferredSize.ToAlternateValue() - barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                (int)(barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue() - TableBoundTable.ToAlternateValue())));
            this.DrawBoltGroove(BoltSide.Right, pNutDn_ext, g);
            barLayout.BoltSetItem.DrawCircle(pNutDn_ext, g);

            // One bolt goes to the pinned pair, so the loop runs once less and divides by noStep
            // rather than noStep + 1. The last nut then lands on Height − TickOffset − TickSize +
            // TableBoundTable. Example: Height 1000, TickOffset 100, TickSize 600, TableBoundTable 20 and
            // noStep 4 after this line give a step of 140, the pinned pair at y 880 and loop nuts
            // at 740, 600, 460 and 320.
            noStep -= 1;
            mHeight = Settings.TickSize.ToAlternateValue() - 2 * TableBoundTable.ToAlternateValue();
            noStepHeight = mHeight / noStep;

            for (var i = 1; i <= noStep; i++)
            {
                // In Staggered mode every nut but the last in this loop is inset 1.5 × Diameter toward
                // the middle, and the padding is added to x only. Resetting it here keeps the last
                // pair in line with the corner nuts.
                if (i == noStep)
                {
                    caseVerticalPadding = new Measurement2(0f, DimensionUnit.Pixel);
                }

                var pNutUp = Point.Add(p, new Size(
                    (int)(Settings.PreferredSize.ToAlternateValue() + caseVerticalPadding.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                    (int)(barLayout.Height.ToAlternateValue() - (Settings.TickOffset.ToAlternateValue() + TableBoundTable.ToAlternateValue()) - i * noStepHeight)));
                var pNutDn = Point.Add(p, new Size(
                    (int)(barLayout.Width.ToAlternateValue() - Settings.PreferredSize.ToAlternateValue() - caseVerticalPadding.ToAlternateValue() - barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                    (int)(barLayout.Height.ToAlternateValue() - (Settings.TickOffset.ToAlternateValue() + TableBoundTable.ToAlternateValue()) - i * noStepHeight)));

                this.DrawBoltGroove(BoltSide.Left, pNutUp, g);
                barLayout.BoltSetItem.DrawCircle(pNutUp, g);
                this.DrawBoltGroove(BoltSide.Right, pNutDn, g);
                barLayout.BoltSetItem.DrawCircle(pNutDn, g);

            }

            return;
        }

        // Example: TickSize 600, TableBoundTable 20 and noStep 3 give a step of 640 / 4 = 160, so the
        // side nuts sit 160, 320 and 480 above Height − DefaultSize.
        mHeight = Settings.TickSize.ToAlternateValue() + 2 * TableBoundTable.ToAlternateValue();
        noStepHeight = mHeight / (noStep + 1);

        for (var i = 1; i <= noStep; i++)
        {
            var pNutUp = Point.Add(p,
                  new Size(
                      (int)(Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                      (int)(barLayout.Height.ToAlternateValue() - this.Settings.DefaultSize.ToAlternateValue() - i * noStepHeight)
                  ));
            DrawBoltGroove(BoltSide.Left, pNutUp, g);
            barLayout.BoltSetItem.DrawCircle(pNutUp, g);

            var pNutDn = Point.Add(p,
                  new Size(
                      (int)(barLayout.Width.ToAlternateValue() - this.Settings.PreferredSize.ToAlternateValue() - barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                      (int)(barLayout.Height.ToAlternateValue() - this.Settings.DefaultSize.ToAlternateValue() - i * noStepHeight)
                  ));
            DrawBoltGroove(BoltSide.Right, pNutDn, g);
            barLayout.BoltSetItem.DrawCircle(pNutDn, g);

        }
    }

    /// <summary>
    /// Returns the y of each bolt along the frame height. The first is DefaultSize + Diameter/2, the last Height
    /// − (ThumbPosition + Diameter/2), with BoltCount − 2 points evenly spaced between. Example: Diameter 20, DefaultSize 50, ThumbPosition
    /// 50, Height 1000 and BoltCount 6 give 60, 236, 412, 588, 764 and 940. Reads Geometry rather
    /// than barLayout.
    /// </summary>
    internal virtual List<Single> CreateNutsPoints()
    {
        float mboxStart = default;
        float mboxEnd = default;
        float leftY = default;

        var calculateBind = new List<Single>();

        void refreshRefPoint()
        {
            leftY = this.Geometry.BoltSetItem.Diameter.ToAlternateValue() / 2;
            mboxStart = this.Settings.DefaultSize.ToAlternateValue() + leftY;
            mboxEnd = this.Geometry.Height.ToAlternateValue() - (this.Settings.ThumbPosition.ToAlternateValue() + leftY);
        }

        refreshRefPoint();

        calculateBind.Add(mboxStart);

        var len = Geometry.BoltCount - 2;      //  需處理的中節段螺栓數量
        // Math.Abs keeps the step positive, so the points always grow from mboxStart even if
        // mboxEnd is smaller.
        var flexPoint = Math.Abs(mboxStart - mboxEnd) / (len + 1);

        for (var i = 1; i <= len; i++)
        {
            calculateBind.Add(mboxStart + flexPoint * i);
        }

        calculateBind.Add(mboxEnd);

        // A positive Gap moves the points next to each end inward and respaces those between. The
        // first and last points never move, and with fewer than four bolts, where no two points
        // sit between them, the even spacing stays.
        if (this.Settings.Gap.ToAlternateValue() > 0 && len > 1)
        {
            // Example with Gap 40 and BoltCount 8 on the values above: 60, 80, 110, 370, 630,
            // 890, 920, 940. The second point from each end is Gap/2 in. The third is Gap + leftY
            // in, and the loop rewrites Count − 3 with the same MBoxEnd. With five bolts the third
            // from each end is the middle point, which keeps its even place midway.
            if (this.Settings.Gap.Anchor == AnchorKind.BothEnds)
            {
                float rightUp, rightBottom;

                float MBoxStepFlex, MBoxStart, MBoxEnd;

                MBoxStart = mboxStart + this.Settings.Gap.ToAlternateValue() + leftY;
                MBoxEnd = mboxEnd - this.Settings.Gap.ToAlternateValue() - leftY;
                MBoxStepFlex = Math.Abs(MBoxStart - MBoxEnd) / (len - 3);

                if (len > 3)
                {
                    calculateBind[2] = MBoxStart;
                    calculateBind[calculateBind.Count - 3] = MBoxEnd;
                }

                for (var i = 1; i <= len - 3; i++)
                {
                    calculateBind[i + 2] = MBoxStart + MBoxStepFlex * i;
                }

                rightUp = mboxStart + this.Settings.Gap.ToAlternateValue() / 2;
                rightBottom = mboxEnd - this.Settings.Gap.ToAlternateValue() / 2;

                calculateBind[1] = rightUp;
                calculateBind[calculateBind.Count - 2] = rightBottom;
            }
            else
            {
                // Example with Gap 40 and BoltCount 6: 60, 100, 366.7, 633.3, 900, 940. The second
                // and second-to-last points move Gap inward, and the points between are evenly
                // spread across that span.
                float MBoxStepFlex, MBoxStart, MBoxEnd;

                MBoxStart = mboxStart + this.Settings.Gap.ToAlternateValue();
                MBoxEnd = mboxEnd - this.Settings.Gap.ToAlternateValue();
                MBoxStepFlex = Math.Abs(MBoxStart - MBoxEnd) / (len - 1);

                calculateBind[1] = MBoxStart;
                calculateBind[calculateBind.Count - 2] = MBoxEnd;

                for (var i = 1; i <= (len - 2); i++)
                {
                    calculateBind[i + 1] = MBoxStart + MBoxStepFlex * i;
                }

            }
        }

        return calculateBind;
    }

    /// <summary>
    /// Draws the groove joining a nut to the frame, shaped by Alignment. nutP is the nut centre. Left and
    /// Right shapes reach PreferredSize + Diameter/2 outward from it, which is the frame edge for nuts placed by
    /// DrawNuts without stagger padding.
    /// </summary>
    protected virtual void DrawBoltGroove(BoltSide direction, Point nutP, Graphics g)
    {
        var e_StageType = this.Settings.Alignment;

        if (e_StageType == AlignmentMode.Straight)
        {
            // nutWidth is in inches and is scaled at each use. It sets the height of this groove
            // at the frame edge.
            float nutWidth = 10f;

            switch (direction)
            {
                case BoltSide.Left:
                    {
                        // startPt lands on the frame edge for a corner nut. The two lines start
                        // nutWidth apart on that edge and meet at the nut's outer side, nutP.x −
                        // Diameter/2, level with nutP.
                        var startPt = Point.Subtract(
                            nutP,
                            new Size((int)(Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2), (int)Measurement2.ConvertInchesToScaled(nutWidth / 2))
                        );

                        var renderBound = new Rectangle(
                            Point.Subtract(startPt, new Size(2, 0)),
                            new Size((int)(barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2), (int)Measurement2.ConvertInchesToScaled(nutWidth))
                        );
                        var endPt = Point.Add(startPt, new Size(0, (int)Measurement2.ConvertInchesToScaled(nutWidth)));

                        g.FillRectangle(Brushes.White, renderBound);
                        g.DrawLine(
                            Pens.Black,
                            startPt,
                            Point.Add(startPt, new Size((int)Settings.PreferredSize.ToAlternateValue(), (int)Measurement2.ConvertInchesToScaled(nutWidth * 0.5f)))
                        );
                        g.DrawLine(
                            Pens.Black,
                            endPt,
                            Point.Add(endPt, new Size((int)Settings.PreferredSize.ToAlternateValue(), -(int)Measurement2.ConvertInchesToScaled(nutWidth * 0.5f)))
                        );
                        return;
                    }
                case BoltSide.Right:
                    {
                        // Mirror of the Left case: the lines meet at nutP.x + Diameter/2, level with
                        // nutP.
                        var startPt = Point.Add(
                            nutP,
                            new Size((int)(Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2), -(int)Measurement2.ConvertInchesToScaled(nutWidth / 2))
                        );

                        var renderBound = new Rectangle(
                            Point.Subtract(startPt, new Size(2, 0)),
                            new Size((int)(barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2), (int)Measurement2.ConvertInchesToScaled(nutWidth))
                        );
                        var endPt = Point.Add(startPt, new Size(0, (int)Measurement2.ConvertInchesToScaled(nutWidth)));

                        g.FillRectangle(Brushes.White, renderBound);
                        g.DrawLine(
                            Pens.Black,
                            startPt,
                            Point.Add(startPt, new Size(-(int)Settings.PreferredSize.ToAlternateValue(), (int)Measurement2.ConvertInchesToScaled(nutWidth * 0.5f)))
                        );
                        g.DrawLine(
                            Pens.Black,
                            endPt,
                            Point.Subtract(endPt, new Size((int)Settings.PreferredSize.ToAlternateValue(), (int)Measurement2.ConvertInchesToScaled(nutWidth * 0.5f)))
                        );
                        return;
                    }

                default:
                    throw new Exception(StringTable.Tne(110996));
            }
        }
        else if (e_StageType == AlignmentMode.Slotted)
        {
            // Here the groove is a slot as tall as the nut: two horizontal lines at nutP.y ±
            // Diameter/2, running from the frame edge to the nut centre.
            var nutWidth = barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2;

            switch (direction)
            {
                case BoltSide.Left:
                    {
                        g.FillRectangle(Brushes.White,
                            new Rectangle(Point.Add(nutP,
                                new Size(
                                    -(int)(2 + Settings.PreferredSize.ToAlternateValue() + nutWidth),
                                    -(int)nutWidth
                                )),
                                new Size(
                                    (int)nutWidth,
                                    (int)barLayout.BoltSetItem.Diameter.ToAlternateValue()
                            ))
                        );

                        g.DrawLine(Pens.Black,
                            Point.Subtract(nutP,
                                new Size(
                                    (int)(Settings.PreferredSize.ToAlternateValue() + nutWidth),
                                    (int)nutWidth
                                )
                            ),
                            Point.Subtract(nutP, new Size(
                                0,
                                (int)nutWidth
                            )));

                        g.DrawLine(Pens.Black,
                            Point.Subtract(nutP,
                                new Size(
                                    (int)(Settings.PreferredSize.ToAlternateValue() + nutWidth),
                                    -(int)nutWidth
                                )
                            ),
                            Point.Add(nutP, new Size(
                                0,
                                (int)nutWidth
                            )));

                        break;
                    }
                case BoltSide.Right:
                    {

                        g.FillRectangle(Brushes.White,
                            new Rectangle(Point.Add(nutP,
                                new Size(
                                    (int)(Settings.PreferredSize.ToAlternateValue() + nutWidth - 1),
                                    -(int)nutWidth
                                )),
                                new Size(
                                    (int)nutWidth,
                                    (int)barLayout.BoltSetItem.Diameter.ToAlternateValue()
                            ))
                        );

                        g.DrawLine(Pens.Black,
                            Point.Add(nutP,
                                new Size(
                                    (int)(Settings.PreferredSize.ToAlternateValue() + nutWidth),
                                    -(int)nutWidth
                                )
                            ),
                            Point.Subtract(nutP, new Size(
                                0,
                                (int)nutWidth
                            )));

                        g.DrawLine(Pens.Black,
                            Point.Add(nutP,
                                new Size(
                                    (int)(Settings.PreferredSize.ToAlternateValue() + nutWidth),
                                    (int)nutWidth
                                )
                            ),
                            Point.Add(nutP, new Size(
                                0,
                                (int)nutWidth
                            )));
                        break;


                    }

                default: throw new Exception(StringTable.Tne(110996));
            }

        }
        else
        {


            switch (direction)
            {
                case BoltSide.Left:
                    {

                        #region
                        g.FillRectangle(Brushes.White,
                            new Rectangle(Point.Add(nutP,
                                new Size(
                                    -(int)(2 + Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                                    -(int)(barLayout.BoltSetItem.Diameter.ToAlternateValue())
                                )),
                                new Size(
                                    (int)(barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                                    (int)barLayout.BoltSetItem.Diameter.ToAlternateValue()
                            )));
                        // The upper line runs from Diameter above nutP at the frame edge to Diameter/4 above
                        // the nut centre. The lower one runs from level with nutP to Diameter/4 below
                        // it.
                        g.DrawLine(Pens.Black,
                            Point.Subtract(nutP,
                                new Size(
                                    (int)(Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                                    (int)barLayout.BoltSetItem.Diameter.ToAlternateValue()
                                )),
                            Point.Add(nutP, new Size(
                                0,
                                -(int)(barLayout.BoltSetItem.Diameter.ToAlternateValue() / 4)
                            )));
                        g.DrawLine(Pens.Black,
                            Point.Subtract(nutP,
                                new Size(
                                    (int)(Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                                    0
                                )),
                            Point.Add(nutP, new Size(
                                0,
                                (int)(barLayout.BoltSetItem.Diameter.ToAlternateValue() / 4)
                            )));
                        break;
                        #endregion
                    }
                case BoltSide.Right:
                    {
                        #region
                        g.FillRectangle(Brushes.White,
                            new Rectangle(Point.Add(nutP,
                                new Size(
                                    (int)(Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2 - 1),
                                    -(int)(barLayout.BoltSetItem.Diameter.ToAlternateValue())
                                )),
                                new Size(
                                    (int)(barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                                    (int)barLayout.BoltSetItem.Diameter.ToAlternateValue()
                            )));

                        // Subtracting a negative width moves right, which mirrors the Left case.
                        g.DrawLine(Pens.Black,
                            Point.Subtract(nutP,
                                new Size(
                                    -(int)(Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                                    (int)barLayout.BoltSetItem.Diameter.ToAlternateValue()
                                )),
                            Point.Add(nutP, new Size(
                                0,
                                -(int)(barLayout.BoltSetItem.Diameter.ToAlternateValue() / 4)
                            )));

                        g.DrawLine(Pens.Black,
                            Point.Subtract(nutP,
                                new Size(
                                    -(int)(Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                                    0
                                )),
                            Point.Add(nutP, new Size(
                                0,
                                (int)(barLayout.BoltSetItem.Diameter.ToAlternateValue() / 4)
                            )));
                        break;
                        #endregion
                    }
                case BoltSide.Top:
                    {
                        #region
                        // The rectangle is Diameter wide and 2 × Diameter tall and ends at the nut centre.
                        // The next fill is inset one pixel on each side and shifted 10 up, so it
                        // erases the top edge and leaves the sides and bottom edge.
                        g.DrawRectangle(Pens.Black,
                            new Rectangle(
                            Point.Add(nutP,
                                new Size(
                                    -(int)(barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                                    -(int)(barLayout.BoltSetItem.Diameter.ToAlternateValue() * 2)
                                )),
                            new Size(
                                (int)barLayout.BoltSetItem.Diameter.ToAlternateValue(),
                                (int)(barLayout.BoltSetItem.Diameter.ToAlternateValue() * 2)
                            )
                        ));

                        g.FillRectangle(Brushes.White,
                            new Rectangle(Point.Add(nutP,
                                new Size(
                                    -(int)(barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2) + 1,
                                    -(int)(barLayout.BoltSetItem.Diameter.ToAlternateValue() * 2) - 10
                                )),
                                new Size(
                                    (int)barLayout.BoltSetItem.Diameter.ToAlternateValue() - 2,
                                    (int)(barLayout.BoltSetItem.Diameter.ToAlternateValue() * 2)
                        )
                        ));

                        // For a top nut placed PreferredSize + Diameter/2 below p, this is a 9-pixel band from 10
                        // to 1 pixels above p's y, 8 × Diameter wide and centred on the nut.
                        g.FillRectangle(Brushes.White, new Rectangle(
                            Point.Add(nutP, new Size(
                                -(int)(barLayout.BoltSetItem.Diameter.ToAlternateValue() * 4),
                               -(int)(Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2 + 10)
                            )),
                            new Size(
                                (int)(barLayout.BoltSetItem.Diameter.ToAlternateValue() * 8),
                                9
                            )
                        ));
                        break;
                        #endregion
                    }
                case BoltSide.Bottom:
                    {
                        // For a nut PreferredSize + Diameter/2 above the bottom edge, this rectangle runs from
                        // the nut centre to 3 pixels past that edge. The two fills that follow
                        // clear its top and bottom edges between the sides, leaving only the two
                        // side lines.
                        g.DrawRectangle(Pens.Black,
                            new Rectangle(
                                Point.Add(nutP,
                                    new Size(
                                        -(int)(barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2),
                                        0
                                    )),
                                new Size(
                                    (int)(barLayout.BoltSetItem.Diameter.ToAlternateValue()),
                                    (int)(Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2 + 3)
                                )
                        ));
                        g.FillRectangle(Brushes.White,
                            new Rectangle(
                                Point.Add(nutP,
                                    new Size(
                                        -(int)(barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2) + 1,
                                        0
                                    )),
                                new Size(
                                    (int)(barLayout.BoltSetItem.Diameter.ToAlternateValue()) - 2,
                                    (int)(Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2) + 2
                                )
                        ));
                        g.FillRectangle(Brushes.White, new Rectangle(
                                Point.Add(nutP,
                                    new Size(
                                        -(int)(barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2) - 2,
                                        (int)(Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2) + 2
                                    )),
                                new Size(
                                    (int)(barLayout.BoltSetItem.Diameter.ToAlternateValue() + 5),
                                    3
                                )
                        ));
                        break;
                    }

                default:
                    throw new Exception(StringTable.Tne(110996));
            }
        }
    }
}
