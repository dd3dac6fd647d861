-- The parts database: one table per entity class of HxData.Model, one column per [Column] property.
-- The program's lists, lazy loaders and translations read these tables; the sync service refills them.
CREATE TABLE AllowedModelsDetail (
    allowedModelsDetailId INTEGER PRIMARY KEY,
    modelCombId INTEGER,
    isDefaultSelected INTEGER
);
CREATE TABLE ArternLaborRate (
    MapicsLaborRateId INTEGER PRIMARY KEY,
    description TEXT,
    operation TEXT,
    workCenter TEXT,
    costTypeId INTEGER,
    cost REAL,
    divisor REAL,
    currencyId INTEGER,
    effectiveDate DATETIME,
    productionLocationBitMask INTEGER
);
CREATE TABLE ArternOSPCost (
    mapicsOSPCostId INTEGER PRIMARY KEY,
    operationNo INTEGER,
    description TEXT,
    operation TEXT,
    costPerSegment REAL,
    isLongShellLength INTEGER,
    isOver7MetricTon INTEGER,
    shellMaterialId INTEGER,
    plateDiameterId INTEGER,
    scheduleId INTEGER,
    nozzleSizeId INTEGER,
    isOnsite INTEGER,
    costTypeId INTEGER,
    cost REAL,
    divisor REAL,
    currencyId INTEGER,
    effectiveDate DATETIME,
    productionLocationBitMask INTEGER
);
CREATE TABLE BoltDiameterCode (
    boltDiameter REAL,
    codeId INTEGER PRIMARY KEY,
    code INTEGER,
    label TEXT
);
CREATE TABLE Cage (
    cageId INTEGER PRIMARY KEY,
    modelId INTEGER,
    shellMatlCodeId INTEGER,
    plateMatlCodeId INTEGER,
    plateThicknessId INTEGER,
    productionLocationBitMask INTEGER
);
CREATE TABLE CageCost (
    cageCostId INTEGER PRIMARY KEY,
    cageId INTEGER,
    costTypeId INTEGER,
    cost REAL,
    divisor REAL,
    currencyId INTEGER,
    effectiveDate DATETIME,
    productionLocationBitMask INTEGER
);
CREATE TABLE CalcMethod (
    codeId INTEGER PRIMARY KEY,
    code INTEGER,
    label TEXT
);
CREATE TABLE ChnlCombination (
    chnlCombinationId INTEGER PRIMARY KEY,
    chnlCombination TEXT,
    chnlType TEXT,
    calcMethodId INTEGER,
    hot1ChnlConstantName TEXT,
    hot2ChnlConstantName TEXT,
    cld1ChnlConstantName TEXT,
    cld2ChnlConstantName TEXT
);
CREATE TABLE ChnlConstant (
    chnlConstantId INTEGER PRIMARY KEY,
    modelCombId INTEGER,
    flowDiverterId INTEGER,
    chnlName TEXT,
    chnlType TEXT,
    effectiveDate DATETIME,
    portDiameter REAL,
    portDiameterAlt REAL,
    slitResistance REAL,
    volume REAL,
    chamWidth REAL,
    noNu INTEGER,
    cNu REAL,
    crNu1 REAL,
    crNu2 REAL,
    crNu3 REAL,
    crNu4 REAL,
    xNu0 REAL,
    xNu1 REAL,
    xNu2 REAL,
    xNu3 REAL,
    xNu4 REAL,
    noFp INTEGER,
    cFp REAL,
    crFp1 REAL,
    crFp2 REAL,
    crFp3 REAL,
    crFp4 REAL,
    xFp0 REAL,
    xFp1 REAL,
    xFp2 REAL,
    xFp3 REAL,
    xFp4 REAL
);
CREATE TABLE Company (
    companyId INTEGER PRIMARY KEY
);
CREATE TABLE ConnectionCode (
    guiDescription TEXT,
    codeId INTEGER PRIMARY KEY,
    code INTEGER,
    label TEXT,
    pipeRequired INTEGER,
    showOnGui INTEGER
);
CREATE TABLE CostType (
    costTypeId INTEGER PRIMARY KEY,
    description TEXT,
    enumValue INTEGER,
    isAdder INTEGER
);
CREATE TABLE Culture (
    cultureId INTEGER PRIMARY KEY,
    lcid INTEGER,
    englishName TEXT,
    encoding TEXT,
    isBase64 INTEGER,
    isAvailable INTEGER
);
CREATE TABLE CultureTranslation (
    cultureTranslationId INTEGER PRIMARY KEY,
    translationId INTEGER,
    cultureId INTEGER,
    value TEXT
);
CREATE TABLE Currency (
    currencyId INTEGER PRIMARY KEY,
    description TEXT,
    rate REAL,
    dateApplied DATETIME,
    isBase INTEGER
);
CREATE TABLE DataPoint (
    dataPointId INTEGER PRIMARY KEY,
    description TEXT
);
CREATE TABLE DataPointDetail (
    dataPointDetailId INTEGER PRIMARY KEY,
    dataPointId INTEGER,
    x REAL,
    y REAL
);
CREATE TABLE DRARETRAPerformanceFactorException (
    modelCombId INTEGER,
    Amax REAL,
    Amin REAL,
    CoefficientB REAL,
    Cmin REAL,
    Cmax REAL
);
CREATE TABLE DuplicateModel (
    modelId INTEGER PRIMARY KEY,
    model INTEGER,
    familyCodeId INTEGER
);
CREATE TABLE DuplicateModelComb (
    modelCombId INTEGER PRIMARY KEY,
    modelId INTEGER,
    nominalModel TEXT,
    gasketFlowCodeId INTEGER,
    isObsolete INTEGER,
    isAvailForTwoPhase INTEGER,
    isAlphaTesting INTEGER,
    isBetaTesting INTEGER,
    isLiteInputOnly INTEGER,
    isDRARETRA INTEGER,
    productionLocationBitMask INTEGER,
    modelOptionBitMask INTEGER
);
CREATE TABLE DuplicateModelControl (
    modelControlId INTEGER PRIMARY KEY,
    modelId INTEGER,
    nozzleProjection REAL,
    plateLength REAL,
    plateWidth REAL,
    horizontalPortDistance REAL,
    verticalPortDistance REAL,
    allowRemovableCore INTEGER,
    staggeredNozzleProjection REAL,
    asmeScheduleId INTEGER,
    pedScheduleId INTEGER,
    nonCodeScheduleId INTEGER,
    ad2000ScheduleId INTEGER,
    isScheduleId INTEGER,
    maxNoPlates INTEGER,
    minNoOfPlates INTEGER,
    channelGasketWeight REAL,
    otherGasketWeight REAL,
    maxPasses INTEGER,
    plateCountGroupId INTEGER,
    usesHalfThickGasket INTEGER,
    hasEndGasket INTEGER,
    substituteThetaCodeId INTEGER,
    productionLocationBitMask INTEGER,
    modelOptionBitMask INTEGER,
    tiltDimension REAL
);
CREATE TABLE EngineeringStandard (
    engineeringStandardId INTEGER PRIMARY KEY,
    description TEXT,
    enumValue INTEGER,
    showOnGUI INTEGER,
    testPressureFactor REAL
);
CREATE TABLE FamilyCode (
    codeId INTEGER PRIMARY KEY,
    code INTEGER,
    label TEXT
);
CREATE TABLE Flange (
    flangeId INTEGER PRIMARY KEY,
    connectionCodeId INTEGER,
    matlCodeId INTEGER,
    nominalSizeId INTEGER,
    nozzleRatingId INTEGER,
    weight REAL
);
CREATE TABLE FlangeCost (
    flangeCostId INTEGER PRIMARY KEY,
    flangeId INTEGER,
    costTypeId INTEGER,
    cost REAL,
    divisor REAL,
    currencyId INTEGER,
    effectiveDate DATETIME,
    productionLocationBitMask INTEGER
);
CREATE TABLE FlangeInfo (
    flangeInfoId INTEGER PRIMARY KEY,
    nominalSizeId INTEGER,
    ratingCodeId INTEGER,
    outsideDiameter REAL,
    slipOnLengthThruHub REAL,
    slipOnWeight REAL,
    engineeringStandardBitMask INTEGER,
    productionLocationBitMask INTEGER
);
CREATE TABLE FlowDiverter (
    flowDiverterId INTEGER PRIMARY KEY,
    flowDiverter TEXT,
    sortOrder INTEGER,
    dataPointId INTEGER
);
CREATE TABLE Fluid (
    fluidId INTEGER PRIMARY KEY,
    fluidName TEXT,
    fluidPackage INTEGER,
    isSinglePhaseFluid INTEGER,
    isActive INTEGER
);
CREATE TABLE FluidTranslation (
    fluidTranslationId INTEGER PRIMARY KEY,
    fluidName TEXT,
    cultureId INTEGER,
    value TEXT
);
CREATE TABLE Frame (
    frameId INTEGER PRIMARY KEY,
    pressureClassCodeId INTEGER,
    metalMatlCodeId INTEGER,
    width REAL,
    statHeight REAL,
    statThickness REAL,
    moveHeight REAL,
    moveThickenssHoles REAL,
    moveThicknessNoHole REAL,
    boltDiameterCodeId INTEGER,
    shortBoltQty INTEGER,
    productionLocationBitMask INTEGER,
    length REAL
);
CREATE TABLE FrameAssy (
    frameAssyId INTEGER PRIMARY KEY,
    frameId INTEGER,
    bDim REAL,
    cDim REAL,
    supportTypeCodeId INTEGER,
    upperGuidebarLength REAL,
    lowerGuidebarLength REAL,
    longBoltLength REAL,
    shortBoltLength REAL,
    weight REAL,
    frameAssyFlagId INTEGER,
    productionLocationBitMask INTEGER,
    tighteningDimensionId INTEGER,
    engineeringStandardId INTEGER
);
CREATE TABLE FrameAssyCost (
    frameAssyCostId INTEGER PRIMARY KEY,
    frameAssyId INTEGER,
    costTypeId INTEGER,
    cost REAL,
    divisor REAL,
    currencyId INTEGER,
    effectiveDate DATETIME,
    productionLocationBitMask INTEGER
);
CREATE TABLE FrameAssyFlag (
    frameAssyFlagId INTEGER PRIMARY KEY,
    flag TEXT,
    message TEXT
);
CREATE TABLE FrameRating (
    frameRatingId INTEGER PRIMARY KEY,
    frameId INTEGER,
    engineeringStandardBitMask INTEGER,
    dataPointId INTEGER,
    productionLocationBitMask INTEGER
);
CREATE TABLE FrameTypeCode (
    codeId INTEGER PRIMARY KEY,
    code INTEGER,
    label TEXT
);
CREATE TABLE GasketFlowCode (
    codeId INTEGER PRIMARY KEY,
    code INTEGER,
    label TEXT
);
CREATE TABLE GasketMatlCode (
    codeId INTEGER PRIMARY KEY,
    code INTEGER,
    label TEXT
);
CREATE TABLE MapicsLaborRate (
    MapicsLaborRateId INTEGER PRIMARY KEY,
    description TEXT,
    operation TEXT,
    workCenter TEXT,
    costTypeId INTEGER,
    cost REAL,
    divisor REAL,
    currencyId INTEGER,
    effectiveDate DATETIME,
    productionLocationBitMask INTEGER
);
CREATE TABLE MapicsOSPCost (
    mapicsOSPCostId INTEGER PRIMARY KEY,
    operationNo INTEGER,
    description TEXT,
    operation TEXT,
    costPerSegment REAL,
    isLongShellLength INTEGER,
    isOver7MetricTon INTEGER,
    shellMaterialId INTEGER,
    plateDiameterId INTEGER,
    scheduleId INTEGER,
    nozzleSizeId INTEGER,
    isOnsite INTEGER,
    costTypeId INTEGER,
    cost REAL,
    divisor REAL,
    currencyId INTEGER,
    effectiveDate DATETIME,
    productionLocationBitMask INTEGER
);
CREATE TABLE MatlAllowableStress (
    matlAllowableStressId INTEGER PRIMARY KEY,
    matlCodeId INTEGER,
    dataPointId INTEGER,
    CodeId INTEGER GENERATED ALWAYS AS (matlCodeId) VIRTUAL
);
CREATE TABLE MatlDensity (
    matlCodeId INTEGER,
    density REAL
);
CREATE TABLE MatlElasticModulus (
    matlElasticModulusId INTEGER PRIMARY KEY,
    matlCodeId INTEGER,
    dataPointId INTEGER,
    CodeId INTEGER GENERATED ALWAYS AS (matlCodeId) VIRTUAL
);
CREATE TABLE MatlRating (
    matlRatingId INTEGER PRIMARY KEY,
    matlCodeId INTEGER,
    dataPointId INTEGER,
    CodeId INTEGER GENERATED ALWAYS AS (matlCodeId) VIRTUAL
);
CREATE TABLE MatlThermalConductivity (
    matlCodeId INTEGER,
    thermalConductivity REAL
);
CREATE TABLE MetalMatlCode (
    AsmeLabel TEXT,
    PedLabel TEXT,
    metalGroupBitMask INTEGER,
    defaultLabel TEXT,
    codeId INTEGER PRIMARY KEY,
    code INTEGER
);
CREATE TABLE Model (
    modelId INTEGER PRIMARY KEY,
    model INTEGER,
    familyCodeId INTEGER
);
CREATE TABLE ModelComb (
    modelCombId INTEGER PRIMARY KEY,
    modelId INTEGER,
    nominalModel TEXT,
    gasketFlowCodeId INTEGER,
    isObsolete INTEGER,
    isAvailForTwoPhase INTEGER,
    isAlphaTesting INTEGER,
    isBetaTesting INTEGER,
    isLiteInputOnly INTEGER,
    isDRARETRA INTEGER,
    productionLocationBitMask INTEGER,
    modelOptionBitMask INTEGER
);
CREATE TABLE ModelControl (
    modelControlId INTEGER PRIMARY KEY,
    modelId INTEGER,
    nozzleProjection REAL,
    plateLength REAL,
    plateWidth REAL,
    horizontalPortDistance REAL,
    verticalPortDistance REAL,
    allowRemovableCore INTEGER,
    staggeredNozzleProjection REAL,
    asmeScheduleId INTEGER,
    pedScheduleId INTEGER,
    nonCodeScheduleId INTEGER,
    ad2000ScheduleId INTEGER,
    isScheduleId INTEGER,
    maxNoPlates INTEGER,
    minNoOfPlates INTEGER,
    channelGasketWeight REAL,
    otherGasketWeight REAL,
    maxPasses INTEGER,
    plateCountGroupId INTEGER,
    usesHalfThickGasket INTEGER,
    hasEndGasket INTEGER,
    substituteThetaCodeId INTEGER,
    productionLocationBitMask INTEGER,
    modelOptionBitMask INTEGER,
    tiltDimension REAL
);
CREATE TABLE ModelCost (
    modelCostId INTEGER PRIMARY KEY,
    modelId INTEGER,
    costTypeId INTEGER,
    cost REAL,
    divisor REAL,
    currencyId INTEGER,
    effectiveDate DATETIME,
    productionLocationBitMask INTEGER
);
CREATE TABLE ModelFlangeCost (
    modelFlangeCostId INTEGER PRIMARY KEY,
    modelFlangeId INTEGER,
    overrideBaseCost INTEGER,
    costTypeId INTEGER,
    cost REAL,
    divisor REAL,
    currencyId INTEGER,
    effectiveDate DATETIME,
    productionLocationBitMask INTEGER
);
CREATE TABLE ModelFrameLink (
    modelFrameLinkId INTEGER PRIMARY KEY,
    modelId INTEGER,
    frameId INTEGER
);
CREATE TABLE ModelGasketCost (
    modelGasketCostId INTEGER PRIMARY KEY,
    modelGasketId INTEGER,
    costTypeId INTEGER,
    cost REAL,
    divisor REAL,
    currencyId INTEGER,
    effectiveDate DATETIME,
    productionLocationBitMask INTEGER
);
CREATE TABLE ModelLFrameCost (
    modelLFrameCostId INTEGER PRIMARY KEY,
    modelLFrameId INTEGER,
    costTypeId INTEGER,
    cost REAL,
    divisor REAL,
    currencyId INTEGER,
    effectiveDate DATETIME,
    productionLocationBitMask INTEGER
);
CREATE TABLE ModelOutputDefault (
    modelOutputDefaultId INTEGER PRIMARY KEY,
    modelId INTEGER,
    outputDefaultId INTEGER
);
CREATE TABLE ModelPlate (
    modelPlateId INTEGER PRIMARY KEY,
    modelId INTEGER,
    matlCodeId INTEGER,
    plateThicknessId INTEGER,
    productionLocationBitMask INTEGER
);
CREATE TABLE ModelPlateCost (
    modelPlateCostId INTEGER PRIMARY KEY,
    modelPlateId INTEGER,
    costTypeId INTEGER,
    cost REAL,
    divisor REAL,
    currencyId INTEGER,
    effectiveDate DATETIME,
    productionLocationBitMask INTEGER
);
CREATE TABLE ModelShell (
    modelShellId INTEGER PRIMARY KEY,
    modelId INTEGER,
    matlCodeId INTEGER,
    isEccentric INTEGER,
    productionLocationBitMask INTEGER
);
CREATE TABLE ModelShellCost (
    modelShellCostId INTEGER PRIMARY KEY,
    modelShellId INTEGER,
    costTypeId INTEGER,
    cost REAL,
    divisor REAL,
    currencyId INTEGER,
    effectiveDate DATETIME,
    productionLocationBitMask INTEGER
);
CREATE TABLE ModularBaffleShroud (
    modularBaffleShroudId INTEGER PRIMARY KEY,
    modelCombId INTEGER,
    partNo TEXT,
    description TEXT
);
CREATE TABLE ModularBypassPrevention (
    modularBypassPreventionId INTEGER PRIMARY KEY,
    modelCombId INTEGER,
    partNo TEXT,
    description TEXT,
    plateDiameterId INTEGER,
    plateThicknessId INTEGER,
    corrugationAngle REAL,
    modularCombId INTEGER,
    modularRopeId INTEGER
);
CREATE TABLE ModularComb (
    modularCombId INTEGER PRIMARY KEY,
    modelCombId INTEGER,
    partNo TEXT,
    description TEXT
);
CREATE TABLE modularCoreClosing (
    coreClosingId INTEGER PRIMARY KEY,
    moduleId INTEGER,
    partNo TEXT,
    description TEXT,
    plateDiameterId INTEGER,
    coreClosingThicknessId INTEGER,
    platePortDiameterId INTEGER,
    rodDiameter REAL,
    shellMaterialId INTEGER,
    plateThicknessId INTEGER,
    numOfPassesBitMask INTEGER,
    clampingPlateOD REAL,
    TopHole INTEGER,
    BottomHole INTEGER
);
CREATE TABLE ModularCoreClosingThickness (
    thicknessMM REAL
);
CREATE TABLE ModularDeadManPlate (
    moduleId INTEGER,
    partNo TEXT,
    description TEXT,
    plateDiameterId INTEGER,
    ShellMaterialId INTEGER,
    SpacerthicknessMM REAL
);
CREATE TABLE ModularEndConnection (
    endConnectionId INTEGER PRIMARY KEY,
    moduleId INTEGER,
    partNo TEXT,
    description TEXT,
    surfaceFinishId INTEGER,
    ShellMaterialId INTEGER,
    pipeThicknessScheduleId INTEGER,
    fittingSizeId INTEGER,
    endConnectionLengthMM REAL,
    materialID INTEGER
);
CREATE TABLE ModularEndCover (
    moduleId INTEGER,
    partNo TEXT,
    pressureClassId INTEGER,
    engineeringStandardId INTEGER,
    description TEXT,
    materialId INTEGER,
    ShellMaterialId INTEGER,
    surfaceFinishId INTEGER,
    plateDiameterId INTEGER,
    platePortDiameterId INTEGER,
    shellThicknessId INTEGER,
    shellCoverThicknessId INTEGER,
    annularSpacingMM REAL,
    isRemovableCore INTEGER
);
CREATE TABLE ModularFittings (
    fittingsId INTEGER PRIMARY KEY,
    moduleId INTEGER,
    partNo TEXT,
    description TEXT,
    ShellMaterialId INTEGER,
    pipeThicknessScheduleId INTEGER,
    fittingSizeId INTEGER,
    fittingTypeID INTEGER,
    engineeringStandardId INTEGER,
    pressureClassCodeId INTEGER,
    RatingCodeId INTEGER
);
CREATE TABLE ModularFlowControl (
    modularFlowControlId INTEGER PRIMARY KEY,
    moduleId INTEGER,
    partNo TEXT,
    description TEXT,
    plateDiameterId INTEGER,
    ShellMaterialId INTEGER,
    shellLengthId INTEGER,
    isConcentric INTEGER,
    isRemovableCore INTEGER
);
CREATE TABLE ModularFlowDiverterlower (
    assemblyPartNo TEXT,
    partNo TEXT,
    description TEXT,
    thicknessMM REAL,
    eccenticityMM REAL,
    clampingPlateAngle REAL,
    annularSpacingMM REAL
);
CREATE TABLE ModularFlowDiverterSingle (
    assemblyPartNo TEXT,
    partNo TEXT,
    description TEXT,
    thicknessMM REAL,
    eccentricityMM REAL,
    annularSpacingMM REAL
);
CREATE TABLE ModularFlowDiverterSymetrical (
    FlowDiverterSymetricalId INTEGER PRIMARY KEY,
    assemblyPartNo TEXT,
    partNo TEXT,
    description TEXT,
    thicknessMM REAL,
    eccentricityMM REAL,
    annularSpacingMM REAL
);
CREATE TABLE ModularFlowDiverterUpper (
    assemblyPartNo TEXT,
    partNo TEXT,
    description TEXT,
    thicknessMM REAL,
    eccenticityMM REAL,
    clampingPlateAngle REAL,
    annularSpacingMM REAL
);
CREATE TABLE modularLegBracket (
    legBracketId INTEGER PRIMARY KEY,
    moduleId INTEGER,
    partNo TEXT,
    description TEXT,
    plateDiameterId INTEGER,
    surfaceFinishId INTEGER,
    MaterialId INTEGER,
    shellOrientationEnum INTEGER
);
CREATE TABLE ModularLug (
    lugId INTEGER PRIMARY KEY,
    moduleId INTEGER,
    partNo TEXT,
    description TEXT,
    plateDiameterId INTEGER,
    materialId INTEGER
);
CREATE TABLE ModularPlate (
    modularPlateId INTEGER PRIMARY KEY,
    partNo TEXT,
    Description TEXT,
    NoOfPlates INTEGER,
    plateDiameterId INTEGER,
    platePortDiameterId INTEGER,
    plateThicknessId INTEGER,
    modelCombId INTEGER,
    drawDepthMM REAL,
    corrugationAngle REAL,
    materialId INTEGER,
    pitchMM REAL,
    type TEXT,
    size REAL,
    stamping TEXT
);
CREATE TABLE ModularPlateDiameter (
    plateDiameterId INTEGER PRIMARY KEY,
    diameterMM REAL
);
CREATE TABLE ModularPlatePortDiameter (
    platePortDiameterId INTEGER PRIMARY KEY,
    diameterMM REAL
);
CREATE TABLE ModularReinforcementPad (
    reinforcementPadId INTEGER PRIMARY KEY,
    moduleId INTEGER,
    partNo TEXT,
    description TEXT,
    plateDiameterId INTEGER,
    ShellMaterialId INTEGER,
    shellThicknessId INTEGER,
    engineeringStandardBitMask INTEGER,
    engineeringStandardId INTEGER,
    PressureClassCodeId INTEGER,
    surfaceFinishId INTEGER,
    fittingSizeId INTEGER,
    annularSpace REAL,
    rePadThickness REAL,
    rePadWidth REAL,
    nozzleOD REAL
);
CREATE TABLE ModularRope (
    modularRopeId INTEGER PRIMARY KEY,
    partNo TEXT,
    description TEXT,
    ropeLength REAL,
    ropeDiameter REAL,
    ropeThickness REAL,
    ropeWidth REAL
);
CREATE TABLE ModularShell (
    modularShellId INTEGER PRIMARY KEY,
    moduleId INTEGER,
    partNo TEXT,
    description TEXT,
    pressureClassId INTEGER,
    engineeringStandardBitmask INTEGER,
    plateDiameterId INTEGER,
    shellThicknessId INTEGER,
    shellLengthId INTEGER,
    nozzleLocationEnum INTEGER,
    ventLocationBitMask INTEGER,
    materialId INTEGER,
    surfaceFinishId INTEGER,
    isConcentric INTEGER,
    annularSpacing REAL
);
CREATE TABLE ModularShellCoverThickness (
    shellCoverThicknessId INTEGER PRIMARY KEY,
    thicknessMM REAL
);
CREATE TABLE ModularShellLength (
    modularShellLengthId INTEGER PRIMARY KEY,
    LengthMM REAL
);
CREATE TABLE ModularShellLengthPlateMap (
    modularShellLengthPlateMapId INTEGER PRIMARY KEY,
    modelName TEXT,
    plateDiameterId INTEGER,
    pressureClassId INTEGER,
    shellLengthId INTEGER,
    plateThicknessId INTEGER,
    numOfPlates INTEGER,
    plateTheta TEXT
);
CREATE TABLE ModularShellThickness (
    modularShellThicknessId INTEGER PRIMARY KEY,
    thicknessMM REAL
);
CREATE TABLE ModularSPWLaborTime (
    SPWLaborTimeId INTEGER PRIMARY KEY,
    sequence INTEGER,
    operation INTEGER,
    workCenter TEXT,
    description TEXT,
    setUpTime REAL,
    runTime REAL,
    plateDiameterId INTEGER,
    fittingSizeId INTEGER,
    thicknessId INTEGER,
    materialId INTEGER,
    productionLocationId INTEGER
);
CREATE TABLE ModularSPWMaterialCost (
    partNo TEXT,
    Description TEXT,
    costTypeId INTEGER,
    cost REAL,
    divisor REAL,
    currencyId INTEGER,
    effectiveDate DATETIME,
    productionLocationBitMask INTEGER
);
CREATE TABLE ModularSPWMinimumShellLength (
    plateDiameterId INTEGER,
    pressureClassCodeId INTEGER,
    shellMaterialId INTEGER,
    nominalSizeId INTEGER,
    MinShellLengthMM REAL
);
CREATE TABLE ModularSuperMaxModels (
    modularModelId INTEGER PRIMARY KEY,
    modelName TEXT,
    modularModelNo INTEGER,
    modelCombId INTEGER,
    plateDiameterId REAL
);
CREATE TABLE ModularTieRod (
    modularTieRodId INTEGER PRIMARY KEY,
    partNo TEXT,
    description TEXT,
    rodTravel REAL,
    rodDiameter REAL,
    rodSpringForce REAL,
    tieRodLength REAL,
    materialId INTEGER
);
CREATE TABLE ModularTieRodAssy (
    modularTieRodAssyId INTEGER PRIMARY KEY,
    moduleId INTEGER,
    partNo TEXT,
    description TEXT,
    plateDiameterId INTEGER,
    coreClosingThicknessId INTEGER,
    shellLengthId INTEGER,
    rodTravel REAL,
    rodDiameter REAL,
    rodSpringForce REAL,
    shellMaterialId INTEGER,
    modularTieRodId INTEGER,
    modularTieRodWasherId INTEGER
);
CREATE TABLE ModularTieRodWasher (
    modularTieRodWasherId INTEGER PRIMARY KEY,
    partNo TEXT,
    description TEXT,
    outerDiameter REAL,
    innerDiameter REAL,
    thickness REAL,
    materialId INTEGER
);
CREATE TABLE ModularUnitSupport (
    UnitSupportId INTEGER PRIMARY KEY,
    moduleId INTEGER,
    partNo TEXT,
    description TEXT,
    plateDiameterId INTEGER,
    MaterialId INTEGER,
    isRemovableCore INTEGER,
    UnitSupportLengthMM REAL,
    modularUnitSupportLegId INTEGER,
    modularUnitSupportCrossMemberId INTEGER,
    modularUnitSupportFootId INTEGER,
    LegSpacing REAL
);
CREATE TABLE ModularUnitSupportBrace (
    modularUnitSupportBraceId INTEGER PRIMARY KEY,
    partNo TEXT,
    moduleId REAL,
    Length REAL,
    Width REAL
);
CREATE TABLE ModularUnitSupportCrossMember (
    ModularUnitSupportCrossMemberId INTEGER PRIMARY KEY,
    partNo TEXT,
    Description TEXT,
    moduleId REAL,
    Length REAL,
    Width REAL
);
CREATE TABLE ModularUnitSupportFoot (
    ModularUnitSupportFootId INTEGER PRIMARY KEY,
    partNo TEXT,
    description TEXT,
    moduleId REAL,
    FlangeLength REAL,
    FootSize REAL,
    materialId REAL
);
CREATE TABLE ModularUnitSupportLeg (
    ModularUnitSupportLegId INTEGER PRIMARY KEY,
    partNo TEXT,
    description TEXT,
    moduleId REAL,
    Width REAL,
    Length REAL,
    materialId REAL
);
CREATE TABLE ModularWeight (
    partNo TEXT,
    description TEXT,
    weight REAL
);
CREATE TABLE MxCornerAngle (
    mxCornerAngleId INTEGER PRIMARY KEY,
    descr TEXT,
    matlCodeId INTEGER,
    productionLocationBitMask INTEGER
);
CREATE TABLE MxCornerAngleCost (
    mxCornerAngleCostId INTEGER PRIMARY KEY,
    mxCornerAngleId INTEGER,
    costTypeId INTEGER,
    cost REAL,
    divisor REAL,
    currencyId INTEGER,
    effectiveDate DATETIME,
    productionLocationBitMask INTEGER
);
CREATE TABLE MxCornerAngleRating (
    mxCornerAngleRatingId INTEGER PRIMARY KEY,
    mxCornerAngleId INTEGER,
    engineeringStandardBitMask INTEGER,
    dataPointId INTEGER
);
CREATE TABLE MxCoverPlate (
    mxCoverPlateId INTEGER PRIMARY KEY,
    descr TEXT,
    matlCodeId INTEGER,
    productionLocationBitMask INTEGER
);
CREATE TABLE MxCoverPlateCost (
    mxCoverPlateCostId INTEGER PRIMARY KEY,
    mxCoverPlateId INTEGER,
    costTypeId INTEGER,
    cost REAL,
    divisor REAL,
    currencyId INTEGER,
    effectiveDate DATETIME,
    productionLocationBitMask INTEGER
);
CREATE TABLE MxCoverPlateRating (
    mxCoverPlateRatingId INTEGER PRIMARY KEY,
    mxCoverPlateId INTEGER,
    engineeringStandardBitMask INTEGER,
    dataPointId INTEGER
);
CREATE TABLE NominalSize (
    nominalSizeId INTEGER PRIMARY KEY,
    nominalSize TEXT
);
CREATE TABLE NozzleRating (
    nozzleRatingId INTEGER PRIMARY KEY,
    ratingCodeId INTEGER,
    engineeringStandardId INTEGER,
    metalMatlCodeId INTEGER,
    dataPointId INTEGER
);
CREATE TABLE OutputDefault (
    outputDefaultId INTEGER PRIMARY KEY,
    frameSurfaceTypeCodeId INTEGER,
    frameSurfaceColorCodeId INTEGER,
    frameSupportMatlCodeId INTEGER,
    frameSupportSurfaceTypeCodeId INTEGER,
    frameSupportSurfaceColorCodeId INTEGER,
    rollerAssyMatlCodeId INTEGER,
    footPadMatlCodeId INTEGER,
    footPadSurfaceTypeCodeId INTEGER,
    footPadSurfaceColorCodeId INTEGER,
    isDefaultForAllModels INTEGER,
    frameSupportLength REAL,
    upperGuideBarMatlCodeId INTEGER,
    upperGuideBarSurfaceTypeCodeId INTEGER,
    upperGuideBarSurfaceColorCodeId INTEGER,
    lowerGuideBarMatlCodeId INTEGER,
    lowerGuideBarSurfaceTypeCodeId INTEGER,
    lowerGuideBarSurfaceColorCodeId INTEGER,
    rollerAssyLength REAL,
    plateMatlCodeId INTEGER,
    plateThicknessId INTEGER,
    isDiagonalFlow INTEGER,
    isColdFirst INTEGER,
    gasketMatlCodeId INTEGER,
    chnlCombinationId INTEGER,
    isAsmeCertified INTEGER,
    ceCategory INTEGER,
    frameMatlCodeId INTEGER,
    boltMatlCodeId INTEGER,
    boltSurfaceTypeCodeId INTEGER,
    nozzleRatingCodeId INTEGER,
    nozzleMatlCodeId INTEGER,
    connectionCodeId INTEGER,
    nozzleNominalSizeId INTEGER,
    productionLocationBitMask INTEGER
);
CREATE TABLE PerformanceFactor (
    performanceFactorId INTEGER PRIMARY KEY,
    description TEXT,
    CoefficientA REAL,
    CoefficientB REAL,
    CoefficientC REAL,
    bit INTEGER,
    isCustomizable INTEGER,
    productionLocationBitMask INTEGER,
    margin REAL
);
CREATE TABLE PerformanceFactorException (
    performanceFactorExceptionId INTEGER PRIMARY KEY,
    performanceFactorId INTEGER,
    modelCombId INTEGER,
    CoefficientA REAL,
    CoefficientB REAL,
    CoefficientC REAL
);
CREATE TABLE Pipe (
    pipeId INTEGER PRIMARY KEY,
    matlCodeId INTEGER,
    scheduleNominalSizeId INTEGER,
    isElbow INTEGER
);
CREATE TABLE PipeCost (
    pipeCostId INTEGER PRIMARY KEY,
    pipeId INTEGER,
    costTypeId INTEGER,
    cost REAL,
    divisor REAL,
    currencyId INTEGER,
    effectiveDate DATETIME,
    productionLocationBitMask INTEGER
);
CREATE TABLE PlateAssemblyRating (
    plateAssemblyRatingId INTEGER PRIMARY KEY,
    modelId INTEGER,
    plateMatlCodeId INTEGER,
    plateThicknessId INTEGER,
    gasketMatlCodeId INTEGER,
    dataPointId INTEGER,
    engineeringStandardBitMask INTEGER,
    productionLocationBitMask INTEGER
);
CREATE TABLE Platecoil (
    platecoilId INTEGER PRIMARY KEY,
    widthInch REAL,
    lengthInch REAL,
    plateThicknessId INTEGER,
    metalMatlCodeId INTEGER,
    isEconocoil INTEGER,
    weight REAL,
    productionLocationBitMask INTEGER
);
CREATE TABLE PlatecoilCost (
    platecoilCostId INTEGER PRIMARY KEY,
    platecoilId INTEGER,
    costTypeId INTEGER,
    cost REAL,
    divisor REAL,
    currencyId INTEGER,
    effectiveDate DATETIME,
    productionLocationBitMask INTEGER
);
CREATE TABLE PlatecoilLength (
    platecoilLengthId INTEGER PRIMARY KEY,
    length REAL,
    isEconocoil INTEGER,
    productionLocationBitMask INTEGER
);
CREATE TABLE PlatecoilRating (
    platecoilRatingId INTEGER PRIMARY KEY,
    plateThicknessId INTEGER,
    metalMatlCodeId INTEGER,
    isDoubleEmbossed INTEGER,
    isEconocoil INTEGER,
    dataPointId INTEGER,
    productionLocationBitMask INTEGER
);
CREATE TABLE PlatecoilWidth (
    platecoilWidthId INTEGER PRIMARY KEY,
    width REAL,
    isEconocoil INTEGER,
    productionLocationBitMask INTEGER
);
CREATE TABLE PlateConstant (
    plateConstantId INTEGER PRIMARY KEY,
    modelCombId INTEGER,
    effectiveDate DATETIME,
    Length REAL,
    Width REAL,
    AllowablePressure REAL,
    EnlargedLength REAL,
    DepthHeight REAL,
    AreaCoefficient REAL,
    portPressure INTEGER,
    portPressureConstant REAL,
    portPressureConstantAlt REAL,
    split1 INTEGER,
    depth1 INTEGER,
    split2 INTEGER,
    depth2 INTEGER
);
CREATE TABLE PlateCountGroup (
    plateCountGroupId INTEGER PRIMARY KEY,
    description TEXT
);
CREATE TABLE PlateCountGroupDetail (
    plateCountGroupDetailId INTEGER PRIMARY KEY,
    plateCountGroupId INTEGER,
    plateCount INTEGER
);
CREATE TABLE PlateThetaCode (
    codeId INTEGER PRIMARY KEY,
    code INTEGER,
    label TEXT
);
CREATE TABLE PlateThickness (
    plateThicknessId INTEGER PRIMARY KEY,
    thickness REAL,
    description TEXT,
    isMM INTEGER
);
CREATE TABLE PressureClassCode (
    codeId INTEGER PRIMARY KEY,
    code INTEGER,
    label TEXT
);
CREATE TABLE PressureClassMappingCost (
    pressureClassMappingCostId INTEGER PRIMARY KEY,
    pressureClassMappingId INTEGER,
    costTypeId INTEGER,
    cost REAL,
    divisor REAL,
    currencyId INTEGER,
    effectiveDate DATETIME,
    productionLocationBitMask INTEGER
);
CREATE TABLE ProductionLocation (
    productionLocationId INTEGER PRIMARY KEY,
    descr TEXT,
    productionLocationBit INTEGER
);
CREATE TABLE RatingCode (
    codeId INTEGER PRIMARY KEY,
    code INTEGER,
    label TEXT
);
CREATE TABLE Schedule (
    scheduleId INTEGER PRIMARY KEY,
    description TEXT
);
CREATE TABLE ScheduleNominalSize (
    scheduleNominalSizeId INTEGER PRIMARY KEY,
    scheduleId INTEGER,
    nominalSizeId INTEGER,
    insideDiameter REAL,
    wallThickness REAL,
    productionLocationBitMask INTEGER
);
CREATE TABLE Setting (
    settingId INTEGER PRIMARY KEY,
    setting TEXT,
    value TEXT,
    description TEXT
);
CREATE TABLE ShellCoverPlate (
    shellCoverPlateId INTEGER PRIMARY KEY,
    modelId INTEGER,
    shellMatlCodeId INTEGER,
    coverPlateMatlCodeId INTEGER,
    productionLocationBitMask INTEGER
);
CREATE TABLE ShellCoverPlateCost (
    shellCoverPlateCostId INTEGER PRIMARY KEY,
    shellCoverPlateId INTEGER,
    costTypeId INTEGER,
    cost REAL,
    divisor REAL,
    currencyId INTEGER,
    effectiveDate DATETIME,
    productionLocationBitMask INTEGER
);
CREATE TABLE SuperMaxModule (
    superMaxModuleId INTEGER PRIMARY KEY,
    ModuleNo INTEGER,
    description TEXT
);
CREATE TABLE SupportTypeCode (
    codeId INTEGER PRIMARY KEY,
    code INTEGER,
    label TEXT
);
CREATE TABLE SurfaceColorCode (
    codeId INTEGER PRIMARY KEY,
    code INTEGER,
    label TEXT
);
CREATE TABLE SurfaceTypeCode (
    codeId INTEGER PRIMARY KEY,
    code INTEGER,
    label TEXT
);
CREATE TABLE TighteningDimension (
    tighteningDimensionId INTEGER PRIMARY KEY,
    modelId INTEGER,
    plateThicknessId INTEGER,
    aDimensionMin REAL,
    aDimensionMax REAL,
    aDimensionAdder REAL,
    looseDimension REAL,
    tiltDimension REAL,
    productionLocationBitMask INTEGER,
    IsUsedForSuperChanger INTEGER
);
CREATE TABLE Translation (
    translationId INTEGER PRIMARY KEY,
    key TEXT,
    value TEXT
);
CREATE TABLE ModelGasket (
    modelGasketId INTEGER PRIMARY KEY,
    modelId INTEGER,
    matlCodeId INTEGER,
    productionLocationBitMask INTEGER
);
CREATE TABLE ModelFlange (
    modelFlangeId INTEGER PRIMARY KEY,
    modelId INTEGER,
    flangeId INTEGER,
    locationBit INTEGER,
    productionLocationBitMask INTEGER
);
CREATE TABLE ModelLFrame (
    modelLFrameId INTEGER PRIMARY KEY,
    modelId INTEGER,
    matlCodeId INTEGER,
    thickness REAL,
    weight REAL,
    productionLocationBitMask INTEGER
);
CREATE TABLE PressureClassMapping (
    pressureClassMappingId INTEGER PRIMARY KEY,
    modelId INTEGER,
    engineeringStandardId INTEGER,
    pressureClassAdderEnumValue INTEGER,
    lowerBoundPressureClassCoverPlateThickness REAL,
    matlCodeId INTEGER,
    isEccentric INTEGER,
    isRemovableCore INTEGER,
    isActive INTEGER,
    productionLocationBitMask INTEGER
);
