/*
 * Adapts the diagram painter to one frame kind: it trims the cell for top alignment, draws no
 * outline, and places bolts and connectors at the positions from ComputeNutPositions. DrawNuts
 * puts a bolt pair at each position, one bolt near each side of the frame, and moves some pairs
 * inward by LeftMargin where flanges are drawn. DrawTicks draws one connector per position, each
 * with a recess flag. The static constructor runs Bootstrapper.Initialize once, before the type is
 * first used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

public class SuperChangerFrameDrawer : DiagramPainter
{
    public SuperChangerFrameDrawer(Dimension frameHeight, Dimension frameWidth, Dimension frameThickness,
        Dimension moveableFrameHeight, Boolean drawBackPost,
        DualPanel boltAssy,
        Descriptor plateAssy,
        Dimension upperGuideBarLength,
        Dimension lowerGuideBarLength,
        Dimension aDim,
        Dimension bBaseDim,
        Dimension cDim,
        HxData.Model.PressureClassCodes pressureClass,
        Nozzle s1,
        Nozzle s2,
        Nozzle s3,
        Nozzle s4,
        Nozzle m1,
        Nozzle m2,
        Nozzle m3,
        Nozzle m4,
        NozzleCode superChangerType)
            : base(frameHeight, frameWidth, frameThickness, moveableFrameHeight, drawBackPost,
            boltAssy, plateAssy,
            upperGuideBarLength, lowerGuideBarLength, aDim, bBaseDim, cDim, pressureClass,
            s1, s2, s3, s4, m1, m2, m3, m4, superChangerType)
    {
    }

    #region Inheritance from base

    static SuperChangerFrameDrawer() { Bootstrapper.Initialize(); }

    internal override void PaintCell(Rectangle frameRect, Graphics g, bool leftJust)
    {
        // With top alignment, TopPad is taken from the bottom of the cell and its top edge stays
        // put. The rectangle is a copy, so the caller's is unchanged.
        if (Parameters.Alignment == ArrowKind.Top)
        {
            frameRect.Height -= (int)Parameters.TopPad.Scaled();
        }
        base.PaintCell(frameRect, g, leftJust);
    }

    #endregion Inheritance from base

    #region Abstract methods

    /// <summary>
    /// Draws nothing for this frame kind.
    /// </summary>
    internal override void DrawOutline(Point p, Graphics g, Pen pen)
    {
    }

    #endregion Abstract methods

    protected override void DrawNuts(Point p, Graphics g)
    {
        List<Single> nutsPos = ComputeNutPositions();
        // synchroX and deltaX are bolt centres measured from the left edge: Spacing plus half a
        // bolt diameter in from each side, mirrored.
        Single deltaX = Layout.Width.Scaled() - Parameters.Spacing.Scaled() - Layout.BoltGeometry.Diameter.Scaled() / 2;
        Single synchroX = Parameters.Spacing.Scaled() + Layout.BoltGeometry.Diameter.Scaled() / 2;
        // Setting both bounds to -1 means the band test below can never pass when no flange band
        // is computed.
        Single deltaY = -1;
        Single nextY = -1;

        int dist = (int)Parameters.LeftMargin.Scaled();

        // Rebuilds the middle-flange band from the frame geometry: SupportDepth is removed at the
        // top, and a plate LeftPanelWidth tall is centred vertically. Example: Height 400 with
        // SupportDepth 40 leaves 360 starting at 40, so a plate of 20 gives a band of 210..230.
        if (Parameters.BottomEndType == BoltMode.Double || Parameters.BottomEndType == BoltMode.Single)
        {
            Rectangle frameRect = new Rectangle(p, new Size((int)Layout.Width.Scaled(), (int)Layout.Height.Scaled()));
            frameRect.Height -= (int)Parameters.SupportDepth.Scaled();
            frameRect.Offset(0, (int)Parameters.SupportDepth.Scaled());
            Single plateThickness = Parameters.LeftPanelWidth.Scaled();
            SizeF offsetsize = new SizeF(0, (frameRect.Height - plateThickness) / 2);
            Point plateLocation = Point.Add(frameRect.Location, offsetsize.ToSize());
            offsetsize = new SizeF(dist, plateThickness);
            Rectangle plate = new Rectangle(plateLocation, offsetsize.ToSize());
            deltaY = plate.Top;
            nextY = plate.Bottom;
        }

        for (int index = 0; index < nutsPos.Count; index++)
        {
            Point SynchroPos = Point.Add(p, new Size((int)synchroX, (int)nutsPos[index]));
            Point MasterPos = Point.Add(p, new Size((int)deltaX, (int)nutsPos[index]));

            // Double shifts the first and last pairs and any pair strictly inside the band, while
            // Single shifts only pairs inside the band. The synchro bolt moves right and the
            // master bolt left by LeftMargin, which clears the flange.
            if ((Parameters.BottomEndType == BoltMode.Double &&
                (index == 0 || index == nutsPos.Count - 1
                || (SynchroPos.Y > deltaY && SynchroPos.Y < nextY)))
            || (Parameters.BottomEndType == BoltMode.Single && SynchroPos.Y > deltaY && SynchroPos.Y < nextY))
            {
                SynchroPos.Offset(dist, 0);
                MasterPos.Offset(-dist, 0);
            }

            DrawBoltGroove(BoltSide.Left, SynchroPos, g);
            Layout.BoltGeometry.DrawBolt(SynchroPos, g);

            DrawBoltGroove(BoltSide.Right, MasterPos, g);
            Layout.BoltGeometry.DrawBolt(MasterPos, g);
        }
    }

    internal override void DrawTicks(Point p, Point end, Graphics g)
    {
        List<Single> zFirstPos = ComputeNutPositions();
        Dimension postWidth = ScaledDimension;

        // By default every connector is recessed except the second and the second-to-last, and
        // Staggered inverts this. Example with 5 positions: [true,false,true,false,true], or
        // [false,true,false,true,false] when staggered.
        bool defaultRecessed = true;
        bool rowRecessed = false;
        if (Parameters.LayoutMode == BoltPattern.Staggered)
        {
            defaultRecessed = false;
            rowRecessed = true;
        }

        List<bool> recessionStatus = new List<bool>();

        for (int i = 0; i < zFirstPos.Count; i++)
            recessionStatus.Add(defaultRecessed);

        // At least two positions are needed, because with fewer, index 1 throws
        // ArgumentOutOfRangeException. With exactly two positions, both entries get rowRecessed.
        recessionStatus[1] = rowRecessed;
        recessionStatus[recessionStatus.Count - 2] = rowRecessed;	//last but one

        for (int index = 0; index < zFirstPos.Count; index++)
        {
            // Each connector's origin keeps p's x and is moved down by its position.
            Point zPoint = Point.Add(p, new Size(0, (int)zFirstPos[index]));
            DrawConnector(postWidth, recessionStatus[index], zPoint, end, g);
        }
    }
}
