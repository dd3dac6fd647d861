/*
 * Read-only source of reference tables, each exposed as an enumerable sequence of one HxData.Model
 * row type. Consumers can only enumerate these members and cannot add to or index them through
 * this interface. The members cover models, plates, frames, flanges, gaskets, nozzles, materials,
 * modular parts, costs, ratings, fluids, cultures and translations. Any filtering or joining
 * across tables is left to the caller.
 */
using System.Collections.Generic;

public interface IHxModelSource
{
    /// <summary>
    /// Returned as IEnumerable, so a caller that needs a count or repeated passes over a table
    /// enumerates it each time or copies it first.
    /// </summary>
    IEnumerable<HxData.Model.DRARETRAPerformanceFactorException> DRARETRAPerformanceFactorExceptions { get; }

    IEnumerable<HxData.Model.AllowedModelsDetail> AllowedModelsDetails { get; }

    IEnumerable<HxData.Model.BoltDiameterCode> BoltDiameterCodes { get; }

    IEnumerable<HxData.Model.Cage> Cages { get; }

    IEnumerable<HxData.Model.CalcMethod> CalcMethods { get; }

    IEnumerable<HxData.Model.ChnlCombination> ChnlCombinations { get; }

    IEnumerable<HxData.Model.ChnlConstant> ChnlConstants { get; }

    IEnumerable<HxData.Model.ConnectionCode> ConnectionCodes { get; }

    IEnumerable<HxData.Model.Company> Companies { get; }

    IEnumerable<HxData.Model.CostType> CostTypes { get; }

    IEnumerable<HxData.Model.CoverPlate> CoverPlates { get; }

    IEnumerable<HxData.Model.Culture> Cultures { get; }

    IEnumerable<HxData.Model.CultureTranslation> CultureTranslations { get; }

    IEnumerable<HxData.Model.Currency> Currencies { get; }

    IEnumerable<HxData.Model.DataPoint> DataPoints { get; }

    IEnumerable<HxData.Model.DataPointDetail> DataPointDetails { get; }

    IEnumerable<HxData.Model.EngineeringStandard> EngineeringStandards { get; }

    IEnumerable<HxData.Model.FamilyCode> FamilyCodes { get; }

    IEnumerable<HxData.Model.FlangeInfo> FlangeInfos { get; }

    IEnumerable<HxData.Model.Flange> Flanges { get; }

    IEnumerable<HxData.Model.FlowDiverter> FlowDiverters { get; }

    IEnumerable<HxData.Model.Fluid> Fluids { get; }

    IEnumerable<HxData.Model.FluidTranslation> FluidTranslations { get; }

    IEnumerable<HxData.Model.Frame> Frames { get; }

    IEnumerable<HxData.Model.FrameAssy> FrameAssies { get; }

    IEnumerable<HxData.Model.FrameAssyFlag> FrameAssyFlags { get; }

    IEnumerable<HxData.Model.FrameRating> FrameRatings { get; }

    IEnumerable<HxData.Model.FrameTypeCode> FrameTypeCodes { get; }

    IEnumerable<HxData.Model.GasketFlowCode> GasketFlowCodes { get; }

    IEnumerable<HxData.Model.GasketMatlCode> GasketMatlCodes { get; }

    IEnumerable<HxData.Model.MatlDensity> MatlDensities { get; }

    /// <summary>
    /// The property name is singular although it returns a sequence, matching MatlAllowableStress
    /// below.
    /// </summary>
    IEnumerable<HxData.Model.MatlElasticModulus> MatlElasticModulus { get; }

    IEnumerable<HxData.Model.MatlAllowableStress> MatlAllowableStress { get; }

    IEnumerable<HxData.Model.MatlThermalConductivity> MatlThermalConductivities { get; }

    IEnumerable<HxData.Model.MetalMatlCode> MetalMatlCodes { get; }

    IEnumerable<HxData.Model.Model> Models { get; }

    IEnumerable<HxData.Model.ModelComb> ModelCombs { get; }

    IEnumerable<HxData.Model.ModelControl> ModelControls { get; }

    IEnumerable<HxData.Model.ModelFlange> ModelFlanges { get; }

    IEnumerable<HxData.Model.ModelFrameLink> ModelFrameLinks { get; }

    IEnumerable<HxData.Model.ModelGasket> ModelGaskets { get; }

    IEnumerable<HxData.Model.ModelLFrame> ModelLFrames { get; }

    IEnumerable<HxData.Model.ModelOutputDefault> ModelOutputDefaults { get; }

    IEnumerable<HxData.Model.ModelPlate> ModelPlates { get; }

    IEnumerable<HxData.Model.ModelShell> ModelShells { get; }

    IEnumerable<HxData.Model.ModularBaffleShroud> ModularBaffleShrouds { get; }

    IEnumerable<HxData.Model.ModularBypassPrevention> ModularBypassPrevention { get; }

    IEnumerable<HxData.Model.ModularComb> ModularComb { get; }

    /// <summary>
    /// The property and its row type are both named modularCoreClosing with a lowercase first
    /// letter; code that refers to them must use that exact spelling.
    /// </summary>
    IEnumerable<HxData.Model.modularCoreClosing> modularCoreClosing { get; }

    IEnumerable<HxData.Model.ModularCoreClosingThickness> ModularCoreClosingThicknesses { get; }

    IEnumerable<HxData.Model.ModularPlateDiameter> ModularPlateDiameters { get; }

    IEnumerable<HxData.Model.ModularPlate> ModularPlates { get; }

    IEnumerable<HxData.Model.ModularPlatePortDiameter> ModularPlatePortDiameters { get; }

    IEnumerable<HxData.Model.ModularShellLength> ModularShellLengths { get; }

    IEnumerable<HxData.Model.ModularShellThickness> ModularShellThicknesses { get; }

    IEnumerable<HxData.Model.ModularSuperMaxModels> ModularSuperMaxModels { get; }

    IEnumerable<HxData.Model.ModularDeadManPlate> ModularDeadManPlate { get; }

    IEnumerable<HxData.Model.ModularEndConnection> ModularEndConnection { get; }

    IEnumerable<HxData.Model.ModularEndCover> ModularEndCover { get; }

    IEnumerable<HxData.Model.ModularFittings> ModularFittings { get; }

    IEnumerable<HxData.Model.ModularFlowControl> ModularFlowControl { get; }

    IEnumerable<HxData.Model.ModularFlowDiverterlower> ModularFlowDiverterlower { get; }

    IEnumerable<HxData.Model.ModularFlowDiverterSingle> ModularFlowDiverterSingle { get; }

    IEnumerable<HxData.Model.ModularFlowDiverterSymetrical> ModularFlowDiverterSymetrical { get; }

    IEnumerable<HxData.Model.ModularFlowDiverterUpper> ModularFlowDiverterUpper { get; }

    /// <summary>
    /// Like modularCoreClosing, this property and its row type start with a lowercase letter.
    /// </summary>
    IEnumerable<HxData.Model.modularLegBracket> modularLegBracket { get; }

    IEnumerable<HxData.Model.ModularLug> ModularLug { get; }

    IEnumerable<HxData.Model.ModularReinforcementPad> ModularReinforcementPad { get; }

    IEnumerable<HxData.Model.ModularRope> ModularRope { get; }

    IEnumerable<HxData.Model.ModularShellLengthPlateMap> ModularShellLengthPlateMap { get; }

    IEnumerable<HxData.Model.ModularShell> ModularShell { get; }

    IEnumerable<HxData.Model.ModularTieRod> ModularTieRod { get; }

    IEnumerable<HxData.Model.ModularTieRodAssy> ModularTieRodAssy { get; }

    IEnumerable<HxData.Model.ModularTieRodWasher> ModularTieRodWasher { get; }

    IEnumerable<HxData.Model.ModularUnitSupport> ModularUnitSupport { get; }

    IEnumerable<HxData.Model.ModularUnitSupportBrace> ModularUnitSupportBrace { get; }

    IEnumerable<HxData.Model.ModularUnitSupportCrossMember> ModularUnitSupportCrossMember { get; }

    IEnumerable<HxData.Model.ModularUnitSupportFoot> ModularUnitSupportFoot { get; }

    IEnumerable<HxData.Model.ModularUnitSupportLeg> ModularUnitSupportLeg { get; }

    IEnumerable<HxData.Model.ModularWeight> ModularWeight { get; }

    IEnumerable<HxData.Model.SuperMaxModule> SuperMaxModules { get; }

    IEnumerable<HxData.Model.ArternLaborRate> ArternLaborRate { get; }

    IEnumerable<HxData.Model.MapicsLaborRate> MapicsLaborRate { get; }

    IEnumerable<HxData.Model.ArternOSPCost> ArternOSPCost { get; }

    IEnumerable<HxData.Model.MapicsOSPCost> MapicsOSPCost { get; }

    IEnumerable<HxData.Model.ModularSPWMaterialCost> ModularSPWMaterialCost { get; }

    IEnumerable<HxData.Model.ModularSPWLaborTime> ModularSPWLaborTime { get; }

    IEnumerable<HxData.Model.ModularSPWMinimumShellLength> ModularSPWMinimumShellLength { get; }

    IEnumerable<HxData.Model.MxCornerAngle> MxCornerAngles { get; }

    IEnumerable<HxData.Model.MxCornerAngleRating> MxCornerAngleRatings { get; }

    IEnumerable<HxData.Model.MxCoverPlate> MxCoverPlates { get; }

    IEnumerable<HxData.Model.MxCoverPlateRating> MxCoverPlateRatings { get; }

    IEnumerable<HxData.Model.NominalSize> NominalSizes { get; }

    IEnumerable<HxData.Model.NozzleRating> NozzleRatings { get; }

    IEnumerable<HxData.Model.OutputDefault> OutputDefaults { get; }

    IEnumerable<HxData.Model.PerformanceFactor> PerformanceFactors { get; }

    IEnumerable<HxData.Model.PerformanceFactorException> PerformanceFactorExceptions { get; }

    IEnumerable<HxData.Model.Pipe> Pipes { get; }

    IEnumerable<HxData.Model.PlateAssemblyRating> PlateAssemblyRatings { get; }

    IEnumerable<HxData.Model.Platecoil> Platecoils { get; }

    IEnumerable<HxData.Model.PlatecoilLength> PlatecoilLengths { get; }

    IEnumerable<HxData.Model.PlatecoilWidth> PlatecoilWidths { get; }

    IEnumerable<HxData.Model.PlatecoilRating> PlatecoilRatings { get; }

    IEnumerable<HxData.Model.PlateConstant> PlateConstants { get; }

    IEnumerable<HxData.Model.PlateCountGroup> PlateCountGroups { get; }

    IEnumerable<HxData.Model.PlateCountGroupDetail> PlateCountGroupDetails { get; }

    IEnumerable<HxData.Model.PlateThetaCode> PlateThetaCodes { get; }

    IEnumerable<HxData.Model.PlateThickness> PlateThicknesses { get; }

    IEnumerable<HxData.Model.PressureClassCode> PressureClassCodes { get; }

    IEnumerable<HxData.Model.PressureClassMapping> PressureClassMappings { get; }

    IEnumerable<HxData.Model.ProductionLocation> ProductionLocations { get; }

    IEnumerable<HxData.Model.RatingCode> RatingCodes { get; }

    IEnumerable<HxData.Model.Schedule> Schedules { get; }

    IEnumerable<HxData.Model.ScheduleNominalSize> ScheduleNominalSizes { get; }

    IEnumerable<HxData.Model.Setting> Settings { get; }

    IEnumerable<HxData.Model.ShellCoverPlate> ShellCoverPlates { get; }

    IEnumerable<HxData.Model.SupportTypeCode> SupportTypeCodes { get; }

    IEnumerable<HxData.Model.SurfaceColorCode> SurfaceColorCodes { get; }

    IEnumerable<HxData.Model.SurfaceTypeCode> SurfaceTypeCodes { get; }

    IEnumerable<HxData.Model.TighteningDimension> TighteningDimensions { get; }

    IEnumerable<HxData.Model.Translation> Translations { get; }
}
