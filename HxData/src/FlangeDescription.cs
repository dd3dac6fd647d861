/*
 * Describes a flange nozzle that carries a NozzleInfo payload and renders it as one
 * comma-separated line of eight fields. The standard, production location, default units and
 * configuration are static, so they are shared by every instance and set through the static
 * properties. ToString reads the standard, location and default units, so these should be set
 * before it is called. If they are missing, or any lookup throws, ToString returns the base text
 * instead.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Measurements;
using HxData.Model;
using Measurements.UnitSystems;

public class FlangeDescription : FlowNozzle2<NozzleInfo>
{
    #region Variable Declarations
    private static IHxModelSource configuration;
    private static Measurements.UnitSystems.UnitSystem defaultUnits;
    private static HxData.Model.EngineeringStandards standard;
    private static HxData.Model.ProductionLocation location;
    #endregion

    public FlangeDescription()
        : base()
    {
        this.Payload = new NozzleInfo();
    }
    /// <summary>
    /// Runs once before any static member is used. It registers the resolver and makes ASME the
    /// default standard, while location is left at its default value.
    /// </summary>
    static FlangeDescription()
    {
        CachedAssemblyResolver.RegisterResolver();
        configuration = null;
        defaultUnits = null;
        standard = HxData.Model.EngineeringStandards.ASME;
    }

    #region Accessors
    public static HxData.Model.EngineeringStandards Standard
    {
        get { return FlangeDescription.standard; }
        set { FlangeDescription.standard = value; }
    }
    public static HxData.Model.ProductionLocation Location
    {
        get { return location; }
        set { location = value; }
    }
    public static Measurements.UnitSystems.UnitSystem DefaultUnits
    {
        get { return defaultUnits; }
        set { defaultUnits = value; }
    }
    public static IHxModelSource Configuration
    {
        get { return configuration; }
        set { configuration = value; }
    }
    #endregion

    #region Override Functions
    /// <summary>
    /// Clone the configuration
    /// </summary>
    /// <returns></returns>
    public override ICopyable Clone()
    {
        FlangeDescription copy = (FlangeDescription)base.Clone();
        // The base clone is followed by assigning this instance's Payload to the copy, so both
        // refer to the same payload value.
        copy.Payload = this.Payload;
        return copy;
    }
    public override string ToString()
    {
        string format = "{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}";
        // Without a nominal size there is nothing to describe, so the base text is returned.
        if ((HxData.Model.DbObject)this.Payload.NominalSize != null)
        {
            try
            {
                string label = ((object)this.Flow).ToString();
                string nSize = Payload.NominalSize.nominalSize;
                string len = String.Empty;
                string ctypestr = String.Empty;
                string ratestr = String.Empty;
                string matlstr = String.Empty;
                string ends = String.Empty;
                // The projection is converted to the default length unit and formatted with that
                // unit's text. If defaultUnits is null, this throws and the catch handles it.
                len = NumberFormat2.FormatNumber(Payload.Projection.Convert(defaultUnits.DefaultLength), Measurement<LengthType, Measurements.Length>.ToString(defaultUnits.DefaultLength));
                ctypestr = Payload.ConnectionCode.label;
                ratestr = Payload.RatingCode.label;
                // PED, IS and NBT47004 use the PED material label, and every other standard uses
                // the ASME label.
                if (standard == HxData.Model.EngineeringStandards.PED || standard == HxData.Model.EngineeringStandards.IS || standard == HxData.Model.EngineeringStandards.NBT47004)
                    matlstr = Payload.MatlCode.PedLabel;
                else
                    matlstr = Payload.MatlCode.AsmeLabel;
                // End preparation is filled in at only one production location: WEE when a spool
                // piece is added, BWE otherwise. Anywhere else, that field stays empty.
                if (Location.Location == HxData.Model.ProductionLocations.WichitaFalls)
                    if (this.Payload.SpoolPieceAdded)
                        ends = "WEE";
                    else
                        ends = "BWE";
                return String.Format(format, label, nSize, len, Payload.ConnectionCode.GetFlangeType().ToString(), ctypestr, ratestr, matlstr, ends);
            }
            catch
            {
                // Any exception while building the fields gives the base text rather than a
                // partial line.
                return base.ToString();
            }
        }
        return base.ToString();
    }
    #endregion
}
