/*
 * Copies the user's nozzle and construction choices into the selected sizing model and saves it
 * through a remote service under an output number. It also fills the form's binding lists when the
 * form loads and clears shared report state when it closes. SaveSizingOutput walks the nozzle
 * fields and copies each one that has a connection code, limiting elbows and reducers per side to
 * the counts in numeric inputs. It then writes only the construction settings that match the
 * runtime subtype of the model's construction. For modular designs it derives category and module
 * names for each side through the classifier helpers below. PopulateBindingLists subscribes a menu
 * handler that OnFormClosing later removes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Windows.Forms;
using Common;
using HxData.Model;
using IxdeTec;
using IxdeTec.HxSizingProgramIOService;
using Measurements;

public partial class FittingFilterForm : CustomForms.PersistStateForm
{
    /// <summary>
    /// Builds the save from the model returned by GetSelectedModel and sends it under outputNumber.
    /// The bulk flag only changes which confirmation message is shown.
    /// </summary>
    public void SaveSizingOutput(int outputNumber, bool bulk = false)
    {
        ModelOutput model = GetSelectedModel();
        model.Exchanger.OutputNumber = outputNumber;
        // The nozzle list is replaced rather than merged, so nozzles from any earlier save of this
        // model are dropped.
        model.Construction.Nozzles = new List<NozzleInfo>();

        // nozzleIndex advances only when a nozzle is added, so it keeps pointing at the last new
        // entry even when fields are skipped. The four counters limit how many nozzles on each
        // side receive elbow and reducer part numbers.
        int nozzleIndex = 0;
        int plateElbowCount = 0;
        int shellElbowCount = 0;
        int plateReducerCount = 0;
        int shellReducerCount = 0;

        for (int l = 0; l < Fields.Count; l++)
        {
            FlangeDescription flange = Fields[l].Nozzle;
            NozzleInfo source = flange.Payload;
            // A field without a connection code produces no nozzle at all.
            if (source.ConnectionCode == null)
                continue;

            model.Construction.Nozzles.Add(new NozzleInfo());
            NozzleInfo target = model.Construction.Nozzles[nozzleIndex];
            target.Location = source.Location;
            target.ConnectionCode = source.ConnectionCode;
            target.NominalSize = source.NominalSize;
            target.MatlCode = source.MatlCode;
            target.Projection = source.Projection;
            target.Flow = source.Flow;
            target.RatingCode = source.RatingCode;
            target.SpoolPieceAdded = source.SpoolPieceAdded;

            // S locations count as the plate side and M locations as the shell side for the elbow
            // and reducer limits. A nozzle at any other location gets no elbow, reducer or flange
            // part number.
            bool isSLocation = source.Location == NozzleLocation.S1 || source.Location == NozzleLocation.S2 ||
                               source.Location == NozzleLocation.S3 || source.Location == NozzleLocation.S4;
            bool isMLocation = source.Location == NozzleLocation.M1 || source.Location == NozzleLocation.M2 ||
                               source.Location == NozzleLocation.M3 || source.Location == NozzleLocation.M4;

            // Elbows are handed out in field order until the counter reaches the numeric input.
            // For example, with a limit of 2 and three S nozzles carrying elbow part numbers, the
            // first two get one and the third gets none. The counter rises only when a part number
            // is copied.
            if (optionCheckP.Checked && source.ElbowPartNo != null && isSLocation)
            {
                if (plateElbowCount < optionsNumericInput4.Value)
                {
                    target.ElbowPartNo = source.ElbowPartNo;
                    plateElbowCount++;
                }
            }
            if (optionCheckO.Checked && source.ElbowPartNo != null && isMLocation)
            {
                if (shellElbowCount < optionsNumericInput3.Value)
                {
                    target.ElbowPartNo = source.ElbowPartNo;
                    shellElbowCount++;
                }
            }
            if (source.EndConnectionPartNo != null)
            {
                target.EndConnectionPartNo = source.EndConnectionPartNo;
            }
            if (source.FlangePartNo != null && (isSLocation || isMLocation))
            {
                target.FlangePartNo = source.FlangePartNo;
            }
            // The reducer part number comes from the combo selection, not from the source nozzle.
            // Every nozzle within the limit on that side therefore gets the same part, whether or
            // not its source had one.
            if (optionCheckN.Checked && isSLocation)
            {
                if (plateReducerCount < optionsNumericInput2.Value)
                {
                    ModularFittings fitting = choiceComboW.SelectedItem as ModularFittings;
                    target.ReducerPartNo = fitting.partNo;
                    plateReducerCount++;
                }
            }
            if (optionCheckM.Checked && isMLocation)
            {
                if (shellReducerCount < optionsNumericInput1.Value)
                {
                    ModularFittings fitting = choiceComboX.SelectedItem as ModularFittings;
                    target.ReducerPartNo = fitting.partNo;
                    shellReducerCount++;
                }
            }
            if (source.ReinforcementPadPartNo != null)
            {
                target.ReinforcementPadPartNo = source.ReinforcementPadPartNo;
            }
            // A shell-side nozzle whose connection requires pipe is always marked as an elbow,
            // whatever the source flag says.
            if (isMLocation && source.ConnectionCode.PipeRequired)
                target.IsElbow = true;
            else
                target.IsElbow = source.IsElbow;

            // The saved nozzle never carries a null price or weight: a missing price becomes zero
            // and a missing weight becomes 40 kg.
            if (source.Price == null)
                target.Price = Pricing2.Zero;
            else
                target.Price = source.Price;

            if (source.Weight == null)
                target.Weight = new Mass(MassType.KiloGrams, 40d);
            else
                target.Weight = source.Weight;

            nozzleIndex++;
        }

        model.Construction.PlateMatl = (MetalMatlCode)plateMatlGroup.SelectedValue;
        model.Construction.PlateThickness = (PlateThickness)plateThicknessGroup.SelectedValue;

        // Construction is tested against each subtype in turn. Only the block that matches its
        // runtime type writes anything; the rest are skipped.
        SuperchangerDesign superchanger = model.Construction as SuperchangerDesign;
        if (superchanger != null)
        {
            // Gasket entries 0 and 1 take the two gasket material groups, one per side.
            superchanger.Gasket[0] = (GasketMatlCode)notesUnitGroup.SelectedValue;
            superchanger.Gasket[1] = (GasketMatlCode)noteDetailUnitGroup.SelectedValue;
            superchanger.Frame.MetalMatlCode = (MetalMatlCode)etaBox.SelectedValue;
            superchanger.Frame.FrameSupportMatlCode = (MetalMatlCode)frameSupportMatlGroup.SelectedValue;
            superchanger.Frame.LowerGuideBarMatlCode = (MetalMatlCode)flowUnitGroupB.SelectedValue;
            superchanger.Frame.UpperGuideBarMatlCode = (MetalMatlCode)heatTransferUnitGroup7.SelectedValue;
            superchanger.Frame.RollerAssyMatlCode = (MetalMatlCode)epsilonBox.SelectedValue;
            superchanger.Frame.FootPadMatlCode = (MetalMatlCode)deltaBox.SelectedValue;
            superchanger.Frame.FrameSurfaceTypeCode = (SurfaceTypeCode)frameSurfaceTypeGroup.SelectedValue;
            superchanger.Frame.FrameSupportSurfaceTypeCode = (SurfaceTypeCode)frameSupportSurfaceTypeGroup.SelectedValue;
            superchanger.Frame.BoltAssySurfaceTypeCode = (SurfaceTypeCode)boltAssySurfaceTypeGroup.SelectedValue;
            superchanger.Frame.LowerGuideBarSurfaceTypeCode = (SurfaceTypeCode)flowUnitGroupA.SelectedValue;
            superchanger.Frame.UpperGuideBarSurfaceTypeCode = (SurfaceTypeCode)flowSubUnitGroupB.SelectedValue;
            superchanger.Frame.FootPadSurfaceTypeCode = (SurfaceTypeCode)footPadSurfaceTypeGroup.SelectedValue;
            superchanger.Frame.FrameSurfaceColorCode = (SurfaceColorCode)frameSurfaceColorGroup.SelectedValue;
            superchanger.Frame.FrameSupportSurfaceColorCode = (SurfaceColorCode)frameSupportSurfaceColorGroup.SelectedValue;
            superchanger.Frame.LowerGuideBarSurfaceColorCode = (SurfaceColorCode)flowUnitGroupC.SelectedValue;
            superchanger.Frame.UpperGuideBarSurfaceColorCode = (SurfaceColorCode)flowSubUnitGroupA.SelectedValue;
            superchanger.Frame.FootPadSurfaceColorCode = (SurfaceColorCode)footPadSurfaceColorGroup.SelectedValue;
            superchanger.Frame.SupportTypeCode = (SupportTypeCode)frameSupportTypeGroup.SelectedValue;
            superchanger.Frame.PressureClassCode = (PressureClassCode)framePressureClassGroup.SelectedValue;
            superchanger.Frame.BoltDiameterCode = (BoltDiameterCode)boltDiameterGroup.SelectedValue;
            superchanger.Frame.BoltMatlCode = (MetalMatlCode)boltAssyMatlGroup.SelectedValue;
            superchanger.Frame.HasLowerGuideBar = flowCheckBox.Checked;
            superchanger.Frame.HasUpperGuideBar = flowSubCheckBox.Checked;
        }

        PlatePackAnswerAdapter platePack = model.Construction as PlatePackAnswerAdapter;
        if (platePack != null)
        {
            platePack.Shell.Depth = bellDepthControl.SelectedLength;
            platePack.Shell.Width = bellWidthControl.SelectedLength;
            platePack.Shell.MatlCode = (MetalMatlCode)bellUnitGroupB.SelectedValue;
            platePack.Shell.Length = bellLengthControl.SelectedLength;
            platePack.LeftCoverPlate.MatlCode = (MetalMatlCode)betaBox.SelectedValue;
            platePack.LeftCoverPlate.Thickness = gasketWidthControl.SelectedLength;
            platePack.RightCoverPlate.MatlCode = (MetalMatlCode)alphaBox.SelectedValue;
            platePack.RightCoverPlate.Thickness = weldLengthControl.SelectedLength;
        }

        SpiralDesign spiral = model.Construction as SpiralDesign;
        if (spiral != null)
        {
            // Each spiral option is written only when its box is checked. An unchecked box leaves
            // the model's existing value and flag as they were.
            if (optionCheckH.Checked)
            {
                // The combo's SelectedIndex, its item position, is stored rather than a selected
                // value.
                spiral.SpiralGroundingStrap = plateComboBox.SelectedIndex;
                spiral.IsSpiralGroundingStrap = true;
            }
            if (optionCheckG.Checked)
            {
                spiral.IsolierClips = frameComboBox.SelectedIndex;
                spiral.IsIsolierClips = true;
            }
            // Unlike the other spiral options, the nameplate flag is always written, including
            // false.
            spiral.IsSpiralCostomizedNameplate = optionCheckF.Checked;
            if (optionCheckE.Checked)
            {
                // The numeric input's decimal value is cast to int, which drops any fraction.
                spiral.SpiralDrying = (int)summaryNumericInput.Value;
                spiral.IsSpiralDrying = true;
            }
            if (optionCheckD.Checked)
            {
                spiral.AnchorBolts = shellComboBox.SelectedIndex;
                spiral.IsAnchorBolts = true;
            }
        }

        ModularSpwModel modular = model.Construction as ModularSpwModel;
        if (modular != null)
        {
            modular.IsUnitSupportAdded = optionCheckI.Checked;
            modular.IsPlateElbowAdded = optionCheckP.Checked;
            modular.IsShellElbowAdded = optionCheckO.Checked;
            modular.IsPlateReducerAdded = optionCheckN.Checked;
            modular.IsShellReducerAdded = optionCheckM.Checked;
            // A quantity is written only when its option is checked; otherwise the model keeps its
            // previous quantity.
            if (modular.IsPlateElbowAdded)
                modular.PlateElbowQty = (int)optionsNumericInput4.Value;
            if (modular.IsShellElbowAdded)
                modular.ShellElbowQty = (int)optionsNumericInput3.Value;
            if (modular.IsPlateReducerAdded)
                modular.PlateReduceQty = (int)optionsNumericInput2.Value;
            if (modular.IsShellReducerAdded)
                modular.ShellReducerQty = (int)optionsNumericInput1.Value;

            // If the first channel name of answer side 0 ends with the looked-up string, side 0 is
            // the shell and side 1 the plate. Otherwise the two are swapped, so plateSide is
            // always the other index.
            int shellSide = model.Answer.Sides[0].ChannelName.FirstOrDefault().EndsWith(StringTable.Get(10208)) ? 0 : 1;
            int plateSide = shellSide != 0 ? 0 : 1;

            // Classifies both fluids together, using the sum of the two side volumes.
            CeCategory combinedCategory = BuildCategory(model);
            ResolveModule(combinedCategory, model);
            // Each side is classified alone, with its own volume and the side input at the same
            // index.
            CeCategory shellCategory = ResolveCategory(model.Answer.Sides[shellSide], shellSide);
            CeCategory plateCategory = ResolveCategory(model.Answer.Sides[plateSide], plateSide);
            IxdeTec.Module shellModule = ResolveModule(shellCategory, model);
            IxdeTec.Module plateModule = ResolveModule(plateCategory, model);
            // The model stores the classifier's names for the categories and modules, not the enum
            // values.
            modular.PlateCeCategory = CeCategoryClassifier.CategoryName(plateCategory);
            modular.PlateCeModule = CeCategoryClassifier.ModuleName(plateModule);
            modular.ShellCeCategory = CeCategoryClassifier.CategoryName(shellCategory);
            modular.ShellCeModule = CeCategoryClassifier.ModuleName(shellModule);
        }

        // The model is converted before the client is opened, so the catch below does not cover a
        // failed conversion.
        HxRemoting.Output.v2.Output output = model.ToOutput();
        bool saved = false;
        // The binding follows the secure-binding setting, and the client targets the main window's
        // secondary endpoint.
        using (HxSizingProgramIOClient client = new HxSizingProgramIOClient(BindingFactory.CreateBinding(AppSettings.UseSecureBinding), MainWindow.SecondaryEndpoint))
        {
            try
            {
                // If opening or saving throws, SetBusy(false) is called on the parent main window,
                // a message is shown and the exception is reported. saved then stays false.
                try
                {
                    client.Open();
                    saved = client.SaveOutput(outputNumber, output);
                }
                catch (Exception ex)
                {
                    (MdiParent as MainWindow).SetBusy(false);
                    MessageBox.Show(StringTable.Get(24549), StringTable.Get(24647), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ErrorReporter.ReportExceptionWithSubject(ex, StringTable.Get(24659));
                }
            }
            finally
            {
                // A faulted WCF channel cannot be closed normally and Close would throw, so it is
                // aborted instead.
                if (client.State == CommunicationState.Faulted)
                    client.Abort();
                else
                    client.Close();
            }
        }

        // On failure the method returns before the title is changed.
        if (!saved)
        {
            MessageBox.Show(StringTable.Get(24805));
            return;
        }
        if (bulk)
        {
            // The output number is zero-padded to six digits, so 42 is shown as 000042.
            MessageBox.Show(string.Format(StringTable.Get(24679), outputNumber.ToString().PadLeft(6, '0')));
        }
        else
        {
            MessageBox.Show(string.Format(StringTable.Get(24764), outputNumber.ToString().PadLeft(6, '0')));
        }
        // The form title reflects the output number only after a successful save.
        this.Text = string.Format(StringTable.Get(13269), outputNumber.ToString().PadLeft(6, '0'));
    }

    /// <summary>
    /// Combines the inputs of side 0 and side 1 with the summed answer volume and the document's
    /// design pressure.
    /// </summary>
    private CeCategory BuildCategory(ModelOutput model)
    {
        return CeCategoryClassifier.ClassifyFluidPair(document.SideInputs[0].Fluid, document.SideInputs[0].MaxPressureDrop,
            document.SideInputs[1].Fluid, document.SideInputs[1].MaxPressureDrop,
            model.Answer.Sides[0].Volume + model.Answer.Sides[1].Volume,
            document.DesignPressure, false);
    }

    /// <summary>
    /// index selects the document side input that pairs with the given answer side.
    /// </summary>
    private CeCategory ResolveCategory(AnswerSideModel side, int index)
    {
        return CeCategoryClassifier.ClassifyByFluidGroup(document.SideInputs[index].Fluid, document.SideInputs[index].MaxPressureDrop,
            side.Volume, document.DesignPressure, false);
    }

    /// <summary>
    /// SEP, A and A1 map directly to modules of the same name. Any other category becomes B_D when
    /// the plate check passes and G when it does not. The model is used only for that check.
    /// </summary>
    private IxdeTec.Module ResolveModule(CeCategory category, ModelOutput model)
    {
        if (category == CeCategory.SEP)
            return IxdeTec.Module.SEP;
        if (category == CeCategory.A)
            return IxdeTec.Module.A;
        if (category == CeCategory.A1)
            return IxdeTec.Module.A1;
        if (ReportBuilder.IsPlateAcceptable(model, document, document.DesignPressure))
            return IxdeTec.Module.B_D;
        return IxdeTec.Module.G;
    }

    /// <summary>
    /// Returns alt when value is null. Otherwise it converts through Convert.ChangeType, which
    /// throws if the value cannot be converted. For example, "5" as int gives 5.
    /// </summary>
    private static T ConvertOrDefault<T>(object value, T alt) where T : IConvertible
    {
        if (value != null)
            return (T)Convert.ChangeType(value, typeof(T));
        else
            return alt;
    }

    /// <summary>
    /// Returns early in design mode so the designer does not run the data loading. The lists are
    /// only appended to, never cleared, so a second run would add duplicate entries.
    /// </summary>
    private void PopulateBindingLists(object sender, EventArgs e)
    {
        if (AppFlags.IsDesignMode)
            return;

        if (document.OutputNumber > 0)
        {
            this.Text = string.Format(StringTable.Get(13269), document.OutputNumber.ToString().PadLeft(6, '0'));
        }
        // When the setting matches, the parent window's language menu is shown and
        // OnBreakdownClick is attached. OnFormClosing detaches it again.
        if (AppSetting.Settings[StringTable.Get(24827)].MatchesValue(StringTable.Get(4018)))
        {
            (ParentForm as MainWindow).LanguageMenu.Visible = true;
            (ParentForm as MainWindow).LanguageMenu.Click += new EventHandler(OnBreakdownClick);
        }

        // These FlangeDescription members are static, so they apply to every instance, not just
        // this form's.
        FlangeDescription.Configuration = Settings;
        FlangeDescription.DefaultUnits = Units;
        FlangeDescription.Standard = Document.EngineeringStandard.Standard;
        FlangeDescription.Location = document.ProductionLocation;

        foreach (PlateThickness thickness in Settings.PlateThicknesses)
        {
            plateThicknessBindingList.Add(thickness);
        }
        // A material goes into every group list it belongs to, so it can appear in several. The
        // shell and both cover-plate lists receive every material regardless of group.
        foreach (MetalMatlCode matl in Settings.MetalMatlCodes)
        {
            if (matl.HasMetalGroup(MetalGroups.Plate))
            {
                plateMatlBindingList.Add(matl);
            }
            if (matl.HasMetalGroup(MetalGroups.GuideBar))
            {
                lowerGuideBarMatlBindingList.Add(matl);
                upperGuideBarMatlBindingList.Add(matl);
            }
            if (matl.HasMetalGroup(MetalGroups.Frame))
            {
                frameMatlBindingList.Add(matl);
            }
            if (matl.HasMetalGroup(MetalGroups.FrameSupport))
            {
                frameSupportMatlBindingList.Add(matl);
            }
            if (matl.HasMetalGroup(MetalGroups.Bolt))
            {
                boltAssyMatlBindingList.Add(matl);
            }
            if (matl.HasMetalGroup(MetalGroups.RollAssy))
            {
                rollerAssyMatlBindingList.Add(matl);
            }
            if (matl.HasMetalGroup(MetalGroups.FootPad))
            {
                footPadMatlBindingList.Add(matl);
            }
            shellMatlBindingList.Add(matl);
            leftCoverPlateMatlBindingList.Add(matl);
            rightCoverPlateMatlBindingList.Add(matl);
        }
        // Colors and surface types are not filtered; each one goes into all of its lists.
        foreach (SurfaceColorCode color in Settings.SurfaceColorCodes)
        {
            surfaceColorCodeBindingList.Add(color);
            frameSurfaceColorCodeBindingList.Add(color);
            frameSupportSurfaceColorCodeBindingList.Add(color);
            footPadSurfaceColorCodeBindingList.Add(color);
            lowerGuideBarAssySurfaceColorCodeBindingList.Add(color);
            upperGuideBarAssySurfaceColorCodeBindingList.Add(color);
            paintSurfaceColorCodeBindingList.Add(color);
        }
        foreach (SurfaceTypeCode surfaceType in Settings.SurfaceTypeCodes)
        {
            surfaceTypeBindingList.Add(surfaceType);
            frameSurfaceTypeBindingList.Add(surfaceType);
            frameSupportSurfaceTypeBindingList.Add(surfaceType);
            footPadSurfaceTypeBindingList.Add(surfaceType);
            lowerGuideBarSurfaceTypeBindingList.Add(surfaceType);
            upperGuideBarSurfaceTypeBindingList.Add(surfaceType);
            boltAssySurfaceTypeBindingList.Add(surfaceType);
            paintSurfaceTypeBindingList.Add(surfaceType);
        }
        foreach (SupportTypeCode supportType in Settings.SupportTypeCodes)
        {
            frameSupportTypeCodeBindingList.Add(supportType);
        }
        foreach (PressureClassCode pressureClass in Settings.PressureClassCodes)
        {
            framePressureClassBindingList.Add(pressureClass);
        }
        foreach (BoltDiameterCode boltDiameter in Settings.BoltDiameterCodes)
        {
            boltDiameterBindingList.Add(boltDiameter);
        }
        foreach (GasketMatlCode gasket in Settings.GasketMatlCodes)
        {
            side1GasketMatlBindingList.Add(gasket);
            side2GasketMatlBindingList.Add(gasket);
        }

        // Selections and option visibility are set only after every list has been filled.
        if (document != null)
        {
            LoadResistanceValues(document);
        }
        InitializeSelections();
        UpdateOptionVisibility();
    }

    /// <summary>
    /// Shows the context menu and grids only when the run type is Optimization or Rating and Rating
    /// or BackCalculation is enabled. The dimension grid and copy item also need Optimization with
    /// Rating enabled, while the notes grid and paste item need BackCalculation. Without
    /// BackCalculation the dimension grid is moved so its right edge lines up with the notes grid's
    /// right edge. In any other case the menu is removed and both grids are hidden, while the copy
    /// and paste items keep their visibility.
    /// </summary>
    private void UpdateOptionVisibility()
    {
        if (imperialUnits != null
            && (imperialUnits.RunType == RunType.Optimization || imperialUnits.RunType == RunType.Rating)
            && (AppSetting.IsRunTypeEnabled(RunType.Rating) || AppSetting.IsRunTypeEnabled(RunType.BackCalculation)))
        {
            modelList.ContextMenuStrip = contextMenu;
            dimensionGrid.Visible = imperialUnits.RunType == RunType.Optimization && AppSetting.IsRunTypeEnabled(RunType.Rating);
            copyMenuItem.Visible = imperialUnits.RunType == RunType.Optimization && AppSetting.IsRunTypeEnabled(RunType.Rating);
            notesGrid.Visible = AppSetting.IsRunTypeEnabled(RunType.BackCalculation);
            pasteMenuItem.Visible = AppSetting.IsRunTypeEnabled(RunType.BackCalculation);
            if (!AppSetting.IsRunTypeEnabled(RunType.BackCalculation))
            {
                dimensionGrid.Left = notesGrid.Right - dimensionGrid.Width;
            }
            return;
        }
        modelList.ContextMenuStrip = null;
        dimensionGrid.Visible = false;
        notesGrid.Visible = false;
    }

    /// <summary>
    /// Removes the handler added at load. This works because a new delegate with the same target
    /// and method compares equal to the one that was added. The menu is hidden, the static
    /// breakdown lists are reset to null, and then the base close runs.
    /// </summary>
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        (ParentForm as MainWindow).LanguageMenu.Click -= new EventHandler(OnBreakdownClick);
        (ParentForm as MainWindow).LanguageMenu.Visible = false;
        if (HeatExchangerCostReport.BreakDownLists != null)
        {
            HeatExchangerCostReport.BreakDownLists = null;
        }
        if (BreakDownReport.BreakDownList != null)
        {
            BreakDownReport.BreakDownList = null;
        }
        base.OnFormClosing(e);
    }
}
