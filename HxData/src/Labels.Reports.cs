/// <summary>
/// The labels of the reports (ReportWriter2, OutputReportForm, ReportOptionsForm): the same texts, in the
/// language CurrentLcid names, that Localizer gives the other version of the reports (ReportBuilder)
/// under its numbered names; each label reads the text ReportBuilder writes in the same place.
/// </summary>
internal static partial class Labels
{
    /// <summary>The language (LCID) the labels are shown in.</summary>
    public static int LanguageCode
    {
        // Nothing in this class is cached. Every label goes to Localizer on each read, so a label
        // read after CurrentLcid changes gives whatever Localizer returns then. A text a caller
        // has already stored does not follow the change.
        get { return Localizer.CurrentLcid; }
    }

    public static string ActualCoefficient
    {
        get { return Localizer.LocalizedText272; }
    }

    public static string Area
    {
        // Area and vlj both read LocalizedText330, so they always show the same text.
        get { return Localizer.LocalizedText330; }
    }

    public static string BoltingMaterial
    {
        get { return Localizer.LocalizedText324; }
    }

    public static string BulkTemperature
    {
        get { return Localizer.LocalizedText361; }
    }

    public static string ChannelMaterial
    {
        get { return Localizer.LocalizedText063; }
    }

    public static string CompanySubtitle
    {
        // CompanySubtitle and ProgramName share LocalizedText099. Pointing one at another number
        // leaves the other where it is.
        get { return Localizer.LocalizedText099; }
    }

    public static string CompanyTitle
    {
        // CompanyTitle and ReportTitle share LocalizedText098, so a change to that text shows in
        // both places.
        get { return Localizer.LocalizedText098; }
    }

    public static string Contact
    {
        get { return Localizer.LocalizedText066; }
    }

    public static string Customer
    {
        // Customer and Contact both read LocalizedText066. Repointing one does not move the other.
        get { return Localizer.LocalizedText066; }
    }

    public static string DataSheetTitle
    {
        // DataSheetTitle and vax share LocalizedText058.
        get { return Localizer.LocalizedText058; }
    }

    public static string Date
    {
        get { return Localizer.LocalizedText068; }
    }

    public static string DefaultTitle
    {
        get { return Localizer.LocalizedText222; }
    }

    public static string DensityLabel
    {
        // DensityLabel and vbj share LocalizedText070.
        get { return Localizer.LocalizedText070; }
    }

    public static string Description
    {
        // Description and Model share LocalizedText160, so the two rows always carry the same
        // heading.
        get { return Localizer.LocalizedText160; }
    }

    public static string DesignCode
    {
        get { return Localizer.LocalizedText381; }
    }

    public static string DesignPressure
    {
        // DesignPressure (385) and DesignPressureMetric (384) are separate texts and can differ.
        get { return Localizer.LocalizedText385; }
    }

    public static string DesignPressureMetric
    {
        get { return Localizer.LocalizedText384; }
    }

    public static string DesignTemperature
    {
        get { return Localizer.LocalizedText379; }
    }

    public static string DimensionlessNumber
    {
        // DimensionlessNumber and FlowValue share LocalizedText273.
        get { return Localizer.LocalizedText273; }
    }

    public static string Dimensions
    {
        get { return Localizer.LocalizedText005; }
    }

    public static string Duty
    {
        // Duty, HeatLoad and vli all read LocalizedText329, so a change to that text shows in all
        // three places.
        get { return Localizer.LocalizedText329; }
    }

    public static string Email
    {
        get { return Localizer.LocalizedText080; }
    }

    public static string Fax
    {
        get { return Localizer.LocalizedText085; }
    }

    public static string FilmCoefficient
    {
        get { return Localizer.LocalizedText086; }
    }

    public static string FlowArrangement
    {
        get { return Localizer.LocalizedText377; }
    }

    public static string FlowValue
    {
        get { return Localizer.LocalizedText273; }
    }

    public static string FluidLabel
    {
        // FluidLabel and vcj share LocalizedText096.
        get { return Localizer.LocalizedText096; }
    }

    public static string Fouling
    {
        // Fouling and FoulingResistance share LocalizedText101.
        get { return Localizer.LocalizedText101; }
    }

    public static string FoulingResistance
    {
        get { return Localizer.LocalizedText101; }
    }

    public static string FrameMaterial
    {
        get { return Localizer.LocalizedText378; }
    }

    public static string Gaskets
    {
        get { return Localizer.LocalizedText112; }
    }

    public static string HeaderTemplate
    {
        get { return Localizer.LocalizedText135; }
    }

    public static string HeatLoad
    {
        get { return Localizer.LocalizedText329; }
    }

    public static string HeatTransferArea
    {
        get { return Localizer.LocalizedText338; }
    }

    public static string HoldUpVolume
    {
        get { return Localizer.LocalizedText359; }
    }

    public static string Inlet
    {
        // Inlet, InletLabel and vdo all read LocalizedText127.
        get { return Localizer.LocalizedText127; }
    }

    public static string InletLabel
    {
        get { return Localizer.LocalizedText127; }
    }

    public static string Iterations
    {
        get { return Localizer.LocalizedText339; }
    }

    public static string LatentHeatLabel
    {
        get { return Localizer.LocalizedText139; }
    }

    public static string LiquidLabel
    {
        // LiquidLabel and veb share LocalizedText140.
        get { return Localizer.LocalizedText140; }
    }

    public static string Location
    {
        // Location and Order share LocalizedText136, so they cannot be given different texts
        // without repointing one.
        get { return Localizer.LocalizedText136; }
    }

    public static string Margin
    {
        get { return Localizer.LocalizedText312; }
    }

    public static string MassFlow
    {
        get { return Localizer.LocalizedText146; }
    }

    public static string MaterialAndCoating
    {
        get { return Localizer.LocalizedText285; }
    }

    public static string MeanTemperatureDifference
    {
        // MeanTemperatureDifference and vef share LocalizedText144.
        get { return Localizer.LocalizedText144; }
    }

    public static string Model
    {
        get { return Localizer.LocalizedText160; }
    }

    public static string NotApplicableLabel
    {
        // NotApplicableLabel and vfj share LocalizedText174.
        get { return Localizer.LocalizedText174; }
    }

    public static string NumberOfPlates
    {
        // NumberOfPlates and vfg share LocalizedText171.
        get { return Localizer.LocalizedText171; }
    }

    public static string Order
    {
        get { return Localizer.LocalizedText136; }
    }

    public static string Outlet
    {
        // Outlet, OutletLabel and vgj all read LocalizedText200.
        get { return Localizer.LocalizedText200; }
    }

    public static string OutletLabel
    {
        get { return Localizer.LocalizedText200; }
    }

    public static string Output_ColdSide
    {
        get { return Localizer.LocalizedText015; }
    }

    public static string Output_CooledFluid
    {
        get { return Localizer.LocalizedText060; }
    }

    public static string Output_HeatedFluid
    {
        get { return Localizer.LocalizedText114; }
    }

    public static string Output_HotSide
    {
        get { return Localizer.LocalizedText014; }
    }

    public static string OverDesign
    {
        get { return Localizer.LocalizedText002; }
    }

    public static string OverallCoefficient
    {
        get { return Localizer.LocalizedText334; }
    }

    public static string Passes
    {
        get { return Localizer.LocalizedText215; }
    }

    public static string PedCategory
    {
        get { return Localizer.LocalizedText029; }
    }

    public static string Phone
    {
        // Phone reads LocalizedText225, while Telephone reads LocalizedText067, so these two can
        // differ.
        get { return Localizer.LocalizedText225; }
    }

    public static string PlateExpansion
    {
        get { return Localizer.LocalizedText227; }
    }

    public static string PlateMaterial
    {
        get { return Localizer.LocalizedText235; }
    }

    public static string PressureDrop
    {
        get { return Localizer.LocalizedText255; }
    }

    public static string Price
    {
        get { return Localizer.LocalizedText327; }
    }

    public static string Pricing
    {
        get { return Localizer.LocalizedText143; }
    }

    public static string Process
    {
        get { return Localizer.LocalizedText371; }
    }

    public static string ProgramName
    {
        get { return Localizer.LocalizedText099; }
    }

    public static string PropertiesLabel
    {
        // PropertiesLabel and vnd share LocalizedText376.
        get { return Localizer.LocalizedText376; }
    }

    public static string Quantity
    {
        get { return Localizer.LocalizedText274; }
    }

    public static string ReferenceNumber
    {
        get { return Localizer.LocalizedText263; }
    }

    public static string RemarksHeading
    {
        get { return Localizer.LocalizedText134; }
    }

    public static string ReportTitle
    {
        get { return Localizer.LocalizedText098; }
    }

    public static string RequiredCoefficient
    {
        // RequiredCoefficient and vlo share LocalizedText335. ActualCoefficient (272) and
        // OverallCoefficient (334) read other numbers.
        get { return Localizer.LocalizedText335; }
    }

    public static string Rfq
    {
        // Rfq and Telephone both read LocalizedText067, so they always show the same text.
        get { return Localizer.LocalizedText067; }
    }

    public static string Service
    {
        get { return Localizer.LocalizedText315; }
    }

    public static string SingleValueWithUnits
    {
        get { return Localizer.LocalizedText023; }
    }

    public static string SpecificGravityLabel
    {
        // SpecificGravityLabel and vkg share LocalizedText301.
        get { return Localizer.LocalizedText301; }
    }

    public static string SpecificHeatLabel
    {
        // SpecificHeatLabel and vkh share LocalizedText302.
        get { return Localizer.LocalizedText302; }
    }

    public static string TechnicalData
    {
        get { return Localizer.LocalizedText071; }
    }

    public static string TechnicalInfoSheet
    {
        get { return Localizer.LocalizedText314; }
    }

    public static string Telephone
    {
        get { return Localizer.LocalizedText067; }
    }

    public static string Temperature
    {
        get { return Localizer.LocalizedText196; }
    }

    public static string TemperatureDifference
    {
        // TemperatureDifference, TemperatureInterval and vez all read LocalizedText164.
        get { return Localizer.LocalizedText164; }
    }

    public static string TemperatureInterval
    {
        get { return Localizer.LocalizedText164; }
    }

    public static string ThermalConductivityLabel
    {
        // ThermalConductivityLabel and vlb share LocalizedText322.
        get { return Localizer.LocalizedText322; }
    }

    public static string Title
    {
        get { return Localizer.LocalizedText270; }
    }

    public static string ToolVersion
    {
        get { return Localizer.LocalizedText356; }
    }

    public static string ValueWithUnits
    {
        get { return Localizer.LocalizedText024; }
    }

    public static string ValueWithUnitsAsComparison
    {
        get { return Localizer.LocalizedText010; }
    }

    public static string VaporLabel
    {
        get { return Localizer.LocalizedText345; }
    }

    public static string Velocities
    {
        get { return Localizer.LocalizedText347; }
    }

    public static string Viscosity
    {
        // Viscosity reads LocalizedText362, while ViscosityLabel reads LocalizedText357 (the same
        // text as vmk), so these two can differ.
        get { return Localizer.LocalizedText362; }
    }

    public static string ViscosityLabel
    {
        get { return Localizer.LocalizedText357; }
    }

    public static string VolumeFlow
    {
        get { return Localizer.LocalizedText360; }
    }

    public static string WallTemperature
    {
        get { return Localizer.LocalizedText269; }
    }

    public static string Weight
    {
        get { return Localizer.LocalizedText380; }
    }

    public static string uzb
    {
        // From here on each short-named property reads one numbered text. Where that number is
        // also used by a named label above, the pairing is noted at the named label.
        get { return Localizer.LocalizedText012; }
    }

    public static string uzp
    {
        get { return Localizer.LocalizedText026; }
    }

    public static string uzt
    {
        get { return Localizer.LocalizedText030; }
    }

    public static string vae
    {
        get { return Localizer.LocalizedText041; }
    }

    public static string vaj
    {
        get { return Localizer.LocalizedText046; }
    }

    public static string vap
    {
        get { return Localizer.LocalizedText051; }
    }

    public static string vax
    {
        get { return Localizer.LocalizedText058; }
    }

    public static string vbd
    {
        get { return Localizer.LocalizedText064; }
    }

    public static string vbj
    {
        get { return Localizer.LocalizedText070; }
    }

    public static string vbr
    {
        get { return Localizer.LocalizedText078; }
    }

    public static string vce
    {
        get { return Localizer.LocalizedText091; }
    }

    public static string vcj
    {
        get { return Localizer.LocalizedText096; }
    }

    public static string vda
    {
        get { return Localizer.LocalizedText113; }
    }

    public static string vdg
    {
        get { return Localizer.LocalizedText119; }
    }

    public static string vdl
    {
        get { return Localizer.LocalizedText124; }
    }

    public static string vdo
    {
        get { return Localizer.LocalizedText127; }
    }

    public static string vdz
    {
        get { return Localizer.LocalizedText138; }
    }

    public static string veb
    {
        get { return Localizer.LocalizedText140; }
    }

    public static string vef
    {
        get { return Localizer.LocalizedText144; }
    }

    public static string vej
    {
        get { return Localizer.LocalizedText148; }
    }

    public static string vez
    {
        get { return Localizer.LocalizedText164; }
    }

    public static string vfb
    {
        get { return Localizer.LocalizedText166; }
    }

    public static string vfg
    {
        get { return Localizer.LocalizedText171; }
    }

    public static string vfj
    {
        get { return Localizer.LocalizedText174; }
    }

    public static string vfk
    {
        get { return Localizer.LocalizedText175; }
    }

    public static string vfm
    {
        get { return Localizer.LocalizedText177; }
    }

    public static string vgg
    {
        get { return Localizer.LocalizedText197; }
    }

    public static string vgj
    {
        get { return Localizer.LocalizedText200; }
    }

    public static string vgq
    {
        get { return Localizer.LocalizedText207; }
    }

    public static string vhj
    {
        get { return Localizer.LocalizedText226; }
    }

    public static string vhw
    {
        get { return Localizer.LocalizedText239; }
    }

    public static string vhx
    {
        get { return Localizer.LocalizedText240; }
    }

    public static string vib
    {
        get { return Localizer.LocalizedText244; }
    }

    public static string viv
    {
        get { return Localizer.LocalizedText264; }
    }

    public static string viw
    {
        get { return Localizer.LocalizedText265; }
    }

    public static string viz
    {
        get { return Localizer.LocalizedText268; }
    }

    public static string vjc
    {
        get { return Localizer.LocalizedText271; }
    }

    public static string vjm
    {
        get { return Localizer.LocalizedText281; }
    }

    public static string vjn
    {
        get { return Localizer.LocalizedText282; }
    }

    public static string vjo
    {
        get { return Localizer.LocalizedText283; }
    }

    public static string vjp
    {
        get { return Localizer.LocalizedText284; }
    }

    public static string vjr
    {
        get { return Localizer.LocalizedText286; }
    }

    public static string vjs
    {
        get { return Localizer.LocalizedText287; }
    }

    public static string vkb
    {
        get { return Localizer.LocalizedText296; }
    }

    public static string vkc
    {
        get { return Localizer.LocalizedText297; }
    }

    public static string vkd
    {
        get { return Localizer.LocalizedText298; }
    }

    public static string vke
    {
        get { return Localizer.LocalizedText299; }
    }

    public static string vkg
    {
        get { return Localizer.LocalizedText301; }
    }

    public static string vkh
    {
        get { return Localizer.LocalizedText302; }
    }

    public static string vki
    {
        get { return Localizer.LocalizedText303; }
    }

    public static string vkp
    {
        get { return Localizer.LocalizedText310; }
    }

    public static string vkq
    {
        get { return Localizer.LocalizedText311; }
    }

    public static string vlb
    {
        get { return Localizer.LocalizedText322; }
    }

    public static string vli
    {
        get { return Localizer.LocalizedText329; }
    }

    public static string vlj
    {
        get { return Localizer.LocalizedText330; }
    }

    public static string vlo
    {
        get { return Localizer.LocalizedText335; }
    }

    public static string vmi
    {
        get { return Localizer.LocalizedText355; }
    }

    public static string vmk
    {
        get { return Localizer.LocalizedText357; }
    }

    public static string vml
    {
        get { return Localizer.LocalizedText358; }
    }

    public static string vmq
    {
        get { return Localizer.LocalizedText363; }
    }

    public static string vmr
    {
        get { return Localizer.LocalizedText364; }
    }

    public static string vna
    {
        get { return Localizer.LocalizedText373; }
    }

    public static string vnd
    {
        get { return Localizer.LocalizedText376; }
    }

    // The rows of the performance table that the other version writes nowhere: the plain texts of
    // these resources.

    public static string BatchHeatLoad
    {
        // These rows return fixed English whatever LanguageCode holds. Unlike every label above,
        // they never go to Localizer and do not change with the language.
        get { return "Batch heat load"; }
    }

    public static string BatchSize
    {
        get { return "Batch size"; }
    }

    public static string Efficiency
    {
        get { return "Efficiency"; }
    }

    public static string HeatTransferCoefficient
    {
        get { return "Heat transfer coefficient"; }
    }

    public static string LiquidFlow
    {
        get { return "Liquid flow"; }
    }

    public static string OperatingPressure
    {
        get { return "Operating pressure"; }
    }

    public static string PerformanceData
    {
        get { return "Performance data"; }
    }

    public static string VaporFlow
    {
        get { return "Vapor flow"; }
    }
}
