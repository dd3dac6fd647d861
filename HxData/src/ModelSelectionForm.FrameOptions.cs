/*
 * Saves the current model input to a remote service, and rebuilds the form's option lists from a
 * set of selected models: channel combinations and types, flow diverters, frame materials and
 * types, and gasket materials. Each Set method follows the same shape. With models selected, it
 * gathers distinct values into HashSets and passes them with the target lists to
 * HeatExchangerForm.SyncItems or SyncItemsFiltered. With none, it clears the lists. Both paths end
 * by validating the related selector controls. The frame and gasket lists also depend on shared
 * form state: AllFramesCheckBox, filterByModelCheckBox, ProductionLocation and Certification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CustomForms;
using IxdeTec;
using HxData.Model;
using MetalMaterial = GuiMetalMatlCode;

public partial class ModelSelectionForm : PersistStateForm, IModelSelectionView
{
  #region Control Event Handlers

  /// <summary>
  /// Sends the model from BuildModel(true) to the remote IO service under inputId. Local state
  /// changes only after the call succeeds: the returned run number and id become SequenceValue and
  /// lastInputId, the title is marked clean, and the run-number settings are updated.
  /// </summary>
  private void SaveInputInfo(int inputId)
  {
    HxRemoting.Input.InputInfo inputInfo = new HxRemoting.Input.InputInfo();

    inputInfo.Input = BuildModel(true).CreateWrapper();
    inputInfo.inputType = 1;
    inputInfo.RunNumber = SequenceNumber;

    inputInfo.isPlateCoil = false;

    // A fluid staged for one side overwrites that side's fluid in the outgoing wrapper. Both
    // pending values are reset here, before the service call, so the override is consumed even if
    // the save below fails.
    if (ActiveFluid != null && PendingSideIndex != -1)
    {
      inputInfo.Input.Side[PendingSideIndex].Fluid = ActiveFluid;
      PendingSideIndex = -1;
      ActiveFluid = null;
    }

    inputInfo.InputId = inputId;
    inputInfo.UserName = CredentialStore.SharedInstance.UserName;
    inputInfo.AppVersion = new System.Version(AboutDialog.Version);

    HxRemoting.Input.InputInfo inputResponse;
    IxdeTec.HxSizingProgramIOService.HxSizingProgramIOClient client;
    // The inner finally disposes the client whether SaveInput returns or throws. The outer catch
    // covers both building the client and the call itself.
    try
    { client = new IxdeTec.HxSizingProgramIOService.HxSizingProgramIOClient(WcfBindingFactory.CreateHttpBinding(AppSettings2.UseSecureBinding), MainForm2.SecondaryEndpoint);
      try
      { inputResponse = client.SaveInput(inputInfo);}
      finally
      {
        if (client != null)
          ((IDisposable)client).Dispose();
      }
    }
    catch (Exception ex)
    { MessageBox.Show(Localizer.FormatCaption(ex.Message));
      // Returning here skips every update below, so sequence values, lastInputId, the dirty title
      // and the app settings keep their previous values.
      return;
    }

    // Only when inputId is zero is the sequence suffix reset to the current user name.
    if (inputId == 0)
    {
      SequenceSuffix = CredentialStore.SharedInstance.UserName;
    }

    SequenceValue = inputResponse.RunNumber;

    lastInputId = inputResponse.InputId;

    UpdateDirtyTitle(false);

    // The saved run number is stored, and the run-number-used flag is set back to false.
    AppSettings2.SetConductorIIIRunNumber(inputResponse.RunNumber);

    AppSettings2.SetRunNumberUsed(false);
  }

  /// <summary>
  /// Rebuilds TextItemsOne from the channel combination strings and TextItemsFour from the channel
  /// type strings of every selected model. An empty selection clears both lists instead.
  /// </summary>
  private void SetAvailableChnlCombos(IList<ModelComb> selectedModels)
  {
    if (selectedModels.Any())
    {
      // Both lists get a blank entry before syncing, so a blank choice stays available next to the
      // model-derived values.
      if (!TextItemsOne.Contains(""))
        TextItemsOne.Add("");
      if (!TextItemsFour.Contains(""))
        TextItemsFour.Add("");

      HashSet<string> availableChnlCombos = new HashSet<string>();
      HashSet<string> availableFlowTypes  = new HashSet<string>();

      foreach (ModelComb mc in selectedModels)
      {
        IEnumerable<ChnlCombination> cCombos = mc.GetChnlCombinations().Select(cc => cc.ChnlCombination);

        foreach (ChnlCombination cc in cCombos)
        {
          // Values repeat across models; for example, two models offering the same combination
          // string add it to the set once.
          if (!availableChnlCombos.Contains(cc.chnlCombination)) availableChnlCombos.Add(cc.chnlCombination);
          if (!availableFlowTypes.Contains(cc.chnlType)) availableFlowTypes.Add(cc.chnlType);
        }
      }

      Func<string, string, int> compareFunc = CompareWithBlank;

      HeatExchangerForm.SyncItemsFiltered(availableChnlCombos, IsBlankStringSecond, compareFunc, TextItemsOne);
      HeatExchangerForm.SyncItemsFiltered(availableFlowTypes,  IsBlankStringAlt, compareFunc, TextItemsFour);
    }
    else
    {
      TextItemsOne.Clear();
      TextItemsFour.Clear();
    }

    // Runs in both branches, with a null sender, so channel-type dependents react to the rebuilt
    // lists before SideOneSelector is validated.
    HandleChannelTypeChanged(null, EventArgs.Empty);

    SideOneSelector.ValidateChildren();
  }

  /// <summary>
  /// Collects flow diverter names only from models passing HasFlowDiverterConstant, and within
  /// those only from constants passing HasFlowDiverterId.
  /// </summary>
  private void SetAvailableFlowDiverters(IList<ModelComb> selectedModels)
  {
    if (selectedModels.Any())
    {
      HashSet<string> availableFlowDiverters = new HashSet<string>();

      foreach (ModelComb modelComb in selectedModels.Where(HasFlowDiverterConstant))
        foreach (FlowDiverter flowDiverter in modelComb.ChnlConstants.Where(HasFlowDiverterId).Select(cc => cc.FlowDiverter))
          if (!availableFlowDiverters.Contains(flowDiverter.flowDiverter))
            availableFlowDiverters.Add(flowDiverter.flowDiverter);

      // When models are selected but none yields a diverter, the list is cleared just as for an
      // empty selection.
      if (availableFlowDiverters.Count > 0)
      {
        if (!TextItemsFive.Contains(""))
          TextItemsFive.Add("");

        Func<string, string, int> compareFunc = CompareWithBlankReversed;

        HeatExchangerForm.SyncItemsFiltered(
          availableFlowDiverters,
          IsBlankString,
          compareFunc,
          TextItemsFive);
      }
      else
        TextItemsFive.Clear();
    }
    else
      TextItemsFive.Clear();

    UnitSelector.ValidateChildren();

    // The group's visibility follows whatever TextItemsFive holds after the sync or clear above.
    if (TextItemsFive.Count > 0)
      flowDiverterGroup.Visible = true;
    else
      flowDiverterGroup.Visible = false;
  }

  /// <summary>
  /// Fills the frame material and frame type lists, first making sure each holds an unknown
  /// placeholder. When AllFramesCheckBox is checked, only the placeholders are offered. Otherwise,
  /// models with frames contribute their qualifying frames, Maxchanger models without frames
  /// contribute placeholders, and other models without frames contribute shell materials.
  /// </summary>
  private void SetAvailableFrames(IList<Model> selectedModels)
  {
    if (0 < selectedModels.Count)
    {
      if (CoverItemsBindingList.Count(IsPlateSpecialFlag) == 0)
        CoverItemsBindingList.Add((MetalMaterial)new UnknownMetalMaterial());

      if (frameTypesBindingList.Count(IsFrameTypeSpecial) == 0)
        frameTypesBindingList.Add(new UnknownFrameType());

      HashSet<MetalMaterial> availableFrameMatls = new HashSet<MetalMaterial>();
      HashSet<IxdeTec.FrameType> availableFrameTypes = new HashSet<FrameType>();

      if (AllFramesCheckBox.Checked)
      {
        availableFrameMatls.Add((MetalMaterial)new UnknownMetalMaterial());
        availableFrameTypes.Add(new UnknownFrameType());
      }
      else
      {
        foreach (Model model in selectedModels)
        {
          if (model.ModelFrames.Count() > 0)
          {
            // A frame is kept only if it is produced at ProductionLocation and at least one of its
            // ratings carries Certification. Distinct drops frames reached through more than one
            // model frame.
            IEnumerable<Frame> modelFrames = model.ModelFrames
              .Where(mf => mf.Frame.HasProductionLocation(ProductionLocation) &&
                mf.Frame.FrameRatings.Any(fr => fr.HasEngineeringStandard(Certification)))
              .Select(mf => mf.Frame)
              .Distinct();

            // Narrows frames by pressure class for specific family and model pairs. For example, a
            // UX model 5 keeps only class U frames. A model matching none of these pairs is left
            // unfiltered.
            if (filterByModelCheckBox.Checked)
            {
              if (model.FamilyCode.Code == FamilyCodes.UX && model.model == 5)
                modelFrames = modelFrames.Where(f => f.PressureClassCode.Code == PressureClassCodes.U);

              if (model.FamilyCode.Code == FamilyCodes.GL && model.model == 13 ||
                  model.FamilyCode.Code == FamilyCodes.GX && model.model == 26 ||
                  model.FamilyCode.Code == FamilyCodes.GC && model.model == 26 ||
                  model.FamilyCode.Code == FamilyCodes.GC && model.model == 16 ||
                  model.FamilyCode.Code == FamilyCodes.GX && model.model == 42)
              {
                modelFrames = modelFrames.Where(f => f.PressureClassCode.Code == PressureClassCodes.H ||
                                                     f.PressureClassCode.Code == PressureClassCodes.N);
              }

              if ((model.FamilyCode.Code == FamilyCodes.GC && model.model == 52) ||
                  (model.FamilyCode.Code == FamilyCodes.GX && model.model == 51) ||
                  (model.FamilyCode.Code == FamilyCodes.GC && model.model == 54))
              {
                modelFrames = modelFrames.Where(f => f.PressureClassCode.Code == PressureClassCodes.N);
              }
            }

            foreach (Frame frame in modelFrames)
            {
              // The holder carries the frame so that MapFrameType can turn each of its assemblies
              // into a FrameType.
              FrameHolder holder = new FrameHolder();
              holder.frame = frame;

              if (!availableFrameMatls.Contains((MetalMaterial)frame.MetalMatlCode))
                availableFrameMatls.Add((MetalMaterial)frame.MetalMatlCode);

              IEnumerable<FrameType> curFrameAssies = frame.FrameAssies.Select(holder.MapFrameType);

              foreach (FrameType crrntFrameType in curFrameAssies)
                if (!availableFrameTypes.Contains(crrntFrameType))
                  availableFrameTypes.Add(crrntFrameType);
            }
          }
          else
          {
            if (model.FamilyCode.Code == FamilyCodes.Maxchanger)
            {
              // Placeholders are added only when no existing entry already passes the
              // IsPlateNqSpecial or IsFrameLh check.
              if (availableFrameMatls.Count(IsPlateNqSpecial) == 0)
                availableFrameMatls.Add((MetalMaterial)new UnknownMetalMaterial());

              if (availableFrameTypes.Count(IsFrameLh) == 0)
                availableFrameTypes.Add(new UnknownFrameType());
            }
            else
            {
              IEnumerable<MetalMatlCode> frameMatls
                = model.ModelShells.Where(ms => ms.HasProductionLocation(ProductionLocation))
                    .Select(ms => ms.MatlCode).Distinct();

              // Applies only when defaultOptionCheck is checked and the form is dirty. The case
              // labels return true and the default returns true only for m316L_SS, which is
              // already a case label, so exactly the three listed codes pass.
              if (defaultOptionCheck.Checked && IsDirty)
              {
                frameMatls = frameMatls.Where(ms =>
                {
                  switch (ms.Code)
                  {
                    case MetalMatlCodes.A216_GR_WCB_CS:
                    case MetalMatlCodes.P265GH:
                    case MetalMatlCodes.m316L_SS:
                      return true;
                    default:
                      return ms.Code == MetalMatlCodes.m316L_SS;
                  }
                }
                );
              }

              if (availableFrameTypes.Count(IsFrameLhAlt) == 0)
                availableFrameTypes.Add(new UnknownFrameType());

              foreach (MetalMatlCode frameMatl in frameMatls)
                if (!availableFrameMatls.Contains((MetalMaterial)frameMatl))
                  availableFrameMatls.Add((MetalMaterial)frameMatl);
            }
          }
        }
      }

      // The same kind of sync feeds each bound list from its collected set.
      HeatExchangerForm.SyncItems(availableFrameMatls, CoverItemsBindingList);
      HeatExchangerForm.SyncItems(availableFrameTypes, frameTypesBindingList);
    }
    else
    {
      frameTypesBindingList.Clear();
      CoverItemsBindingList.Clear();
    }

    ItemSelectorFour.ValidateChildren();
  }

  /// <summary>
  /// Builds one gasket material set, seeded with a default-constructed GasketMatlCode, and syncs it
  /// into both side lists.
  /// </summary>
  private void SetAvailableGasketMatls(IList<Model> selectedModels)
  {
    if (0 < selectedModels.Count)
    { HashSet<GasketMatlCode> availableGasketMatls = new HashSet<GasketMatlCode>();

      availableGasketMatls.Add(new GasketMatlCode());

      if (AllFramesCheckBox.Checked)
      {
        // First throws InvalidOperationException if no code in
        // ProcessStateInstance.GasketMatlCodes passes IsNaGasket.
        availableGasketMatls.Add(ProcessStateInstance.GasketMatlCodes.First(IsNaGasket));
      }
      else
      {
        foreach (Model model in selectedModels)
        {
          IEnumerable<GasketMatlCode> modelGasketMatls = model.ModelGaskets
            .Where(mg => mg.HasProductionLocation(ProductionLocation))
            .Select(mg => mg.MatlCode);

            if (filterByModelCheckBox.Checked)
            {
              // The model filter keeps only EPDM and NBR. A GC model 54 is then cut down further
              // to NBR alone.
              modelGasketMatls = modelGasketMatls.Where(
                g => g.Code == GasketMatlCodes.EPDM ||
                     g.Code == GasketMatlCodes.NBR);

              if (model.FamilyCode.Code == FamilyCodes.GC && model.model == 54)
                modelGasketMatls = modelGasketMatls.Where(g => g.Code == GasketMatlCodes.NBR);
          }

          foreach (GasketMatlCode crrntGasketMatl in modelGasketMatls)
            if (!availableGasketMatls.Contains(crrntGasketMatl))
              availableGasketMatls.Add(crrntGasketMatl);
        }
      }

      HeatExchangerForm.SyncItems(availableGasketMatls, side1GasketMatlsBindingList, side2GasketMatlsBindingList);
      if (CurrentRunType == Common.RunType.Optimization)
      {
        // Check to see if EPDM_LP or NBR_LP material selection exists in this available gasket collection,
        // if not, remove. For optimization screen only (465067)
        bool epdmlinerplate1materialExists = false, nbrlinerplate1materialExists = false,
          epdmlinerplate2materialExists = false, nbrlinerplate2materialExists = false;
        GasketMatlCode epdmlinerplatematerial1 = new GasketMatlCode(), nbrlinerplatematerial1 = new GasketMatlCode(),
          epdmlinerplatematerial2 = new GasketMatlCode(), nbrlinerplatematerial2 = new GasketMatlCode();
        // Each loop records the last item matching each liner plate code. Removal waits until
        // after the loop so the list is not modified while it is being enumerated, and at most one
        // item per code is removed from each side.
        foreach (GasketMatlCode gmc in side1GasketMatlsBindingList)
        {
          if (gmc.Code == GasketMatlCodes.EPDM_LP)
          {
            epdmlinerplate1materialExists = true;
            epdmlinerplatematerial1 = gmc;
          }
          if (gmc.Code == GasketMatlCodes.NBR_LP)
          {
            nbrlinerplate1materialExists = true;
            nbrlinerplatematerial1 = gmc;
          }
        }
        if (epdmlinerplate1materialExists)
          side1GasketMatlsBindingList.Remove(epdmlinerplatematerial1);
        if (nbrlinerplate1materialExists)
          side1GasketMatlsBindingList.Remove(nbrlinerplatematerial1);

        foreach (GasketMatlCode gmc in side2GasketMatlsBindingList)
        {
          if (gmc.Code == GasketMatlCodes.EPDM_LP)
          {
            epdmlinerplate2materialExists = true;
            epdmlinerplatematerial2 = gmc;
          }
          if (gmc.Code == GasketMatlCodes.NBR_LP)
          {
            nbrlinerplate2materialExists = true;
            nbrlinerplatematerial2 = gmc;
          }
        }
        if (epdmlinerplate2materialExists)
          side2GasketMatlsBindingList.Remove(epdmlinerplatematerial2);
        if (nbrlinerplate2materialExists)
          side2GasketMatlsBindingList.Remove(nbrlinerplatematerial2);

      }
    }
    else
    { side1GasketMatlsBindingList.Clear();
      side2GasketMatlsBindingList.Clear();
    }

    // Both gasket selectors are validated after either branch, so their current selections are
    // checked against the rebuilt lists.
    ItemSelectorTwelve.ValidateChildren();
    ItemSelectorEight.ValidateChildren();
  }

  #endregion
}
