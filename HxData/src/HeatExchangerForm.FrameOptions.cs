/*
 * Builds the remote save request for the current calculation and refreshes this form's option
 * lists from a list of selected models. The option lists are channel combinations and channel
 * types, flow diverters, frame materials and support types, and per-side gasket materials. Each
 * Set method gathers distinct values from the models into a HashSet, hands them to SyncItems or
 * SyncItemsFiltered along with the bound lists, then calls ValidateChildren on a related control.
 * An empty model selection clears the lists instead. IncludeHeaderCheck and PressureFilterCheck
 * change which frame and gasket values are gathered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CustomForms;
using HxData.Model;
using IxdeTec;
using IxdeTec.HxSizingProgramIOService;
using HxRemoting.Input;
using ChnlCombination = HxData.Model.ChnlCombination;
using FrameType = IxdeTec.FrameType;

public partial class HeatExchangerForm : PersistStateForm, IConversionView
{
    /// <summary>
    /// Sends the current calculation to the IO service and, only if the call succeeds, adopts the
    /// run number and input id that the service returns. The argument goes into InputId, while the
    /// record's own inputType field is set to 1 here.
    /// </summary>
    void SaveInput(int inputType)
    {
        InputInfo inputInfo = new InputInfo
                                  {
                                      AppVersion = new Version(AboutDialog.Version),
                                      UserName = CredentialStore.SharedInstance.UserName,
                                      isPlateCoil = false,
                                      RunNumber = runNumber,
                                      Input = CurrentCalculation.ToInput(),
                                      InputId = inputType,
                                      inputType = 1
                                  };

        // A pending fluid override needs both a fluid and an index other than -1. It replaces the
        // fluid of that side in the outgoing input and is then cleared, so it applies to one save
        // only.
        if (ActiveFluid != null && ActiveFluidIndex != -1)
        {
            inputInfo.Input.Side[ActiveFluidIndex].Fluid = ActiveFluid;
            ActiveFluid = null;
            ActiveFluidIndex = -1;
        }

        InputInfo savedInput;
        try
        {
            // A new client is created for each save and disposed by the using block. Its binding
            // is secure or not according to AppSettings2.UseSecureBinding.
            using (HxSizingProgramIOClient ioClient = new HxSizingProgramIOClient(WcfBindingFactory.CreateHttpBinding(AppSettings2.UseSecureBinding), MainForm2.SecondaryEndpoint))
            {
                savedInput = ioClient.SaveInput(inputInfo);
            }
        }
        catch (Exception ex)
        {
            // Any failure shows the translated message and returns before the fields, title or
            // settings below are touched, so the previous run number and dirty state stay in
            // place.
            MessageBox.Show(Labels.Translate(ex.Message));
            return;
        }

        // For input type 0 the current file name becomes the user name.
        if (inputType == 0)
        {
            currentFileName = CredentialStore.SharedInstance.UserName;
        }
        // The values come from the record the service returned, not from the local request, so any
        // run number the server assigned is the one shown and stored.
        DisplayedNumber = savedInput.RunNumber;
        inputId = savedInput.InputId;
        UpdateDirtyTitle(false);
        AppSettings2.SetConductorIIIRunNumber(savedInput.RunNumber);
        AppSettings2.SetRunNumberUsed(false);
    }

    void SetAvailableChnlCombos(IList<ModelComb> selectedModels)
    {
        // The StringTable entry 70210 is added to both lists at most once, before syncing, so it
        // is present whenever at least one model is selected.
        if (selectedModels.Any())
        {
            if (!StandardItems.Contains(StringTable.GetText2(70210)))
            {
                StandardItems.Add(StringTable.GetText2(70210));
            }
            if (!BatchItems.Contains(StringTable.GetText2(70210)))
            {
                BatchItems.Add(StringTable.GetText2(70210));
            }

            HashSet<string> chnlCombs = new HashSet<string>();
            HashSet<string> chnlTypes = new HashSet<string>();

            foreach (ModelComb selectedModel in selectedModels)
            {
                // GetChnlCombinations is called with null. The combination string and the channel
                // type of each result are collected separately, so two models that share a value
                // contribute it once.
                var chnlCombsWithSearchIntervalMatch = from cc in selectedModel.GetChnlCombinations(null)
                                                       select cc.ChnlCombination;
                foreach (ChnlCombination chnlComb in chnlCombsWithSearchIntervalMatch)
                {
                    if (!chnlCombs.Contains(chnlComb.chnlCombination))
                        chnlCombs.Add(chnlComb.chnlCombination);
                    if (!chnlTypes.Contains(chnlComb.chnlType))
                        chnlTypes.Add(chnlComb.chnlType);
                }
            }
            // Combinations are synced into StandardItems and types into BatchItems. Each call
            // passes a different predicate but the same comparer.
            SyncItemsFiltered(chnlCombs, IsPlaceholderText, CompareNonEmptyFirst, new IList<string>[] { StandardItems });
            SyncItemsFiltered(chnlTypes, IsBlankText, CompareNonEmptyFirst, new IList<string>[] { BatchItems });
        }
        else
        {
            // With no models, both lists are emptied, including the 70210 entry.
            StandardItems.Clear();
            BatchItems.Clear();
        }
        // Both branches then call WhenReviewingValues with a null sender and revalidate ChnlPanel,
        // so dependent values are rechecked against the new lists.
        WhenReviewingValues(null, EventArgs.Empty);
        ChnlPanel.ValidateChildren();
    }

    void SetAvailableFlowDiverters(IList<ModelComb> selectedModels)
    {
        if (selectedModels.Any())
        {
            HashSet<string> flowDiverters = new HashSet<string>();
            // Only models passing HasAnyFlowDiverter are searched, and within them only channel
            // constants passing HasFlowDiverterId. Each diverter string is kept once.
            var selectModelsWithChnlConstants = from m in selectedModels
                where HasAnyFlowDiverter(m)
                select m;
            foreach (ModelComb mc in selectModelsWithChnlConstants)
            {
                var matchingChnlConstants = from cc in mc.ChnlConstants
                    where HasFlowDiverterId(cc)
                    select cc.FlowDiverter;
                foreach (FlowDiverter flowDiverter in matchingChnlConstants)
                {
                    if (!flowDiverters.Contains(flowDiverter.flowDiverter))
                        flowDiverters.Add(flowDiverter.flowDiverter);
                }
            }

            // The 70210 entry is added only when at least one diverter was found. Otherwise the
            // list is cleared, which also hides the group below.
            if (flowDiverters.Count > 0)
            {
                if (!flowDiverterList.Contains(StringTable.GetText2(70210)))
                {
                    flowDiverterList.Add(StringTable.GetText2(70210));
                }
                SyncItemsFiltered(flowDiverters, IsBlankValue, CompareNonEmptyReverse, new IList<string>[] { flowDiverterList });
            }
            else
            {
                flowDiverterList.Clear();
            }
        }
        else
        {
            flowDiverterList.Clear();
        }
        flowDiverterPanel.ValidateChildren();

        // Group visibility follows the final list count. For example, selected models with no
        // diverters leave the count at 0 and the group hidden.
        if (flowDiverterList.Count > 0)
        {
            flowDiverterGroup.Visible = true;
        }
        else
        {
            flowDiverterGroup.Visible = false;
        }
    }

    void SetAvailableFrames(IList<Model> selectedModels)
    {
        // With no models, both frame lists are cleared and ShellThicknessBox is revalidated before
        // returning.
        if (selectedModels.Count <= 0)
        {
            frameTypeItems.Clear();
            metalMatlList.Clear();
            ShellThicknessBox.ValidateChildren();
            return;
        }

        // A default metal material and a default frame type are added to the bound lists when no
        // existing entry matches IsNullNl or IsFrameTypeNull, so each list keeps one default
        // entry.
        if (metalMatlList.Count(IsNullNl) == 0)
        {
            metalMatlList.Add((GuiMetalMatlCode)(MetalMatlCode)new MetalMaterialDefault());
        }
        if (frameTypeItems.Count(IsFrameTypeNull) == 0)
        {
            frameTypeItems.Add(new FrameTypeDefault());
        }

        HashSet<GuiMetalMatlCode> frameMatls = new HashSet<GuiMetalMatlCode>();
        HashSet<FrameType> supportTypes = new HashSet<FrameType>();

        // With IncludeHeaderCheck checked, the model data is ignored and only the two defaults are
        // offered.
        if (IncludeHeaderCheck.Checked)
        {
            frameMatls.Add((GuiMetalMatlCode)(MetalMatlCode)new MetalMaterialDefault());
            supportTypes.Add(new FrameTypeDefault());
        }
        else
        {
            foreach (var model in selectedModels)
            {
                if (model.ModelFrames.Count > 0)
                {
                    // A frame qualifies when it has the current ProductionLocation and at least
                    // one rating with the current Certification. Distinct drops frames that
                    // several model frames share.
                    var matchingFrames = from mf in model.ModelFrames
                                         where mf.Frame.HasProductionLocation(ProductionLocation) &&
                                               mf.Frame.FrameRatings.Any(
                                                   fr => fr.HasEngineeringStandard(Certification))
                                         select mf.Frame;

                    matchingFrames = matchingFrames.Distinct();

                    // The queries are deferred. The pressure-class filters below are chained onto
                    // them and run only when the foreach enumerates the frames. Family and model
                    // pairs not listed here keep every pressure class.
                    if (PressureFilterCheck.Checked)
                    {
                        // All HX type of Frames are valid U-frames
                        if (model.FamilyCode.Code == FamilyCodes.UX && model.model == 5)
                        {
                            // UX model 5 keeps only U-class frames.
                            matchingFrames = matchingFrames.Where(f => f.PressureClassCode.Code == PressureClassCodes.U);
                        }

                        if (model.FamilyCode.Code == FamilyCodes.GL && model.model == 13 ||
                            model.FamilyCode.Code == FamilyCodes.GX && model.model == 26 ||
                            model.FamilyCode.Code == FamilyCodes.GC && model.model == 26 ||
                            model.FamilyCode.Code == FamilyCodes.GC && model.model == 16 ||
                            model.FamilyCode.Code == FamilyCodes.GX && model.model == 42)
                        {
                            // GL 13, GX 26, GC 26, GC 16 and GX 42 keep H- or N-class frames.
                            matchingFrames = matchingFrames.Where(f => f.PressureClassCode.Code == PressureClassCodes.H || f.PressureClassCode.Code == PressureClassCodes.N);
                        }

                        // All type 51 frames are valid N frames 
                        if (model.FamilyCode.Code == FamilyCodes.GC && model.model == 51 ||
                            model.FamilyCode.Code == FamilyCodes.GX && model.model == 51 ||
                            model.FamilyCode.Code == FamilyCodes.GC && model.model == 54)
                        {
                            // GC 51, GX 51 and GC 54 keep only N-class frames.
                            matchingFrames = matchingFrames.Where(f => f.PressureClassCode.Code == PressureClassCodes.N);
                        }
                    }

                    foreach (Frame matchingFrame in matchingFrames)
                    {
                        if (!frameMatls.Contains((GuiMetalMatlCode)matchingFrame.MetalMatlCode))
                            frameMatls.Add((GuiMetalMatlCode)matchingFrame.MetalMatlCode);
                        // Each frame assembly yields a FrameType that pairs the assembly's support
                        // type with the pressure class of its frame. The Contains check depends on
                        // how FrameType compares equal.
                        var frameTypes = from f in matchingFrame.FrameAssies select new FrameType{ SupportType = f.SupportTypeCode, PressureClass = matchingFrame.PressureClassCode };
                        foreach (FrameType frameType in frameTypes)
                        {
                            if (!supportTypes.Contains(frameType))
                                supportTypes.Add(frameType);
                        }
                    }
                }
                else if (model.FamilyCode.Code == FamilyCodes.Maxchanger)
                {
                    // A Maxchanger model without model frames adds the default material and
                    // support type, each only if no existing entry matches IsNlNotNull or
                    // IsGlueFrame.
                    if (frameMatls.Count(IsNlNotNull) == 0)
                    {
                        frameMatls.Add((GuiMetalMatlCode)(MetalMatlCode)new MetalMaterialDefault());
                    }
                    if (supportTypes.Count(IsGlueFrame) == 0)
                    {
                        supportTypes.Add(new FrameTypeDefault());
                    }
                }
                else
                {
                    // Other models without frames take their materials from shells at the current
                    // production location. A default support type is added if none matches
                    // IsGlueFrameType.
                    var matchingShells = model.ModelShells.Where(ms => ms.HasProductionLocation(ProductionLocation));
                    var matchingMetals = matchingShells.Select(ms => ms.MatlCode).Distinct();
                    if (supportTypes.Count(IsGlueFrameType) == 0)
                    {
                        supportTypes.Add(new FrameTypeDefault());
                    }

                    foreach (MetalMatlCode matchingMetal in matchingMetals) //use shells to get previous metals
                    {
                        if (!frameMatls.Contains((GuiMetalMatlCode)matchingMetal))
                            frameMatls.Add((GuiMetalMatlCode)matchingMetal);
                    }
                }
            }
        }

        // Both sets are synced only after all models are processed, so a value from any one model
        // is enough to list it.
        SyncItems(frameMatls, new IList<GuiMetalMatlCode>[] { metalMatlList });
        SyncItems(supportTypes, new IList<FrameType>[] { frameTypeItems });
        ShellThicknessBox.ValidateChildren();
    }

    void SetAvailableGasketMatls(IList<Model> selectedModels)
    {
        GasketMatlCode epdmGasketMatlCode, nbrGasketMatlCode;
        bool side1EPDMHTConverted, side1NBRHTConverted, side2EPDMHTConverted, side2NBRHTConverted;

        if (selectedModels.Count <= 0)
        {
            side1GasketMatlsBindingList.Clear();
            side2GasketMatlsBindingList.Clear();
            PassCountBox.ValidateChildren();
            TubeLengthBox.ValidateChildren();
            return;
        }

        // A new, blank GasketMatlCode is always in the set, so both side lists keep that entry
        // when models are selected.
        HashSet<GasketMatlCode> gasketMatlCodes = new HashSet<GasketMatlCode>();
        gasketMatlCodes.Add(new GasketMatlCode());

        bool includeHeader = IncludeHeaderCheck.Checked;
        if (includeHeader)
        {
            // With the header included, only the first material matching IsNaMaterial is added.
            // First throws InvalidOperationException if dataProvider has no such material.
            gasketMatlCodes.Add(dataProvider.GasketMatlCodes.First(IsNaMaterial));
        }
        else
        {
            foreach (var model in selectedModels)
            {
                var matchingGaskets =
                    model.ModelGaskets
                        .Where(mg => mg.HasProductionLocation(ProductionLocation))
                        .Select(mg => mg.MatlCode);
                if (PressureFilterCheck.Checked)
                {
                    // With PressureFilterCheck checked, each model contributes only EPDM and NBR
                    // gaskets.
                    matchingGaskets = matchingGaskets.Where(g => g.Code == GasketMatlCodes.EPDM || g.Code == GasketMatlCodes.NBR);
                }
                foreach (GasketMatlCode matchingGasket in matchingGaskets)
                {
                    if (!gasketMatlCodes.Contains(matchingGasket))
                    {
                        gasketMatlCodes.Add(matchingGasket);
                    }
                }
            }
        }

        // Both sides are synced from the same set. The later removals differ per side only through
        // what each list already held.
        SyncItems(gasketMatlCodes, new IList<GasketMatlCode>[] { side1GasketMatlsBindingList, side2GasketMatlsBindingList });

        // For optimization runs, the EPDM_LP and NBR_LP entries are removed from each side list.
        // They are found first and removed after the loop, because removing an item while a
        // foreach runs over the list would throw.
        if (ThreadSafeRunType == Common.RunType.Optimization)
        {
            // get the stuff we don't want
            epdmGasketMatlCode = new GasketMatlCode();
            nbrGasketMatlCode = new GasketMatlCode();
            side1EPDMHTConverted = side1NBRHTConverted = side2EPDMHTConverted = side2NBRHTConverted = false;

            foreach (var item in side1GasketMatlsBindingList)
            {
                if (item.Code == GasketMatlCodes.EPDM_LP)
                {
                    side1EPDMHTConverted = true;
                    epdmGasketMatlCode = item;
                }
                if (item.Code == GasketMatlCodes.NBR_LP)
                {
                    side1NBRHTConverted = true;
                    nbrGasketMatlCode = item;
                }
            }
            if (side1EPDMHTConverted)
            {
                side1GasketMatlsBindingList.Remove(epdmGasketMatlCode);
            }
            if (side1NBRHTConverted)
            {
                side1GasketMatlsBindingList.Remove(nbrGasketMatlCode);
            }

            // Side 2 reuses the two item variables but has its own flags, so a side-1 match never
            // causes a side-2 removal.
            foreach (var item in side2GasketMatlsBindingList)
            {
                if (item.Code == GasketMatlCodes.EPDM_LP)
                {
                    side2EPDMHTConverted = true;
                    epdmGasketMatlCode = item;
                }
                if (item.Code == GasketMatlCodes.NBR_LP)
                {
                    side2NBRHTConverted = true;
                    nbrGasketMatlCode = item;
                }
            }
            if (side2EPDMHTConverted)
                side2GasketMatlsBindingList.Remove(epdmGasketMatlCode);
            if (side2NBRHTConverted)
                side2GasketMatlsBindingList.Remove(nbrGasketMatlCode);
        }

        // PassCountBox and TubeLengthBox are revalidated after every non-empty refresh, just as on
        // the early return for an empty selection.
        PassCountBox.ValidateChildren();
        TubeLengthBox.ValidateChildren();
    }
}
