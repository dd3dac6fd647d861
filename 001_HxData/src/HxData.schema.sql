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
CREATE TABLE EngineeringStandard (
    engineeringStandardId INTEGER PRIMARY KEY,
    description TEXT,
    enumValue INTEGER,
    showOnGUI INTEGER,
    testPressureFactor REAL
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
CREATE TABLE FluidTranslation (
    fluidTranslationId INTEGER PRIMARY KEY,
    fluidName TEXT,
    cultureId INTEGER,
    value TEXT
);
CREATE TABLE FrameAssyFlag (
    frameAssyFlagId INTEGER PRIMARY KEY,
    flag TEXT,
    message TEXT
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
    description TEXT
);
CREATE TABLE ModularComb (
    modularCombId INTEGER PRIMARY KEY,
    modelCombId INTEGER,
    partNo TEXT,
    description TEXT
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
CREATE TABLE ModularRope (
    modularRopeId INTEGER PRIMARY KEY,
    partNo TEXT,
    description TEXT,
    ropeLength REAL,
    ropeDiameter REAL,
    ropeThickness REAL,
    ropeWidth REAL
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
CREATE TABLE ModularUnitSupportBrace (
    modularUnitSupportBraceId INTEGER PRIMARY KEY,
    partNo TEXT,
    moduleId REAL,
    Length REAL,
    Width REAL
);
CREATE TABLE ModularUnitSupportCrossMember (
    partNo TEXT,
    Description TEXT,
    moduleId REAL,
    Length REAL,
    Width REAL
);
CREATE TABLE ModularWeight (
    partNo TEXT,
    description TEXT,
    weight REAL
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
CREATE TABLE PressureClassCode (
    codeId INTEGER PRIMARY KEY,
    code INTEGER,
    label TEXT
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
CREATE TABLE Setting (
    settingId INTEGER PRIMARY KEY,
    setting TEXT,
    value TEXT,
    description TEXT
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
CREATE TABLE Translation (
    translationId INTEGER PRIMARY KEY,
    key TEXT,
    value TEXT
);
