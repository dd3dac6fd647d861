using CustomForms;
using HxData.Model;
using Measurements.UnitSystems;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

public partial class FittingFilterForm : PersistStateForm
{
    static FittingFilterForm()
    {
      CachedAssemblyResolver.RegisterResolver();
    }

    public FittingFilterForm()
    {
      Control[,] panelArray = new Control[6, 2];
      this.controlBuffer = new List<Control>();
      this.selectedModel = new HxData.Model.Model();
      this.ModelSource = new Pricing2();
      this.LocationSource = new Pricing2();
      this.productionLocation = new ProductionLocation();
      this.MaterialSource = new Pricing2();
      this.ThicknessSource = new Pricing2();
      this.SurfaceSource = new Pricing2();
      this.ColorSource = new Pricing2();
      this.GasketSource = new Pricing2();
      this.FittingSource = new Pricing2();
      this.plateMatlBindingList = new BindingList<MetalMatlCode>();
      this.plateThicknessBindingList = new BindingList<PlateThickness>();
      this.shellMatlBindingList = new BindingList<MetalMatlCode>();
      this.frameMatlBindingList = new BindingList<MetalMatlCode>();
      this.lowerGuideBarMatlBindingList = new BindingList<MetalMatlCode>();
      this.upperGuideBarMatlBindingList = new BindingList<MetalMatlCode>();
      this.frameSupportMatlBindingList = new BindingList<MetalMatlCode>();
      this.leftCoverPlateMatlBindingList = new BindingList<MetalMatlCode>();
      this.rightCoverPlateMatlBindingList = new BindingList<MetalMatlCode>();
      this.side1GasketMatlBindingList = new BindingList<GasketMatlCode>();
      this.side2GasketMatlBindingList = new BindingList<GasketMatlCode>();
      this.surfaceTypeBindingList = new BindingList<SurfaceTypeCode>();
      this.frameSurfaceTypeBindingList = new BindingList<SurfaceTypeCode>();
      this.frameSupportSurfaceTypeBindingList = new BindingList<SurfaceTypeCode>();
      this.footPadSurfaceTypeBindingList = new BindingList<SurfaceTypeCode>();
      this.lowerGuideBarSurfaceTypeBindingList = new BindingList<SurfaceTypeCode>();
      this.upperGuideBarSurfaceTypeBindingList = new BindingList<SurfaceTypeCode>();
      this.boltAssySurfaceTypeBindingList = new BindingList<SurfaceTypeCode>();
      this.paintSurfaceTypeBindingList = new BindingList<SurfaceTypeCode>();
      this.surfaceColorCodeBindingList = new BindingList<SurfaceColorCode>();
      this.frameSurfaceColorCodeBindingList = new BindingList<SurfaceColorCode>();
      this.frameSupportSurfaceColorCodeBindingList = new BindingList<SurfaceColorCode>();
      this.footPadSurfaceColorCodeBindingList = new BindingList<SurfaceColorCode>();
      this.upperGuideBarAssySurfaceColorCodeBindingList = new BindingList<SurfaceColorCode>();
      this.lowerGuideBarAssySurfaceColorCodeBindingList = new BindingList<SurfaceColorCode>();
      this.paintSurfaceColorCodeBindingList = new BindingList<SurfaceColorCode>();
      this.boltAssyMatlBindingList = new BindingList<MetalMatlCode>();
      this.rollerAssyMatlBindingList = new BindingList<MetalMatlCode>();
      this.footPadMatlBindingList = new BindingList<MetalMatlCode>();
      this.boltDiameterBindingList = new BindingList<BoltDiameterCode>();
      this.framePressureClassBindingList = new BindingList<PressureClassCode>();
      this.frameSupportTypeCodeBindingList = new BindingList<SupportTypeCode>();
      this.PlateReducerBindingList = new BindingList<ModularFittings>();
      this.ShellReducerBindingList = new BindingList<ModularFittings>();
      this.unitSystem = UnitSystem.CreateInstance(UnitSystems.US);
      this.InitializeComponent();
      this.UseEnterKeyAsTab = AppSettings.vww;
      List<EditableField> editableFields = new List<EditableField>();
      editableFields.AddRange(new EditableField[8]
      {
        this.DiameterField,
        this.FittingField,
        this.GasketField,
        this.ColorField,
        this.SurfaceField,
        this.ThicknessField,
        this.LocationField,
        this.ModelField
      });
      foreach (EditableField field in editableFields)
        field.Nozzle = new FlangeDescription();
      this.Fields = editableFields.AsReadOnly();
      this.controlGrid = panelArray;
      this.controlGrid[0, 0] = this.shellPanel;
      this.controlGrid[0, 1] = this.shellSidePanel;
      this.controlGrid[1, 0] = this.framePanel;
      this.controlGrid[1, 1] = this.frameSidePanel;
      this.controlGrid[2, 0] = this.thirdRowLeftPanel;
      this.controlGrid[2, 1] = this.thirdRowRightPanel;
      this.controlGrid[3, 0] = this.flowVelocityPanel;
      this.controlGrid[3, 1] = this.flowVelocitySidePanel;
      this.controlGrid[4, 0] = this.fifthRowLeftPanel;
      this.controlGrid[4, 1] = this.fifthRowRightPanel;
      this.controlGrid[5, 0] = this.notesSidePanel;
      this.controlGrid[5, 1] = this.noteDetailPanel;
      this.controlList = this.controlBuffer.AsReadOnly();
      this.boltAssyGroupBox.Visible = false;
      this.rollerAssyGroupBox.Visible = false;
      this.heatLengthControl.Visible = false;
      this.heatLabelB.Visible = false;
      this.heatCheckBox.Visible = false;
      this.plateMatlGroup.ValueMember = StringTable.tne(24312);
      this.plateMatlGroup.DataSource = (object) this.plateMatlBindingList;
      this.plateThicknessGroup.DataSource = (object) this.plateThicknessBindingList;
      this.bellUnitGroupB.DataSource = (object) this.shellMatlBindingList;
      this.betaBox.DataSource = (object) this.leftCoverPlateMatlBindingList;
      this.alphaBox.DataSource = (object) this.rightCoverPlateMatlBindingList;
      this.bellUnitGroupA.DataSource = (object) this.surfaceTypeBindingList;
      this.etaBox.DataSource = (object) this.frameMatlBindingList;
      this.flowUnitGroupB.DataSource = (object) this.lowerGuideBarMatlBindingList;
      this.heatTransferUnitGroup7.DataSource = (object) this.upperGuideBarMatlBindingList;
      this.frameSupportMatlGroup.DataSource = (object) this.frameSupportMatlBindingList;
      this.boltAssyMatlGroup.DataSource = (object) this.boltAssyMatlBindingList;
      this.epsilonBox.DataSource = (object) this.rollerAssyMatlBindingList;
      this.deltaBox.DataSource = (object) this.footPadMatlBindingList;
      this.frameSupportTypeGroup.DataSource = (object) this.frameSupportTypeCodeBindingList;
      this.frameSurfaceTypeGroup.DataSource = (object) this.frameSurfaceTypeBindingList;
      this.frameSupportSurfaceTypeGroup.DataSource = (object) this.frameSupportSurfaceTypeBindingList;
      this.footPadSurfaceTypeGroup.DataSource = (object) this.footPadSurfaceTypeBindingList;
      this.flowUnitGroupA.DataSource = (object) this.lowerGuideBarSurfaceTypeBindingList;
      this.flowSubUnitGroupB.DataSource = (object) this.upperGuideBarSurfaceTypeBindingList;
      this.boltAssySurfaceTypeGroup.DataSource = (object) this.boltAssySurfaceTypeBindingList;
      this.paintSurfaceTypeGroup.DataSource = (object) this.paintSurfaceTypeBindingList;
      this.frameSurfaceColorGroup.DataSource = (object) this.frameSurfaceColorCodeBindingList;
      this.frameSupportSurfaceColorGroup.DataSource = (object) this.frameSupportSurfaceColorCodeBindingList;
      this.footPadSurfaceColorGroup.DataSource = (object) this.footPadSurfaceColorCodeBindingList;
      this.flowUnitGroupC.DataSource = (object) this.lowerGuideBarAssySurfaceColorCodeBindingList;
      this.flowSubUnitGroupA.DataSource = (object) this.upperGuideBarAssySurfaceColorCodeBindingList;
      this.paintSurfaceColorGroup.DataSource = (object) this.paintSurfaceColorCodeBindingList;
      this.boltDiameterGroup.DataSource = (object) this.boltDiameterBindingList;
      this.framePressureClassGroup.DataSource = (object) this.framePressureClassBindingList;
      this.notesUnitGroup.DataSource = (object) this.side1GasketMatlBindingList;
      this.noteDetailUnitGroup.DataSource = (object) this.side2GasketMatlBindingList;
      if (File.Exists(Environment.GetEnvironmentVariable(StringTable.tne(24317)) + StringTable.tne(24328)))
      {
        this.titleLabel.Font = new Font(StringTable.tne(22486), 8.25f);
        this.shellLengthLabel.Font = new Font(StringTable.tne(22486), 8.25f);
        this.fifthRowLeftLabel.Font = new Font(StringTable.tne(22486), 8.25f);
        this.fifthRowRightLabel.Font = new Font(StringTable.tne(22486), 8.25f);
        this.thirdRowLeftLabel.Font = new Font(StringTable.tne(22486), 8.25f);
        this.thirdRowRightLabel.Font = new Font(StringTable.tne(22486), 8.25f);
        this.flowVelocityLabel.Font = new Font(StringTable.tne(22486), 8.25f);
        this.flowNoteLabel.Font = new Font(StringTable.tne(22486), 8.25f);
      }
      this.plateComboBox.SelectedIndex = 0;
      this.frameComboBox.SelectedIndex = 0;
      this.shellComboBox.SelectedIndex = 0;
      this.choiceComboW.DataSource = (object) this.PlateReducerBindingList;
      this.choiceComboX.DataSource = (object) this.ShellReducerBindingList;
    }

    private void UpdateSideLabels(ExchangerModel model)
    {
      string text1 = StringTable.tne(24355);
      string text2 = StringTable.tne(24348);
      text2 = text2 + StringTable.tne(24362) + model.SideInputs[0].Fluid.Name + StringTable.tne(24365);
      text1 = text1 + StringTable.tne(24362) + model.SideInputs[1].Fluid.Name + StringTable.tne(24365);
      this.thirdRowLeftLabel.Text = text2;
      this.shellLengthLabel.Text = text1;
      this.fifthRowLeftLabel.Text = text2;
      this.fifthRowRightLabel.Text = text1;
      this.flowNoteLabel.Text = text1;
      this.thirdRowRightLabel.Text = text1;
      this.flowVelocityLabel.Text = text2;
      this.titleLabel.Text = text2;
    }

    private void ApplySideColors(Control[,] panels)
    {
      for (int index = 0; index <= panels.GetUpperBound(0); ++index)
      {
        panels[index, this.document.wls].BackColor = AppSettings.vxj;
        panels[index, this.document.wlr].BackColor = AppSettings.vxi;
      }
    }

    internal FontStyle2 Layout
    {
      get
      {
        return (FontStyle2) this.document.wmh;
      }
    }

    public UnitSystem Units
    {
      get
      {
        return this.unitSystem;
      }
      set
      {
        this.unitSystem = value;
      }
    }

    public IHxModelSource Settings
    {
      get
      {
        return this.optionsSelection;
      }
      set
      {
        this.optionsSelection = value;
      }
    }

    public MessageCollection Session
    {
      get
      {
        return this.sessionState;
      }
      set
      {
        this.sessionState = value;
        if (!this.Visible || this.sessionState == null)
          return;
        this.RefreshView();
      }
    }

    internal ReadOnlyCollection<EditableField> Fields
    {
      get
      {
        return this.fieldList;
      }
      private set
      {
        this.fieldList = value;
      }
    }

    public int CurrentRow
    {
      get
      {
        return this.currentRow;
      }
      set
      {
        this.currentRow = value;
        if (this.document == null)
          return;
        this.document.wmd = value;
      }
    }

    public ExchangerModel PendingDocument
    {
      get
      {
        return this.imperialUnits;
      }
      set
      {
        this.imperialUnits = value;
        this.UpdateOptionVisibility();
      }
    }

    public ExchangerModel Document
    {
      get
      {
        return this.document;
      }
      set
      {
        this.document = value;
        this.UpdateOptionVisibility();
        if (!this.Visible)
          return;
        if (this.document == null)
          return;
        this.LoadResistanceValues(this.document);
        this.RefreshView();
      }
    }
}
