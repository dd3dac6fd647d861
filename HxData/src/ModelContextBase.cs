using System.Collections.Generic;
using HxData;
using HxData.Model;

/// <summary>
/// Base Class for DAL Cache methods.
/// </summary>
/// <typeparam name="T">The data source this cache reads its tables from. (Must be or extend off of EntityQueryBase)</typeparam>
public abstract class ModelContextBase<T> : IHxModelSource
    where T : EntityQueryBase
{
    /// <summary>
    /// Gets the data source.
    /// </summary>
    /// <value>The data source.</value>
    public T Context { get; private set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="ModelContextBase{T}"/> class.
    /// </summary>
    /// <param name="t">The data source.</param>
    /// <exception cref="System.ArgumentNullException">t</exception>
    public ModelContextBase(T t)
    {
        // Every table property reads through Context each time it is accessed, and this class
        // keeps no copy of the rows, so all of them depend on the instance checked here.
        if (t == null)
        {
            // The parameter name is a plain string, so it must be renamed by hand if the parameter
            // "t" is ever renamed.
            throw new System.ArgumentNullException("t");
        }
        // Context has a private setter and is assigned only here, so an instance reads from one
        // source for its whole life. Reading from another source needs a new instance.
        this.Context = t;
    }

    /// <summary>
    /// Gets the DRARETRAPerformanceFactorExceptions from the database.
    /// </summary>
    public virtual IEnumerable<DRARETRAPerformanceFactorException> DRARETRAPerformanceFactorExceptions { get { return this.Context.GetAll<DRARETRAPerformanceFactorException>(); } }

    /// <summary>
    /// Gets the AllowedModelsDetails from the database.
    /// </summary>
    public virtual IEnumerable<AllowedModelsDetail> AllowedModelsDetails { get { return this.Context.GetAll<AllowedModelsDetail>(); } }

    /// <summary>
    /// Gets the BoltDiameterCodes from the database.
    /// </summary>
    public virtual IEnumerable<BoltDiameterCode> BoltDiameterCodes { get { return this.Context.GetAll<BoltDiameterCode>(); } }

    /// <summary>
    /// Gets the Cages from the database.
    /// </summary>
    public virtual IEnumerable<Cage> Cages { get { return this.Context.GetAll<Cage>(); } }

    /// <summary>
    /// Gets the CalcMethods from the database.
    /// </summary>
    public virtual IEnumerable<CalcMethod> CalcMethods { get { return this.Context.GetAll<CalcMethod>(); } }

    /// <summary>
    /// Gets the ChnlCombinations from the database.
    /// </summary>
    public virtual IEnumerable<ChnlCombination> ChnlCombinations { get { return this.Context.GetAll<ChnlCombination>(); } }

    /// <summary>
    /// Gets the ChnlConstants from the database.
    /// </summary>
    public virtual IEnumerable<ChnlConstant> ChnlConstants { get { return this.Context.GetAll<ChnlConstant>(); } }

    /// <summary>
    /// Gets the Companies from the database.
    /// </summary>
    public virtual IEnumerable<Company> Companies { get { return this.Context.GetAll<Company>(); } }

    /// <summary>
    /// Gets the ConnectionCodes from the database.
    /// </summary>
    public virtual IEnumerable<ConnectionCode> ConnectionCodes { get { return this.Context.GetAll<ConnectionCode>(); } }

    /// <summary>
    /// Gets the CostTypes from the database.
    /// </summary>
    public virtual IEnumerable<CostType> CostTypes { get { return this.Context.GetAll<CostType>(); } }

    /// <summary>
    /// Gets the CoverPlates from the database.
    /// </summary>
    public virtual IEnumerable<CoverPlate> CoverPlates { get { return this.Context.GetAll<CoverPlate>(); } }

    /// <summary>
    /// Gets the Cultures from the database.
    /// </summary>
    public virtual IEnumerable<Culture> Cultures { get { return this.Context.GetAll<Culture>(); } }

    /// <summary>
    /// Gets the CultureTranslations from the database.
    /// </summary>
    public virtual IEnumerable<CultureTranslation> CultureTranslations { get { return this.Context.GetAll<CultureTranslation>(); } }

    /// <summary>
    /// Gets the Currencies from the database.
    /// </summary>
    public virtual IEnumerable<Currency> Currencies { get { return this.Context.GetAll<Currency>(); } }

    /// <summary>
    /// Gets the DataPoints from the database.
    /// </summary>
    public virtual IEnumerable<DataPoint> DataPoints { get { return this.Context.GetAll<DataPoint>(); } }

    /// <summary>
    /// Gets the DataPointDetails from the database.
    /// </summary>
    public virtual IEnumerable<DataPointDetail> DataPointDetails { get { return this.Context.GetAll<DataPointDetail>(); } }

    /// <summary>
    /// Gets the EngineeringStandards from the database.
    /// </summary>
    public virtual IEnumerable<EngineeringStandard> EngineeringStandards { get { return this.Context.GetAll<EngineeringStandard>(); } }

    /// <summary>
    /// Gets the FamilyCodes from the database.
    /// </summary>
    public virtual IEnumerable<FamilyCode> FamilyCodes { get { return this.Context.GetAll<FamilyCode>(); } }

    /// <summary>
    /// Gets the FlangeInfoes from the database.
    /// </summary>
    public virtual IEnumerable<FlangeInfo> FlangeInfos { get { return this.Context.GetAll<FlangeInfo>(); } }

    /// <summary>
    /// Gets the Flanges from the database.
    /// </summary>
    public virtual IEnumerable<Flange> Flanges { get { return this.Context.GetAll<Flange>(); } }

    /// <summary>
    /// Gets the FlowDiverters from the database.
    /// </summary>
    public virtual IEnumerable<FlowDiverter> FlowDiverters { get { return this.Context.GetAll<FlowDiverter>(); } }

    /// <summary>
    /// Gets the Fluids from the database.
    /// </summary>
    public virtual IEnumerable<Fluid> Fluids { get { return this.Context.GetAll<Fluid>(); } }

    /// <summary>
    /// Gets the FluidTranslations from the database.
    /// </summary>
    public virtual IEnumerable<FluidTranslation> FluidTranslations { get { return this.Context.GetAll<FluidTranslation>(); } }

    /// <summary>
    /// Gets the Frames from the database.
    /// </summary>
    public virtual IEnumerable<Frame> Frames { get { return this.Context.GetAll<Frame>(); } }

    /// <summary>
    /// Gets the FrameAssies from the database.
    /// </summary>
    public virtual IEnumerable<FrameAssy> FrameAssies { get { return this.Context.GetAll<FrameAssy>(); } }

    /// <summary>
    /// Gets the FrameAssyFlags from the database.
    /// </summary>
    public virtual IEnumerable<FrameAssyFlag> FrameAssyFlags { get { return this.Context.GetAll<FrameAssyFlag>(); } }

    /// <summary>
    /// Gets the FrameRatings from the database.
    /// </summary>
    public virtual IEnumerable<FrameRating> FrameRatings { get { return this.Context.GetAll<FrameRating>(); } }

    /// <summary>
    /// Gets the FrameTypeCodes from the database.
    /// </summary>
    public virtual IEnumerable<FrameTypeCode> FrameTypeCodes { get { return this.Context.GetAll<FrameTypeCode>(); } }

    /// <summary>
    /// Gets the GasketFlowCodes from the database.
    /// </summary>
    public virtual IEnumerable<GasketFlowCode> GasketFlowCodes { get { return this.Context.GetAll<GasketFlowCode>(); } }

    /// <summary>
    /// Gets the GasketMatlCodes from the database.
    /// </summary>
    public virtual IEnumerable<GasketMatlCode> GasketMatlCodes { get { return this.Context.GetAll<GasketMatlCode>(); } }

    /// <summary>
    /// Gets the MatlDensities from the database.
    /// </summary>
    public virtual IEnumerable<MatlDensity> MatlDensities { get { return this.Context.GetAll<MatlDensity>(); } }

    /// <summary>
    /// Gets the MatlRatings from the database.
    /// </summary>
    public virtual IEnumerable<MatlRating> MatlRatings { get { return this.Context.GetAll<MatlRating>(); } }

    /// <summary>
    /// Gets the ElasticModuluss from the database.
    /// </summary>
    public virtual IEnumerable<MatlElasticModulus> MatlElasticModulus { get { return this.Context.GetAll<MatlElasticModulus>(); } }

    /// <summary>
    /// Gets the AllowableStress from the database.
    /// </summary>
    public virtual IEnumerable<MatlAllowableStress> MatlAllowableStress { get { return this.Context.GetAll<MatlAllowableStress>(); } }

    /// <summary>
    /// Gets the ThermalConductivities from the database.
    /// </summary>
    public virtual IEnumerable<MatlThermalConductivity> MatlThermalConductivities { get { return this.Context.GetAll<MatlThermalConductivity>(); } }

    /// <summary>
    /// Gets the MetalMatlCodes from the database.
    /// </summary>
    public virtual IEnumerable<MetalMatlCode> MetalMatlCodes { get { return this.Context.GetAll<MetalMatlCode>(); } }

    /// <summary>
    /// Gets the Models from the database.
    /// </summary>
    public virtual IEnumerable<HxData.Model.Model> Models { get { return this.Context.GetAll<HxData.Model.Model>(); } }

    /// <summary>
    /// Gets the ModelCombs from the database.
    /// </summary>
    public virtual IEnumerable<ModelComb> ModelCombs { get { return this.Context.GetAll<ModelComb>(); } }

    /// <summary>
    /// Gets the ModelControls from the database.
    /// </summary>
    public virtual IEnumerable<ModelControl> ModelControls { get { return this.Context.GetAll<ModelControl>(); } }

    /// <summary>
    /// Gets the ModelFlanges from the database.
    /// </summary>
    public virtual IEnumerable<ModelFlange> ModelFlanges { get { return this.Context.GetAll<ModelFlange>(); } }

    /// <summary>
    /// Gets the ModelFrameLinks from the database.
    /// </summary>
    public virtual IEnumerable<ModelFrameLink> ModelFrameLinks { get { return this.Context.GetAll<ModelFrameLink>(); } }

    /// <summary>
    /// Gets the ModelGaskets from the database.
    /// </summary>
    public virtual IEnumerable<ModelGasket> ModelGaskets { get { return this.Context.GetAll<ModelGasket>(); } }

    /// <summary>
    /// Gets the ModelLFrames from the database.
    /// </summary>
    public virtual IEnumerable<ModelLFrame> ModelLFrames { get { return this.Context.GetAll<ModelLFrame>(); } }

    /// <summary>
    /// Gets the ModelOutputDefaults from the database.
    /// </summary>
    public virtual IEnumerable<ModelOutputDefault> ModelOutputDefaults { get { return this.Context.GetAll<ModelOutputDefault>(); } }

    /// <summary>
    /// Gets the ModelPlates from the database.
    /// </summary>
    public virtual IEnumerable<ModelPlate> ModelPlates { get { return this.Context.GetAll<ModelPlate>(); } }

    /// <summary>
    /// Gets the ModelShells from the database.
    /// </summary>
    public virtual IEnumerable<ModelShell> ModelShells { get { return this.Context.GetAll<ModelShell>(); } }

    /// <summary>
    /// Gets the ModularBaffleShrouds from the database.
    /// </summary>
    public virtual IEnumerable<ModularBaffleShroud> ModularBaffleShrouds { get { return this.Context.GetAll<ModularBaffleShroud>(); } }

    /// <summary>
    /// Gets the ModularBypassPreventions from the database.
    /// </summary>
    public virtual IEnumerable<ModularBypassPrevention> ModularBypassPrevention { get { return this.Context.GetAll<ModularBypassPrevention>(); } }

    /// <summary>
    /// Gets the ModularCombs from the database.
    /// </summary>
    public virtual IEnumerable<ModularComb> ModularComb { get { return this.Context.GetAll<ModularComb>(); } }

    /// <summary>
    /// Gets the modularCoreClosings from the database.
    /// </summary>
    public virtual IEnumerable<modularCoreClosing> modularCoreClosing { get { return this.Context.GetAll<modularCoreClosing>(); } }

    /// <summary>
    /// Gets the ModularCoreClosingThicknesses from the database.
    /// </summary>
    public virtual IEnumerable<ModularCoreClosingThickness> ModularCoreClosingThicknesses { get { return this.Context.GetAll<ModularCoreClosingThickness>(); } }

    /// <summary>
    /// Gets the ModularPlateDiameters from the database.
    /// </summary>
    public virtual IEnumerable<ModularPlateDiameter> ModularPlateDiameters { get { return this.Context.GetAll<ModularPlateDiameter>(); } }

    /// <summary>
    /// Gets the ModularPlates from the database.
    /// </summary>
    public virtual IEnumerable<ModularPlate> ModularPlates { get { return this.Context.GetAll<ModularPlate>(); } }

    /// <summary>
    /// Gets the ModularPlatePortDiameters from the database.
    /// </summary>
    public virtual IEnumerable<ModularPlatePortDiameter> ModularPlatePortDiameters { get { return this.Context.GetAll<ModularPlatePortDiameter>(); } }

    /// <summary>
    /// Gets the ModularShellLengths from the database.
    /// </summary>
    public virtual IEnumerable<ModularShellLength> ModularShellLengths { get { return this.Context.GetAll<ModularShellLength>(); } }

    /// <summary>
    /// Gets the ModularShellThicknesses from the database.
    /// </summary>
    public virtual IEnumerable<ModularShellThickness> ModularShellThicknesses { get { return this.Context.GetAll<ModularShellThickness>(); } }

    /// <summary>
    /// Gets the ModularSuperMaxModelses from the database.
    /// </summary>
    public virtual IEnumerable<ModularSuperMaxModels> ModularSuperMaxModels { get { return this.Context.GetAll<ModularSuperMaxModels>(); } }

    /// <summary>
    /// Gets the ModularDeadManPlates from the database.
    /// </summary>
    public virtual IEnumerable<ModularDeadManPlate> ModularDeadManPlate { get { return this.Context.GetAll<ModularDeadManPlate>(); } }

    /// <summary>
    /// Gets the ModularEndConnections from the database.
    /// </summary>
    public virtual IEnumerable<ModularEndConnection> ModularEndConnection { get { return this.Context.GetAll<ModularEndConnection>(); } }

    /// <summary>
    /// Gets the ModularEndCovers from the database.
    /// </summary>
    public virtual IEnumerable<ModularEndCover> ModularEndCover { get { return this.Context.GetAll<ModularEndCover>(); } }

    /// <summary>
    /// Gets the ModularFittings from the database.
    /// </summary>
    public virtual IEnumerable<ModularFittings> ModularFittings { get { return this.Context.GetAll<ModularFittings>(); } }

    /// <summary>
    /// Gets the ModularFlowControls from the database.
    /// </summary>
    public virtual IEnumerable<ModularFlowControl> ModularFlowControl { get { return this.Context.GetAll<ModularFlowControl>(); } }

    /// <summary>
    /// Gets the ModularFlowDiverterlowers from the database.
    /// </summary>
    public virtual IEnumerable<ModularFlowDiverterlower> ModularFlowDiverterlower { get { return this.Context.GetAll<ModularFlowDiverterlower>(); } }

    /// <summary>
    /// Gets the ModularFlowDiverterSingles from the database.
    /// </summary>
    public virtual IEnumerable<ModularFlowDiverterSingle> ModularFlowDiverterSingle { get { return this.Context.GetAll<ModularFlowDiverterSingle>(); } }

    /// <summary>
    /// Gets the ModularFlowDiverterSymetricals from the database.
    /// </summary>
    public virtual IEnumerable<ModularFlowDiverterSymetrical> ModularFlowDiverterSymetrical { get { return this.Context.GetAll<ModularFlowDiverterSymetrical>(); } }

    /// <summary>
    /// Gets the ModularFlowDiverterUppers from the database.
    /// </summary>
    public virtual IEnumerable<ModularFlowDiverterUpper> ModularFlowDiverterUpper { get { return this.Context.GetAll<ModularFlowDiverterUpper>(); } }

    /// <summary>
    /// Gets the modularLegBrackets from the database.
    /// </summary>
    public virtual IEnumerable<modularLegBracket> modularLegBracket { get { return this.Context.GetAll<modularLegBracket>(); } }

    /// <summary>
    /// Gets the ModularLugs from the database.
    /// </summary>
    public virtual IEnumerable<ModularLug> ModularLug { get { return this.Context.GetAll<ModularLug>(); } }

    /// <summary>
    /// Gets the ModularReinforcementPads from the database.
    /// </summary>
    public virtual IEnumerable<ModularReinforcementPad> ModularReinforcementPad { get { return this.Context.GetAll<ModularReinforcementPad>(); } }

    /// <summary>
    /// Gets the ModularRopes from the database.
    /// </summary>
    public virtual IEnumerable<ModularRope> ModularRope { get { return this.Context.GetAll<ModularRope>(); } }

    /// <summary>
    /// Gets the ModularShellLengthPlateMaps from the database.
    /// </summary>
    public virtual IEnumerable<ModularShellLengthPlateMap> ModularShellLengthPlateMap { get { return this.Context.GetAll<ModularShellLengthPlateMap>(); } }

    /// <summary>
    /// Gets the ModularShells from the database.
    /// </summary>
    public virtual IEnumerable<ModularShell> ModularShell { get { return this.Context.GetAll<ModularShell>(); } }

    /// <summary>
    /// Gets the ModularTieRods from the database.
    /// </summary>
    public virtual IEnumerable<ModularTieRod> ModularTieRod { get { return this.Context.GetAll<ModularTieRod>(); } }

    /// <summary>
    /// Gets the ModularTieRodAssies from the database.
    /// </summary>
    public virtual IEnumerable<ModularTieRodAssy> ModularTieRodAssy { get { return this.Context.GetAll<ModularTieRodAssy>(); } }

    /// <summary>
    /// Gets the ModularTieRodWashers from the database.
    /// </summary>
    public virtual IEnumerable<ModularTieRodWasher> ModularTieRodWasher { get { return this.Context.GetAll<ModularTieRodWasher>(); } }

    /// <summary>
    /// Gets the ModularUnitSupports from the database.
    /// </summary>
    public virtual IEnumerable<ModularUnitSupport> ModularUnitSupport { get { return this.Context.GetAll<ModularUnitSupport>(); } }

    /// <summary>
    /// Gets the ModularUnitSupportBraces from the database.
    /// </summary>
    public virtual IEnumerable<ModularUnitSupportBrace> ModularUnitSupportBrace { get { return this.Context.GetAll<ModularUnitSupportBrace>(); } }

    /// <summary>
    /// Gets the ModularUnitSupportCrossMembers from the database.
    /// </summary>
    public virtual IEnumerable<ModularUnitSupportCrossMember> ModularUnitSupportCrossMember { get { return this.Context.GetAll<ModularUnitSupportCrossMember>(); } }

    /// <summary>
    /// Gets the ModularUnitSupportFeet from the database.
    /// </summary>
    public virtual IEnumerable<ModularUnitSupportFoot> ModularUnitSupportFoot { get { return this.Context.GetAll<ModularUnitSupportFoot>(); } }

    /// <summary>
    /// Gets the ModularUnitSupportLegs from the database.
    /// </summary>
    public virtual IEnumerable<ModularUnitSupportLeg> ModularUnitSupportLeg { get { return this.Context.GetAll<ModularUnitSupportLeg>(); } }

    /// <summary>
    /// Gets the ModularWeights from the database.
    /// </summary>
    public virtual IEnumerable<ModularWeight> ModularWeight { get { return this.Context.GetAll<ModularWeight>(); } }

    /// <summary>
    /// Gets the SuperMaxModules from the database.
    /// </summary>
    public virtual IEnumerable<SuperMaxModule> SuperMaxModules { get { return this.Context.GetAll<SuperMaxModule>(); } }

    /// <summary>
    /// Gets the ArternLaborRates from the database.
    /// </summary>
    public virtual IEnumerable<ArternLaborRate> ArternLaborRate { get { return this.Context.GetAll<ArternLaborRate>(); } }

    /// <summary>
    /// Gets the MapicsLaborRates from the database.
    /// </summary>
    public virtual IEnumerable<MapicsLaborRate> MapicsLaborRate { get { return this.Context.GetAll<MapicsLaborRate>(); } }

    /// <summary>
    /// Gets the ArternOSPCosts from the database.
    /// </summary>
    public virtual IEnumerable<ArternOSPCost> ArternOSPCost { get { return this.Context.GetAll<ArternOSPCost>(); } }

    /// <summary>
    /// Gets the MapicsOSPCosts from the database.
    /// </summary>
    public virtual IEnumerable<MapicsOSPCost> MapicsOSPCost { get { return this.Context.GetAll<MapicsOSPCost>(); } }

    /// <summary>
    /// Gets the ModularSPWMaterialCosts from the database.
    /// </summary>
    public virtual IEnumerable<ModularSPWMaterialCost> ModularSPWMaterialCost { get { return this.Context.GetAll<ModularSPWMaterialCost>(); } }

    /// <summary>
    /// Gets the ModularSPWLaborTimes from the database.
    /// </summary>
    public virtual IEnumerable<ModularSPWLaborTime> ModularSPWLaborTime { get { return this.Context.GetAll<ModularSPWLaborTime>(); } }

    /// <summary>
    /// Gets the ModularSPWMinimumShellLengths from the database.
    /// </summary>
    public virtual IEnumerable<ModularSPWMinimumShellLength> ModularSPWMinimumShellLength { get { return this.Context.GetAll<ModularSPWMinimumShellLength>(); } }

    /// <summary>
    /// Gets the MxCornerAngles from the database.
    /// </summary>
    public virtual IEnumerable<MxCornerAngle> MxCornerAngles { get { return this.Context.GetAll<MxCornerAngle>(); } }

    /// <summary>
    /// Gets the MxCornerAngleRatings from the database.
    /// </summary>
    public virtual IEnumerable<MxCornerAngleRating> MxCornerAngleRatings { get { return this.Context.GetAll<MxCornerAngleRating>(); } }

    /// <summary>
    /// Gets the MxCoverPlates from the database.
    /// </summary>
    public virtual IEnumerable<MxCoverPlate> MxCoverPlates { get { return this.Context.GetAll<MxCoverPlate>(); } }

    /// <summary>
    /// Gets the MxCoverPlateRatings from the database.
    /// </summary>
    public virtual IEnumerable<MxCoverPlateRating> MxCoverPlateRatings { get { return this.Context.GetAll<MxCoverPlateRating>(); } }

    /// <summary>
    /// Gets the NominalSizes from the database.
    /// </summary>
    public virtual IEnumerable<NominalSize> NominalSizes { get { return this.Context.GetAll<NominalSize>(); } }

    /// <summary>
    /// Gets the NozzleRatings from the database.
    /// </summary>
    public virtual IEnumerable<NozzleRating> NozzleRatings { get { return this.Context.GetAll<NozzleRating>(); } }

    /// <summary>
    /// Gets the OutputDefaults from the database.
    /// </summary>
    public virtual IEnumerable<OutputDefault> OutputDefaults { get { return this.Context.GetAll<OutputDefault>(); } }

    /// <summary>
    /// Gets the PerformanceFactors from the database.
    /// </summary>
    public virtual IEnumerable<PerformanceFactor> PerformanceFactors { get { return this.Context.GetAll<PerformanceFactor>(); } }

    /// <summary>
    /// Gets the PerformanceFactorExceptions from the database.
    /// </summary>
    public virtual IEnumerable<PerformanceFactorException> PerformanceFactorExceptions { get { return this.Context.GetAll<PerformanceFactorException>(); } }

    /// <summary>
    /// Gets the Pipes from the database.
    /// </summary>
    public virtual IEnumerable<Pipe> Pipes { get { return this.Context.GetAll<Pipe>(); } }

    /// <summary>
    /// Gets the PlateAssemblyRatings from the database.
    /// </summary>
    public virtual IEnumerable<PlateAssemblyRating> PlateAssemblyRatings { get { return this.Context.GetAll<PlateAssemblyRating>(); } }

    /// <summary>
    /// Gets the Platecoils from the database.
    /// </summary>
    public virtual IEnumerable<Platecoil> Platecoils { get { return this.Context.GetAll<Platecoil>(); } }

    /// <summary>
    /// Gets the PlatecoilWidths from the database.
    /// </summary>
    public virtual IEnumerable<PlatecoilWidth> PlatecoilWidths { get { return this.Context.GetAll<PlatecoilWidth>(); } }

    /// <summary>
    /// Gets the PlatecoilLengths from the database.
    /// </summary>
    public virtual IEnumerable<PlatecoilLength> PlatecoilLengths { get { return this.Context.GetAll<PlatecoilLength>(); } }
    
    /// <summary>
    /// Gets the PlatecoilRatings from the database.
    /// </summary>
    public virtual IEnumerable<PlatecoilRating> PlatecoilRatings { get { return this.Context.GetAll<PlatecoilRating>(); } }

    /// <summary>
    /// Gets the PlateConstants from the database.
    /// </summary>
    public virtual IEnumerable<PlateConstant> PlateConstants { get { return this.Context.GetAll<PlateConstant>(); } }

    /// <summary>
    /// Gets the PlateCountGroups from the database.
    /// </summary>
    public virtual IEnumerable<PlateCountGroup> PlateCountGroups { get { return this.Context.GetAll<PlateCountGroup>(); } }

    /// <summary>
    /// Gets the PlateCountGroupDetails from the database.
    /// </summary>
    public virtual IEnumerable<PlateCountGroupDetail> PlateCountGroupDetails { get { return this.Context.GetAll<PlateCountGroupDetail>(); } }

    /// <summary>
    /// Gets the PlateThetaCodes from the database.
    /// </summary>
    public virtual IEnumerable<PlateThetaCode> PlateThetaCodes { get { return this.Context.GetAll<PlateThetaCode>(); } }

    /// <summary>
    /// Gets the PlateThicknesses from the database.
    /// </summary>
    public virtual IEnumerable<PlateThickness> PlateThicknesses { get { return this.Context.GetAll<PlateThickness>(); } }

    /// <summary>
    /// Gets the PressureClassCodes from the database.
    /// </summary>
    public virtual IEnumerable<PressureClassCode> PressureClassCodes { get { return this.Context.GetAll<PressureClassCode>(); } }

    /// <summary>
    /// Gets the PressureClassMappings from the database.
    /// </summary>
    public virtual IEnumerable<PressureClassMapping> PressureClassMappings { get { return this.Context.GetAll<PressureClassMapping>(); } }

    /// <summary>
    /// Gets the ProductionLocations from the database.
    /// </summary>
    public virtual IEnumerable<ProductionLocation> ProductionLocations { get { return this.Context.GetAll<ProductionLocation>(); } }

    /// <summary>
    /// Gets the RatingCodes from the database.
    /// </summary>
    public virtual IEnumerable<RatingCode> RatingCodes { get { return this.Context.GetAll<RatingCode>(); } }

    /// <summary>
    /// Gets the Schedules from the database.
    /// </summary>
    public virtual IEnumerable<Schedule> Schedules { get { return this.Context.GetAll<Schedule>(); } }

    /// <summary>
    /// Gets the ScheduleNominalSizes from the database.
    /// </summary>
    public virtual IEnumerable<ScheduleNominalSize> ScheduleNominalSizes { get { return this.Context.GetAll<ScheduleNominalSize>(); } }

    /// <summary>
    /// Gets the Settings from the database.
    /// </summary>
    public virtual IEnumerable<Setting> Settings { get { return this.Context.GetAll<Setting>(); } }

    /// <summary>
    /// Gets the ShellCoverPlates from the database.
    /// </summary>
    public virtual IEnumerable<ShellCoverPlate> ShellCoverPlates { get { return this.Context.GetAll<ShellCoverPlate>(); } }

    /// <summary>
    /// Gets the SupportTypeCodes from the database.
    /// </summary>
    public virtual IEnumerable<SupportTypeCode> SupportTypeCodes { get { return this.Context.GetAll<SupportTypeCode>(); } }

    /// <summary>
    /// Gets the SurfaceColorCodes from the database.
    /// </summary>
    public virtual IEnumerable<SurfaceColorCode> SurfaceColorCodes { get { return this.Context.GetAll<SurfaceColorCode>(); } }

    /// <summary>
    /// Gets the SurfaceTypeCodes from the database.
    /// </summary>
    public virtual IEnumerable<SurfaceTypeCode> SurfaceTypeCodes { get { return this.Context.GetAll<SurfaceTypeCode>(); } }

    /// <summary>
    /// Gets the TighteningDimensions from the database.
    /// </summary>
    public virtual IEnumerable<TighteningDimension> TighteningDimensions { get { return this.Context.GetAll<TighteningDimension>(); } }

    /// <summary>
    /// Gets the Translations from the database.
    /// </summary>
    public virtual IEnumerable<Translation> Translations { get { return this.Context.GetAll<Translation>(); } }
}
