/*
 * Provides placeholder entries for several model lists, each marked by an id or code of -1 and a
 * label from the string table, blank for one MetalMaterialDefault constructor. Each class
 * implements IDefaultable with IsValid always true. Its Equals treats any instance of the same
 * class, or a boxed int -1, as equal, so a placeholder can be matched by type or by the -1 id.
 */
using System;
using System.Windows.Forms;
using HxData.Model;

internal static class DefaultChecks
{
    /// <summary>
    /// Returns true only for values implementing IDefaultable whose IsValid is true; for the
    /// classes here that means any of their instances.
    /// </summary>
    internal static bool IsDefaultCode<T0>(T0 value)
    {
        return (value is IDefaultable) && ((IDefaultable)value).IsValid;
    }
}

internal sealed class ConnectionCodeEntry : HxData.Model.ConnectionCode, IDefaultable
{
    public ConnectionCodeEntry()
    {
        code = -1;
        label = StringTable.GetText2(12355);
        codeId = -1;
    }
    public override bool Equals(object obj)
    {
        // object.Equals(obj, -1) is true only when obj is a boxed int with value -1; a long -1 or
        // a string "-1" does not match.
        return obj is ConnectionCodeEntry || object.Equals(obj, -1);
    }
    public bool IsValid
    {
        get
        {
            return true;
        }
    }
}

internal sealed class FrameTypeDefault : IxdeTec.FrameType, IDefaultable
{
    /// <summary>
    /// Every FrameTypeDefault hashes to -1, which keeps equal instances in the same hash bucket.
    /// </summary>
    public override int GetHashCode()
    {
        return -1;
    }
    public override bool Equals(object obj)
    {
        return obj is FrameTypeDefault || object.Equals(obj, -1);
    }
    public override string ToString()
    {
        return StringTable.GetText2(12355);
    }
    public bool IsValid
    {
        get
        {
            return true;
        }
    }
}

internal sealed class MetalMaterialDefault : HxData.Model.MetalMatlCode, IDefaultable
{
    public MetalMaterialDefault()
    {
        code = -1;
        defaultLabel = StringTable.GetText2(12355);
        codeId = -1;
    }
    /// <summary>
    /// The argument's value is not read; either value gives an empty label in place of the
    /// string-table text.
    /// </summary>
    public MetalMaterialDefault(bool blank)
    {
        code = -1;
        defaultLabel = "";
        codeId = -1;
    }
    public override bool Equals(object obj)
    {
        return obj is MetalMaterialDefault || object.Equals(obj, -1);
    }
    public bool IsValid
    {
        get
        {
            return true;
        }
    }
}

internal sealed class NominalSizeDefault : HxData.Model.NominalSize, IDefaultable
{
    public NominalSizeDefault()
    {
        nominalSizeId = -1;
        nominalSize = StringTable.GetText2(12355);
    }
    public override bool Equals(object obj)
    {
        return obj is NominalSizeDefault || object.Equals(obj, -1);
    }
    public bool IsValid
    {
        get
        {
            return true;
        }
    }
}

internal sealed class PlateThicknessDefault : HxData.Model.PlateThickness, IDefaultable
{
    public PlateThicknessDefault()
    {
        plateThicknessId = -1;
        thickness = -1d;
    }
    public override bool Equals(object obj)
    {
        return obj is PlateThicknessDefault || object.Equals(obj, -1);
    }
    public override string ToString()
    {
        return StringTable.GetText2(12355);
    }
    public bool IsValid
    {
        get
        {
            return true;
        }
    }
}
