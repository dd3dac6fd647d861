/*
 * Draws a GDI+ side-view sketch of a bar frame. The sketch has an outer frame, a movable frame to
 * its right, the guide bar in the gap between them, changers, an optional back post, post and
 * mount symbols, a vertical series of DrawTopBar calls and finally the dimensions. DrawFrame is
 * the entry point and fixes the paint order, so later shapes cover earlier ones; the white fills
 * in the changer, back post and guide bar code rely on this to hide lines drawn beneath them.
 * Positions are built from origin and from frameOrigin, which lies one outer thickness plus
 * baseMeasure2 to the right of origin. Vertical places are mostly measured up from the bottom edge
 * as Height minus an offset, because GDI+ y grows downward. Sizes come from Settings, Geometry and
 * barLayout as Measurement2 values, are converted with ToAlternateValue and are truncated to int.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

public partial class BoltFrameDrawer : TableRenderer<DefaultSettings>
{
    protected void DrawFrame(Point origin, Graphics graphics)
    {
        Pen dashedPen = new Pen(Brushes.Black);

        dashedPen.DashPattern = new float[2] { 10, 10 };
        dashedPen.DashStyle = DashStyle.Custom;

        // The movable frame starts one outer thickness plus the gap baseMeasure2 to the right of
        // origin; DrawGuideBar spans exactly this gap, ending at frameOrigin's x.
        Point frameOrigin = Point.Add(origin, new Size((int)(barLayout.Thickness.ToAlternateValue() + baseMeasure2.ToAlternateValue()), 0));

        // The outer frame is painted with the flag true and the movable frame later with false,
        // both before any symbol so that symbols land on top.
        Rectangle outerFrame = new Rectangle(origin, new Size((int)barLayout.Thickness.ToAlternateValue(), (int)barLayout.Height.ToAlternateValue()));
        PaintFrame(outerFrame, graphics, true);

        if (barLayout.MountD != null)
        {
            Point mountDPoint = default(Point);

            // All four mounts share x = baseMeasure2 + 2 * Thickness. D and A sit on the upper
            // tick line, Height - (TickOffset + TickSize), while C and B sit on the lower one,
            // Height - TickOffset; with Height 100, TickOffset 10 and TickSize 20 that gives y 70
            // and 90 below origin.
            mountDPoint = Point.Add(origin, new Size((int)(baseMeasure2.ToAlternateValue() + 2 * barLayout.Thickness.ToAlternateValue()), (int)(barLayout.Height.ToAlternateValue() - (Settings.TickOffset.ToAlternateValue() + Settings.TickSize.ToAlternateValue()))));

            // An elbow mount gets the gasket symbol here, but mounts A and B use the seal symbol
            // instead. D and C are drawn before the guide bar and bolts, while A and B come after
            // them and therefore paint over them.
            if (barLayout.MountD.IsElbow == true)
            {
                barLayout.MountD.DrawGasketSymbol(mountDPoint, graphics);
            }
            else
            {
                barLayout.MountD.DrawFlangeDimensionsAlt(BoltSide.Middle, mountDPoint, graphics);
            }
        }

        if (barLayout.MountC != null)
        {
            Point mountCPoint = default(Point);

            mountCPoint = Point.Add(origin, new Size((int)(baseMeasure2.ToAlternateValue() + 2 * barLayout.Thickness.ToAlternateValue()), (int)(barLayout.Height.ToAlternateValue() - Settings.TickOffset.ToAlternateValue())));

            if (barLayout.MountC.IsElbow == true)
            {
                barLayout.MountC.DrawGasketSymbol(mountCPoint, graphics);
            }
            else
            {
                barLayout.MountC.DrawFlangeDimensionsAlt(BoltSide.Middle, mountCPoint, graphics);
            }
        }

        DrawFrame(frameOrigin, origin, graphics);

        Rectangle movableFrame = new Rectangle(frameOrigin, new Size((int)Geometry.Thickness.ToAlternateValue(), (int)Geometry.MoveableFrameHeight.ToAlternateValue()));
        // Only a positive native FrameOffset moves the movable frame down; zero or a negative
        // offset leaves its top edge level with origin.
        if (Settings.FrameOffset.ToNativeValue() > 0)
        {
            movableFrame.Offset(0, (int)Settings.FrameOffset.ToAlternateValue());
        }
        PaintFrame(movableFrame, graphics, false);

        DrawBaseLines(frameOrigin, origin, graphics);

        DrawChangers(origin, frameOrigin, graphics);

        if (barLayout.DrawBackPost == true)
        {
            float backPostX = default(float);
            // The back post's x comes from Geometry rather than barLayout, and its bottom edge is
            // aligned to Geometry.Height so that it rises BackPostHeight from there.
            backPostX = Geometry.UpperGuideBarLength.ToAlternateValue() + Geometry.Thickness.ToAlternateValue();

            Measurement2 backPostHeight = default(Measurement2);
            Rectangle backPost = default(Rectangle);
            backPostHeight = Settings.BackPostHeight.Clone();
            backPost = new Rectangle(Point.Add(origin, new Size((int)backPostX, (int)(Geometry.Height.ToAlternateValue() - backPostHeight.ToAlternateValue()))), new Size((int)Settings.BackPostWidth.ToAlternateValue(), (int)backPostHeight.ToAlternateValue()));

            // With the High style the post is moved left by its own width, so its right edge
            // rather than its left edge lands on backPostX.
            if (Settings.Style == Priority.High)
            {
                backPost.Offset(-(int)Settings.BackPostWidth.ToAlternateValue(), 0);
            }

            // This trailing changer is drawn before the post is filled, so the white fill below
            // hides any part of it that falls inside the post.
            if (Settings.Style == Priority.High || Settings.Style == Priority.Low)
            {
                if (Settings.Direction != ChangerKind.None)
                {
                    Point changerPoint = Point.Add(origin, new Size((int)backPostX, 0));
                    DrawChanger(changerPoint, graphics, BoltSide.Right, false);
                }
            }

            graphics.FillRectangle(Brushes.White, backPost);
            graphics.DrawRectangle(Pens.Black, backPost);
        }

        DrawGuideBar(frameOrigin, origin, graphics);

        if (barLayout.PostD != null)
        {
            // Posts sit at origin's x. D and A share the upper tick line and C and B the lower
            // one, so each pair differs only by the Top or Bottom side passed in.
            Point postDPoint = Point.Add(origin, new Size(0, (int)(barLayout.Height.ToAlternateValue() - (Settings.TickOffset.ToAlternateValue() + Settings.TickSize.ToAlternateValue()))));
            barLayout.PostD.DrawSlipOnSymbol(BoltSide.Top, postDPoint, graphics);
        }

        if (barLayout.PostC != null)
        {
            Point postCPoint = Point.Add(origin, new Size(0, (int)(barLayout.Height.ToAlternateValue() - Settings.TickOffset.ToAlternateValue())));
            barLayout.PostC.DrawSlipOnSymbol(BoltSide.Top, postCPoint, graphics);
        }

        if (barLayout.PostA != null)
        {
            Point postAPoint = Point.Add(origin, new Size(0, (int)(barLayout.Height.ToAlternateValue() - (Settings.TickOffset.ToAlternateValue() + Settings.TickSize.ToAlternateValue()))));
            barLayout.PostA.DrawSlipOnSymbol(BoltSide.Bottom, postAPoint, graphics);
        }

        if (barLayout.PostB != null)
        {
            Point postBPoint = Point.Add(origin, new Size(0, (int)(barLayout.Height.ToAlternateValue() - Settings.TickOffset.ToAlternateValue())));
            barLayout.PostB.DrawSlipOnSymbol(BoltSide.Bottom, postBPoint, graphics);
        }

        DrawBolts(origin, frameOrigin, graphics);

        if (barLayout.MountA != null)
        {
            Point mountAPoint = default(Point);

            mountAPoint = Point.Add(origin, new Size((int)(baseMeasure2.ToAlternateValue() + 2 * barLayout.Thickness.ToAlternateValue()), (int)(barLayout.Height.ToAlternateValue() - (Settings.TickOffset.ToAlternateValue() + Settings.TickSize.ToAlternateValue()))));

            if (barLayout.MountA.IsElbow == true)
            {
                barLayout.MountA.DrawSealSymbol(mountAPoint, graphics);
            }
            else
            {
                barLayout.MountA.DrawFlangeDimensionsAlt(BoltSide.Middle, mountAPoint, graphics);
            }
        }

        if (barLayout.MountB != null)
        {
            Point mountBPoint = default(Point);

            mountBPoint = Point.Add(origin, new Size((int)(baseMeasure2.ToAlternateValue() + 2 * barLayout.Thickness.ToAlternateValue()), (int)(barLayout.Height.ToAlternateValue() - Settings.TickOffset.ToAlternateValue())));

            if (barLayout.MountB.IsElbow == true)
            {
                barLayout.MountB.DrawSealSymbol(mountBPoint, graphics);
            }
            else
            {
                barLayout.MountB.DrawFlangeDimensionsAlt(BoltSide.Middle, mountBPoint, graphics);
            }
        }

        // Dimensions are drawn last so that they lie over every shape drawn before them.
        DrawDimensions(baseMeasure2, origin, graphics);
    }

    /// <summary>
    /// Calls DrawTopBar for the inner positions first and then for the two end positions. Each call
    /// passes either regular or its inverse as the flag, and that choice depends on the position
    /// and BoltCount.
    /// </summary>
    internal virtual void DrawBolts(Point origin, Point frameOrigin, Graphics graphics)
    {
        float margins = default(float);
        margins = Settings.DefaultSize.ToAlternateValue() + Settings.ThumbPosition.ToAlternateValue();

        float span = default(float);
        span = barLayout.Height.ToAlternateValue() - margins;

        int innerCount = default(int);
        // The two end items are placed after the loops, so BoltCount 2 leaves no inner items and
        // both loops run zero times.
        innerCount = barLayout.BoltCount - 2;

        float pitch = default(float);
        // This is the even spacing the inner items would get across span: Height 100, margins 20
        // and BoltCount 6 give span 80, innerCount 4 and pitch 16.
        pitch = span / (innerCount + 1);

        // Clearance is taken in inches from display values, TickOffset minus DefaultSize; for
        // example, TickOffset 3 and DefaultSize 1 give 2.
        Measurement2 clearance = new Measurement2(Settings.TickOffset.ToDisplayValue() - Settings.DefaultSize.ToDisplayValue(), DimensionUnit.Inches);

        Point boltPoint = default(Point);

        bool regular = Settings.Layout == 0;

        // This is the crowded case, where even spacing would leave less than two clearances
        // between items. Two items are then pinned one clearance inside each tick line, and the
        // rest are spread across the tick band between them.
        if (pitch < 2 * clearance.ToAlternateValue())
        {
            // This point is one clearance above the lower tick line and takes the inverted flag;
            // the next item is one clearance above the upper tick line and takes the regular flag.
            boltPoint = Point.Add(origin, new Size(0, (int)(barLayout.Height.ToAlternateValue() - Settings.TickOffset.ToAlternateValue() - clearance.ToAlternateValue())));
            DrawTopBar(baseMeasure2, !regular, boltPoint, frameOrigin, graphics);

            boltPoint = Point.Add(origin, new Size(0, (int)(barLayout.Height.ToAlternateValue() - (Settings.TickOffset.ToAlternateValue() + Settings.TickSize.ToAlternateValue()) - clearance.ToAlternateValue())));
            DrawTopBar(baseMeasure2, regular, boltPoint, frameOrigin, graphics);

            // The loop draws innerCount - 1 items starting one clearance above the lower tick
            // line. With TickSize 10, clearance 2 and BoltCount 6 this gives innerCount 3 and
            // pitch 2, placing items 2, 4 and 6 higher. The last of these lands one clearance
            // below the upper tick line and is inverted. If innerCount reaches zero or less the
            // loop runs no iterations, so pitch goes unused.
            innerCount = innerCount - 1;
            span = Settings.TickSize.ToAlternateValue() - 2 * clearance.ToAlternateValue();
            pitch = span / innerCount;

            int index = default(int);

            for (index = 1; index <= innerCount; index++)
            {
                boltPoint = Point.Add(origin, new Size(0, (int)(barLayout.Height.ToAlternateValue() - (Settings.TickOffset.ToAlternateValue() + clearance.ToAlternateValue()) - index * pitch)));

                if (index == innerCount)
                {
                    DrawTopBar(baseMeasure2, !regular, boltPoint, frameOrigin, graphics);
                }
                else
                {
                    DrawTopBar(baseMeasure2, regular, boltPoint, frameOrigin, graphics);
                }
            }
        }
        else
        {
            // In the spacious case the tick band, widened by one clearance on each side, is
            // divided evenly, and items step up from Height - DefaultSize. With TickSize 10,
            // clearance 2 and BoltCount 5 that gives span 14, pitch 3.5 and offsets 3.5, 7 and
            // 10.5.
            span = Settings.TickSize.ToAlternateValue() + 2 * clearance.ToAlternateValue();
            pitch = span / (innerCount + 1);

            int index = default(int);

            for (index = 1; index <= innerCount; index++)
            {
                boltPoint = Point.Add(origin, new Size(0, (int)(barLayout.Height.ToAlternateValue() - Settings.DefaultSize.ToAlternateValue() - index * pitch)));

                // A single inner item, from BoltCount 3, takes the regular flag. Otherwise the
                // first and last inner items are inverted and the ones between are regular; for
                // BoltCount 5 that gives inverted, regular, inverted.
                if (barLayout.BoltCount == 3)
                {
                    DrawTopBar(baseMeasure2, regular, boltPoint, frameOrigin, graphics);
                }
                else if (index == 1 || index == innerCount)
                {
                    DrawTopBar(baseMeasure2, !regular, boltPoint, frameOrigin, graphics);
                }
                else
                {
                    DrawTopBar(baseMeasure2, regular, boltPoint, frameOrigin, graphics);
                }
            }
        }

        // Wide layouts draw both end bolts and return, so SketchStyle is never consulted for them.
        // Both sit half a diameter inside their margins; with three bolts both take the inverted
        // flag.
        if (layout.Width > 2)
        {
            if (barLayout.BoltCount == 3)
            {
                DrawTopBar(baseMeasure2, !regular, Point.Add(origin, new Size(0, (int)(Settings.DefaultSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2f))), frameOrigin, graphics);
                DrawTopBar(baseMeasure2, !regular, Point.Add(origin, new Size(0, (int)(barLayout.Height.ToAlternateValue() - (Settings.ThumbPosition.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2f)))), frameOrigin, graphics);

                return;
            }
            else
            {
                DrawTopBar(baseMeasure2, regular, Point.Add(origin, new Size(0, (int)(Settings.DefaultSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2f))), frameOrigin, graphics);
                DrawTopBar(baseMeasure2, regular, Point.Add(origin, new Size(0, (int)(barLayout.Height.ToAlternateValue() - (Settings.ThumbPosition.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2f)))), frameOrigin, graphics);

                return;
            }
        }

        // Outside wide layouts the top end item always takes the regular flag, half a diameter
        // below DefaultSize, and SketchStyle then picks the flag and place of the bottom one.
        DrawTopBar(baseMeasure2, regular, Point.Add(origin, new Size(0, (int)(Settings.DefaultSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2f))), frameOrigin, graphics);

        switch (SketchRenderer.SketchStyle)
        {
            // With Near, the bottom end item mirrors the top one, half a diameter inside
            // ThumbPosition, and takes the regular flag.
            case Alignment.Near:
                {
                    DrawTopBar(baseMeasure2, regular, Point.Add(origin, new Size(0, (int)(barLayout.Height.ToAlternateValue() - (Settings.ThumbPosition.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2f)))), frameOrigin, graphics);

                    break;
                }
            case Alignment.Far:
                {
                    // With Far, the bottom end item is inverted, and Alternating lifts it by 6.2%
                    // of the display Height in inches, so a Height of 50 raises it 3.1 inches.
                    if (Settings.Kind == ArrangementMode.Alternating)
                    {
                        Measurement2 lift = new Measurement2(barLayout.Height.ToDisplayValue() * 0.062f, DimensionUnit.Inches);

                        DrawTopBar(baseMeasure2, !regular, Point.Add(origin, new Size(0, (int)(barLayout.Height.ToAlternateValue() - lift.ToAlternateValue() - (Settings.ThumbPosition.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2f)))), frameOrigin, graphics);
                    }
                    else
                    {
                        DrawTopBar(baseMeasure2, !regular, Point.Add(origin, new Size(0, (int)(barLayout.Height.ToAlternateValue() - (Settings.ThumbPosition.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2f)))), frameOrigin, graphics);
                    }

                    break;
                }
            default:
                {
                    // Any other style throws after the inner items and the top end item are
                    // already on graphics, so a partly drawn sketch remains.
                    throw new Exception(StringTable.GetString(110902));
                }
        }
    }

    internal virtual void DrawChangers(Point origin, Point frameOrigin, Graphics graphics)
    {
        // Without this return the switch's default case would also draw changers for None, since
        // it has no case of its own.
        if (Settings.Direction == ChangerKind.None)
        {
            return;
        }

        switch (Settings.Direction)
        {
            case ChangerKind.Raised:
                {
                    // Raised puts a leading changer on the left at the outer frame's edge and a
                    // trailing one LowerGuideBarLength further right, not at frameOrigin.
                    DrawChanger(Point.Add(origin, new Size((int)barLayout.Thickness.ToAlternateValue(), 0)), graphics, BoltSide.Left, true);
                    DrawChanger(Point.Add(origin, new Size((int)(barLayout.Thickness.ToAlternateValue() + Geometry.LowerGuideBarLength.ToAlternateValue()), 0)), graphics, BoltSide.Right, false);

                    break;
                }
            case ChangerKind.DoubleOffset:
            case ChangerKind.Double:
                {
                    // Both calls use the same point: the Middle call draws the upright and plate,
                    // and the Left call draws the L shape, bolt and labels.
                    DrawChanger(Point.Add(origin, new Size((int)barLayout.Thickness.ToAlternateValue(), 0)), graphics, BoltSide.Middle, true);
                    DrawChanger(Point.Add(origin, new Size((int)barLayout.Thickness.ToAlternateValue(), 0)), graphics, BoltSide.Left, true);
                    break;
                }
            case ChangerKind.Sliding:
                {
                    DrawChanger(Point.Add(origin, new Size((int)barLayout.Thickness.ToAlternateValue(), 0)), graphics, BoltSide.Left, true);

                    // The trailing changer is skipped when Geometry.DrawBackPost is set; DrawFrame
                    // separately draws one at the back post when barLayout.DrawBackPost is set and
                    // Style is High or Low.
                    if (Geometry.DrawBackPost == false)
                    {
                        DrawChanger(Point.Add(frameOrigin, new Size((int)barLayout.Thickness.ToAlternateValue(), 0)), graphics, BoltSide.Right, false);
                    }

                    break;
                }
            case ChangerKind.Hinged:
                {
                    DrawChanger(Point.Add(origin, new Size((int)barLayout.Thickness.ToAlternateValue(), 0)), graphics, BoltSide.Left, true);
                    DrawChanger(Point.Add(frameOrigin, new Size((int)barLayout.Thickness.ToAlternateValue(), 0)), graphics, BoltSide.Right, false);

                    break;
                }
            default:
                {
                    // Every kind not listed above draws its leading changer on the Right side, and
                    // draws a second one at the movable frame only when OpeningHeight is below
                    // ChangerHeight, compared in native units.
                    DrawChanger(Point.Add(origin, new Size((int)barLayout.Thickness.ToAlternateValue(), 0)), graphics, BoltSide.Right, true);

                    if (Settings.OpeningHeight.ToNativeValue() < Settings.ChangerHeight.ToNativeValue())
                    {
                        DrawChanger(Point.Add(frameOrigin, new Size((int)barLayout.Thickness.ToAlternateValue(), 0)), graphics, BoltSide.Right, false);
                    }

                    break;
                }
        }
    }

    internal virtual void DrawChanger(Point position, Graphics graphics, BoltSide side, bool leading)
    {
        int boltOffset = (int)Settings.BoltOffset.ToAlternateValue();

        // Both corners lie on the bottom line, Height below position. bottomLeft is normally one
        // outer thickness to the left of bottomRight.
        Point bottomRight = Point.Add(position, new Size(0, (int)barLayout.Height.ToAlternateValue()));

        Point bottomLeft = Point.Subtract(bottomRight, new Size((int)barLayout.Thickness.ToAlternateValue(), 0));

        if (leading == false)
        {
            if (Geometry.DrawBackPost == true)
            {
                // A trailing changer next to a back post uses a narrow gap of ScaleUp(0.125)
                // instead of the full thickness, which moves its left-side bolt and label closer
                // to bottomRight.
                bottomLeft = Point.Subtract(bottomRight, new Size((int)Measurement2.ScaleUp(0.125f), 0));
            }
        }

        // The upright is ChangerWidth taller than ChangerHeight so that it fully overlaps the arm
        // at the bottom; Raised replaces the whole height with RaisedChangerHeight.
        Size upright = new Size((int)Settings.ChangerWidth.ToAlternateValue(), (int)(Settings.ChangerHeight.ToAlternateValue() + Settings.ChangerWidth.ToAlternateValue()));

        if (Settings.Direction == ChangerKind.Raised)
        {
            upright.Height = (int)Settings.RaisedChangerHeight.ToAlternateValue();
        }

        Size arm = new Size((int)(Settings.ChangerLength.ToAlternateValue() + Settings.ChangerWidth.ToAlternateValue()), (int)Settings.ChangerWidth.ToAlternateValue());
        Size boltHead = new Size((int)Measurement2.ConvertInchesToScaled(25), (int)Settings.LabelScale.Diameter.ToAlternateValue());

        Point corner = default(Point);

        // On the Left side both rectangles end at bottomLeft, with the upright rising and the arm
        // reaching left. Both outlines are drawn first and the shrunk interiors then filled white,
        // so each fill erases the other's outline inside it and leaves one L-shaped outline.
        if (side == BoltSide.Left)
        {
            corner = Point.Subtract(bottomLeft, upright);
            Rectangle uprightRect = new Rectangle(corner, upright);
            graphics.DrawRectangle(Pens.Black, uprightRect);

            corner = Point.Subtract(bottomLeft, arm);
            Rectangle armRect = new Rectangle(corner, arm);

            graphics.DrawRectangle(Pens.Black, armRect);

            uprightRect.Inflate(-1, -1);
            armRect.Inflate(-1, -1);

            graphics.FillRectangle(Brushes.White, uprightRect);
            graphics.FillRectangle(Brushes.White, armRect);
        }
        else if (side == BoltSide.Right)
        {
            // The Right side mirrors this, with both rectangles starting at bottomRight and
            // extending right.
            corner = Point.Subtract(bottomRight, new Size(0, upright.Height));
            Rectangle uprightRect = new Rectangle(corner, upright);
            graphics.DrawRectangle(Pens.Black, uprightRect);

            corner = Point.Subtract(bottomRight, new Size(0, arm.Height));
            Rectangle armRect = new Rectangle(corner, arm);
            graphics.DrawRectangle(Pens.Black, armRect);

            uprightRect.Inflate(-1, -1);
            armRect.Inflate(-1, -1);

            graphics.FillRectangle(Brushes.White, uprightRect);
            graphics.FillRectangle(Brushes.White, armRect);
        }
        else if (Settings.Direction == ChangerKind.DoubleOffset || Settings.Direction == ChangerKind.Double)
        {
            // A Middle changer of DoubleOffset or Double kind draws only the upright and, just
            // right of it, an unfilled plate resting on the bottom line. It then returns before
            // any bolt or label; any other kind with Middle draws no shape and falls through.
            corner = Point.Subtract(bottomRight, new Size(0, upright.Height));

            Rectangle uprightRect = new Rectangle(corner, upright);

            graphics.DrawRectangle(Pens.Black, uprightRect);

            uprightRect.Inflate(-1, -1);
            graphics.FillRectangle(Brushes.White, uprightRect);

            corner = Point.Add(bottomRight, new Size(upright.Width, -(int)Settings.ChangerPlateHeight.ToAlternateValue()));

            Rectangle plate = new Rectangle(corner, new Size((int)Settings.ChangerPlateWidth.ToAlternateValue(), (int)Settings.ChangerPlateHeight.ToAlternateValue()));

            graphics.DrawRectangle(Pens.Black, plate);

            return;
        }

        if (leading == true)
        {
            // The bolt's top-left corner sits at bottomRight, centred boltOffset above the bottom
            // line; boltOffset 10 and a head height of 6 span 13 to 7 above it.
            Rectangle boltRect = new Rectangle(Point.Subtract(bottomRight, new Size(0, boltOffset + boltHead.Height / 2)), boltHead);

            if (Settings.Direction == ChangerKind.Sliding || Settings.Direction == ChangerKind.Hinged || Settings.Direction == ChangerKind.DoubleOffset)
            {
                if (Settings.Direction == ChangerKind.DoubleOffset)
                {
                    // DoubleOffset moves the bolt one ChangerWidth right, past the upright drawn
                    // by the Middle call at the same point.
                    boltRect.Offset((int)Settings.ChangerWidth.ToAlternateValue(), 0);
                }

                graphics.DrawRectangle(Pens.Black, boltRect);

                // The turned label goes to the upright's outer left edge, which is one upright
                // width left of bottomLeft.
                Settings.LabelScale.DrawTurned(true, Point.Subtract(bottomLeft, new Size(upright.Width, boltOffset)), graphics);

                if (Settings.Direction == ChangerKind.DoubleOffset)
                {
                    // Subtracting a negative width moves this label ChangerWidth to the right,
                    // level with the shifted bolt.
                    Settings.LabelScale.Draw(true, Point.Subtract(bottomRight, new Size(-(int)Settings.ChangerWidth.ToAlternateValue(), boltOffset)), graphics);

                    return;
                }

                Settings.LabelScale.Draw(true, Point.Subtract(bottomRight, new Size(0, boltOffset)), graphics);

                return;
            }
            else if (Settings.Direction == ChangerKind.Double)
            {
                // Double draws only the shifted copy of the bolt, plus three labels, one of them
                // at the shifted bolt.
                Rectangle shiftedBolt = new Rectangle(boltRect.Location, boltRect.Size);

                shiftedBolt.Offset((int)Settings.ChangerWidth.ToAlternateValue(), 0);

                graphics.DrawRectangle(Pens.Black, shiftedBolt);

                Settings.LabelScale.Draw(true, Point.Subtract(bottomRight, new Size(-(int)Settings.ChangerWidth.ToAlternateValue(), boltOffset)), graphics);
                Settings.LabelScale.DrawTurned(true, Point.Subtract(bottomLeft, new Size(upright.Width, boltOffset)), graphics);
                Settings.LabelScale.Draw(true, Point.Subtract(bottomRight, new Size(0, boltOffset)), graphics);

                return;
            }
            else if (Settings.Direction == ChangerKind.Raised)
            {
                // A leading Raised changer gets no bolt rectangle, only a turned label at
                // bottomLeft.
                Settings.LabelScale.DrawTurned(true, Point.Subtract(bottomLeft, new Size(0, boltOffset)), graphics);

                return;
            }

            // For the remaining kinds, drawn on the Right side, the bolt is moved one head width
            // right so that it clears bottomRight.
            boltRect.Offset(boltHead.Width, 0);

            graphics.DrawRectangle(Pens.Black, boltRect);

            Settings.LabelScale.DrawTurned(true, Point.Subtract(bottomLeft, new Size(0, boltOffset)), graphics);
            Settings.LabelScale.Draw(true, Point.Add(bottomRight, new Size(upright.Width, -boltOffset)), graphics);
        }
        else
        {
            if (Settings.Direction == ChangerKind.Raised)
            {
                // A trailing Raised changer gets only a label just right of its upright.
                Settings.LabelScale.Draw(true, Point.Add(bottomRight, new Size(upright.Width, -boltOffset)), graphics);

                return;
            }

            // The trailing bolt ends at bottomLeft, with its right edge there, and is centred
            // boltOffset above the bottom line.
            Rectangle trailingBolt = new Rectangle(Point.Subtract(bottomLeft, new Size(boltHead.Width, boltOffset + boltHead.Height / 2)), boltHead);

            graphics.DrawRectangle(Pens.Black, trailingBolt);

            Settings.LabelScale.Draw(true, Point.Add(bottomRight, new Size(upright.Width, -boltOffset)), graphics);
            Settings.LabelScale.DrawTurned(true, Point.Subtract(bottomLeft, new Size(0, boltOffset)), graphics);
        }
    }

    private void DrawGuideBar(Point frameOrigin, Point origin, Graphics graphics)
    {
        // The inset is half the amount by which the guide bar is taller than the tick band.
        // Subtracting it from TickOffset centres the bar on the band: bar height 4, TickSize 2 and
        // TickOffset 3 give bottomOffset 2, so the bar spans 6 to 2 above the bottom and the ticks
        // 5 to 3.
        Measurement2 inset = new Measurement2((float)(annotations.GuideBar.Height.ToDisplayValue() - Settings.TickSize.ToDisplayValue()) / 2, DimensionUnit.Inches);

        Measurement2 bottomOffset = new Measurement2((float)(Settings.TickOffset.ToDisplayValue() - inset.ToDisplayValue()), DimensionUnit.Inches);

        Rectangle bar = new Rectangle(Point.Add(origin, new Size((int)barLayout.Thickness.ToAlternateValue(), (int)(barLayout.Height.ToAlternateValue() - (bottomOffset.ToAlternateValue() + annotations.GuideBar.Height.ToAlternateValue())))), new Size((int)baseMeasure2.ToAlternateValue(), (int)annotations.GuideBar.Height.ToAlternateValue()));

        graphics.DrawRectangle(Pens.Black, bar);

        // The fill, inset by one pixel, keeps the outline and clears whatever lay under the bar,
        // such as parts of changers drawn earlier in DrawFrame.
        bar.Inflate(-1, -1);

        graphics.FillRectangle(Brushes.White, bar);

        int hatchCount = 13;

        // Hatching runs in from both ends, and 13 hatches at 0.4 spacing reach 5.2. Bars narrower
        // than three times that hatch a third of the width from each end, so a width of 4.8 gives
        // 4 hatches reaching 1.6 in.
        if (baseMeasure2.ToDisplayValue() < 3 * 5.2)
        {
            hatchCount = (int)(baseMeasure2.ToDisplayValue() / 3f / 0.4f);
        }

        // Each index draws four hatches, index * 0.4 scaled in from the bar's left end and from
        // its right end (frameOrigin). At each end one hatch hangs from the top edge and one rises
        // from the bottom edge. Their length, ScaleUpInt(13) minus index scaled units, shrinks
        // each step, so the hatches nearest the ends are longest.
        for (int index = 1; index <= hatchCount; index++)
        {
            graphics.DrawLine(Pens.Black, Point.Add(origin, new Size((int)(barLayout.Thickness.ToAlternateValue() + index * Measurement2.ScaleUp(0.4f)), (int)(barLayout.Height.ToAlternateValue() - (bottomOffset.ToAlternateValue() + annotations.GuideBar.Height.ToAlternateValue())))), Point.Add(origin, new Size((int)(barLayout.Thickness.ToAlternateValue() + index * Measurement2.ScaleUp(0.4f)), (int)(barLayout.Height.ToAlternateValue() - (bottomOffset.ToAlternateValue() + annotations.GuideBar.Height.ToAlternateValue()) + (Measurement2.ScaleUpInt(13) - index * Measurement2.ScaleUp(1f))))));

            // On the right end, x is measured leftward from frameOrigin, starting at the bar's top
            // edge.
            graphics.DrawLine(Pens.Black, Point.Add(frameOrigin, new Size(-(int)(index * Measurement2.ScaleUp(0.4f)), (int)(barLayout.Height.ToAlternateValue() - (bottomOffset.ToAlternateValue() + annotations.GuideBar.Height.ToAlternateValue())))), Point.Add(frameOrigin, new Size(-(int)(index * Measurement2.ScaleUp(0.4f)), (int)(barLayout.Height.ToAlternateValue() - (bottomOffset.ToAlternateValue() + annotations.GuideBar.Height.ToAlternateValue()) + (Measurement2.ScaleUpInt(13) - index * Measurement2.ScaleUp(1f))))));

            graphics.DrawLine(Pens.Black, Point.Add(origin, new Size((int)(barLayout.Thickness.ToAlternateValue() + index * Measurement2.ScaleUp(0.4f)), (int)(barLayout.Height.ToAlternateValue() - bottomOffset.ToAlternateValue()))), Point.Add(origin, new Size((int)(barLayout.Thickness.ToAlternateValue() + index * Measurement2.ScaleUp(0.4f)), (int)(barLayout.Height.ToAlternateValue() - (bottomOffset.ToAlternateValue() + (Measurement2.ScaleUpInt(13) - index * Measurement2.ScaleUp(1f)))))));

            // Subtracting a negative height adds the bar's bottom y while the hatch moves left
            // from frameOrigin.
            graphics.DrawLine(Pens.Black, Point.Subtract(frameOrigin, new Size((int)(index * Measurement2.ScaleUp(0.4f)), -(int)(barLayout.Height.ToAlternateValue() - bottomOffset.ToAlternateValue()))), Point.Subtract(frameOrigin, new Size((int)(index * Measurement2.ScaleUp(0.4f)), -(int)(barLayout.Height.ToAlternateValue() - (bottomOffset.ToAlternateValue() + (Measurement2.ScaleUpInt(13) - index * Measurement2.ScaleUp(1f)))))));
        }
    }
}
