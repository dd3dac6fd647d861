/*
 * Holds one side's sizing input as a mutable object. The InputSide constructor copies every value
 * and turns each code array into a new list, and ToInputSide builds a fresh InputSide with new
 * arrays from those lists. Scalar values and flags pass through both directions unchanged, and no
 * member checks ranges, units or consistency between a value and its user-specified flag.
 * AnyFlowUserSpecified is the only value derived here rather than stored.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Fluids;
using Measurements;
using HxData.Model;
using Microsoft.VisualBasic.FileIO;

/// <summary>
/// All state sits in private fields behind plain get/set properties, so assigning any property,
/// lists included, replaces the field directly with no side effects.
/// </summary>
public class InputSnapshot
{
  private Pressure maxPressureDrop;
  private Pressure operatingPressure;
  /// <summary>
  /// Paired with OperatingPressure the way the UserSpecified flags pair with their values, and
  /// copied under this same name in both directions.
  /// </summary>
  private bool operatingPressureUserDefined;
  private VaporFraction inletVaporQuality;
  private VaporFraction outletVaporQuality;
  private Temperature inlet;
  private Temperature outlet;
  /// <summary>
  /// Both flows are stored side by side; neither is computed from the other here, their flags are
  /// kept separately, and AnyFlowUserSpecified combines them.
  /// </summary>
  private VolumeFlow volumeFlow;
  private MassFlow massFlow;
  private Fluids.Fluid fluid;
  /// <summary>
  /// The seven code lists from here through gasketMatlCode are the only members copied rather than
  /// assigned when converting to or from InputSide; setting one of their properties stores the
  /// caller's list itself.
  /// </summary>
  private List<NominalSize> nozzleDiameterInlet;
  private List<MetalMatlCode> nozzleMatlCodeInlet;
  private List<ConnectionCode> nozzleTypeInlet;
  private List<NominalSize> nozzleDiameterOutlet;
  private List<MetalMatlCode> nozzleMatlCodeOutlet;
  private List<ConnectionCode> nozzleTypeOutlet;
  private List<GasketMatlCode> gasketMatlCode;
  private Pressure designPressure;
  private Pressure testPressure;
  private Temperature designTemperature;
  /// <summary>
  /// Channel and pass counts for two splits. They stay 0 after the parameterless constructor and
  /// are otherwise taken as given, with no check that they are positive.
  /// </summary>
  private int noOfChannelsSplit1;
  private int noOfPassesSplit1;
  private int noOfChannelsSplit2;
  private int noOfPassesSplit2;
  private bool considerDoubleInlet;
  private bool considerDoubleOutlet;
  /// <summary>
  /// Each flag records whether its matching value came from the user. Setting a value never changes
  /// its flag, so the two have to be set separately.
  /// </summary>
  private bool inletVaporQualityUserSpecified;
  private bool inletUserSpecified;
  private bool outletVaporQualityUserSpecified;
  private bool outletUserSpecified;
  private bool volumeFlowUserSpecified;
  private bool massFlowUserSpecified;
  private Temperature phaseChangeTemperature;
  private bool phaseChangeTemperatureUserSpecified;
  private bool isTwoPhase;

  static InputSnapshot()
  {
    // Runs once before the constructors or any other member of the type, so the resolver is
    // registered first.
    CachedAssemblyResolver.RegisterResolver();
  }

  /// <summary>An empty side whose code lists start empty, for the sizing form to fill.</summary>
  public InputSnapshot()
  {
    // Scalar fields keep their defaults here: ints are 0, bools false, and the measurement fields
    // hold whatever default their types have.
    this.NozzleDiameterInlet = new List<NominalSize>();
    this.NozzleMatlCodeInlet = new List<MetalMatlCode>();
    this.NozzleTypeInlet = new List<ConnectionCode>();
    this.NozzleDiameterOutlet = new List<NominalSize>();
    this.NozzleMatlCodeOutlet = new List<MetalMatlCode>();
    this.NozzleTypeOutlet = new List<ConnectionCode>();
    this.GasketMatlCode = new List<GasketMatlCode>();
  }

  public InputSnapshot(HxRemoting.Input.v2.InputSide side)
  {
    // Every array on side must be non-null, since ToList throws ArgumentNullException on a null
    // source, and a null side fails on this first property read.
    this.ConsiderDoubleInlet = side.ConsiderDoubleInlet;
    // ToList gives each list its own storage, so adding to or removing from the snapshot's lists
    // leaves the side's arrays untouched, though the elements are shared if they are reference
    // types.
    this.NozzleMatlCodeInlet = side.NozzleMatlCodeInlet.ToList<MetalMatlCode>();
    // Non-list values are assigned as they are. The order of these assignments doesn't matter
    // because each setter only stores its own field.
    this.Outlet = side.Outlet;
    this.NozzleDiameterInlet = side.NozzleDiameterInlet.ToList<NominalSize>();
    this.MaxPressureDrop = side.MaxPressureDrop;
    this.MassFlow = side.MassFlow;
    this.InletUserSpecified = side.InletUserSpecified;
    this.NoOfChannelsSplit1 = side.NoOfChannelsSplit1;
    this.Inlet = side.Inlet;
    this.DesignTemperature = side.DesignTemperature;
    this.PhaseChangeTemperature = side.PhaseChangeTemperature;
    this.NozzleDiameterOutlet = side.NozzleDiameterOutlet.ToList<NominalSize>();
    this.TestPressure = side.TestPressure;
    this.NoOfChannelsSplit2 = side.NoOfChannelsSplit2;
    this.VolumeFlow = side.VolumeFlow;
    this.DesignPressure = side.DesignPressure;
    this.IsTwoPhase = side.IsTwoPhase;
    this.InletVaporQualityUserSpecified = side.InletVaporQualityUserSpecified;
    this.OutletVaporQualityUserSpecified = side.OutletVaporQualityUserSpecified;
    this.OutletUserSpecified = side.OutletUserSpecified;
    this.NozzleTypeInlet = side.NozzleTypeInlet.ToList<ConnectionCode>();
    this.InletVaporQuality = side.InletVaporQuality;
    this.VolumeFlowUserSpecified = side.VolumeFlowUserSpecified;
    this.GasketMatlCode = side.GasketMatlCode.ToList<GasketMatlCode>();
    this.Fluid = side.Fluid;
    this.NozzleTypeOutlet = side.NozzleTypeOutlet.ToList<ConnectionCode>();
    this.NozzleMatlCodeOutlet = side.NozzleMatlCodeOutlet.ToList<MetalMatlCode>();
    this.ConsiderDoubleOutlet = side.ConsiderDoubleOutlet;
    this.OperatingPressure = side.OperatingPressure;
    this.MassFlowUserSpecified = side.MassFlowUserSpecified;
    this.NoOfPassesSplit2 = side.NoOfPassesSplit2;
    this.OperatingPressureUserDefined = side.OperatingPressureUserDefined;
    this.PhaseChangeTemperatureUserSpecified = side.PhaseChangeTemperatureUserSpecified;
    this.NoOfPassesSplit1 = side.NoOfPassesSplit1;
    this.OutletVaporQuality = side.OutletVaporQuality;
  }

  public Pressure MaxPressureDrop
  {
    get
    {
      return this.maxPressureDrop;
    }
    set
    {
      this.maxPressureDrop = value;
    }
  }

  public Pressure OperatingPressure
  {
    get
    {
      return this.operatingPressure;
    }
    set
    {
      this.operatingPressure = value;
    }
  }

  public bool OperatingPressureUserDefined
  {
    get
    {
      return this.operatingPressureUserDefined;
    }
    set
    {
      this.operatingPressureUserDefined = value;
    }
  }

  public VaporFraction InletVaporQuality
  {
    get
    {
      return this.inletVaporQuality;
    }
    set
    {
      this.inletVaporQuality = value;
    }
  }

  public VaporFraction OutletVaporQuality
  {
    get
    {
      return this.outletVaporQuality;
    }
    set
    {
      this.outletVaporQuality = value;
    }
  }

  public Temperature Inlet
  {
    get
    {
      return this.inlet;
    }
    set
    {
      this.inlet = value;
    }
  }

  public Temperature Outlet
  {
    get
    {
      return this.outlet;
    }
    set
    {
      this.outlet = value;
    }
  }

  public VolumeFlow VolumeFlow
  {
    get
    {
      return this.volumeFlow;
    }
    set
    {
      this.volumeFlow = value;
    }
  }

  public MassFlow MassFlow
  {
    get
    {
      return this.massFlow;
    }
    set
    {
      this.massFlow = value;
    }
  }

  public Fluids.Fluid Fluid
  {
    get
    {
      return this.fluid;
    }
    set
    {
      this.fluid = value;
    }
  }

  public List<NominalSize> NozzleDiameterInlet
  {
    get
    {
      return this.nozzleDiameterInlet;
    }
    // Accepts null, but ToInputSide calls ToArray on this list, so it must be non-null by then;
    // the same holds for the other six code lists.
    set
    {
      this.nozzleDiameterInlet = value;
    }
  }

  public List<MetalMatlCode> NozzleMatlCodeInlet
  {
    get
    {
      return this.nozzleMatlCodeInlet;
    }
    set
    {
      this.nozzleMatlCodeInlet = value;
    }
  }

  public List<ConnectionCode> NozzleTypeInlet
  {
    get
    {
      return this.nozzleTypeInlet;
    }
    set
    {
      this.nozzleTypeInlet = value;
    }
  }

  public List<NominalSize> NozzleDiameterOutlet
  {
    get
    {
      return this.nozzleDiameterOutlet;
    }
    set
    {
      this.nozzleDiameterOutlet = value;
    }
  }

  public List<MetalMatlCode> NozzleMatlCodeOutlet
  {
    get
    {
      return this.nozzleMatlCodeOutlet;
    }
    set
    {
      this.nozzleMatlCodeOutlet = value;
    }
  }

  public List<ConnectionCode> NozzleTypeOutlet
  {
    get
    {
      return this.nozzleTypeOutlet;
    }
    set
    {
      this.nozzleTypeOutlet = value;
    }
  }

  public bool ConsiderDoubleInlet
  {
    get
    {
      return this.considerDoubleInlet;
    }
    set
    {
      this.considerDoubleInlet = value;
    }
  }

  public bool ConsiderDoubleOutlet
  {
    get
    {
      return this.considerDoubleOutlet;
    }
    set
    {
      this.considerDoubleOutlet = value;
    }
  }

  public List<GasketMatlCode> GasketMatlCode
  {
    get
    {
      return this.gasketMatlCode;
    }
    set
    {
      this.gasketMatlCode = value;
    }
  }

  public Pressure DesignPressure
  {
    get
    {
      return this.designPressure;
    }
    set
    {
      this.designPressure = value;
    }
  }

  public Pressure TestPressure
  {
    get
    {
      return this.testPressure;
    }
    set
    {
      this.testPressure = value;
    }
  }

  public Temperature DesignTemperature
  {
    get
    {
      return this.designTemperature;
    }
    set
    {
      this.designTemperature = value;
    }
  }

  public int NoOfChannelsSplit1
  {
    get
    {
      return this.noOfChannelsSplit1;
    }
    set
    {
      this.noOfChannelsSplit1 = value;
    }
  }

  public int NoOfPassesSplit1
  {
    get
    {
      return this.noOfPassesSplit1;
    }
    set
    {
      this.noOfPassesSplit1 = value;
    }
  }

  public int NoOfChannelsSplit2
  {
    get
    {
      return this.noOfChannelsSplit2;
    }
    set
    {
      this.noOfChannelsSplit2 = value;
    }
  }

  public int NoOfPassesSplit2
  {
    get
    {
      return this.noOfPassesSplit2;
    }
    set
    {
      this.noOfPassesSplit2 = value;
    }
  }

  public bool InletUserSpecified
  {
    get
    {
      return this.inletUserSpecified;
    }
    set
    {
      this.inletUserSpecified = value;
    }
  }

  public bool OutletUserSpecified
  {
    get
    {
      return this.outletUserSpecified;
    }
    set
    {
      this.outletUserSpecified = value;
    }
  }

  public bool InletVaporQualityUserSpecified
  {
    get
    {
      return this.inletVaporQualityUserSpecified;
    }
    set
    {
      this.inletVaporQualityUserSpecified = value;
    }
  }

  public bool OutletVaporQualityUserSpecified
  {
    get
    {
      return this.outletVaporQualityUserSpecified;
    }
    set
    {
      this.outletVaporQualityUserSpecified = value;
    }
  }

  public bool VolumeFlowUserSpecified
  {
    get
    {
      return this.volumeFlowUserSpecified;
    }
    set
    {
      this.volumeFlowUserSpecified = value;
    }
  }

  public bool MassFlowUserSpecified
  {
    get
    {
      return this.massFlowUserSpecified;
    }
    set
    {
      this.massFlowUserSpecified = value;
    }
  }

  public bool AnyFlowUserSpecified
  {
    get
    {
      // For example, a user-given volume flow with a calculated mass flow gives true. It has no
      // setter and stores nothing, so it follows later changes to either flag and is not written
      // by ToInputSide.
      return this.VolumeFlowUserSpecified || this.MassFlowUserSpecified;
    }
  }

  public bool IsTwoPhase
  {
    get
    {
      return this.isTwoPhase;
    }
    // Stored independently of the vapor quality and phase change values; nothing here clears those
    // when this is false.
    set
    {
      this.isTwoPhase = value;
    }
  }

  public Temperature PhaseChangeTemperature
  {
    get
    {
      return this.phaseChangeTemperature;
    }
    set
    {
      this.phaseChangeTemperature = value;
    }
  }

  public bool PhaseChangeTemperatureUserSpecified
  {
    get
    {
      return this.phaseChangeTemperatureUserSpecified;
    }
    set
    {
      this.phaseChangeTemperatureUserSpecified = value;
    }
  }

  /// <summary>
  /// Builds a new InputSide on each call. Its arrays are fresh copies of the current lists, so
  /// later edits to the snapshot don't show in an InputSide already returned. Together with the
  /// InputSide constructor it round-trips every stored field, and the order of assignments in the
  /// initializer has no effect.
  /// </summary>
  public HxRemoting.Input.v2.InputSide ToInputSide()
  {
    return new HxRemoting.Input.v2.InputSide()
    {
      GasketMatlCode = this.GasketMatlCode.ToArray(),
      ConsiderDoubleInlet = this.ConsiderDoubleInlet,
      NozzleTypeInlet = this.NozzleTypeInlet.ToArray(),
      NozzleDiameterInlet = this.NozzleDiameterInlet.ToArray(),
      PhaseChangeTemperatureUserSpecified = this.PhaseChangeTemperatureUserSpecified,
      TestPressure = this.TestPressure,
      NozzleDiameterOutlet = this.NozzleDiameterOutlet.ToArray(),
      VolumeFlow = this.VolumeFlow,
      OutletUserSpecified = this.OutletUserSpecified,
      IsTwoPhase = this.IsTwoPhase,
      InletUserSpecified = this.InletUserSpecified,
      MassFlowUserSpecified = this.MassFlowUserSpecified,
      InletVaporQuality = this.InletVaporQuality,
      NoOfChannelsSplit1 = this.NoOfChannelsSplit1,
      Fluid = this.Fluid,
      OutletVaporQuality = this.OutletVaporQuality,
      NozzleMatlCodeOutlet = this.NozzleMatlCodeOutlet.ToArray(),
      Inlet = this.Inlet,
      NozzleTypeOutlet = this.NozzleTypeOutlet.ToArray(),
      ConsiderDoubleOutlet = this.ConsiderDoubleOutlet,
      DesignPressure = this.DesignPressure,
      InletVaporQualityUserSpecified = this.InletVaporQualityUserSpecified,
      Outlet = this.Outlet,
      OperatingPressureUserDefined = this.OperatingPressureUserDefined,
      OperatingPressure = this.OperatingPressure,
      MaxPressureDrop = this.MaxPressureDrop,
      OutletVaporQualityUserSpecified = this.OutletVaporQualityUserSpecified,
      VolumeFlowUserSpecified = this.VolumeFlowUserSpecified,
      PhaseChangeTemperature = this.PhaseChangeTemperature,
      MassFlow = this.MassFlow,
      DesignTemperature = this.DesignTemperature,
      NoOfPassesSplit1 = this.NoOfPassesSplit1,
      NoOfPassesSplit2 = this.NoOfPassesSplit2,
      NozzleMatlCodeInlet = this.NozzleMatlCodeInlet.ToArray(),
      NoOfChannelsSplit2 = this.NoOfChannelsSplit2
    };
  }
}
