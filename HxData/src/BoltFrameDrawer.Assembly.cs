/*
 * Draws a bolt-frame assembly and its parts in black outline with GDI+, measuring every position
 * from a caller-supplied origin, topPoint or barPoint. Lengths come from Measurement2 values
 * converted with ToAlternateValue or ScaleUp and cast to int, so fractions are truncated before
 * drawing. DrawAssembly is the main sequence: it paints the outer and moving frames, chooses
 * supports, markers and the flange symbol from Settings.Direction, Mode and Style, then draws
 * either a back post or a spindle and nut, and finishes with MeasureLabelSpacing. DrawHangerBody,
 * DrawSpringSupport, DrawBracketOutline and DrawBackPostBar each draw one sub-assembly from the
 * Settings, Geometry and barLayout state they share with DrawAssembly. Shapes are drawn in call
 * order, so later shapes drawn with FillRectangle in white cover parts of earlier ones.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


public partial class BoltFrameDrawer : TableRenderer<DefaultSettings>
{

    /// <summary>
    /// Draws the guide bars of a hanger body, the optional compact decorations and flange plates
    /// with bolts, and the lower bar. The vertical offset of the upper parts below barPoint is
    /// RightMargin. boltCount matters only for the Plate flange mode, where 1 or 2 draws bolts and
    /// any other value draws none.
    /// </summary>
    internal virtual void DrawHangerBody(Point topPoint, Point barPoint, Graphics graphics, int boltCount)
    {
        int offset = (int)this.Settings.RightMargin.ToAlternateValue();
        // The stub starts one Thickness right of barPoint and RightMargin below it, is 0.5 scaled
        // units wide and SeparatorWidth tall.
        Rectangle upperStub = new Rectangle(Point.Add(barPoint, new Size((int)this.Geometry.Thickness.ToAlternateValue(), offset)), new Size((int)Measurement2.ScaleUp(0.5f), (int)this.Settings.SeparatorWidth.ToAlternateValue()));
        if (this.Settings.State == Stage.Single || this.Settings.State == Stage.Double)
        {
            // Zero width makes the upper bar start at the stub's position and span the whole
            // UpperGuideBarLength, because its length is UpperGuideBarLength minus the stub width.
            upperStub.Width = 0;
        }
        else
        {
            graphics.DrawRectangle(Pens.Black, upperStub);
        }
        // The upper bar continues from the stub's right edge at the same height. For example, a
        // stub 5 wide and a length of 100 give a bar 95 wide, so stub plus bar always end
        // UpperGuideBarLength from the stub start.
        Rectangle upperBar = new Rectangle(Point.Add(upperStub.Location, new Size(upperStub.Width, 0)), new Size((int)(this.Geometry.UpperGuideBarLength.ToAlternateValue() - upperStub.Width), upperStub.Height));
        graphics.DrawRectangle(Pens.Black, upperBar);
        if (this.Settings.State == Stage.Double)
        {
            // The Double stage adds three full-width horizontal lines inside the upper bar, at
            // 0.25, 1.75 and 1.91 scaled units below its top.
            graphics.DrawLine(Pens.Black, Point.Add(upperBar.Location, new Size(0, (int)Measurement2.ScaleUp(0.25f))), Point.Add(upperBar.Location, new Size(upperBar.Width, (int)Measurement2.ScaleUp(0.25f))));
            graphics.DrawLine(Pens.Black, Point.Add(upperBar.Location, new Size(0, (int)Measurement2.ScaleUp(1.75f))), Point.Add(upperBar.Location, new Size(upperBar.Width, (int)Measurement2.ScaleUp(1.75f))));
            graphics.DrawLine(Pens.Black, Point.Add(upperBar.Location, new Size(0, (int)Measurement2.ScaleUp(1.91f))), Point.Add(upperBar.Location, new Size(upperBar.Width, (int)Measurement2.ScaleUp(1.91f))));
        }
        if (this.Settings.IsCompact)
        {
            if (this.Settings.Layout == ExportFormat.Outline)
            {
                // The outline strip is 3 scaled units shorter than the bar, and shorter again by
                // Inset when a back post is drawn.
                float stripWidth = upperBar.Width - Measurement2.ScaleUp(3f);
                if (this.Geometry.DrawBackPost)
                {
                    stripWidth -= this.Settings.Inset.ToAlternateValue();
                }
                // The strip hangs directly under the stub, starts 0.0625 scaled units right of it
                // and is 1.5 scaled units tall.
                Rectangle strip = new Rectangle(Point.Add(upperStub.Location, new Size((int)Measurement2.ScaleUp(0.0625f), upperStub.Height)), new Size((int)stripWidth, (int)Measurement2.ScaleUp(1.5f)));
                graphics.DrawRectangle(Pens.Black, strip);
                graphics.DrawLine(Pens.Black, Point.Add(strip.Location, new Size(0, (int)Measurement2.ScaleUp(1.25f))), Point.Add(strip.Location, new Size(strip.Width, (int)Measurement2.ScaleUp(1.25f))));
            }
            else if (this.Settings.Layout == ExportFormat.Detailed)
            {
                // The rail length is the bar width less 35 converted by ConvertInchesToScaled, and
                // less Inset again when a back post is drawn.
                float railLength = upperBar.Width - Measurement2.ConvertInchesToScaled(35f);
                if (this.Geometry.DrawBackPost)
                {
                    railLength -= this.Settings.Inset.ToAlternateValue();
                }
                Measurement2 railHeight = new Measurement2(5f, DimensionUnit.Millimeters);
                Measurement2 slotHeight = new Measurement2(35f, DimensionUnit.Millimeters);
                // The rail lies one slot height (35 mm) below the stub bottom, so the slots fill
                // the band between the stub and the rail.
                Rectangle rail = new Rectangle(Point.Add(upperStub.Location, new Size(0, (int)(upperStub.Height + slotHeight.ToAlternateValue()))), new Size((int)railLength, (int)Math.Round((double)railHeight.ToAlternateValue())));
                graphics.DrawRectangle(Pens.Black, rail);
                Measurement2 slotPitch = new Measurement2(200f, DimensionUnit.Millimeters);
                Measurement2 slotMargin = new Measurement2(50f, DimensionUnit.Millimeters);
                Measurement2 slotWidth = new Measurement2(17f, DimensionUnit.Millimeters);
                SizeF slotSize = new SizeF(slotWidth.ToAlternateValue(), slotHeight.ToAlternateValue());
                Point firstSlot = Point.Add(upperStub.Location, new Size((int)slotMargin.ToAlternateValue(), upperStub.Height));
                // The first slot sits 50 mm in from the stub's left end, directly under the stub.
                graphics.DrawRectangle(Pens.Black, new Rectangle(firstSlot, slotSize.ToSize()));
                // The count is the span between the two 50 mm margins divided by the 200 mm pitch
                // and rounded. For example, a 1000 mm rail gives (1000 - 100) / 200 = 4.5, which
                // Math.Round takes to 4 by its default to-even rule.
                int slotCount = (int)Math.Round((double)((railLength - slotMargin.ToAlternateValue() * 2f) / slotPitch.ToAlternateValue()), 0);
                // Index 0 is the first slot already drawn, so the loop draws only the inner slots.
                // With a count of 4 these sit at 250, 450 and 650 mm, and with a count of 0 or 1
                // none are drawn.
                for (int slotIndex = 1; slotIndex < slotCount; slotIndex++)
                {
                    Point slot = Point.Add(firstSlot, new Size((int)(slotPitch.ToAlternateValue() * slotIndex), 0));
                    graphics.DrawRectangle(Pens.Black, new Rectangle(slot, slotSize.ToSize()));
                }
                // The last slot starts 50 mm before the rail end whatever the count, so it need
                // not land on the 200 mm pitch. In the 1000 mm example it sits at 950 mm.
                Point lastSlot = Point.Add(upperStub.Location, new Size((int)(railLength - slotMargin.ToAlternateValue()), upperStub.Height));
                graphics.DrawRectangle(Pens.Black, new Rectangle(lastSlot, slotSize.ToSize()));
            }
        }
        if (this.Geometry.HasSpecialFrameType)
        {
            if (this.Settings.Mode == FlangeKind.Plate)
            {
                if (!this.Geometry.DrawBackPost)
                {
                    // Without a back post, a square notch 0.5 scaled units across is drawn above
                    // the upper bar, with its right side 0.25 scaled units short of the bar's
                    // right end.
                    Point notchPoint = Point.Add(upperBar.Location, new Size((int)(upperBar.Width - Measurement2.ScaleUp(0.75f)), -(int)Measurement2.ScaleUp(0.5f)));
                    Rectangle notch = new Rectangle(notchPoint, new Size((int)Measurement2.ScaleUp(0.5f), (int)Measurement2.ScaleUp(0.5f)));
                    graphics.DrawRectangle(Pens.Black, notch);
                }
                // The plate overhangs the thickness by LabelOffset on each side. It starts 2.5 scaled
                // units above topPoint and is 4.75 tall.
                Rectangle plate = new Rectangle(Point.Subtract(topPoint, new Size((int)this.Settings.LabelOffset.ToAlternateValue(), (int)Measurement2.ScaleUp(2.5f))), new Size((int)(this.Geometry.Thickness.ToAlternateValue() + this.Settings.LabelOffset.ToAlternateValue() * 2f), (int)Measurement2.ScaleUp(4.75f)));
                // A negative RightMargin places the bar above topPoint. The plate then grows by |RightMargin| and
                // shifts up by RightMargin, so its top rises while its bottom edge stays where it was.
                if (this.Settings.RightMargin.ToDisplayValue() < 0f)
                {
                    plate.Height += (int)Math.Abs(this.Settings.RightMargin.ToAlternateValue());
                    plate.Offset(0, (int)this.Settings.RightMargin.ToAlternateValue());
                }
                // The plate is filled white before its outline, so it hides whatever was drawn
                // beneath it.
                graphics.FillRectangle(Brushes.White, plate);
                graphics.DrawRectangle(Pens.Black, plate);
                if (boltCount == 1)
                {
                    // A single bolt sits at the plate's horizontal middle, 1.75 scaled units below
                    // the plate top.
                    Point centerBolt = Point.Add(plate.Location, new Size((int)(plate.Width / 2f), (int)Measurement2.ScaleUp(1.75f)));
                    this.Settings.LabelScale.DrawCircle(centerBolt, graphics);
                }
                else if (boltCount == 2)
                {
                    // Each bolt is centred in one of the two LabelOffset overhangs beside the thickness.
                    Point leftBolt = Point.Add(plate.Location, new Size((int)(this.Settings.LabelOffset.ToAlternateValue() / 2f), (int)Measurement2.ScaleUp(1.75f)));
                    this.Settings.LabelScale.DrawCircle(leftBolt, graphics);
                    Point rightBolt = Point.Add(plate.Location, new Size((int)(plate.Width - this.Settings.LabelOffset.ToAlternateValue() / 2f), (int)Measurement2.ScaleUp(1.75f)));
                    this.Settings.LabelScale.DrawCircle(rightBolt, graphics);
                }
            }
            else if (this.Settings.Mode == FlangeKind.Left)
            {
                // The flange rises 35 mm above topPoint. It is LabelOffset wide and
                // Settings.Margin tall, and Settings.Radius gives the depth of its lip.
                Measurement2 rise = new Measurement2(35f, DimensionUnit.Millimeters);
                Measurement2 flangeHeight = this.Settings.Margin.Clone();
                Measurement2 flangeDepth = this.Settings.Radius.Clone();
                Rectangle flange = new Rectangle(Point.Subtract(topPoint, new Size(0, (int)rise.ToAlternateValue())), new Size((int)this.Settings.LabelOffset.ToAlternateValue(), (int)flangeHeight.ToAlternateValue()));
                // As with the plate, a negative RightMargin stretches the flange upward by that
                // amount and keeps its bottom edge in place.
                if (this.Settings.RightMargin.ToDisplayValue() < 0f)
                {
                    flange.Height += (int)Math.Abs(this.Settings.RightMargin.ToAlternateValue());
                    flange.Offset(0, (int)this.Settings.RightMargin.ToAlternateValue());
                }
                // The flange is then shifted left by the lip depth, after the height change, so
                // the lip drawn next lines up with its left part.
                flange.Offset(-(int)flangeDepth.ToAlternateValue(), 0);
                graphics.FillRectangle(Brushes.White, flange);
                graphics.DrawRectangle(Pens.Black, flange);
                // Reusing the shifted rectangle with only its width cut to the lip depth draws the
                // lip over the left end of the flange at the same stretched height.
                flange.Width = (int)flangeDepth.ToAlternateValue();
                graphics.FillRectangle(Brushes.White, flange);
                graphics.DrawRectangle(Pens.Black, flange);
                Measurement2 boltInset = new Measurement2(17f, DimensionUnit.Millimeters);
                // The bolt is 17 mm right of the lip's inner edge and 17 mm below the top of the
                // possibly raised flange.
                Point boltPoint = Point.Add(flange.Location, new Size((int)(boltInset.ToAlternateValue() + flangeDepth.ToAlternateValue()), (int)boltInset.ToAlternateValue()));
                this.Settings.LabelScale.DrawCircle(boltPoint, graphics);
            }
            else if (this.Settings.Mode == FlangeKind.Right)
            {
                Measurement2 rise = new Measurement2(35f, DimensionUnit.Millimeters);
                Measurement2 flangeHeight = this.Settings.Margin.Clone();
                Measurement2 flangeDepth = this.Settings.Radius.Clone();
                // The right-hand flange starts at topPoint, rises 35 mm and is not shifted
                // sideways.
                Rectangle flange = new Rectangle(Point.Subtract(topPoint, new Size(0, (int)rise.ToAlternateValue())), new Size((int)this.Settings.LabelOffset.ToAlternateValue(), (int)flangeHeight.ToAlternateValue()));
                if (this.Settings.RightMargin.ToDisplayValue() < 0f)
                {
                    flange.Height += (int)Math.Abs(this.Settings.RightMargin.ToAlternateValue());
                    flange.Offset(0, (int)this.Settings.RightMargin.ToAlternateValue());
                }
                graphics.FillRectangle(Brushes.White, flange);
                graphics.DrawRectangle(Pens.Black, flange);
                // Rectangle is a struct, so flangeLip is a separate copy. Moving it does not move
                // flange, which is used again for the bolt position below.
                Rectangle flangeLip = flange;
                // The lip sits just right of the flange, flangeDepth wide and as tall as the
                // stretched flange.
                flangeLip.Offset(flange.Width, 0);
                flangeLip.Width = (int)flangeDepth.ToAlternateValue();
                graphics.FillRectangle(Brushes.White, flangeLip);
                graphics.DrawRectangle(Pens.Black, flangeLip);
                Measurement2 boltInset = new Measurement2(17f, DimensionUnit.Millimeters);
                // This bolt is 17 mm in from the flange's own top-left corner, with no lip offset
                // because the lip is on the far side.
                Point boltPoint = Point.Add(flange.Location, new Size((int)boltInset.ToAlternateValue(), (int)boltInset.ToAlternateValue()));
                this.Settings.LabelScale.DrawCircle(boltPoint, graphics);
            }
            else if (this.Settings.Mode == FlangeKind.Both)
            {
                Measurement2 rise = new Measurement2(35f, DimensionUnit.Millimeters);
                Measurement2 flangeHeight = this.Settings.Margin.Clone();
                Measurement2 flangeDepth = this.Settings.Radius.Clone();
                Measurement2 boltInset = new Measurement2(17f, DimensionUnit.Millimeters);
                // The left flange of the pair ends exactly at topPoint, since it starts
                // LabelOffset to the left of it.
                Rectangle flange = new Rectangle(Point.Subtract(topPoint, new Size((int)this.Settings.LabelOffset.ToAlternateValue(), (int)rise.ToAlternateValue())), new Size((int)this.Settings.LabelOffset.ToAlternateValue(), (int)flangeHeight.ToAlternateValue()));
                if (this.Settings.RightMargin.ToDisplayValue() < 0f)
                {
                    flange.Height += (int)Math.Abs(this.Settings.RightMargin.ToAlternateValue());
                    flange.Offset(0, (int)this.Settings.RightMargin.ToAlternateValue());
                }
                graphics.FillRectangle(Brushes.White, flange);
                graphics.DrawRectangle(Pens.Black, flange);
                // This lip sits inside the right end of the left flange, next to topPoint, and it
                // is not extended for a negative RightMargin.
                Rectangle flangeLip = new Rectangle(Point.Subtract(topPoint, new Size((int)flangeDepth.ToAlternateValue(), (int)rise.ToAlternateValue())), new Size((int)flangeDepth.ToAlternateValue(), (int)flangeHeight.ToAlternateValue()));
                graphics.FillRectangle(Brushes.White, flangeLip);
                graphics.DrawRectangle(Pens.Black, flangeLip);
                // The left bolt is measured from the flange's top-left corner after any rise for a
                // negative RightMargin.
                Point boltPoint = Point.Add(flange.Location, new Size((int)boltInset.ToAlternateValue(), (int)boltInset.ToAlternateValue()));
                this.Settings.LabelScale.DrawCircle(boltPoint, graphics);
                // The right flange starts one Geometry.Thickness right of topPoint, mirroring the
                // left one on the far side of the thickness.
                flange = new Rectangle(Point.Add(topPoint, new Size((int)this.Geometry.Thickness.ToAlternateValue(), -(int)rise.ToAlternateValue())), new Size((int)this.Settings.LabelOffset.ToAlternateValue(), (int)flangeHeight.ToAlternateValue()));
                if (this.Settings.RightMargin.ToDisplayValue() < 0f)
                {
                    flange.Height += (int)Math.Abs(this.Settings.RightMargin.ToAlternateValue());
                    flange.Offset(0, (int)this.Settings.RightMargin.ToAlternateValue());
                }
                graphics.FillRectangle(Brushes.White, flange);
                graphics.DrawRectangle(Pens.Black, flange);
                // The right lip is built at the right flange's possibly raised location but with
                // the unstretched Margin height, so it lines up with the flange top.
                flangeLip = new Rectangle(flange.Location, new Size((int)flangeDepth.ToAlternateValue(), (int)flangeHeight.ToAlternateValue()));
                graphics.FillRectangle(Brushes.White, flangeLip);
                graphics.DrawRectangle(Pens.Black, flangeLip);
                // The right bolt is offset by the lip depth so that it clears the lip at the
                // flange's left end.
                boltPoint = Point.Add(flange.Location, new Size((int)(boltInset.ToAlternateValue() + flangeDepth.ToAlternateValue()), (int)boltInset.ToAlternateValue()));
                this.Settings.LabelScale.DrawCircle(boltPoint, graphics);
            }
        }
        // The lower bar's top is LeftMargin above the bottom of the height, and the bar is ItemSpacing tall.
        Rectangle lowerBar = new Rectangle(Point.Add(barPoint, new Size((int)this.barLayout.Thickness.ToAlternateValue(), (int)(this.Geometry.Height.ToAlternateValue() - this.Settings.LeftMargin.ToAlternateValue()))), new Size((int)this.Geometry.LowerGuideBarLength.ToAlternateValue(), (int)this.Settings.ItemSpacing.ToAlternateValue()));
        graphics.DrawRectangle(Pens.Black, lowerBar);
    }

    /// <summary>
    /// Draws a spring support: an optional back post bar, an optional frame with an arrow and a
    /// dashed ellipse, and a narrow block with four bolt glyphs between barPoint and the block's
    /// right edge. RightMargin sets both the post height and the bolt spacing.
    /// </summary>
    internal virtual void DrawSpringSupport(Point topPoint, Point barPoint, Graphics graphics)
    {
        // A custom dash of 10 units on and 10 off, used only for the dashed ellipse.
        Pen dashedPen = new Pen(Brushes.Black);
        dashedPen.DashStyle = DashStyle.Custom;
        float[] dashPattern = new float[2];
        dashPattern[0] = 10f;
        dashPattern[1] = 10f;
        dashedPen.DashPattern = dashPattern;
        // The bar width is two less than bodyWidth's display value, read as inches.
        Measurement2 barWidth = new Measurement2(this.bodyWidth.ToDisplayValue() - 2f, DimensionUnit.Inches);
        int offset = (int)this.Settings.RightMargin.ToAlternateValue();
        if (this.barLayout.DrawBackPost)
        {
            Rectangle backPost = new Rectangle(barPoint, new Size((int)barWidth.ToAlternateValue(), offset));
            graphics.FillRectangle(Brushes.White, backPost);
            graphics.DrawRectangle(Pens.Black, backPost);
            this.PaintBar(topPoint, graphics, barWidth, this.Settings.RightMargin);
        }
        if (this.barLayout.HasSpecialFrameType)
        {
            // The frame spans from half a Thickness left of topPoint to 1.5 Thickness right of it,
            // and from 2.5 scaled units above to 2.5 below. Its centre is therefore half a
            // Thickness right of topPoint, at topPoint's height.
            Rectangle frame = new Rectangle(Point.Subtract(topPoint, new Size((int)(this.barLayout.Thickness.ToAlternateValue() / 2f), (int)Measurement2.ScaleUp(2.5f))), new Size((int)(2f * this.barLayout.Thickness.ToAlternateValue()), (int)Measurement2.ScaleUp(5f)));
            graphics.FillRectangle(Brushes.White, frame);
            graphics.DrawRectangle(Pens.Black, frame);
            // The frame glyph is scaled to 0.65 of the bolt diameter's display value.
            Glyph frameGlyph = new Glyph(new Measurement2(this.barLayout.BoltSetItem.Diameter.ToDisplayValue() * 0.65f, DimensionUnit.Inches));
            // Subtracting a negative width moves the arrow right: it lands half a Thickness right
            // of topPoint and 1 scaled unit above it.
            frameGlyph.DrawArrow(Point.Subtract(topPoint, new Size(-(int)(this.barLayout.Thickness.ToAlternateValue() / 2f), (int)Measurement2.ScaleUp(1f))), graphics);
            // The dashed ellipse is Thickness wide and 2 scaled units tall, with its bottom at
            // topPoint's height.
            graphics.DrawEllipse(dashedPen, new Rectangle(Point.Subtract(topPoint, new Size(0, (int)Measurement2.ScaleUp(2f))), new Size((int)this.barLayout.Thickness.ToAlternateValue(), (int)Measurement2.ScaleUp(2f))));
        }
        // The bolt glyphs use half of the bolt diameter.
        Glyph boltGlyph = new Glyph(new Measurement2(this.barLayout.BoltSetItem.Diameter.ToDisplayValue() * 0.5f, DimensionUnit.Inches));
        // The block right of the thickness is Diameter/3 wide and offset tall. Bolts are drawn at its
        // right edge and at barPoint, each at 1/4 and 3/4 of the offset.
        graphics.DrawRectangle(Pens.Black, new Rectangle(Point.Add(barPoint, new Size((int)this.barLayout.Thickness.ToAlternateValue(), 0)), new Size((int)(this.barLayout.BoltSetItem.Diameter.ToAlternateValue() / 3f), offset)));
        // boltX is the block's right edge relative to barPoint, where the two frame-style bolts
        // go.
        int boltX = (int)(this.barLayout.Thickness.ToAlternateValue() + this.barLayout.BoltSetItem.Diameter.ToAlternateValue() / 3f);
        boltGlyph.DrawFrame(true, Point.Add(barPoint, new Size(boltX, (int)(offset * 0.25f))), graphics);
        boltGlyph.DrawFrame(true, Point.Add(barPoint, new Size(boltX, (int)(offset * 0.75f))), graphics);
        // The two slider-style bolts sit at barPoint's own x, at the same quarter and
        // three-quarter heights as the frame bolts.
        boltGlyph.DrawSlider(false, Point.Add(barPoint, new Size(0, (int)(offset * 0.25f))), graphics);
        boltGlyph.DrawSlider(false, Point.Add(barPoint, new Size(0, (int)(offset * 0.75f))), graphics);
    }

    /// <summary>
    /// Draws only the upper and lower guide bars, with none of the stub, decorations or flanges
    /// that DrawHangerBody adds.
    /// </summary>
    internal virtual void DrawBracketOutline(Point origin, Graphics graphics)
    {
        int offset = (int)this.Settings.RightMargin.ToAlternateValue();
        // Unlike DrawHangerBody, the upper bar here is the full UpperGuideBarLength and starts
        // right at origin plus Thickness, since no stub precedes it.
        Rectangle upperBar = new Rectangle(Point.Add(origin, new Size((int)this.barLayout.Thickness.ToAlternateValue(), offset)), new Size((int)this.Geometry.UpperGuideBarLength.ToAlternateValue(), (int)this.Settings.SeparatorWidth.ToAlternateValue()));
        graphics.DrawRectangle(Pens.Black, upperBar);
        // The lower bar has the same placement and size as in DrawHangerBody: its top is
        // LeftMargin above the height and it is ItemSpacing tall.
        Rectangle lowerBar = new Rectangle(Point.Add(origin, new Size((int)this.barLayout.Thickness.ToAlternateValue(), (int)(this.Geometry.Height.ToAlternateValue() - this.Settings.LeftMargin.ToAlternateValue()))), new Size((int)this.Geometry.LowerGuideBarLength.ToAlternateValue(), (int)this.Settings.ItemSpacing.ToAlternateValue()));
        graphics.DrawRectangle(Pens.Black, lowerBar);
    }

    /// <summary>
    /// Draws the back post bar and its post when Geometry.DrawBackPost is set, and always draws a
    /// line across the thickness RightMargin below topPoint.
    /// </summary>
    internal virtual void DrawBackPostBar(Point topPoint, Point barPoint, Graphics graphics)
    {
        Measurement2 barWidth = new Measurement2(this.bodyWidth.ToDisplayValue() - 2f, DimensionUnit.Inches);
        int offset = (int)this.Settings.RightMargin.ToAlternateValue();
        if (this.Geometry.DrawBackPost)
        {
            this.PaintBar(topPoint, graphics, barWidth, this.Settings.RightMargin);
            // The post occupies roughly the lower half of the offset band. For example, an offset
            // of 100 gives a top 55 below barPoint and a height of 46, so it ends at 101.
            Rectangle post = new Rectangle(Point.Add(barPoint, new Size((int)this.Geometry.Thickness.ToAlternateValue(), (int)(offset / 2f) + 5)), new Size((int)barWidth.ToAlternateValue(), (int)(offset / 2f) - 4));
            graphics.FillRectangle(Brushes.White, post);
            graphics.DrawRectangle(Pens.Black, post);
        }
        // This line is drawn even without a back post. It runs one Thickness wide at the offset
        // depth, which marks where the upper bar level meets the thickness.
        graphics.DrawLine(Pens.Black, Point.Add(topPoint, new Size(0, offset)), Point.Add(topPoint, new Size((int)this.Geometry.Thickness.ToAlternateValue(), offset)));
    }

    /// <summary>
    /// Draws the whole assembly at origin. The call order sets which shapes lie on top: outer frame
    /// and marker first, then supports, phases, the moving frame, the outline, markers, symbol,
    /// plates, nuts and mounts, and last either the back post or the spindle and nut.
    /// </summary>
    protected void DrawAssembly(Point origin, Graphics graphics)
    {
        // outline covers barLayout's full Width by Height and is reused for both PaintFrame and
        // DrawFrame.
        Rectangle outline = new Rectangle(origin, new Size((int)this.barLayout.Width.ToAlternateValue(), (int)this.barLayout.Height.ToAlternateValue()));
        this.PaintFrame(outline, graphics, true);
        this.PaintMarker(origin, graphics, false);
        // The early supports and frame outline are drawn only without a back post. Hanging kinds
        // get the frame outline, and the early base supports skip Compact, Standard and RightSide.
        if (!this.Geometry.DrawBackPost)
        {
            if (this.Settings.Direction == ChangerKind.Hanging || this.Settings.Direction == ChangerKind.HangingDouble)
            {
                DrawFrameOutline(origin, graphics);
            }
            else if (this.Settings.Direction != ChangerKind.Compact && this.Settings.Direction != ChangerKind.Standard && this.Settings.Direction != ChangerKind.RightSide)
            {
                DrawBaseSupports(origin, graphics);
            }
        }
        this.PaintPhases(this.Settings.HeaderKind, origin, graphics);
        // The moving frame has the assembly's width but only MoveableFrameHeight, starting at the
        // origin.
        Rectangle movingFrame = new Rectangle(origin, new Size((int)this.barLayout.Width.ToAlternateValue(), (int)this.barLayout.MoveableFrameHeight.ToAlternateValue()));
        // The moving frame is lowered only for a positive TitleWidth; zero or negative leaves it at the
        // origin.
        if (this.Settings.TitleWidth.ToNativeValue() > 0f)
        {
            movingFrame.Offset(0, (int)this.Settings.TitleWidth.ToAlternateValue());
        }
        // For a special frame type, the symbol is normally drawn after the markers. For the Left
        // and Right flange modes it is drawn now instead, before the moving frame and outline are
        // painted.
        bool drawSymbolLast = this.Geometry.HasSpecialFrameType;
        if (drawSymbolLast)
        {
            if (this.Settings.Mode == FlangeKind.Left || this.Settings.Mode == FlangeKind.Right)
            {
                drawSymbolLast = false;
                this.DrawSymbol(origin, graphics, false);
            }
        }
        this.PaintFrame(movingFrame, graphics, false);
        this.DrawFrame(outline, graphics);
        // Compact, Standard and None get base supports here, after the frames. RightSide and
        // LeftSide get a marker at the bottom edge instead.
        if (this.Settings.Direction == ChangerKind.Compact || this.Settings.Direction == ChangerKind.Standard || this.Settings.Direction == ChangerKind.None)
        {
            DrawBaseSupports(origin, graphics);
        }
        else if (this.Settings.Direction == ChangerKind.RightSide || this.Settings.Direction == ChangerKind.LeftSide)
        {
            // The side marker is TrackWidth in from the right edge of the assembly width, at the
            // full height.
            float markerX = this.Geometry.Width.ToAlternateValue() - this.Settings.TrackWidth.ToAlternateValue();
            this.DrawMarker(Point.Add(origin, new Size((int)markerX, (int)this.Geometry.Height.ToAlternateValue())), graphics);
        }
        if (drawSymbolLast)
        {
            this.DrawSymbol(origin, graphics, false);
        }
        this.DrawPlates(origin, graphics);
        DrawNuts(origin, graphics);
        DrawMounts(origin, graphics);
        // With a back post, the post is centred horizontally, Offset wide and Origin tall, with its
        // bottom on the assembly height. The method then returns before the spindle and nut.
        if (this.barLayout.DrawBackPost)
        {
            Measurement2 postHeight = this.Settings.Origin.Clone();
            Rectangle post = new Rectangle(Point.Add(origin, new Size((int)((this.barLayout.Width.ToAlternateValue() - this.Settings.Offset.ToAlternateValue()) / 2f), (int)(this.Geometry.Height.ToAlternateValue() - postHeight.ToAlternateValue()))), new Size((int)this.Settings.Offset.ToAlternateValue(), (int)postHeight.ToAlternateValue()));
            graphics.FillRectangle(Brushes.White, post);
            graphics.DrawRectangle(Pens.Black, post);
            // The centred marker at the bottom of the post is drawn only for Normal or High style,
            // or when SketchStyle casts to zero, and never for the Suspended direction.
            if (this.Settings.Style == Priority.Normal || this.Settings.Style == Priority.High || (int)SketchRenderer.SketchStyle == 0)
            {
                if (this.Settings.Direction != ChangerKind.Suspended)
                {
                    this.DrawMarker(Point.Add(origin, new Size((int)(this.barLayout.Width.ToAlternateValue() / 2f), (int)this.barLayout.Height.ToAlternateValue())), graphics);
                }
            }
            // MeasureLabelSpacing runs on both exits of the method, so both paths end the same
            // way.
            MeasureLabelSpacing(origin, graphics);
            return;
        }
        Point nutPoint;
        // The spindle is drawn only when IsExpanded is false. Its top is LeftMargin plus 0.5 scaled above the
        // bottom, and its height is reduced by the gap between the full and moving frame heights.
        if (!this.Settings.IsExpanded)
        {
            float frameGap = this.Geometry.Height.ToAlternateValue() - this.Geometry.MoveableFrameHeight.ToAlternateValue();
            float spindleWidth = Measurement2.ScaleUp(1.5f);
            float spindleHeight = this.Settings.LeftMargin.ToAlternateValue() + Measurement2.ScaleUp(0.5f);
            // The spindle is 1.5 scaled units wide and centred on the assembly width.
            nutPoint = Point.Add(origin, new Size((int)(this.Geometry.Width.ToAlternateValue() / 2f - spindleWidth / 2f), (int)(this.Geometry.Height.ToAlternateValue() - spindleHeight)));
            // The height subtracts the frame gap, so the bottom always lands at
            // MoveableFrameHeight below origin. For example, a height of 100, a moving frame of
            // 95, a LeftMargin of 10 and a 0.5 scale of 5 give a top at 85 and a height of 10,
            // ending at 95.
            Rectangle spindle = new Rectangle(nutPoint, new Size((int)spindleWidth, (int)(spindleHeight - frameGap)));
            graphics.DrawRectangle(Pens.Black, spindle);
            // Shrinking the rectangle by one pixel on each side and moving it down two before
            // filling it white erases the outline's bottom edge, so the spindle is left open at
            // the bottom.
            spindle.Inflate(-1, 0);
            spindle.Offset(0, 2);
            graphics.FillRectangle(Brushes.White, spindle);
        }
        Size nutSize = new Size((int)this.Settings.ButtonSize.ToAlternateValue(), (int)this.Settings.ItemSpacing.ToAlternateValue());
        // The nut is centred horizontally, its top is LeftMargin above the bottom, and it is ButtonSize by ItemSpacing.
        // This replaces the spindle position.
        nutPoint = Point.Add(origin, new Size((int)(this.Geometry.Width.ToAlternateValue() / 2f - nutSize.Width / 2f), (int)(this.Geometry.Height.ToAlternateValue() - this.Settings.LeftMargin.ToAlternateValue())));
        if (this.Settings.IsExpanded)
        {
            // The expanded form draws the nut as an ellipse with a cloned 1.75-wide pen, so the
            // shared Pens.Black is not changed.
            Pen thickPen = (Pen)Pens.Black.Clone();
            thickPen.Width = 1.75f;
            graphics.DrawEllipse(thickPen, new Rectangle(nutPoint, nutSize));
        }
        else
        {
            graphics.DrawRectangle(Pens.Black, new Rectangle(nutPoint, nutSize));
        }
        MeasureLabelSpacing(origin, graphics);
    }
}
