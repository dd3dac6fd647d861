/*
 * Event handlers plus small predicate, selector and comparer helpers for the heat-exchanger form,
 * most of them static so they can be passed to LINQ, List.Exists or sort calls. Measurement
 * controls are cleared when HasCustomForeColor is true and recomputed from ComputeArea or
 * ComputeLength when it is false, while filter and view changes both go through RefreshOutputs.
 * LoadModelsFromFile reads an XML list of serialized model combinations, may pass the text through
 * LicenseText first, and adds each entry that does not match duplicateModels to the tree. The
 * ModelComb filters split combinations by obsolete, alpha, beta and DRARETRA flags, and the nested
 * classes hold state for filters that need the form's ProductionLocation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using CustomCommon.Conversion;
using CustomForms;
using Fluids;
using HxData.Model;
using FrameType = IxdeTec.FrameType;
using SerializedModelComb = IxdeTec.LiteWeight.Serialize.ModelComb;

public partial class HeatExchangerForm : PersistStateForm, IConversionView
{
    /// <summary>
    /// When HasCustomForeColor is true, the control that raised the event is focused and its
    /// colour, font and text go back to the control defaults, so the user starts typing in an
    /// empty, normally styled field.
    /// </summary>
    private void OnLengthControlReset(object sender, EventArgs e)
    {
        if (HasCustomForeColor(sender as MeasurementUserControl))
        {
            (sender as MeasurementUserControl).Focus();
            (sender as MeasurementUserControl).ForeColor = Control.DefaultForeColor;
            (sender as MeasurementUserControl).Font = Control.DefaultFont;
            (sender as MeasurementUserControl).Text = "";
        }
    }

    /// <summary>
    /// Same reset as OnLengthControlReset, applied to whichever control raised the area reset.
    /// </summary>
    private void OnAreaControlReset(object sender, EventArgs e)
    {
        if (HasCustomForeColor(sender as MeasurementUserControl))
        {
            (sender as MeasurementUserControl).Focus();
            (sender as MeasurementUserControl).ForeColor = Control.DefaultForeColor;
            (sender as MeasurementUserControl).Font = Control.DefaultFont;
            (sender as MeasurementUserControl).Text = "";
        }
    }

    private void OnAreaControlChanged(object sender, EventArgs e)
    {
        // Recomputes only when the sender has default colouring; HideMeasurementDefaults runs on
        // areaControl before ComputeArea's result is written to SelectedArea.
        if (!HasCustomForeColor(sender as MeasurementUserControl))
        {
            HideMeasurementDefaults(areaControl);
            areaControl.SelectedArea = ComputeArea();
        }
    }

    private void OnLengthControlChanged(object sender, EventArgs e)
    {
        // Mirrors OnAreaControlChanged for length: defaults are hidden on lengthControl before
        // ComputeLength's result is assigned.
        if (!HasCustomForeColor(sender as MeasurementUserControl))
        {
            HideMeasurementDefaults(lengthControl);
            lengthControl.SelectedLength = ComputeLength();
        }
    }

    private void OnLinkLabelClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // Passes clearLink to formController.ShowDropDown, whichever link in the label was
        // clicked.
        formController.ShowDropDown(clearLink);
    }

    private static Boolean IsShownOnGui(EngineeringStandard es)
    {
        return es.ShowOnGUI;
    }

    private static Boolean HasLowFamilyCode(Model m)
    {
        // True when the numeric family code is below 30, so 29 passes and 30 does not.
        return m.FamilyCode.code < 30;
    }

    private void OnFilterChanged(object sender, EventArgs e)
    {
        // Filter and view changes keep no state of their own; all output recomputation happens in
        // RefreshOutputs.
        RefreshOutputs();
    }

    private void OnViewChanged(object sender, EventArgs e)
    {
        RefreshOutputs();
    }

    private static int GetPerformanceBit(PerformanceFactor pf)
    {
        return pf.bit;
    }

    /// <summary>
    /// Keeps AutoSizeCheck on while ShowNotesCheck is on: if notes are shown and auto size is off,
    /// auto size is switched on. This handler never switches auto size off.
    /// </summary>
    private void EnsureDefaultChecked(object sender, EventArgs e)
    {
        if (!AutoSizeCheck.Checked)
        {
            if (ShowNotesCheck.Checked)
                AutoSizeCheck.Checked = true;
        }
    }

    private Boolean HasModelControl(ModelComb m)
    {
        // A combination passes only when its model has a model control for the form's current
        // ProductionLocation.
        return (m.Model.GetModelControl(ProductionLocation) != null);
    }

    private static String GetNominalModel(ModelComb m)
    {
        return m.nominalModel;
    }

    /// <summary>
    /// This needs a model that is not DRARETRA, not obsolete and in neither alpha nor beta testing.
    /// </summary>
    private static Boolean IsSelectableAlphaOnly(ModelComb m)
    {
        // Example: all four flags false gives true, and setting any one of them to true gives
        // false.
        return (!(m.IsDRARETRA || m.IsObsolete) && !m.IsAlphaTesting && !m.IsBetaTesting);
    }

    /// <summary>
    /// This needs an DRARETRA model that is not obsolete and in neither alpha nor beta testing.
    /// </summary>
    private static Boolean IsSelectableNonAlpha(ModelComb m)
    {
        // A comb that is not obsolete and in no test phase satisfies exactly one of this and
        // IsSelectableAlphaOnly, depending only on IsDRARETRA.
        return (m.IsDRARETRA && !m.IsObsolete && !m.IsAlphaTesting && !m.IsBetaTesting);
    }

    private static Boolean IsObsoleteModelComb(ModelComb m)
    {
        return m.IsObsolete;
    }

    private static Boolean IsAlphaTestingActive(ModelComb m)
    {
        // Alpha takes precedence, so a comb flagged both alpha and beta falls here.
        return (!m.IsObsolete && m.IsAlphaTesting);
    }

    private static Boolean IsBetaTestingOnly(ModelComb m)
    {
        // Excluding alpha combs puts each non-obsolete comb in testing under exactly one of alpha
        // or beta.
        return (!m.IsObsolete && !m.IsAlphaTesting && m.IsBetaTesting);
    }

    private static Boolean IsDuplicateComb(ModelComb m)
    {
        return m.IsDuplicate;
    }

    private Boolean HasProductionModelControl(ModelComb m)
    {
        return (m.Model.GetModelControl(ProductionLocation) != null);
    }

    private static String GetNominalModelName(ModelComb m)
    {
        return m.nominalModel;
    }

    private static Boolean IsSelectableDraretra(ModelComb m)
    {
        // Same test as IsSelectableAlphaOnly: true only for a non-DRARETRA comb that is not
        // obsolete and in no test phase.
        return (!(m.IsDRARETRA || m.IsObsolete) && !m.IsAlphaTesting && !m.IsBetaTesting);
    }

    private static Boolean IsSelectableNonDraretra(ModelComb m)
    {
        // Same test as IsSelectableNonAlpha: IsDRARETRA must be true and the other three flags
        // false.
        return (m.IsDRARETRA && !m.IsObsolete && !m.IsAlphaTesting && !m.IsBetaTesting);
    }

    private static Model GetModelOfWrapper(CalculationCase mc)
    {
        return mc.ModelComb.Model;
    }

    private void ResetDisplay(object state)
    {
        // The object parameter gives this method the shape of one-argument callback delegates; the
        // state is ignored and RefreshDisplay is always called with false.
        RefreshDisplay(false);
    }

    private Boolean LoadModelsFromFile(string fileName)
    {
        // An empty name returns false without a message. Read or parse failures and an empty
        // result return false with a message. Otherwise the method returns true, even when every
        // entry was skipped.
        if (fileName.Length <= 0)
            return false;

        List<SerializedModelComb> models = null;
        try
        {
            string text;
            // The whole file is read first so the text can be transformed by LicenseText before
            // XML parsing.
            using (StreamReader reader = new StreamReader(fileName))
            {
                text = reader.ReadToEnd();
            }
            // ResolveValue replaces the text only when CheckFlag accepts it; other text is parsed
            // as read.
            if (LicenseText.CheckFlag(text))
                text = LicenseText.ResolveValue(text);

            using (XmlReader xmlReader = XmlReader.Create(new StringReader(text)))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<SerializedModelComb>));
                // If the reader is not on an element this serializer accepts, models stays null
                // and the empty-result message below is shown instead of an exception.
                if (serializer.CanDeserialize(xmlReader))
                    models = (List<SerializedModelComb>)serializer.Deserialize(xmlReader);
            }
        }
        catch (Exception ex)
        {
            // Any exception from reading, resolving or deserializing is reported and also shown to
            // the user, and loading stops.
            ErrorReporter.Report(ex, StringTable.GetText2(72012));
            MessageBox.Show(string.Format(StringTable.GetText2(72045), fileName), StringTable.GetText2(72091));
            return false;
        }

        // Covers both an unaccepted root (null) and a list with no entries.
        if (models == null || models.Count <= 0)
        {
            MessageBox.Show(string.Format(StringTable.GetText2(72104), Path.GetFileName(fileName)), StringTable.GetText2(72137));
            return false;
        }

        for (int i = 0; i < models.Count; i++)
        {
            // A fresh context per entry carries the source comb into the MatchesSourceComb
            // predicate used by Exists; entries that match duplicateModels are not loaded.
            DuplicateCombFilterContext context = new DuplicateCombFilterContext();
            context.SourceComb = models[i];
            if (!duplicateModels.Exists(context.MatchesSourceComb))
                LoadModelIntoTree(SerializedModelComb.GetDuplicateModelComb(dataProvider, context.SourceComb));
        }
        return true;
    }

    private static Boolean IsBasePerformanceFactor(PerformanceFactor pf)
    {
        // The mask must equal 1 exactly, so a factor with mask 3 does not match even though bit 1
        // is set; the description must equal string-table entry 72149.
        return pf.description == StringTable.GetText2(72149) && pf.productionLocationBitMask == 1;
    }

    private static double GetPerformanceMargin(PerformanceFactor pf)
    {
        return pf.margin;
    }

    private static double[] GetCachedValues(Dictionary<CalculationCase, double[]> cache, CalculationCase key)
    {
        double[] values = new double[0];
        cache.TryGetValue(key, out values);
        return values;
    }

    private static ValuePair<CalculationCase, double> CreateDiameterPair(CalculationCase calculationCase)
    {
        // The port diameter of the first channel constant is converted to metres, so values from
        // different combinations compare in one unit.
        return new ValuePair<CalculationCase, double>(calculationCase, calculationCase.ModelComb.ChnlConstants.FirstOrDefault().PortDiameter.Convert(Measurements.LengthType.Meter));
    }

    private static CalculationCase GetModelOfPair(ValuePair<CalculationCase, double> pair)
    {
        return pair.First;
    }

    private static Boolean IsSpecialFluid(SeldalixFluid fluid)
    {
        // Matches on fluid number alone; no other fluid property is checked.
        return fluid.FluidNumber == 1555;
    }

    private static PressureClassCode IdentityPressureClass(PressureClassCode pc)
    {
        return pc;
    }

    private static PressureClassCode GetPressureClass(FrameType ft)
    {
        return ft.PressureClass;
    }

    /// <summary>
    /// Takes a pressure class and a frame type but returns the frame type unchanged, so a
    /// two-argument pairing by pressure class yields frame types.
    /// </summary>
    private static FrameType WithPressureClass(PressureClassCode pc, FrameType ft)
    {
        return ft;
    }

    private static SupportTypeCode IdentitySupportType(SupportTypeCode st)
    {
        return st;
    }

    private static SupportTypeCode GetSupportType(FrameType ft)
    {
        return ft.SupportType;
    }

    /// <summary>
    /// Like WithPressureClass, the support type argument is ignored and the frame type is returned.
    /// </summary>
    private static FrameType WithSupportType(SupportTypeCode st, FrameType ft)
    {
        return ft;
    }

    private static Boolean IsDuplicateWrapper(CalculationCase calculationCase)
    {
        return calculationCase.ModelComb.IsDuplicate;
    }

    private static int CompareNonEmptyFirst(string a, string b)
    {
        // Entry 70210 sorts before any other string; other pairs fall back to string.CompareTo,
        // which is culture-sensitive. Example: comparing entry 70210 with "B" gives -1.
        if (a == StringTable.GetText2(70210))
            return -1;
        if (b == StringTable.GetText2(70210))
            return 1;
        return a.CompareTo(b);
    }

    private static Boolean IsPlaceholderText(string text)
    {
        // The text predicates below all compare against the same string-table entry, 70210, used
        // by the comparers.
        return text == StringTable.GetText2(70210);
    }

    private static Boolean IsBlankText(string text)
    {
        return text == StringTable.GetText2(70210);
    }

    private static Boolean HasAnyFlowDiverter(ModelComb m)
    {
        // The delegate is built from IsFlowDiverterPresent once and reused on later calls. A comb
        // with no channel constants gives false.
        if (constantIsUsed == null)
            constantIsUsed = IsFlowDiverterPresent;
        return m.ChnlConstants.Any(constantIsUsed);
    }

    private static Boolean HasFlowDiverterId(ChnlConstant cc)
    {
        return cc.flowDiverterId.HasValue;
    }

    private static int CompareNonEmptyReverse(string a, string b)
    {
        if (a == StringTable.GetText2(70210))
            return -1;
        if (b == StringTable.GetText2(70210))
            return 1;
        return a.CompareTo(b);
    }

    private static Boolean IsBlankValue(string text)
    {
        return text == StringTable.GetText2(70210);
    }

    private static Boolean IsFlowDiverterPresent(ChnlConstant c)
    {
        return c.flowDiverterId.HasValue;
    }

    private static Boolean IsNullNl(GuiMetalMatlCode code)
    {
        // True when DefaultChecks reports the code as its type's default value; the other
        // GuiMetalMatlCode checks below run the same test.
        return DefaultChecks.IsDefaultCode<GuiMetalMatlCode>(code);
    }

    private static Boolean IsFrameTypeNull(FrameType frameType)
    {
        return DefaultChecks.IsDefaultCode<FrameType>(frameType);
    }

    private static Boolean IsNlNotNull(GuiMetalMatlCode code)
    {
        return DefaultChecks.IsDefaultCode<GuiMetalMatlCode>(code);
    }

    private static Boolean IsGlueFrame(FrameType frameType)
    {
        // Runtime type test: instances of FrameTypeDefault or a subclass match.
        return frameType is FrameTypeDefault;
    }

    private static Boolean IsGlueFrameType(FrameType frameType)
    {
        return frameType is FrameTypeDefault;
    }

    private static Boolean IsNaMaterial(GasketMatlCode g)
    {
        return g.Code == GasketMatlCodes.NA;
    }

    private Boolean HasGasketProductionLocation(ModelGasket mg)
    {
        // Asks the gasket whether it is available at the form's current ProductionLocation.
        return mg.HasProductionLocation(ProductionLocation);
    }

    private static GasketMatlCode GetGasketMatlCode(ModelGasket mg)
    {
        return mg.MatlCode;
    }

    private static Boolean IsElastomerGasket(GasketMatlCode g)
    {
        // Only EPDM and NBR count; every other code, NA included, gives false.
        return g.Code == GasketMatlCodes.EPDM || g.Code == GasketMatlCodes.NBR;
    }

    private static Boolean IsNlEmpty(GuiMetalMatlCode code)
    {
        return DefaultChecks.IsDefaultCode<GuiMetalMatlCode>(code);
    }

    private static Boolean IsNominalSizeNull(NominalSize m)
    {
        return DefaultChecks.IsDefaultCode<NominalSize>(m);
    }

    private static Boolean IsNotAllWelded(Model wm)
    {
        return !wm.IsAllWelded;
    }

    private static Boolean IsNlDefault(GuiMetalMatlCode code)
    {
        return DefaultChecks.IsDefaultCode<GuiMetalMatlCode>(code);
    }

    private static Boolean IsNlEmptyCheck(GuiMetalMatlCode code)
    {
        return DefaultChecks.IsDefaultCode<GuiMetalMatlCode>(code);
    }

    private static int CompareNullable<T>(T a, T b) where T : IComparable
    {
        // Equal values return 0 before the default checks, so two default values tie. Otherwise a
        // default value sorts first, and only two non-default values reach CompareTo. Example:
        // default against X gives -1, and X against default gives 1.
        if (a.Equals(b))
            return 0;
        if (DefaultChecks.IsDefaultCode<T>(a))
            return -1;
        if (DefaultChecks.IsDefaultCode<T>(b))
            return 1;
        return a.CompareTo(b);
    }

    private static Boolean IsNullGeneric<T>(T value) where T : IComparable
    {
        return DefaultChecks.IsDefaultCode<T>(value);
    }

    private static Model GetModelFromWrapper(CalculationCase mc)
    {
        return mc.ModelComb.Model;
    }

    private static Boolean IsGwFamily(Model m)
    {
        return m.FamilyCode.Code == FamilyCodes.GW;
    }

    private static Model GetModelOfComb(CalculationCase mc)
    {
        return mc.ModelComb.Model;
    }

    private static Boolean RequiresGluedOption(CalculationCase calculationCase)
    {
        Model model = calculationCase.ModelComb.Model;
        FamilyCodes family = model.FamilyCode.Code;
        bool glued = calculationCase.ModelOption == ModelOptionType.Glued;

        // Family and model pairs are tested in order. UX model 5 is true for any option, GC model
        // 54 returns whether the option is Glued, and the other listed pairs are true only when
        // Glued. Example: GC 26 with Glued gives true, and without Glued it falls through to
        // false.
        if (family == FamilyCodes.UX && model.model == 5)
            return true;
        if (family == FamilyCodes.GL && model.model == 13 && glued)
            return true;
        if (family == FamilyCodes.GC && model.model == 16 && glued)
            return true;
        // default(FamilyCodes) is the enum's zero value.
        if (family == default(FamilyCodes) && model.model == 26 && glued)
            return true;
        if (family == FamilyCodes.GC && model.model == 26 && glued)
            return true;
        if (family == default(FamilyCodes) && model.model == 42 && glued)
            return true;
        if (family == FamilyCodes.GC && model.model == 51 && glued)
            return true;
        if (family == default(FamilyCodes) && model.model == 51 && glued)
            return true;
        if (family == FamilyCodes.GC && model.model == 54)
            return glued;
        return false;
    }

    /// <summary>
    /// Holds the form and the wanted option so that MatchesModelOption works as a one-argument
    /// predicate; owner must be set, since the model control is looked up at
    /// owner.ProductionLocation.
    /// </summary>
    private sealed class ModelOptionFilter
    {
        public HeatExchangerForm owner;
        public ModelOptionType? modelOptionType;

        public bool MatchesModelOption(ModelComb m)
        {
            ModelOptionType option = m.Model.GetModelControl(owner.ProductionLocation).ModelOption;
            // Lifted flags test: true when every bit of modelOptionType is set in the model's
            // option. If modelOptionType is null, the & and the == are both lifted, null equals
            // null, and every comb matches.
            return (option & modelOptionType) == modelOptionType;
        }
    }

    private sealed partial class ModelSelectionRefresher
    {
        public HeatExchangerForm Owner;
        public bool SkipRefresh;
        /// <summary>
        /// These delegate fields are static, so anything stored in them is shared by every
        /// ModelSelectionRefresher instance.
        /// </summary>
        private static Func<CalculationCase, Model> cachedModelSelector;
        private static Func<CalculationCase, ModelComb> modelCombSelector;
        private static Func<CalculationCase, Model> modelSelectorCache;
        private static Func<CalculationCase, ModelComb> modelCombCache;
        private static Func<GasketMatlCode, bool> gasketMatlSelector;
        private static Func<GuiMetalMatlCode, bool> cachedCode20Filter;
        private static Func<ValuePair<CalculationCase, ModelControl>, bool> controlPairFilter;
        private static Func<ValuePair<CalculationCase, ModelControl>, CalculationCase> controlPairSelector;
        private static Func<CalculationCase, bool> cachedSpringFilter;
    }
}
