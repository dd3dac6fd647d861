/*
 * Paints a pipe nozzle and its flange onto a System.Drawing Graphics surface in several sketch
 * views: a straight nozzle at one of four rotations, a branch pipe that bends right or left, and
 * side-on or end-on flange, gasket, seal, weld-neck and slip-on symbols. The constructor picks a
 * flange renderer, held as a SpanCalculator, from the flange type. Many draw methods ask that
 * renderer for a flange depth and shorten the pipe body by it before the flange is drawn. Sizes
 * become pixels through ToAlternateValue, and most shapes are filled white before they are
 * outlined, so they hide whatever lies beneath. The branch-pipe methods build a temporary
 * NozzleFlange that shares this renderer to draw the straight run past the bend. Labels come from
 * GetFlowLabel and are placed with SketchRenderer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Common;
using HxData.Model;

/// <summary>
/// Holds one nozzle's nominal size, length, flange type, flow and elbow flag, and draws it. The
/// renderer is chosen once from the flange type, since FlangeType has no setter; the only other
/// place it changes is when a branch-pipe method copies it onto a temporary nozzle that it builds.
/// </summary>
public sealed class NozzleFlange
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NozzleFlange"/> class.
        /// </summary>
        public NozzleFlange() : this(new Measurement2(0.0F, DimensionUnit.MILLIMETERS), new Measurement2(0.0F, DimensionUnit.MILLIMETERS), false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NozzleFlange"/> class.
        /// </summary>
        /// <param name="nominalSize">The nominal size of the nozzle.</param>
        /// <param name="length">The length of the nozzle.</param>
        /// <param name="isElbow">Whether the nozzle is modelled as an elbow.</param>
        public NozzleFlange(Measurement2 nominalSize, Measurement2 length, bool isElbow) : this(nominalSize, length, isElbow, FlangeTypes.None, NozzleFlow.NotSet)
        {

        }

        /// <summary>
        /// Like the three-argument form but with a flow, so GetFlowLabel yields text. The flange
        /// stays None, so no renderer is made.
        /// </summary>
        public NozzleFlange(Measurement2 nominalSize, Measurement2 length, bool isElbow, NozzleFlow nozzleFlow) : this(nominalSize, length, isElbow, FlangeTypes.None, nozzleFlow)
        {

        }



        /// <summary>
        /// The flange is given but the flow is left NotSet, so any label this nozzle draws is the
        /// empty string from GetFlowLabel's default case.
        /// </summary>
        public NozzleFlange(Measurement2 nominalSize, Measurement2 length, bool isElbow, FlangeTypes flange)

            : this(nominalSize, length, isElbow, flange, NozzleFlow.NotSet)
        {
        }

  
        /// <summary>
        /// Every other constructor chains here. The measurements are stored as passed, with no
        /// check for zero or negative values; the draw methods test the length themselves.
        /// </summary>
        public NozzleFlange(Measurement2 nominalSize, Measurement2 length, bool isElbow, FlangeTypes flange, NozzleFlow nozzleFlow)
        {
            this.nominalSize = nominalSize;

            this.length = length;

            this.IsElbow = isElbow;
           
            this.flangeType = flange;
            this.nozzleFlow = nozzleFlow;

            // Picks the renderer that measures and draws the flange. Each listed type gets its own
            // renderer class, STUDDED included, and the STUDDED paths of DrawFlangeFace,
            // DrawFlangeLabels, DrawWeldNeckSymbol and DrawSlipOnSymbol call it without a null
            // check. A value the switch does not list leaves the field at its default of null, the
            // same as None.
            switch (flange)
            {
                case FlangeTypes.THREADED:
                    this.flangeRenderer = new TickOverlay();
                    
                    break;
                case FlangeTypes.PEP:
                    this.flangeRenderer = new MarkerOverlay();

                    break;
                case FlangeTypes.RFWN:
                    this.flangeRenderer = new ComponentSymbolRenderer();

                    break;
                case FlangeTypes.RFSO:
                    this.flangeRenderer = new SymbolRenderer();

                    break;
                case FlangeTypes.STUDDED:
                    this.flangeRenderer = new NullSymbolRenderer();

                    break;
                case FlangeTypes.LJSE:
                    this.flangeRenderer = new LapJointFlange();
                        
                    break;
                // With no renderer, the draw methods use a flange depth of 0 and paint no flange.
                case FlangeTypes.None:
                    this.flangeRenderer = null;
                    break;

            }
            

        }




        /// <summary>
        /// Setting this changes the text that GetFlowLabel returns on every later draw; nothing is
        /// redrawn here.
        /// </summary>
        public NozzleFlow NozzleFlow
        {
            get
            {
                return this.nozzleFlow;
            }
            set
            {
                this.nozzleFlow = value;
            }
        }

        /// <summary>
        /// The width of the drawn pipe: draw methods use its ToAlternateValue as the pixel width w.
        /// Changing it does not replace the renderer.
        /// </summary>
        public Measurement2 NominalSize
        {
            get
            {
                return this.nominalSize;
            }
            set
            {
                this.nominalSize = value;
            }

        }

        /// <summary>
        /// Drawn pipe length via ToAlternateValue. Several draw methods skip drawing when the floor
        /// of its ToDisplayValue is 0; for example, 0.7 floors to 0.
        /// </summary>
        public Measurement2 Length
        {
            get
            {
                return this.length;
            }
            set
            {
                this.length = value;
            }

        }


        /// <summary>
        /// Read-only. The constructor chooses the renderer from this value, so the two stay paired
        /// for the object's life, except on temporary nozzles where a branch-pipe method overwrites
        /// the renderer.
        /// </summary>
        public FlangeTypes FlangeType
        {
            get
            {
                return this.flangeType;
            }
        }




        /// <summary>
        /// is this nozzle modeled as an elbow [fabricated] or
        /// a tee.
        /// </summary>
        public bool IsElbow
        {
            get { return this.isElbow; }
            // Only the constructor sets this. The branch-pipe methods pass it on to the nozzles
            // they build.
            private set { this.isElbow = value; }

        }


        /// <summary>
        /// method to draw a nozzle.
        /// </summary>
        /// <param name="location">
        /// the location where the nozzle will be drawn on screen:
        /// will be the end of the nozzle that touches the vessel
        /// or elbow.</param>
        /// <param name="graphics"></param>
        /// <param name="angle">rotation angle for the nozzle:
        /// 0, 90, 180 or 270 only.</param>
        /// <param name="onTop">bool: is the nozzle on top of the
        /// vessel or at the bottom?</param>
        /// <param name="includeLabel">
        /// bool: include the label with the nozzle identifier?
        /// </param>
        /// <param name="labelSide">side of the nozzle on which the label is placed,
        /// left or right.</param>

        public void DrawNozzle(Point location, Graphics graphics, float angle, bool onTop, bool includeLabel, BoltSide labelSide)
        {

            // Passes flangeAtFarEnd as false. In the seven-argument form this places the flange
            // gap at the end of the body that lies away from location.
            DrawNozzle(location, graphics, angle, onTop, includeLabel, labelSide, false);

        }

       

        /// <summary>
        /// Paints the nozzle body as a w-wide rectangle that runs from location back along the
        /// nozzle, leaves a gap the size of the renderer's flange depth at one end for the flange,
        /// and can add a flow label. The Graphics is rotated for the call and reset before
        /// returning. The two early returns come before any rotation, so they need no reset.
        /// </summary>
        public void DrawNozzle(Point location, Graphics graphics, float angle, bool onTop, bool includeLabel,
            BoltSide labelSide, bool flangeAtFarEnd)
        {

            // STUDDED nozzles return before any drawing or rotation.
            if (this.FlangeType == FlangeTypes.STUDDED)
            {
                return;
            }

            // Lengths whose display value floors to 0, such as 0.4, draw nothing.
            double lengthValue = Math.Floor(this.Length.ToDisplayValue());

            if (lengthValue == 0.0)
            {
                return;
            }

            // w and h are in drawing units. The later int casts truncate; for example, 40.8
            // becomes 40.
            float width = this.nominalSize.ToAlternateValue();
            float height = this.length.ToAlternateValue();

            // Keeps the unrotated, unshifted point for the label, which is placed only when the
            // angle is 0.
            Point origin = location;

            // The top-left of the nozzle's box lies w to the left of location and h above it.
            // Example: location (200, 300), w 40 and h 100 give (160, 200).
            location = Point.Subtract(location, new Size((int)width, (int)height));

            float flangeDepth = 0.0F;

            int swap;

            // RotateTransform turns the whole coordinate system, so the top-left corner has to be
            // given in the rotated frame before anything is drawn. At 180 both coordinates are
            // negated; at 270 only Y is negated before the swap, so (10, 20) becomes (-20, 10).
            // Angles 0 and 90 use the location as given.
            if (angle == 180)
            {

                location.X *= (-1);
                location.Y *= (-1);

            }
            else if (angle == 270)
            {
                location.Y *= (-1);
                swap = location.X;
                location.X = location.Y;
                location.Y = swap;
            }

            // From here on, every draw call works in the rotated frame until ResetTransform at the
            // end.
            graphics.RotateTransform(angle);

            int extension;

            // A nozzle on top gets w/5 more body length; for example, w 40 adds 8. This is the
            // same w/5 that DrawBranchPipe uses for the stem above its bend.
            if (onTop)
            {
                extension = (int)(this.NominalSize.ToAlternateValue() / 5.0F);
            }
            else
            {
                extension = 0;
            }

            // The depth is subtracted from the body height below, so the body and the flange gap
            // together span h plus the extension. With no renderer the depth stays 0 and the body
            // fills the whole span.
            if (this.flangeRenderer != null)
            {

                if (flangeAtFarEnd)
                {
                    flangeDepth = this.flangeRenderer.MeasureFirst(this.NominalSize);
                }
                else
                {
                    flangeDepth = this.flangeRenderer.MeasureSecond(this.NominalSize);
                }

            }



            // Example: h 100, extension 0 and depth 10 give a 40 x 90 body.
            Size bodySize = new Size((int)width, (int)(height + extension - flangeDepth));


            Rectangle body;


            // Adding w/2 moves X back so the body is centred on location's x. With flangeAtFarEnd
            // false, the body also drops by the depth, leaving the gap at its top: (180, 210) to
            // (220, 300) in the example. With true, it starts at the top, (180, 200) to (220,
            // 290), and the gap is at the bottom.
            if (flangeAtFarEnd)
            {
                body = new Rectangle(Point.Add(location, new Size((int)(width / 2.0F), 0)), bodySize);
            }
            else
            {
                body = new Rectangle(Point.Add(location, new Size((int)(width / 2.0F), (int)flangeDepth)), bodySize);
            }

            // The white fill comes before the flange calls and the outline, so the body hides what
            // lies under it while the outline stays above whatever the renderer draws.
            graphics.FillRectangle(Brushes.White, body);


            // These overloads take the length, a point and the Graphics, unlike the measuring
            // calls above, and they run after the body fill so that their output lies over it.
            if (this.flangeRenderer != null)
            {

                if (flangeAtFarEnd)
                {

                    // The flange point sits under the body: location's y plus the body height, 290
                    // in the example. Its x is the box's left edge, not the body's, because
                    // location itself was never moved by w/2.
                    Point flangeLocation = Point.Add(location, new Size(0, body.Height));

                    this.flangeRenderer.MeasureFirst(this.NominalSize, this.Length, flangeLocation, graphics);

                }
                else
                {

                    this.flangeRenderer.MeasureSecond(this.NominalSize, this.Length, location, graphics);

                }

            }

            // The outline is drawn last so its edges stay visible over the fill and the flange.
            graphics.DrawRectangle(Pens.Black, body);

            // A label is drawn only at angle 0 with includeLabel set. The Graphics is still
            // rotated at this point, and origin was never converted into the rotated frame.
            if ((angle != 0) || (includeLabel == false))
            {
            }
            else
            {

                Point labelOrigin;

                // With flangeAtFarEnd, the label origin moves down by the body height.
                if (flangeAtFarEnd)
                {

                    labelOrigin = Point.Add(origin, new Size(0, body.Height));
                }
                else
                {

                    labelOrigin = origin;
                }


                // The label is offset sideways by w plus half the text width, and upward by h plus
                // ScaleUp(0.5); Left mirrors Right. Example: w 40 and a text width of 60 put it 70
                // to the right. Top or Bottom draws no label here.
                switch (labelSide)
                {
                    case BoltSide.Right:

                        SketchRenderer.DrawBorderedLabel(this.GetFlowLabel(), Point.Add(labelOrigin, new Size((int)(width + graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Width / 2.0F), -(int)(this.length.ToAlternateValue() + Measurement2.ScaleUp(0.5F)))), graphics, false);

                        break;
                                    
                    case BoltSide.Left:

                        SketchRenderer.DrawBorderedLabel(this.GetFlowLabel(), Point.Add(labelOrigin, new Size(-(int)(width + graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Width / 2.0F), -(int)(this.length.ToAlternateValue() + Measurement2.ScaleUp(0.5F)))), graphics, false);
                        break;

                }

            }

            // ResetTransform sets the world transform to identity, so it undoes RotateTransform.
            // Any transform the caller had set on this Graphics before the call is lost too.
            graphics.ResetTransform();

        }

        /// <summary>
        /// Draws a vertical pipe of width w that comes down from location, bends through a quarter
        /// circle to the right, and heads towards half the span less the offset. If the bend
        /// already reaches that point, a flanged straight is drawn; otherwise a horizontal
        /// extension and a rotated child nozzle carry the rest of the length. Nothing is drawn when
        /// the length's display value floors to 0.
        /// </summary>
        public void DrawBranchPipe(
            Measurement2 span,
            Measurement2 offset,
            bool dashed,
            Point location,
            Graphics graphics)
        {
            
            double lengthValue = Math.Floor(this.Length.ToDisplayValue());

            if (lengthValue == 0.0)
            {
            }
            else
            {

                // remaining starts at the full length in drawing units and loses whatever the
                // horizontal extension uses; the child nozzle gets what is left.
                float remaining = this.Length.ToAlternateValue();

                float width = this.NominalSize.ToAlternateValue();
                float spanWidth = span.ToAlternateValue();

                // The white fill starts w/2 to the left of location and ScaleUp(2) below it, at
                // the left wall where the bend begins.
                Point fillOrigin = Point.Subtract(location, new Size((int)(this.NominalSize.ToAlternateValue() / 2.0F), -((int)(Measurement2.ScaleUp(2F)))));

                // From here on, location is the stem's left edge, and every arc and rectangle
                // below is placed relative to it.
                location = Point.Subtract(location, new Size((int)(width / 2.0F), 0));


                Pen pen = new Pen(Brushes.Black);


                if (dashed)
                {
                    pen.DashStyle = DashStyle.Custom;
                    // Lengths are in multiples of the pen width: 8 on, 4 off, 4 on, 2 off.
                    pen.DashPattern = new float[] { 8.0F, 4.0F, 4.0F, 2.0F };
                }
                else
                {
                    // When not dashed, the outline is solid and the area under the bend is first
                    // painted white, in one-pixel rows and then a final block.
                    pen.DashStyle = DashStyle.Solid;



                    double shift = 0.0;
                    double narrowing = 0.0;

                    int row = 0;

                    // Paints 1.5w rows, each one pixel high and w wide, downward from fillOrigin.
                    // Each row is shifted 0.44 px further right than the last, which makes a
                    // slanted white band under the bend. Example: w 40 gives 60 rows, with x
                    // offsets running from (int)(0.44 - 3.2) = -2 to (int)(26.4 - 3.2) = 23.
                    for (int step = 0; step < (1.5F * this.NominalSize.ToAlternateValue()); step++)
                    {
                        shift += 0.44;

                        row = row + 1;

                        graphics.FillRectangle(Brushes.White, new Rectangle(Point.Add(fillOrigin, new Size((int)(shift - (this.NominalSize.ToAlternateValue() * 0.08)), row)), new Size((int)(this.NominalSize.ToAlternateValue() - narrowing), 1)));

                    }

                    // The final 1.5w by w block sits at (w, w - 1) from fillOrigin; with w 40 that
                    // is a 60 x 40 block at (40, 39).
                    graphics.FillRectangle(Brushes.White, new Rectangle(Point.Add(fillOrigin, new Size((int)this.NominalSize.ToAlternateValue(), (int)(1.5F * this.NominalSize.ToAlternateValue() - this.NominalSize.ToAlternateValue() / 2.0F - 1.0F))), new Size((int)(this.NominalSize.ToAlternateValue() * 1.5F), (int)(this.NominalSize.ToAlternateValue()))));

                }


                // This 4w square is centred 2w to the right of location and ScaleUp(2) below it,
                // so the bend starts ScaleUp(2) under location.
                RectangleF arcBounds = new RectangleF(PointF.Add(location, new SizeF(0.0F, 4.0F * width / (-2.0F) + Measurement2.ScaleUp(2F))), new SizeF(4.0F * width, 4.0F * width));

                // GDI+ measures angles clockwise from the x axis, so starting at 180 with a sweep
                // of -90 traces the lower-left quarter, from the leftmost point to the bottom
                // point.
                graphics.DrawArc(pen, arcBounds, 180f, -90f);

                // Inflating by -0.5w on each side shrinks the square by w each time: 4w, then 3w,
                // then 2w, all about the same centre. The three arcs therefore have radii 2w, 1.5w
                // and w; the outer and inner arcs are the walls, w apart, and the middle one is
                // the centre line.
                arcBounds.Inflate(-0.5F * width, -0.5F * width);

                graphics.DrawArc(pen, arcBounds, 180f, -90f);

                // Saved here so the flanged straight can be placed from the stem's left edge.
                Point stemOrigin = location;

                arcBounds.Inflate(-0.5F * width, -0.5F * width);

                graphics.DrawArc(pen, arcBounds, 180f, -90f);

                // The straight stem above the bend runs from w/5 above location down to ScaleUp(2)
                // below it.
                graphics.DrawRectangle(pen, new Rectangle(Point.Add(location, new Size(0, -(int)(this.NominalSize.ToAlternateValue() / 5.0F))), new Size((int)width, (int)(Measurement2.ScaleUp(2F) + this.NominalSize.ToAlternateValue() / 5.0F))));

                int extraLength = 0;

                // Only the x values are compared. bendEnd is the end of the bend's centre line,
                // 1.5w to the right; spanEnd is half the span less the offset. Example: w 40, span
                // 400 and offset 20 compare 60 against 180, so the extension branch runs.
                Point bendEnd = Point.Add(location, new Size((int)(1.5F * this.NominalSize.ToAlternateValue()), 0));

                Point spanEnd = Point.Add(location, new Size((int)(spanWidth / 2.0F - offset.ToAlternateValue()), 0));

                // If the bend alone reaches the span target, no extension is drawn and extraLength
                // stays 0.
                if (bendEnd.X >= spanEnd.X)
                {
                    // This constructor leaves the temporary nozzle's flange type at None and its
                    // flow at NotSet, so its label text is empty, yet it is given this renderer.
                    NozzleFlange nozzle = new NozzleFlange(this.NominalSize, new Measurement2(this.Length.ToDisplayValue(), DimensionUnit.MILLIMETERS), this.IsElbow);

                    nozzle.flangeRenderer = this.flangeRenderer;

                    // The point (2w, ScaleUp(2) + 1.5w) from the stem's left edge is the end of
                    // the bend's centre line, which DrawFlangeDimensionsAlt treats as the axis of
                    // a pipe running right.
                    nozzle.DrawFlangeDimensionsAlt(BoltSide.Bottom, Point.Add(stemOrigin, new Size((int)(1.5F * this.NominalSize.ToAlternateValue() + this.NominalSize.ToAlternateValue() / 2.0F), (int)(1.5F * this.NominalSize.ToAlternateValue() + Measurement2.ScaleUp(2F)))), graphics);
                }
                else
                {
                    // Top-left of the extension, relative to location: x is 2w, where the bend
                    // ends, and y is one pixel below the inner wall at ScaleUp(2) + w.
                    PointF nozzleOrigin = new PointF(2.0F * width, (float)(Measurement2.ScaleUp(2F) + 1.0F + (float)(1.5 * width) - width / 2.0F));

                    Point pipeEnd = Point.Add(location, new Size((int)(spanWidth / 2.0F) - (int)offset.ToAlternateValue(), 0));

                    // extraLength works out to (int)(span/2) - (int)offset - (int)(1.5w); in the
                    // example that is 200 - 20 - 60 = 120.
                    extraLength = pipeEnd.X - Point.Add(location, new Size((int)(width * 1.5F), 0)).X;

                    graphics.FillRectangle(Brushes.White, new Rectangle(Point.Add(location, new Size((int)nozzleOrigin.X, (int)nozzleOrigin.Y)), new Size(extraLength - 1, (int)width)));

                    graphics.DrawRectangle(pen, new Rectangle(Point.Add(location, new Size((int)nozzleOrigin.X, (int)nozzleOrigin.Y)), new Size(extraLength - 1, (int)width)));

                    // The child nozzle draws only what the extension has not used; for example, a
                    // length of 300 leaves 180.
                    remaining -= extraLength;

                    // Turns the relative point into absolute coordinates at the extension's right
                    // end on the centre line: x adds location and extraLength, and y adds location
                    // and w/2.
                    nozzleOrigin.X += location.X + extraLength;

                    nozzleOrigin.Y += location.Y + (int)(width / 2.0F);

                    // Swaps the point to (y, -x). DrawNozzle at 90 degrees leaves location
                    // unchanged and then calls RotateTransform(90), which maps (x, y) to (-y, x),
                    // so (y, -x) lands back on the extension's end point.
                    int rotatedX = (int)nozzleOrigin.X;

                    nozzleOrigin.X = nozzleOrigin.Y;

                    nozzleOrigin.Y = (float)(-rotatedX);

                    // The child is given remaining, tagged as Metric. As with the other temporary
                    // nozzle, its flange type is None and it gets this renderer.
                    NozzleFlange nozzle = new NozzleFlange(this.NominalSize, new Measurement2(remaining, DimensionUnit.Metric), this.IsElbow);

                    nozzle.flangeRenderer = this.flangeRenderer;

                    // Adding 0.5 before the int cast rounds positive coordinates to the nearest
                    // pixel. With onTop false there is no w/5 extension, and with includeLabel
                    // false the child draws only its body and flange.
                    nozzle.DrawNozzle(new Point((int)(nozzleOrigin.X + 0.5F), (int)(nozzleOrigin.Y + 0.5F)), graphics, 90f, false, false, BoltSide.Right);
                }

                // The centre line of the horizontal run sits at y = ScaleUp(2) + 1.5w. It runs
                // from x = 2w past the extension and the remaining length, less 1.5 times the
                // renderer scale factor plus 1. It is drawn last with the chosen pen, over
                // everything above.
                graphics.DrawLine(pen, PointF.Add(location, new SizeF(2.0F * width, (float)((int)(Measurement2.ScaleUp(2F) + 4.0F * width / 2.0F - width / 2.0F)))), PointF.Add(location, new SizeF(width / 2 + width * 1.5F + extraLength + (remaining - (SpanCalculator.GetScaleFactor(this.NominalSize).ToAlternateValue() * 1.5F + 1)), (float)((int)(Measurement2.ScaleUp(2F) + 4.0F * width / 2.0F - width / 2.0F)))));

            }

        }





        /// <summary>
        /// Mirror image of DrawBranchPipe: the bend turns left and the extension runs left, and the
        /// straight run uses DrawFlangeDimensions instead of a rotated DrawNozzle. The white rows
        /// and block are the same as in DrawBranchPipe.
        /// </summary>
        public void DrawMirroredBranchPipe(
            Measurement2 span,
            Measurement2 offset,
            bool dashed,
            Point location,
            Graphics graphics)
        {

            double lengthValue = Math.Floor(this.Length.ToDisplayValue());

            if (lengthValue == 0.0)
            {
            }
            else
            {

                float remaining = this.Length.ToAlternateValue();

                float width = this.NominalSize.ToAlternateValue();
                float spanWidth = span.ToAlternateValue();

                Point fillOrigin = Point.Subtract(location, new Size((int)(this.NominalSize.ToAlternateValue() / 2.0F), -((int)(Measurement2.ScaleUp(2F)))));

                location = Point.Subtract(location, new Size((int)(width / 2.0F), 0));


                Pen pen = new Pen(Brushes.Black);


                if (dashed)
                {
                    pen.DashStyle = DashStyle.Custom;
                    pen.DashPattern = new float[] { 8.0F, 4.0F, 4.0F, 2.0F };
                }
                else
                {
                    pen.DashStyle = DashStyle.Solid;

                    double shift = 0.0;
                    double narrowing = 0.0;

                    int row = 0;

                    for (int step = 0; step < (1.5F * this.NominalSize.ToAlternateValue()); step++)
                    {
                        shift += 0.44;

                        row = row + 1;

                        graphics.FillRectangle(Brushes.White, new Rectangle(Point.Add(fillOrigin, new Size((int)(shift - (this.NominalSize.ToAlternateValue() * 0.08)), row)), new Size((int)(this.NominalSize.ToAlternateValue() - narrowing), 1)));

                    }

                    graphics.FillRectangle(Brushes.White, new Rectangle(Point.Add(fillOrigin, new Size((int)this.NominalSize.ToAlternateValue(), (int)(1.5F * this.NominalSize.ToAlternateValue() - this.NominalSize.ToAlternateValue() / 2.0F - 1.0F))), new Size((int)(this.NominalSize.ToAlternateValue() * 1.5F), (int)(this.NominalSize.ToAlternateValue()))));

                }


                // The square is shifted 3w left, so its centre is w to the left of location and
                // ScaleUp(2) below it. The arc from 0 sweeping 90 runs clockwise from the right
                // point to the bottom. The outer radius, 2w, meets the stem's right edge at x = w,
                // and the inner radius, w, meets its left edge at x = 0.
                RectangleF arcBounds = new RectangleF(PointF.Add(location, new SizeF(-(3.0F * width), 4.0F * width / (-2.0F) + Measurement2.ScaleUp(2F))), new SizeF(4.0F * width, 4.0F * width));

                graphics.DrawArc(pen, arcBounds, 0f, 90f);

                // The same shrink as in DrawBranchPipe gives radii of 2w, 1.5w and w.
                arcBounds.Inflate(-0.5F * width, -0.5F * width);

                graphics.DrawArc(pen, arcBounds, 0f, 90f);

                Point stemOrigin = location;

                arcBounds.Inflate(-0.5F * width, -0.5F * width);

                graphics.DrawArc(pen, arcBounds, 0f, 90f);

                graphics.DrawRectangle(pen, new Rectangle(Point.Add(location, new Size(0, -(int)(this.NominalSize.ToAlternateValue() / 5.0F))), new Size((int)width, (int)(Measurement2.ScaleUp(2F) + this.NominalSize.ToAlternateValue() / 5.0F))));

                int extraLength = 0;

                // The x values are compared as positive distances even though the run goes left,
                // so the test matches DrawBranchPipe's.
                Point bendEnd = Point.Add(location, new Size((int)(1.5F * this.NominalSize.ToAlternateValue()), 0));

                Point spanEnd = Point.Add(location, new Size((int)(spanWidth / 2.0F - offset.ToAlternateValue()), 0));

                if (bendEnd.X >= spanEnd.X)
                {
                    NozzleFlange nozzle = new NozzleFlange(this.NominalSize, new Measurement2(this.Length.ToDisplayValue(), DimensionUnit.MILLIMETERS), this.IsElbow);

                    nozzle.flangeRenderer = this.flangeRenderer;

                    // The point (-w, ScaleUp(2) + 1.5w) from the stem's left edge is the left end
                    // of the bend's centre line, where DrawFlangeDimensions draws a pipe running
                    // left.
                    nozzle.DrawFlangeDimensions(BoltSide.Top, Point.Subtract(stemOrigin, new Size((int)(1.5F * this.NominalSize.ToAlternateValue() - this.NominalSize.ToAlternateValue() / 2.0F), -(int)(1.5F * this.NominalSize.ToAlternateValue() + Measurement2.ScaleUp(2F)))), graphics);
                }
                else
                {
                    // This is the same y as nozzleOrigin in DrawBranchPipe: one pixel below the
                    // inner wall.
                    float nozzleTop = (float)(Measurement2.ScaleUp(2F) + 1.0F + (float)(1.5 * width) - width / 2.0F);

                    Point pipeEnd = Point.Add(location, new Size((int)(spanWidth / 2.0F) - (int)offset.ToAlternateValue(), 0));

                    extraLength = pipeEnd.X - Point.Add(location, new Size((int)(width * 1.5F), 0)).X;

                    // The extension spans x from -(w + extraLength) to -w - 1, just left of the
                    // bend's end at -w. It is outlined only.
                    graphics.DrawRectangle(pen, new Rectangle(Point.Add(location, new Size(-(int)(width + extraLength), (int)nozzleTop)), new Size(extraLength - 1, (int)width)));

                    remaining -= extraLength;

                    // The temporary nozzle gets the remaining length, flange type None, flow
                    // NotSet and this renderer.
                    NozzleFlange nozzle = new NozzleFlange(this.NominalSize, new Measurement2(remaining, DimensionUnit.Metric), this.IsElbow);

                    nozzle.flangeRenderer = this.flangeRenderer;

                    // The child is drawn at the extension's left end on the centre line, y =
                    // ScaleUp(2) + 1.5w; DrawFlangeDimensions runs its pipe further left by the
                    // child's length.
                    nozzle.DrawFlangeDimensions(BoltSide.Top, Point.Add(location, new Size(-(int)(width + extraLength), (int)(Measurement2.ScaleUp(2F) + (float)(1.5 * width)))), graphics);
                }

                // The centre line runs from x = -w leftward past the extension and the remaining
                // length, using the same arithmetic as DrawBranchPipe with the signs reversed
                // through PointF.Subtract.
                graphics.DrawLine(pen, PointF.Subtract(location, new SizeF(width * 1.5F - width / 2.0F, (float)(-(int)(Measurement2.ScaleUp(2F) + 4.0F * width / 2.0F - width / 2.0F)))), PointF.Subtract(location, new SizeF(width * 1.5F - width / 2.0F + extraLength + (remaining - (SpanCalculator.GetScaleFactor(this.NominalSize).ToAlternateValue() * 1.5F + 1.0F)), (float)(-(int)(Measurement2.ScaleUp(2F) + 4.0F * width / 2.0F - width / 2.0F)))));


            }

        }

        #region Nozzle details



        ///<summary>
        ///draws the face of the flange at the given location.
        ///</summary>
        /// <param name="location">the location of the flange face</param>
        /// <param name="graphics">the surface to draw on</param>

        public void DrawFlangeFace(Point location, Graphics graphics)
        {

            // Paints the face at twice the nominal width. STUDDED needs no null check because the
            // constructor always gives it a renderer; for other types, a null renderer (None)
            // paints nothing.
            if (this.flangeType == FlangeTypes.STUDDED)
            {
                this.flangeRenderer.PaintFirst(new Measurement2(this.nominalSize.ToAlternateValue() * 2.0F, DimensionUnit.Metric), location, graphics);

                return;
            }

            if (this.flangeRenderer != null)
            {
                this.flangeRenderer.PaintFirst(new Measurement2(this.nominalSize.ToAlternateValue() * 2.0F, DimensionUnit.Metric), location, graphics);
            }
        }

        /// <summary>
        /// Paints the flange face and puts the flow label directly above or below location; Left
        /// and Right draw no label.
        /// </summary>
        public void DrawFlangeLabels(BoltSide labelSide, Point location, Graphics graphics)
        {

            // Types other than STUDDED and PEP get the label w plus the text height away. The
            // STUDDED and PEP path below uses w/2, which is closer: with w 40 and a text height of
            // 14, that is 54 against 34.
            if ((this.flangeType != FlangeTypes.STUDDED) && (this.flangeType != FlangeTypes.PEP))
            {

                if (this.flangeRenderer != null)
                {
                    this.flangeRenderer.PaintFirst(new Measurement2(this.nominalSize.ToAlternateValue() * 2.0F, DimensionUnit.Metric), location, graphics);
                }



                // The two single-case switches act as one: Bottom moves the label down and Top
                // moves it up. Point.Subtract with a negative height adds.
                switch (labelSide)
                {
                    case BoltSide.Bottom:
                        SketchRenderer.DrawBorderedLabel(this.GetFlowLabel(), Point.Subtract(location, new Size(0, -(int)(this.nominalSize.ToAlternateValue() + graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Height))), graphics, false);

                        break;
                }

                switch (labelSide)
                {
                    case BoltSide.Top:
                        SketchRenderer.DrawBorderedLabel(this.GetFlowLabel(), Point.Subtract(location, new Size(0, (int)(this.nominalSize.ToAlternateValue() + graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Height))), graphics, false);

                        break;
                }

                return;

            }



            // This call has no null check; the constructor gives both STUDDED and PEP a renderer.
            this.flangeRenderer.PaintFirst(new Measurement2(this.nominalSize.ToAlternateValue() * 2.0F, DimensionUnit.Metric), location, graphics);

            switch (labelSide)
            {
                case BoltSide.Bottom:
                    SketchRenderer.DrawBorderedLabel(this.GetFlowLabel(), Point.Subtract(location, new Size(0, -(int)(this.nominalSize.ToAlternateValue() / 2.0F + graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Height))), graphics, false);

                    break;
            }

            switch (labelSide)
            {
                case BoltSide.Top:
                    SketchRenderer.DrawBorderedLabel(this.GetFlowLabel(), Point.Subtract(location, new Size(0, (int)(this.nominalSize.ToAlternateValue() / 2.0F + graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Height))), graphics, false);

                    break;
            }



        }


        /// <summary>
        /// Draws a nozzle seen from the side with its flange at the bottom: a short open neck
        /// ScaleUp(2) high, a w by 1.5w body, a dotted centre line down to 2w, and the flange face
        /// at the body's bottom edge. Returns early if the length's display value floors to 0.
        /// </summary>
        public void DrawFlangeSymbol(BoltSide labelSide, Point location, Graphics graphics)
        {

            double lengthValue = Math.Floor(this.Length.ToDisplayValue());

            if (lengthValue == 0.0)
            {
                return;
            }

            float width = this.NominalSize.ToAlternateValue();

            int pixelWidth = (int)width;

            // gap is ScaleUp(2) truncated to int, while some rectangles below use ScaleUp(2)
            // directly.
            int gap = (int)Measurement2.ScaleUp(2F);

            Pen pen = new Pen(Brushes.Black);

            pen.DashStyle = DashStyle.Custom;

            // Dotted: 2 on and 2 off, in pen widths.
            pen.DashPattern = new float[] { 2.0F, 2.0F };


            // A white strip over the neck hides what lies behind it; the two side lines at ±w/2
            // then run from location down to gap.
            graphics.FillRectangle(Brushes.White, new Rectangle(Point.Subtract(location, new Size((int)(pixelWidth / 2.0F), 0)), new Size((int)width, (int)Measurement2.ScaleUp(2F))));

            graphics.DrawLine(Pens.Black, PointF.Add(location, new SizeF(pixelWidth / 2.0F, 0.0F)), PointF.Add(location, new SizeF(pixelWidth / 2.0F, gap)));

            // The dotted centre line runs from gap down to 2w below location.
            graphics.DrawLine(pen, Point.Add(location, new Size(0, gap)), Point.Add(location, new Size(0, (int)(2.0F * width))));

            graphics.DrawLine(Pens.Black, PointF.Subtract(location, new SizeF(pixelWidth / 2.0F, 0.0F)), PointF.Subtract(location, new SizeF(pixelWidth / 2.0F, -1.0F * gap)));

            // The body outline starts ScaleUp(2) below location and is 1.5w tall.
            graphics.DrawRectangle(Pens.Black, new Rectangle(Point.Add(location, new Size(-(pixelWidth / 2), (int)Measurement2.ScaleUp(2F))), new Size((int)width, (int)(1.5 * width))));

            // The face sits at the body's bottom edge, gap + 1.5w below location.
            this.DrawFlangeFace(Point.Add(location, new Size(0, (int)(gap + 1.5 * width))), graphics);

            // The label sits gap + 2.5w + ScaleUp(1) below location, shifted left or right by a
            // quarter of the text width; Top and Bottom draw none.
            if (labelSide == BoltSide.Left)
            {

                SketchRenderer.DrawBorderedLabel(this.GetFlowLabel(), Point.Add(location, new Size(-(int)(graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Width / 4.0F), (int)(gap + width * 2.5F + Measurement2.ScaleUp(1F)))), graphics, false);

            }


            if (labelSide == BoltSide.Right)
            {

                SketchRenderer.DrawBorderedLabel(this.GetFlowLabel(), Point.Add(location, new Size((int)(graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Width / 4.0F), (int)(gap + width * 2.5F + Measurement2.ScaleUp(1F)))), graphics, false);

            }

        }

        /// <summary>
        /// Like DrawFlangeSymbol but without the length check, and with two overlapping circles of
        /// diameter w at the bottom of the body. The face is painted first, so the body's white
        /// fill covers its upper part.
        /// </summary>
        public void DrawRaisedFaceSymbol(BoltSide labelSide, Point location, Graphics graphics)
        {

            float width = this.NominalSize.ToAlternateValue();

            int pixelWidth = (int)width;

            int gap = (int)Measurement2.ScaleUp(2F);

            Pen pen = new Pen(Brushes.Black);

            pen.DashStyle = DashStyle.Custom;

            pen.DashPattern = new float[] { 2.0F, 2.0F };


            this.DrawFlangeFace(Point.Add(location, new Size(0, (int)(gap + 1.5 * width))), graphics);

            graphics.FillRectangle(Brushes.White, new Rectangle(Point.Subtract(location, new Size((int)(pixelWidth / 2.0F), 0)), new Size((int)width, (int)Measurement2.ScaleUp(2F))));

            graphics.DrawLine(Pens.Black, PointF.Add(location, new SizeF(pixelWidth / 2.0F, 0.0F)), PointF.Add(location, new SizeF(pixelWidth / 2.0F, gap)));

            graphics.DrawLine(Pens.Black, PointF.Subtract(location, new SizeF(pixelWidth / 2.0F, 0.0F)), PointF.Subtract(location, new SizeF(pixelWidth / 2.0F, -1.0F * gap)));

            // The body is filled white here but not outlined; the side and top lines drawn later
            // form its outline.
            graphics.FillRectangle(Brushes.White, new Rectangle(Point.Add(location, new Size(-(pixelWidth / 2), (int)Measurement2.ScaleUp(2F))), new Size((int)width, (int)(1.5 * width))));

            // The lower circle is outlined solid, with its top at ScaleUp(2) + 1.125w.
            graphics.FillEllipse(Brushes.White, new Rectangle(Point.Add(location, new Size(-(pixelWidth / 2), (int)(Measurement2.ScaleUp(2F) + width + 0.125f * width))), new Size((int)width, (int)width)));

            graphics.DrawEllipse(Pens.Black, new Rectangle(Point.Add(location, new Size(-(pixelWidth / 2), (int)(Measurement2.ScaleUp(2F) + width + 0.125f * width))), new Size((int)width, (int)width)));

            // The upper circle sits w/8 higher and is filled white and outlined dotted over the
            // lower one, leaving only the bottom sliver of the lower one visible.
            graphics.FillEllipse(Brushes.White, new Rectangle(Point.Add(location, new Size(-(pixelWidth / 2), (int)(Measurement2.ScaleUp(2F) + width))), new Size((int)width, (int)width)));

            graphics.DrawEllipse(pen, new Rectangle(Point.Add(location, new Size(-(pixelWidth / 2), (int)(Measurement2.ScaleUp(2F) + width))), new Size((int)width, (int)width)));

            // A solid centre line runs down to the lower circle's bottom, gap + 2.125w, over both
            // circles.
            graphics.DrawLine(Pens.Black, Point.Add(location, new Size(0, gap)), Point.Add(location, new Size(0, (int)(gap + 2.0F * width + 0.125f * width))));

            // The side lines end at the body's bottom, gap + 1.5w.
            graphics.DrawLine(Pens.Black, Point.Add(location, new Size(-(pixelWidth / 2), gap)), Point.Add(location, new Size(-(pixelWidth / 2), (int)(gap + 1.5f * width))));

            graphics.DrawLine(Pens.Black, Point.Add(location, new Size(pixelWidth / 2, gap)), Point.Add(location, new Size(pixelWidth / 2, (int)(gap + 1.5f * width))));

            graphics.DrawLine(Pens.Black, Point.Add(location, new Size(-(pixelWidth / 2), gap)), Point.Add(location, new Size(pixelWidth / 2, gap)));

            if (labelSide == BoltSide.Left)
            {

                SketchRenderer.DrawBorderedLabel(this.GetFlowLabel(), Point.Add(location, new Size(-(int)(graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Width / 4.0F), (int)(gap + width * 2.5F + Measurement2.ScaleUp(1F)))), graphics, false);
            }

            if (labelSide == BoltSide.Right)
            {

                SketchRenderer.DrawBorderedLabel(this.GetFlowLabel(), Point.Add(location, new Size((int)(graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Width / 4.0F), (int)(gap + width * 2.5F + Measurement2.ScaleUp(1F)))), graphics, false);

            }

        }

        /// <summary>
        /// Draws a straight flanged pipe that runs left from location, centred vertically on it.
        /// The body is the length minus the flange depth plus 2; an LJSE stub goes at the left end,
        /// then a plain label at that end. STUDDED draws nothing.
        /// </summary>
        public void DrawFlangeDimensions(BoltSide labelSide, Point location, Graphics graphics)
        {

            if (this.flangeType == FlangeTypes.STUDDED)
            {
                return;
            }

            float width = this.NominalSize.ToAlternateValue();

            float nozzleLength = this.Length.ToAlternateValue();

            float flangeDepth = 0.0F;

            // MeasureThird gets the length, the point and the Graphics. For LJSE its result is
            // replaced by the stub length, so the body stops where the stub starts.
            if (this.flangeRenderer != null)
            {
                if (this.flangeType != FlangeTypes.LJSE)
                {
                    flangeDepth = this.flangeRenderer.MeasureThird(this.NominalSize, this.Length, location, graphics);
                }
                else
                {
                    flangeDepth = this.flangeRenderer.MeasureThird(this.NominalSize, this.Length, location, graphics);
                    flangeDepth = LapJointFlange.GetStubLength(this.NominalSize).ToAlternateValue();
                }
            }

            // Example: length 100, depth 10 and w 40 at location (300, 200) give a 92 x 40
            // rectangle from (208, 180), with its right edge at 300.
            graphics.FillRectangle(Brushes.White, new Rectangle(Point.Subtract(location, new Size((int)(nozzleLength - flangeDepth + 2.0F), (int)(width / 2.0F))), new Size((int)(nozzleLength - flangeDepth + 2.0F), (int)width)));

            graphics.DrawRectangle(Pens.Black, new Rectangle(Point.Subtract(location, new Size((int)(nozzleLength - flangeDepth + 2.0F), (int)(width / 2.0F))), new Size((int)(nozzleLength - flangeDepth + 2.0F), (int)width)));

            if (this.flangeType == FlangeTypes.LJSE)
            {
                // The stub is at the far left, 1.5w tall and centred on the pipe axis (0.75w above
                // and below), and as wide as the stub length.
                Rectangle stub = new Rectangle(Point.Subtract(location, new Size((int)nozzleLength, (int)(width * 0.75F))), new Size((int)LapJointFlange.GetStubLength(this.NominalSize).ToAlternateValue(), (int)(width * 1.5F)));

                graphics.FillRectangle(Brushes.White, stub);

                graphics.DrawRectangle(Pens.Black, stub);
            }

            // The measuring call is repeated with the same arguments after the body and stub are
            // painted, so any drawing it does on graphics lies on top of them.
            if (this.flangeRenderer != null)
            {
                if (this.flangeType != FlangeTypes.LJSE)
                {
                    flangeDepth = this.flangeRenderer.MeasureThird(this.NominalSize, this.Length, location, graphics);
                }
                else
                {
                    flangeDepth = this.flangeRenderer.MeasureThird(this.NominalSize, this.Length, location, graphics);
                    flangeDepth = LapJointFlange.GetStubLength(this.NominalSize).ToAlternateValue();
                }
            }

            // The label goes at the pipe's left end, w plus the text height below (Bottom) or
            // above (Top), and uses SketchRenderer.DrawLabel rather than the bordered form.
            switch (labelSide)
            {
                case BoltSide.Bottom:
                    SketchRenderer.DrawLabel(this.GetFlowLabel(), Point.Subtract(location, new Size((int)nozzleLength, -(int)(width + graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Height))), graphics);

                    break;
            }

            switch (labelSide)
            {
                case BoltSide.Top:
                    SketchRenderer.DrawLabel(this.GetFlowLabel(), Point.Subtract(location, new Size((int)nozzleLength, (int)(width + graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Height))), graphics);

                    break;
            }

        }

        /// <summary>
        /// The rightward counterpart of DrawFlangeDimensions, using MeasureFourth. The white fill
        /// is laid while the depth is still 0, so it covers the full length; the outline drawn
        /// after measuring is shortened by the depth.
        /// </summary>
        public void DrawFlangeDimensionsAlt(BoltSide labelSide, Point location, Graphics graphics)
        {

            if (this.flangeType == FlangeTypes.STUDDED)
            {
                return;
            }

            float width = this.NominalSize.ToAlternateValue();

            float nozzleLength = this.Length.ToAlternateValue();

            float flangeDepth = 0.0F;

            graphics.FillRectangle(Brushes.White, new Rectangle(Point.Subtract(location, new Size(0, (int)(width / 2.0F))), new Size((int)(nozzleLength - flangeDepth), (int)width)));

            if (this.flangeRenderer != null)
            {
                if (this.flangeType != FlangeTypes.LJSE)
                {
                    flangeDepth = this.flangeRenderer.MeasureFourth(this.NominalSize, this.Length, location, graphics);
                }
                else
                {
                    flangeDepth = this.flangeRenderer.MeasureFourth(this.NominalSize, this.Length, location, graphics);
                    flangeDepth = LapJointFlange.GetStubLength(this.NominalSize).ToAlternateValue();
                }
            }

            // The outline runs right from location for the length minus the depth; for LJSE the
            // depth is the stub length, so the stub starts where the outline ends.
            graphics.DrawRectangle(Pens.Black, new Rectangle(Point.Subtract(location, new Size(0, (int)(width / 2.0F))), new Size((int)(nozzleLength - flangeDepth), (int)width)));

            if (this.flangeType == FlangeTypes.LJSE)
            {
                // The stub sits at the pipe's far right end.
                Rectangle stub = new Rectangle(Point.Subtract(location, new Size(-(int)(nozzleLength - flangeDepth), (int)(width * 0.75F))), new Size((int)LapJointFlange.GetStubLength(this.NominalSize).ToAlternateValue(), (int)(width * 1.5F)));

                graphics.FillRectangle(Brushes.White, stub);

                graphics.DrawRectangle(Pens.Black, stub);
            }

            if (this.flangeRenderer != null)
            {
                if (this.flangeType != FlangeTypes.LJSE)
                {
                    flangeDepth = this.flangeRenderer.MeasureFourth(this.NominalSize, this.Length, location, graphics);
                }
                else
                {
                    flangeDepth = this.flangeRenderer.MeasureFourth(this.NominalSize, this.Length, location, graphics);
                    flangeDepth = LapJointFlange.GetStubLength(this.NominalSize).ToAlternateValue();
                }
            }

            // A bordered label goes at the right end, x + length, below or above by w plus the
            // text height.
            switch (labelSide)
            {
                case BoltSide.Bottom:
                    SketchRenderer.DrawBorderedLabel(this.GetFlowLabel(), Point.Add(location, new Size((int)nozzleLength, (int)(width + graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Height))), graphics, false);

                    break;
            }

            switch (labelSide)
            {
                case BoltSide.Top:
                    SketchRenderer.DrawBorderedLabel(this.GetFlowLabel(), Point.Add(location, new Size((int)nozzleLength, -(int)(width + graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Height))), graphics, false);

                    break;
            }

        }

        public void DrawGasketSymbol(Point location, Graphics graphics)
        {

            if (this.flangeType == FlangeTypes.STUDDED)
            {
                return;
            }

            Pen pen = new Pen(Brushes.Black);

            pen.DashStyle = DashStyle.Custom;

            pen.DashPattern = new float[] { 4.0F, 4.0F };


            // The face is painted first, so the body fill and circles drawn next cover any part of
            // it that they overlap.
            this.DrawFlangeFace(Point.Add(location, new Size((int)(Measurement2.ScaleUp(2F) + 1.5F * this.NominalSize.ToAlternateValue()), 0)), graphics);

            // The body runs from location to ScaleUp(2) + 1.5w and is w tall, centred on
            // location's y. Point.Subtract with a negative width moves right.
            graphics.FillRectangle(Brushes.White, new Rectangle(Point.Subtract(location, new Size(0, (int)(this.NominalSize.ToAlternateValue() / 2.0F))), new Size((int)(Measurement2.ScaleUp(2F) + this.NominalSize.ToAlternateValue() * 1.5F), (int)this.NominalSize.ToAlternateValue())));

            graphics.DrawRectangle(Pens.Black, new Rectangle(Point.Subtract(location, new Size(0, (int)(this.NominalSize.ToAlternateValue() / 2.0F))), new Size((int)(Measurement2.ScaleUp(2F) + this.NominalSize.ToAlternateValue() * 1.5F), (int)this.NominalSize.ToAlternateValue())));

            // First circle: the white fill starts ScaleUp(2) + 1.125w to the right of location and
            // the solid outline starts at ScaleUp(2) + w; both are centred vertically.
            graphics.FillEllipse(Brushes.White, new Rectangle(Point.Subtract(location, new Size(-(int)(Measurement2.ScaleUp(2F) + 1.125F * this.NominalSize.ToAlternateValue()), (int)(this.NominalSize.ToAlternateValue() / 2.0F))), new Size((int)this.NominalSize.ToAlternateValue(), (int)this.NominalSize.ToAlternateValue())));

            graphics.DrawEllipse(Pens.Black, new Rectangle(Point.Subtract(location, new Size(-(int)(Measurement2.ScaleUp(2F) + 1.0F * this.NominalSize.ToAlternateValue()), (int)(this.NominalSize.ToAlternateValue() / 2.0F))), new Size((int)this.NominalSize.ToAlternateValue(), (int)this.NominalSize.ToAlternateValue())));

            // Second circle: a white fill, then a dashed outline at the same x as the solid one
            // above, ScaleUp(2) + w, drawn over it.
            graphics.FillEllipse(Brushes.White, new Rectangle(Point.Subtract(location, new Size(-(int)(Measurement2.ScaleUp(2F) + (1.5F * this.NominalSize.ToAlternateValue() - 10.0F) - this.NominalSize.ToAlternateValue() / 2.0F), (int)(this.NominalSize.ToAlternateValue() / 2.0F))), new Size((int)this.NominalSize.ToAlternateValue(), (int)this.NominalSize.ToAlternateValue())));

            graphics.DrawEllipse(pen, new Rectangle(Point.Subtract(location, new Size(-(int)(Measurement2.ScaleUp(2F) + 1.5F * this.NominalSize.ToAlternateValue() - this.NominalSize.ToAlternateValue() / 2.0F), (int)(this.NominalSize.ToAlternateValue() / 2.0F))), new Size((int)this.NominalSize.ToAlternateValue(), (int)this.NominalSize.ToAlternateValue())));

            // A solid centre line along location's y, 2.5w long, is drawn over everything above.
            graphics.DrawLine(Pens.Black, Point.Add(location, new Size(0, 0)), Point.Add(location, new Size((int)(2.5F * this.NominalSize.ToAlternateValue()), 0)));

        }

        /// <summary>
        /// A side view like DrawGasketSymbol but without the circles: a closed neck ScaleUp(2)
        /// wide, top and bottom wall lines out to the face, a dashed centre line to ScaleUp(2) +
        /// 2.1w, and the flange face painted last, over the lines. STUDDED draws nothing.
        /// </summary>
        public void DrawSealSymbol(Point location, Graphics graphics)
        {

            if (this.flangeType == FlangeTypes.STUDDED)
            {
                return;
            }

            Pen pen = new Pen(Brushes.Black);

            pen.DashStyle = DashStyle.Custom;

            pen.DashPattern = new float[] { 4.0F, 4.0F };


            // The fill spans the neck and the body, but only the ScaleUp(2) neck gets a rectangle
            // outline; the body is bounded by the two wall lines.
            graphics.FillRectangle(Brushes.White, new Rectangle(Point.Subtract(location, new Size(0, (int)(this.NominalSize.ToAlternateValue() / 2.0F))), new Size((int)(Measurement2.ScaleUp(2F) + this.NominalSize.ToAlternateValue() * 1.5F), (int)this.NominalSize.ToAlternateValue())));

            graphics.DrawRectangle(Pens.Black, new Rectangle(Point.Subtract(location, new Size(0, (int)(this.NominalSize.ToAlternateValue() / 2.0F))), new Size((int)Measurement2.ScaleUp(2F), (int)this.NominalSize.ToAlternateValue())));

            graphics.DrawLine(Pens.Black, Point.Subtract(location, new Size(-(int)Measurement2.ScaleUp(2F), (int)(this.NominalSize.ToAlternateValue() / 2.0F))), Point.Subtract(location, new Size(-(int)(Measurement2.ScaleUp(2F) + 1.5F * this.NominalSize.ToAlternateValue()), (int)(this.NominalSize.ToAlternateValue() / 2.0F))));

            graphics.DrawLine(pen, Point.Add(location, new Size((int)Measurement2.ScaleUp(2F), 0)), Point.Add(location, new Size((int)(Measurement2.ScaleUp(2F) + 2.1F * this.NominalSize.ToAlternateValue()), 0)));

            graphics.DrawLine(Pens.Black, Point.Add(location, new Size((int)Measurement2.ScaleUp(2F), (int)(this.NominalSize.ToAlternateValue() / 2.0F))), Point.Add(location, new Size((int)(Measurement2.ScaleUp(2F) + 1.5F * this.NominalSize.ToAlternateValue()), (int)(this.NominalSize.ToAlternateValue() / 2.0F))));

            this.DrawFlangeFace(Point.Add(location, new Size((int)(Measurement2.ScaleUp(2F) + 1.5F * this.NominalSize.ToAlternateValue()), 0)), graphics);

        }



        /// <summary>
        /// The flange is seen end-on as a circle of diameter w centred on location, with the pipe
        /// running to the right. For any type other than STUDDED the renderer gives the flange
        /// depth; a None flange has no renderer and a depth of 0.
        /// </summary>
        public void DrawWeldNeckSymbol(BoltSide labelSide, Point location, Graphics graphics)
        {


            float width = this.NominalSize.ToAlternateValue();


            if (this.flangeType != FlangeTypes.STUDDED)
            {

                Pen pen = new Pen(Brushes.Black);

                pen.DashStyle = DashStyle.Custom;

                pen.DashPattern = new float[] { 4.0F, 4.0F };

                // The length passed to MeasureFourth is built from display values: 1.5 times the
                // nominal size plus 2 plus the length, in millimetres. Example: a nominal 50 and a
                // length of 100 give 177.
                float flangeDepth = this.flangeRenderer != null ? this.flangeRenderer.MeasureFourth(this.NominalSize, new Measurement2(1.5F * this.NominalSize.ToDisplayValue() + 2.0F + this.length.ToDisplayValue(), DimensionUnit.MILLIMETERS), location, graphics) : 0.0F;

                // A circle of diameter w centred on location is outlined solid first; the pipe
                // fill then covers its right half.
                Rectangle circle = new Rectangle(Point.Subtract(location, new Size((int)(width / 2.0F), (int)(width / 2.0F))), new Size((int)width, (int)width));

                graphics.DrawEllipse(Pens.Black, circle);

                Rectangle pipe = new Rectangle(Point.Subtract(location, new Size(0, (int)(width / 2.0F))), new Size((int)(1.5F * width + this.length.ToAlternateValue()), (int)width));

                graphics.FillRectangle(Brushes.White, pipe);

                // The circle is refilled white and outlined dashed. The arc from 90 sweeping 180
                // then redraws the left half solid, from the bottom through the left to the top,
                // so the half under the pipe stays dashed.
                graphics.FillEllipse(Brushes.White, circle);

                graphics.DrawEllipse(pen, circle);

                graphics.DrawArc(Pens.Black, circle, 90.0F, 180.0F);

                // x of the pipe's right end is 1.5w - depth + ScaleUp(2) + length. Example: w 40,
                // depth 10 and length 100 give 150 plus ScaleUp(2).
                int pipeEnd = (int)(1.5F * width - flangeDepth + Measurement2.ScaleUp(2F) + this.length.ToAlternateValue());

                graphics.DrawLine(Pens.Black, Point.Add(location, new Size(0, -(int)(width / 2.0F))), Point.Add(location, new Size(pipeEnd, -(int)(width / 2.0F))));

                // The centre line starts at the circle's left edge, -w/2, while the top and bottom
                // lines start at the centre.
                graphics.DrawLine(Pens.Black, Point.Add(location, new Size(-(int)(width / 2.0F), 0)), Point.Add(location, new Size(pipeEnd, 0)));

                graphics.DrawLine(Pens.Black, Point.Add(location, new Size(0, (int)(width / 2.0F))), Point.Add(location, new Size(pipeEnd, (int)(width / 2.0F))));

                if (this.flangeType == FlangeTypes.LJSE)
                {
                    // The LJSE stub starts at the pipe end less ScaleUp(0.25) plus 2, is 1.5w tall
                    // and is centred on the axis.
                    Rectangle stub = new Rectangle(Point.Add(location, new Size((int)(1.5F * width - flangeDepth + Measurement2.ScaleUp(2F) + this.length.ToAlternateValue() - Measurement2.ScaleUp(0.25F) + 2.0F), -(int)(width * 0.75F))), new Size((int)(LapJointFlange.GetStubLength(this.nominalSize).ToAlternateValue()), (int)(width * 1.5F)));

                    graphics.FillRectangle(Brushes.White, stub);

                    graphics.DrawRectangle(Pens.Black, stub);
                }

                // Measured again after the body and stub are drawn; the new depth places the
                // label.
                flangeDepth = this.flangeRenderer != null ? this.flangeRenderer.MeasureFourth(this.NominalSize, new Measurement2(1.5F * this.NominalSize.ToDisplayValue() + 2.0F + this.length.ToDisplayValue(), DimensionUnit.MILLIMETERS), location, graphics) : 0.0F;

                // The label goes at the pipe's end x, offset down (Bottom) or up (Top) by w plus
                // the text height.
                switch (labelSide)
                {
                    case BoltSide.Bottom:
                        SketchRenderer.DrawBorderedLabel(this.GetFlowLabel(), Point.Add(location, new Size((int)(1.5F * width - flangeDepth + Measurement2.ScaleUp(2F) + this.length.ToAlternateValue()), (int)(this.nominalSize.ToAlternateValue() + graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Height))), graphics, false);

                        break;
                }

                switch (labelSide)
                {
                    case BoltSide.Top:
                        SketchRenderer.DrawBorderedLabel(this.GetFlowLabel(), Point.Add(location, new Size((int)(1.5F * width - flangeDepth + Measurement2.ScaleUp(2F) + this.length.ToAlternateValue()), -(int)(this.nominalSize.ToAlternateValue() + graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Height))), graphics, false);

                        break;
                }

                return;
            }

            // STUDDED: the renderer paints the face at twice w, and the label sits w/2 plus the
            // text height from location. The constructor gives STUDDED a renderer.
            this.flangeRenderer.PaintFirst(new Measurement2(this.NominalSize.ToAlternateValue() * 2.0F, DimensionUnit.Metric), location, graphics);

            switch (labelSide)
            {
                case BoltSide.Bottom:
                    SketchRenderer.DrawBorderedLabel(this.GetFlowLabel(), Point.Add(location, new Size(0, (int)(this.nominalSize.ToAlternateValue() / 2.0F + graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Height))), graphics, false);

                    break;
            }

            switch (labelSide)
            {
                case BoltSide.Top:
                    SketchRenderer.DrawBorderedLabel(this.GetFlowLabel(), Point.Add(location, new Size(0, -(int)(this.nominalSize.ToAlternateValue() / 2.0F + graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Height))), graphics, false);

                    break;
            }



        }


        /// <summary>
        /// Mirror of DrawWeldNeckSymbol with the pipe running left and MeasureThird in place of
        /// MeasureFourth.
        /// </summary>
        public void DrawSlipOnSymbol(BoltSide labelSide, Point location, Graphics graphics)
        {

            float width = this.NominalSize.ToAlternateValue();


            if (this.flangeType != FlangeTypes.STUDDED)
            {

                Pen pen = new Pen(Brushes.Black);

                pen.DashStyle = DashStyle.Custom;

                pen.DashPattern = new float[] { 4.0F, 4.0F };

                // The same length argument as in DrawWeldNeckSymbol, passed here to MeasureThird.
                float flangeDepth = this.flangeRenderer != null ? this.flangeRenderer.MeasureThird(this.NominalSize, new Measurement2(1.5F * this.NominalSize.ToDisplayValue() + 2.0F + this.length.ToDisplayValue(), DimensionUnit.MILLIMETERS), location, graphics) : 0.0F;

                Rectangle circle = new Rectangle(Point.Subtract(location, new Size((int)(width / 2.0F), (int)(width / 2.0F))), new Size((int)width, (int)width));

                graphics.DrawEllipse(Pens.Black, circle);

                // The pipe fill runs left from location by 1.5w + length, covering the circle's
                // left half.
                Rectangle pipe = new Rectangle(Point.Subtract(location, new Size((int)(1.5F * width + this.length.ToAlternateValue()), (int)(width / 2.0F))), new Size((int)(1.5F * width + this.length.ToAlternateValue()), (int)width));

                graphics.FillRectangle(Brushes.White, pipe);

                graphics.FillEllipse(Brushes.White, circle);

                graphics.DrawEllipse(pen, circle);

                // The arc from -90 sweeping 180 redraws the top through the right to the bottom as
                // solid, so the left half under the pipe stays dashed.
                graphics.DrawArc(Pens.Black, circle, -90.0F, 180.0F);

                // The same end distance as the weld-neck symbol, measured leftward through
                // Point.Subtract.
                int pipeEnd = (int)(1.5F * width - flangeDepth + Measurement2.ScaleUp(2F) + this.length.ToAlternateValue());

                graphics.DrawLine(Pens.Black, Point.Subtract(location, new Size(0, (int)(width / 2.0F))), Point.Subtract(location, new Size(pipeEnd, (int)(width / 2.0F))));

                // The centre line starts at the circle's right edge, w/2 to the right of location.
                graphics.DrawLine(Pens.Black, Point.Subtract(location, new Size(-(int)(width / 2.0F), 0)), Point.Subtract(location, new Size(pipeEnd, 0)));

                graphics.DrawLine(Pens.Black, Point.Subtract(location, new Size(0, -(int)(width / 2.0F))), Point.Subtract(location, new Size(pipeEnd, -(int)(width / 2.0F))));

                if (this.flangeType == FlangeTypes.LJSE)
                {
                    // The stub's left edge sits at the pipe end, without the ScaleUp(0.25)
                    // adjustment that DrawWeldNeckSymbol uses.
                    Rectangle stub = new Rectangle(Point.Subtract(location, new Size((int)(1.5F * width - flangeDepth + Measurement2.ScaleUp(2F) + this.length.ToAlternateValue()), (int)(width * 0.75F))), new Size((int)(LapJointFlange.GetStubLength(this.nominalSize).ToAlternateValue()), (int)(width * 1.5F)));

                    graphics.FillRectangle(Brushes.White, stub);

                    graphics.DrawRectangle(Pens.Black, stub);
                }

                flangeDepth = this.flangeRenderer != null ? this.flangeRenderer.MeasureThird(this.NominalSize, new Measurement2(1.5F * this.NominalSize.ToDisplayValue() + 2.0F + this.length.ToDisplayValue(), DimensionUnit.MILLIMETERS), location, graphics) : 0.0F;

                switch (labelSide)
                {
                    case BoltSide.Bottom:
                        SketchRenderer.DrawBorderedLabel(this.GetFlowLabel(), Point.Subtract(location, new Size((int)(1.5F * width - flangeDepth + Measurement2.ScaleUp(2F) + this.length.ToAlternateValue()), -(int)(this.nominalSize.ToAlternateValue() + graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Height))), graphics, false);

                        break;
                }

                switch (labelSide)
                {
                    case BoltSide.Top:
                        SketchRenderer.DrawBorderedLabel(this.GetFlowLabel(), Point.Subtract(location, new Size((int)(1.5F * width - flangeDepth + Measurement2.ScaleUp(2F) + this.length.ToAlternateValue()), (int)(this.nominalSize.ToAlternateValue() + graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Height))), graphics, false);

                        break;
                }

                return;
            }

            // The STUDDED path is as in DrawWeldNeckSymbol; the label switches test Top before
            // Bottom, with the same result.
            this.flangeRenderer.PaintFirst(new Measurement2(this.NominalSize.ToAlternateValue() * 2.0F, DimensionUnit.Metric), location, graphics);

            switch (labelSide)
            {
                case BoltSide.Top:
                    SketchRenderer.DrawBorderedLabel(this.GetFlowLabel(), Point.Subtract(location, new Size(0, (int)(this.nominalSize.ToAlternateValue() / 2.0F + graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Height))), graphics, false);

                    break;
            }

            switch (labelSide)
            {
                case BoltSide.Bottom:
                    SketchRenderer.DrawBorderedLabel(this.GetFlowLabel(), Point.Subtract(location, new Size(0, -(int)(this.nominalSize.ToAlternateValue() / 2.0F + graphics.MeasureString(this.GetFlowLabel(), SketchRenderer.GetDefaultFont()).Height))), graphics, false);

                    break;
            }



        }


        /// <summary>
        /// converts the nozzleFlow enumerator to text.
        /// </summary>
        /// <returns></returns>
        private String GetFlowLabel()
        {
            // Each listed flow maps to a fixed StringTable id. NotSet and any unlisted value
            // return an empty string, so nozzles built without a flow, including the temporary
            // branch-pipe nozzles, draw empty labels.
            switch (this.nozzleFlow)
            {
                case Common.NozzleFlow.HotInlet:
                    return StringTable.GetString(109985);

                case Common.NozzleFlow.HotOutlet:
                    return StringTable.GetString(109989);

                case Common.NozzleFlow.ColdInlet:
                    return StringTable.GetString(109993);

                case Common.NozzleFlow.ColdOutlet:
                    return StringTable.GetString(109997);

                case Common.NozzleFlow.Other:
                    return StringTable.GetString(107839);

                default:
                    return "";
            }
        }
        #endregion

        #region data
        /// <summary>
        /// Draw methods read these through ToAlternateValue for pixels and through ToDisplayValue
        /// for the zero-length test.
        /// </summary>
        private Measurement2 nominalSize, length;
        /// <summary>
        /// Holds the renderer the constructor picked, or null for None. The branch-pipe methods
        /// assign it directly on the nozzles they create.
        /// </summary>
        private SpanCalculator flangeRenderer;
        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        private FlangeTypes flangeType;
        /// <summary>
        /// Drives GetFlowLabel. It stays NotSet unless it is given to the constructor or set
        /// through NozzleFlow.
        /// </summary>
        private NozzleFlow nozzleFlow;

      
        private bool isElbow;
        #endregion
    }
