/*
 * Maps equipment family codes to report model types, and holds the report-wide settings for header
 * style, output unit system and page size, all kept in static state shared by every caller. The
 * unit-system choice in OutputUnits drives how measurements and pressures become report text. The
 * format and convert helpers have overloads that take a MeasurementUserControl, read its selected
 * item, and pass it on to the overloads that take a measurement. The nozzle helpers sort a form's
 * flanges into hot and cold inlet and outlet slots by each nozzle's flow role.
 */
using System;
using System.IO;
using System.Text;
using CustomCommon.Conversion;
using Measurements;
using IxdeTec.OutputReport;

public static partial class ReportBuilder
{
    #region Helper methods

    /// <summary>
    /// Each flag compares against a different family code, so at most one can be true and the order
    /// of the checks below never changes the result. For example, DPW sets only isConventionalPhe
    /// and yields GasketedPHE. Any code not listed, including ones added later, falls through to
    /// Unknown.
    /// </summary>
    public static ModelType2 GetModelType( HxData.Model.FamilyCodes familyCode )
    {
        bool 
            isUltra = (
                familyCode == HxData.Model.FamilyCodes.UltraMax ) ,         
            isMaxChanger = (
                familyCode == HxData.Model.FamilyCodes.Maxchanger ) ,
            isSuperMax = (
                familyCode == HxData.Model.FamilyCodes.SuperMax ) ,
            isBoxUltraMax = (
                familyCode == HxData.Model.FamilyCodes.BoxUltraMaxSmallClass ) ,
            isConventionalPhe = (
                familyCode == HxData.Model.FamilyCodes.SPW ||
                familyCode == HxData.Model.FamilyCodes.DPW ||
                familyCode == HxData.Model.FamilyCodes.HPW ||
                familyCode == HxData.Model.FamilyCodes.CPW 
            );

        
        if( isSuperMax == true )
        {
            return ModelType2.BrazedPHE;
        }
        else if( isMaxChanger == true )
        {
            return ModelType2.GasketedPHEDouble;
        }
        else if( isBoxUltraMax == true )
        {
            return ModelType2.GasketedPHEBox;
        }
        else if( isUltra == true )
        {
            return ModelType2.GasketedPHESingle;
        }
        else if( isConventionalPhe == true )
        {
            return ModelType2.GasketedPHE;
        }
        else
        {
            // Unknown model type
            return ModelType2.Unknown;
        }
    }

    #endregion

    #region Output units


    /// <summary>
    /// True when the current user name starts with a fixed table string, compared without regard to
    /// case or culture. It is evaluated again on each read, so a change of user takes effect on the
    /// next access.
    /// </summary>
    private static bool HasMatchingPrefix
    {
        get { return CredentialStore.SharedInstance.UserName.StartsWith(StringTable.tne(0xbd52), StringComparison.InvariantCultureIgnoreCase); }
    }


    /// <summary>
    /// The getter forces Alfa whenever HasMatchingPrefix holds, while the setter still stores the
    /// value. A caller can therefore set a style and read back a different one for matching users.
    /// </summary>
    public static IxdeTec.OutputReport.HeaderFooterStyle ReportHeaderStyle
    {
        get
        {
            if (HasMatchingPrefix == true)
            {
                return IxdeTec.OutputReport.HeaderFooterStyle.Alfa;
            }

            return currentStyle;
        }

        set
        {
            currentStyle = value;
        }
    }

    public static IxdeTec.OutputReport.OutputUnitSystem OutputUnits
    {
        get
        {
            return outputUnitSystem;
        }

        set
        {
            outputUnitSystem = value;
        }
    }

    /// <summary>
    /// A new unit system instance is built on each read. It starts from the application setting,
    /// and US, SI and Custom replace it with the matching fixed system. Any other OutputUnits
    /// value, such as AsIs, keeps the application's own unit system.
    /// </summary>
    public static Measurements.UnitSystems.UnitSystem ActiveUnitSystem
    {
        get
        {
            Measurements.UnitSystems.UnitSystem unitSystem =
                Measurements.UnitSystems.UnitSystem.CreateInstance( AppSettings2.ActiveUnitSystem );

            if( OutputUnits == IxdeTec.OutputReport.OutputUnitSystem.US )
            {
                unitSystem = Measurements.UnitSystems.UnitSystem.CreateInstance( Measurements.UnitSystems.UnitSystems.US );
            }
            else if( OutputUnits == IxdeTec.OutputReport.OutputUnitSystem.SI )
            {
                unitSystem = Measurements.UnitSystems.UnitSystem.CreateInstance( Measurements.UnitSystems.UnitSystems.SI );
            }
            else if( OutputUnits == IxdeTec.OutputReport.OutputUnitSystem.Custom )
            {
                unitSystem = Measurements.UnitSystems.UnitSystem.CreateInstance( Measurements.UnitSystems.UnitSystems.CustomOutput );
            }

            return unitSystem;
        }
    }

    public static IxdeTec.OutputReport.OutputReportPageSize PageSizeSelection
    {
        get
        {
            return outputPageSize;
        }

        set
        {
            outputPageSize = value;
        }
    }

    /// <summary>
    /// Only Letter is mapped explicitly; every other page size selection, present or future, yields
    /// A4.
    /// </summary>
    public static iTextSharp.text.Rectangle PageRectangle
    {
        get
        {
            switch( PageSizeSelection )
            {
                case IxdeTec.OutputReport.OutputReportPageSize.Letter:
                    return iTextSharp.text.PageSize.Letter;
                default:
                    return iTextSharp.text.PageSize.A4;
            }
        }
    }
    #endregion



    #region Nozzle convenience methods

    /// <summary>
    /// Fills the slots by flow role without clearing them first. A slot with no matching field
    /// keeps whatever the caller passed in, and when two fields share a role the later one wins.
    /// Each field's Nozzle must be a FlowNozzle2&lt;NozzleInfo&gt;, or the direct cast throws
    /// InvalidCastException.
    /// </summary>
    static void GetNozzles( 
        FittingFilterForm form ,
        ref FlangeDescription hotInlet , 
        ref FlangeDescription hotOutlet , 
        ref FlangeDescription coldInlet , 
        ref FlangeDescription coldOutlet  )
    {
        // Fields whose flow is NotSet or Other are skipped and change no slot.
        for( int i = 0 ; i < form.Fields.Count ; i++ )
        {
            Common.NozzleFlow flow =
                ( (FlowNozzle2<NozzleInfo>)form.Fields[ i ].Nozzle ).Flow;

            switch( flow )
            {
                case Common.NozzleFlow.HotInlet:

                    hotInlet = form.Fields[ i ].Nozzle;

                    break;

                case Common.NozzleFlow.HotOutlet:

                    hotOutlet = form.Fields[ i ].Nozzle;

                    break;

                case Common.NozzleFlow.ColdInlet:

                    coldInlet = form.Fields[ i ].Nozzle;

                    break;

                case Common.NozzleFlow.ColdOutlet:

                    coldOutlet = form.Fields[ i ].Nozzle;

                    break;

                case Common.NozzleFlow.NotSet:
                case Common.NozzleFlow.Other:
                default:
                    break;
            }

        }
    }

    /// <summary>
    /// Unlike the four-slot overload, this clears every slot first. The first field with a given
    /// role then goes to the primary slot and the next one to the matching second slot. A third
    /// field with the same role overwrites the second slot. For example, fields with the roles
    /// HotInlet, ColdInlet and HotInlet give hotInlet, coldInlet and secondHotInlet, and the other
    /// slots stay null.
    /// </summary>
    static void GetNozzles(
        FittingFilterForm form,
        ref FlangeDescription hotInlet,
        ref FlangeDescription hotOutlet,
        ref FlangeDescription coldInlet,
        ref FlangeDescription coldOutlet,
        ref FlangeDescription secondHotInlet,
        ref FlangeDescription secondHotOutlet,
        ref FlangeDescription secondColdInlet,
        ref FlangeDescription secondColdOutlet
    )
    {
        int i;


        hotInlet = null;
        hotOutlet = null;
        coldInlet = null;
        coldOutlet = null;
        secondHotInlet = null;
        secondHotOutlet = null;
        secondColdInlet = null;
        secondColdOutlet = null;
        for( i = 0 ; i < form.Fields.Count ; i++ )
        {
            Common.NozzleFlow 
                flow = ( (FlowNozzle2<NozzleInfo>)form.Fields[ i ].Nozzle ).Flow;

            switch( flow )
            {
                case Common.NozzleFlow.HotInlet:
                    // The primary slot being null is what marks the first occurrence; this only
                    // works because every slot was reset above.
                    if( hotInlet == null )
                    {
                        hotInlet = form.Fields[ i ].Nozzle;
                    }
                    else
                    {
                        secondHotInlet = form.Fields[ i ].Nozzle;
                    }
                    break;
                case Common.NozzleFlow.HotOutlet:
                    if( hotOutlet == null )
                    {
                        hotOutlet = form.Fields[ i ].Nozzle;
                    }
                    else
                    {
                        secondHotOutlet = form.Fields[ i ].Nozzle;
                    }
                    break;
                case Common.NozzleFlow.ColdInlet:
                    if( coldInlet == null )
                    {
                        coldInlet = form.Fields[ i ].Nozzle;
                    }
                    else
                    {
                        secondColdInlet = form.Fields[ i ].Nozzle;
                    }
                    break;
                case Common.NozzleFlow.ColdOutlet:
                    if( coldOutlet == null )
                    {
                        coldOutlet = form.Fields[ i ].Nozzle;
                    }
                    else
                    {
                        secondColdOutlet = form.Fields[ i ].Nozzle;
                    }
                    break;
                case Common.NozzleFlow.NotSet:
                case Common.NozzleFlow.Other:
                default:
                    break;
            }
        }
    }

    #endregion

    /// <summary>
    /// Returns a fixed subfolder of the user's temp path and creates it on first use, so callers
    /// can write report files there straight away.
    /// </summary>
    public static string GetReportFolder()
    {
        string folder = Path.Combine( Path.GetTempPath() , StringTable.tne( 0xbd57 ) );

        if( Directory.Exists( folder ) == false )
        {
            Directory.CreateDirectory( folder );
        }
        return folder;
    }

    /// <summary>
    /// Pauses an attached debugger when formatting yields empty text. Without a debugger attached,
    /// the empty text and units are returned to the caller unchanged.
    /// </summary>
    static void FormatMeasurement( MeasurementUserControl control , string format , out string text , out string units )
    {
        Measurements.IMeasurement measurement = control.SelectedItem as
            Measurements.IMeasurement;

        
        text = string.Empty;
        units = string.Empty;

        FormatMeasurement( measurement, format, out text, out units );

        if( text.Length <= 0 )
        {
            System.Diagnostics.Debugger.Break();
        }
    }

    /// <summary>
    /// Converts the value to display units first. An open value is then shown as a fixed table
    /// string instead of a number, while the units still come from the conversion.
    /// </summary>
    static void FormatMeasurement( Measurements.IMeasurement measurement , string format , out string text , out string units )
    {
        double 
            value = 0 ;

        text = string.Empty;
        units = string.Empty;

        ConvertToDisplayUnits( measurement, out value, out units );
            
        text =  measurement.IsValueOpen ? 
            StringTable.tne(0x33a2) : value.ToString( format );
    }
    
    static void FormatPressure( MeasurementUserControl control , string format , Measurements.PressureType pressureType , out string text , out string units )
    {
        Measurements.Pressure pressure =
            control.SelectedMeasure as Measurements.Pressure;

        text = string.Empty;
        units = string.Empty;
        FormatPressure( pressure,
            format , 
            pressureType ,
            out text , 
            out units );
    }

    /// <summary>
    /// Unlike the other pressure overloads, this one ignores OutputUnits and always converts to
    /// pressureType. The control's selected item is expected to be a Pressure.
    /// </summary>
    static void FormatPressure( MeasurementUserControl control , string format , Measurements.PressureType pressureType , out string text )
    {
        text = string.Empty;

        object item = control.SelectedItem;

        text = ( item as Measurements.Pressure ).Convert( pressureType ).ToString( format );
    }

    /// <summary>
    /// With AsIs the stored value is printed unconverted; any other unit system converts it to
    /// pressureType before formatting.
    /// </summary>
    static void FormatPressure( Measurements.Pressure pressure , 
        string format , 
        Measurements.PressureType pressureType, 
        out string text )
    {
        if( OutputUnits == IxdeTec.OutputReport.OutputUnitSystem.AsIs )
        {
            text = pressure.Value.ToString( format );
        }
        else
        {
             text = pressure.Convert( pressureType ).ToString( format );                
        }
    }

    /// <summary>
    /// The text and units always come from the same branch, so the label matches the number. AsIs
    /// prints the stored value with the pressure's own unit label, and every other system prints
    /// the converted value with the label of pressureType.
    /// </summary>
    static void FormatPressure( Measurements.Pressure pressure , 
        string format , 
        Measurements.PressureType pressureType,             
        out string text , 
        out string units )
    {
        switch( OutputUnits )
        {
            case IxdeTec.OutputReport.OutputUnitSystem.AsIs:
                text = pressure.Value.ToString( format );
                units = pressure.ToString( StringTable.tne( 0xb20 ) );
                break;
            default:
                text = pressure.Convert( pressureType ).ToString( format );
                units = Measurements.Measurement<PressureType,Pressure>.ToString( pressureType );
                break;
        }
    }

    /// <summary>
    /// The units produced by the conversion are dropped, and only the number is returned as text.
    /// </summary>
    static void FormatValue( MeasurementUserControl control , string format , out string text )
    {
        Measurements.IMeasurement measurement =
            control.SelectedItem as Measurements.IMeasurement;

        text = string.Empty;
        FormatValue( measurement, format, out text );
    }
  
    /// <summary>
    /// An open value is not treated specially here, so it prints whatever number the conversion
    /// returned, unlike FormatMeasurement, which substitutes a table string.
    /// </summary>
    static void FormatValue( Measurements.IMeasurement measurement, string format, out string text )
    {
        double value = 0;
        string units = string.Empty;
        ConvertToDisplayUnits( measurement, out value, out units );
        text = value.ToString( format );
    }

    /// <summary>
    /// Numeric counterpart of FormatPressure for callers that need a double. With AsIs the stored
    /// value is returned as is; otherwise an open value becomes 0.0 rather than being converted.
    /// </summary>
    static void ConvertPressure( Measurements.Pressure pressure , PressureType pressureType , out double value , out string units )
    {
        units = string.Empty;

        switch( OutputUnits )
        {
            case IxdeTec.OutputReport.OutputUnitSystem.AsIs:
                value = pressure.Value;
                units = pressure.ToString( StringTable.tne( 0xb20 ) );
                break;
            default:
                value = pressure.IsValueOpen ? 0.0 : pressure.Convert( pressureType );
                units = Measurements.Measurement<Measurements.PressureType, Measurements.Pressure>.ToString( pressureType );
                break;
        }
    }

    /// <summary>
    /// These overloads only reduce arguments. Each reads the control's selected item as a
    /// measurement or supplies a throwaway units string, and then calls the three-argument
    /// measurement form.
    /// </summary>
    static void ConvertToDisplayUnits( MeasurementUserControl control , out double value )
    {
        Measurements.IMeasurement measurement = control.SelectedItem as Measurements.IMeasurement;
        ConvertToDisplayUnits( measurement, out value );
    }

    static void ConvertToDisplayUnits( MeasurementUserControl control, out double value, out string units )
    {
        units = string.Empty;
        Measurements.IMeasurement measurement  =
            control.SelectedItem as Measurements.IMeasurement;
            ConvertToDisplayUnits( measurement, out value, out units );
    }

    static void ConvertToDisplayUnits( Measurements.IMeasurement measurement, out double value )
    {
        string units = string.Empty;
        ConvertToDisplayUnits( measurement, out value, out units );
    }

}
