/*
 * Holds a shell's inside diameter, wall thickness, length and material code, copying them from a
 * Shell and back with ToShell; the outside diameter is derived rather than stored.
 */
using HxData.Model;
using HxRemoting.Output.v2;
using Measurements;

public partial class ShellDimensions
{
    //
    // InsideDiameter - Backing store

    private Measurements.Length insideDiameter;

    //
    // Thickness - Backing store

    private Measurements.Length thickness;

    //
    // Length - Backing store

    private Measurements.Length length;

    private HxData.Model.MetalMatlCode matlCode;

    public ShellDimensions()
    {
    }

    /// <summary>
    /// Copies the same four values that ToShell writes, so a round trip keeps them; answer must not
    /// be null.
    /// </summary>
    public ShellDimensions(Shell answer)
    {
        InsideDiameter = answer.InsideDiameter;
        Thickness = answer.Thickness;
        Length = answer.Length;
        MatlCode = answer.MatlCode;
    }

    #region Properties

    //
    // InsideDiameter

    public Measurements.Length InsideDiameter
    {
        set { insideDiameter = value; }
        get { return insideDiameter; }
    }

    //
    // OutsideDiameter

    public Measurements.Length OutsideDiameter
    {
        // Recomputed on every read and has no setter: 500 mm inside with 10 mm walls gives 500 +
        // 2×10 = 520 mm.
        get { return (InsideDiameter + 2*Thickness); }
    }

    //
    // Thickness

    public Measurements.Length Thickness
    {
        set { thickness = value; }
        get { return thickness; }
    }

    //
    // Length

    public Measurements.Length Length
    {
        set { length = value; }
        get { return length; }
    }

    //
    // MatlCode

    public HxData.Model.MetalMatlCode MatlCode
    {
        set { matlCode = value; }
        get { return matlCode; }
    }

    #endregion

    #region ToShell()

    /// <summary>
    /// Copies the four stored values; the derived OutsideDiameter is not passed on.
    /// </summary>
    public Shell ToShell()
    {
        var answer = new Shell();
        answer.InsideDiameter = InsideDiameter;
        answer.Thickness = Thickness;
        answer.Length = Length;
        answer.MatlCode = MatlCode;
        return answer;
    }

    #endregion
}
