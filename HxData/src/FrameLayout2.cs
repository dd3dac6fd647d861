using System.Linq;
using System.Drawing;
using HxData.Model;

/// <summary>
/// The layout of a frame, with its bolt assembly, plates and guide bars.
/// </summary>
internal sealed class FrameLayout2
{
  /// <summary>
  /// The overall height.
  /// </summary>
  private Dimension height;

  /// <summary>
  /// The width of the modelled frame assembly.
  /// </summary>
  private Dimension width;

  /// <summary>
  /// The thickness.
  /// </summary>
  private Dimension thickness;

  /// <summary>
  /// If set, draw the back post.
  /// </summary>
  private bool drawBackPost;

  /// <summary>
  /// The bolt spacing, derived from the bolt assembly.
  /// </summary>
  internal Dimension BoltSpacing;

  private Nozzle supportPlate4;

  private Nozzle supportPlate1;

  private Nozzle supportPlate3;

  private Nozzle supportPlate2;

  private Nozzle mountPlate1;

  private Nozzle mountPlate4;

  private Nozzle mountPlate2;

  private Nozzle mountPlate3;

  private Dimension clearanceGap;

  private Marker boltGeometry;

  private Dimension baseDimension;

  private DualPanel boltAssembly;

  private FrameModel modelFrame;

  private Dimension moveableFrameHeight;

  /// <summary>
  /// The specific pressure class code for this frame.
  /// </summary>
  private HxData.Model.PressureClassCodes pressureClass;

  /// <summary>
  /// The length of the upper guide bar.
  /// </summary>
  private Dimension upperGuideBarLength;

  /// <summary>
  /// The length of the lower guide bar.
  /// </summary>
  private Dimension lowerGuideBarLength;

  /// <summary>
  /// Create
  /// </summary>
  public FrameLayout2(Dimension height, Dimension width, Dimension thickness, 
    Dimension moveableFrameHeight, bool drawBackPost,
    DualPanel boltAssembly, Dimension bBaseDim, HxData.Model.PressureClassCodes pressureClass, 
    Dimension upperGuideBarLength, Dimension lowerGuideBarLength, Nozzle s1, Nozzle s2, Nozzle s3, Nozzle s4, Nozzle m1, Nozzle m2, Nozzle m3, Nozzle m4,
    FrameModel modelFrame)
  {
    this.height = height;
    this.width = width;
    this.thickness = thickness;
    // Provisional value: the model frame's recompute, triggered at the end of this constructor,
    // may replace it.
    this.MoveableFrameHeight = moveableFrameHeight;
    this.drawBackPost = drawBackPost;
    this.BoltAssembly = boltAssembly;
    this.BaseDimension = bBaseDim;
    this.supportPlate1 = s1;
    this.supportPlate2 = s2;
    this.supportPlate3 = s3;
    this.supportPlate4 = s4;
    this.mountPlate1 = m1;
    this.mountPlate2 = m2;
    this.mountPlate3 = m3;
    this.mountPlate4 = m4;
    PressureClass = pressureClass;
    // Fixed at 4.34 imperial whatever the current unit mode.
    this.clearanceGap = new Dimension(4.34f, DimensionUnit.Imperial);
    // Three quarters of the second panel's size in imperial units. A size of 2 gives a spacing of
    // 1.5. A null bolt assembly throws here.
    this.BoltSpacing = new Dimension(boltAssembly.Second.Size.ToImperial() * 0.75f, DimensionUnit.Imperial);
    UpperGuideBarLength = upperGuideBarLength;
    LowerGuideBarLength = lowerGuideBarLength;
    // Built from the same panel size as BoltSpacing, so both change only by rebuilding the layout.
    this.boltGeometry = new Marker(boltAssembly.Second.Size);
    // Must stay last. Assigning OwnerFrame runs OnFrameChanged, which reads Height, Width,
    // BoltGeometry, MoveableFrameHeight and HasRearGuide, so every field above must already be
    // set. In metric mode it also rewrites Height and MoveableFrameHeight. A null modelFrame
    // throws here.
    this.ModelFrame = modelFrame;
    modelFrame.OwnerFrame = this;
  }
  #region Fields

  #region Properties
  /// <summary>
  /// The base dimension.
  /// </summary>
  public Dimension BaseDimension
  {
    get
    {
      return this.baseDimension;
    }
    private set
    {
      this.baseDimension = value;
    }
  }

  /// <summary>
  /// The bolt assembly of this part.
  /// </summary>
  public DualPanel BoltAssembly
  {
    get
    {
      return this.boltAssembly;
    }
    private set
    {
      this.boltAssembly = value;
    }
  }

  /// <summary>
  /// The number of bolts
  /// </summary>
  public int BoltCount
  {
    get
    {
      // The bolt count is the assembly's HalfSum, not a stored value.
      return this.BoltAssembly.HalfSum;
    }
  }

  /// <summary>
  /// Get the width of the part.
  /// </summary>
  public Dimension Width
  {
    get
    {
      return this.width;
    }
  }

  /// <summary>
  /// The offset that centres the base panel within the width.
  /// </summary>
  public Dimension CenteredOffset
  {
    get
    {
      // Half the difference between the width and the base panel width, in metric. A width of 1000
      // mm and a panel of 800 mm give 100 mm. It goes negative when the panel is wider.
      return new Dimension((this.Width.ToMetric() - this.ModelFrame.BasePanelWidth.ToMetric()) / 2f, DimensionUnit.Metric);
    }
  }

  /// <summary>
  /// The overall height.
  /// </summary>
  public Dimension Height
  {
    get
    {
      return this.height;
    }
    // Internal so the model frame can reduce it during its recompute.
    internal set
    {
      this.height = value;
    }
  }

  /// <summary>
  /// The frame owner
  /// </summary>
  public FrameModel ModelFrame
  {
    get
    {
      return this.modelFrame;
    }
    private set
    {
      this.modelFrame = value;
    }
  }

  /// <summary>
  /// The height of the movable frame.
  /// </summary>
  public Dimension MoveableFrameHeight
  {
    get
    {
      return this.moveableFrameHeight;
    }
    internal set
    {
      this.moveableFrameHeight = value;
    }
  }

  /// <summary>
  /// The clearance gap.
  /// </summary>
  public Dimension ClearanceGap
  {
    get
    {
      return this.clearanceGap;
    }
  }

  /// <summary>
  /// The specific pressure class code for this frame.
  /// </summary>
  public HxData.Model.PressureClassCodes PressureClass
  {
    get
    {
      return this.pressureClass;
    }
    private set
    {
      this.pressureClass = value;
    }
  }
  public Nozzle SupportPlate4
  {
    get
    {
      return this.supportPlate4;
    }
  }

  public Nozzle SupportPlate1
  {
    get
    {
      return this.supportPlate1;
    }
  }


  /// <summary>
  /// Whether the legacy layout is used. It never is.
  /// </summary>
  public bool IsLegacyLayout
  {
    get
    {
      // Constant, so callers that branch on it always take the non-legacy path.
      return false;
    }
  }

  /// <summary>
  /// Do we draw the back post? YES only if we are specifically set it to yes.
  /// </summary>
  public bool DrawBackPost
  {
    get
    {
      return this.drawBackPost;
    }
  }

  /// <summary>
  /// Whether there is a rear guide, which depends on the frame type.
  /// </summary>
  public bool HasRearGuide
  {
    get
    {
      // Only these two frame types lack a rear guide. FrameModel's default frame type is one of
      // them, so a model left at its default reports no rear guide.
      if ((this.ModelFrame.FrameType == global::BoltCount.CODE_3_STANDALONE_WITHOUT_REAR_GUIDE) ||
          (this.ModelFrame.FrameType == global::BoltCount.CODE_2_WITHOUT_REAR_GUIDE))
        return false;
      else
        return true;
    }
  }

  public Nozzle SupportPlate3
  {
    get
    {
      return this.supportPlate3;
    }
  }

  public Nozzle SupportPlate2
  {
    get
    {
      return this.supportPlate2;
    }
  }

  public Nozzle MountPlate1
  {
    get
    {
      return this.mountPlate1;
    }
  }

  public Nozzle MountPlate4
  {
    get
    {
      return this.mountPlate4;
    }
  }

  public Nozzle MountPlate2
  {
    get
    {
      return this.mountPlate2;
    }
  }

  public Nozzle MountPlate3
  {
    get
    {
      return this.mountPlate3;
    }
  }

  /// <summary>
  /// The bolt geometry, built from the bolt assembly.
  /// </summary>
  public Marker BoltGeometry
  {
    get
    {
      return this.boltGeometry;
    }
  }

  /// <summary>
  /// The thickness.
  /// </summary>
  public Dimension Thickness
  {
    get
    {
      return this.thickness;
    }
    // Unlike the other dimensions, this one can be replaced from outside after construction, and
    // nothing is recomputed when it is.
    set
    {
      this.thickness = value;
    }
  }

  /// <summary>
  /// The length of the upper guide bar.
  /// </summary>
  public Dimension UpperGuideBarLength
  {
    get
    {
      return this.upperGuideBarLength;
    }
    private set
    {
      this.upperGuideBarLength = value;
    }
  }

  /// <summary>
  /// The length of the lower guide bar.
  /// </summary>
  public Dimension LowerGuideBarLength
  {
    get
    {
      return this.lowerGuideBarLength;
    }
    private set
    {
      this.lowerGuideBarLength = value;
    }
  }
  #endregion
  #endregion
}
