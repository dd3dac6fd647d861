/*
 * Painter that passes every frame, bolt, plate, guide bar, dimension, pressure class and nozzle
 * argument to DiagramPainter and overrides two drawing steps. Both steps call ComputeNutPositions
 * to get one vertical offset per bolt row. DrawNuts places a front and a back bolt on each row and
 * grooves the back one. DrawTicks draws one connector per row, and the bolt layout mode decides
 * which rows get holes.
 */
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections.Generic;
using HxData.Model;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using System.IO.Compression;

public class SuperChangerFrameDrawing : DiagramPainter
{
    public SuperChangerFrameDrawing(Dimension frameHeight, Dimension frameWidth, Dimension frameThickness,
        Dimension moveableFrameHeight, bool drawBackPost, DualPanel boltAssy, Descriptor plateAssy,
        Dimension upperGuideBarLength, Dimension lowerGuideBarLength,
        Dimension aDim, Dimension bBaseDim, Dimension cDim, PressureClassCodes pressureClass,
        Nozzle s1, Nozzle s2, Nozzle s3, Nozzle s4,
        Nozzle m1, Nozzle m2, Nozzle m3, Nozzle m4,
        NozzleCode superChangerType)
        : base(frameHeight, frameWidth, frameThickness,
        moveableFrameHeight, drawBackPost, boltAssy, plateAssy, upperGuideBarLength, lowerGuideBarLength,
        aDim, bBaseDim, cDim, pressureClass, s1, s2, s3, s4, m1, m2, m3, m4, superChangerType)
    {    
 
    }
    protected override void DrawNuts(Point p, System.Drawing.Graphics g)
    {
        List<float> verticalDistances = ComputeNutPositions();
        // Front bolts sit Spacing in from the left edge and back bolts Spacing in from the right,
        // each moved by half the bolt diameter. For example, width 20, spacing 2 and diameter 1
        // give front 2.5 and back 17.5, which the int casts below truncate to 2 and 17.
        float backSpaceX = Layout.Width.DecimalValue - Parameters.Spacing.DecimalValue - (Layout.BoltGeometry.Diameter.DecimalValue/2);
        float frontSpaceX = Parameters.Spacing.DecimalValue + Layout.BoltGeometry.Diameter.DecimalValue/2;
        Point bp;
        for (int i=0; i< verticalDistances.Count;i++)
        {
            bp = Point.Add(p, new Size((int)frontSpaceX, (int)verticalDistances[i]));
            Layout.BoltGeometry.DrawBolt(bp, g);
            bp = Point.Add(p, new Size((int)backSpaceX, (int)verticalDistances[i]));
            Layout.BoltGeometry.DrawBolt(bp, g);
            // Only the back bolt gets grooves, on its left and its right; the front bolt is drawn
            // without any. (The groove has no middle side: that side threw on every row.)
            DrawBoltGroove(BoltSide.Left, bp, g);
            bp = Point.Add(p, new Size((int)backSpaceX, (int)verticalDistances[i]));
            DrawBoltGroove(BoltSide.Right, bp, g);
        }
    }

    internal override void DrawTicks(Point location, Point frameLocation, System.Drawing.Graphics g)
    {
        List<float> verticalDistances = ComputeNutPositions();
        // The scaled dimension is read once and passed to every connector.
        Dimension scale = ScaledDimension;
        bool fValue = true;
        bool hValue = false;
        // By default every row gets holes except the second and the second-to-last. Staggered
        // reverses this, so only those two rows get holes.
        if (Parameters.LayoutMode == BoltPattern.Staggered)
        {
            fValue = false;
            hValue = true;
        }

        List<bool> hasHoles = new List<bool>();
        for (int i = 0; i < verticalDistances.Count; i++)
        {
            hasHoles.Add(fValue);
        }
        // This needs at least two rows, or the index throws. With exactly two rows, both entries
        // take hValue because Count - 2 is 0. With five non-staggered rows, the flags become true,
        // false, true, false, true.
        hasHoles[1] = hValue;

        hasHoles[hasHoles.Count - 2] = hValue;
        Point start;
        for (int i = 0; i < verticalDistances.Count; i++)
        {
            start = Point.Add(location, new Size(0, (int)verticalDistances[i]));
            DrawConnector(scale, hasHoles[i], start, frameLocation, g);
        }
    }
}
