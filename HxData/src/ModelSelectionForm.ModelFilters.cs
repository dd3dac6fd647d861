/*
 * Supplies the small predicates, key selectors and comparers that the model selection form uses to
 * filter and sort models, plates, gaskets, frame types and performance factors, plus checkbox
 * handlers that rebuild the model filter and a loader for saved design sets. Most members read one
 * property of a ModelComb, InputModelMapper or material and share no state. The instance members
 * read ProductionLocation, so their results change when that location changes. LoadModels reads an
 * XML file, may convert its text through LicenseText, deserializes a list of serialized model
 * combinations and adds each one not already in duplicateModels to the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using HxData.Model;
using MelnoNia;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using Measurements;
using MiscUtility;
using Fluids;
using System.Text;
using CustomForms;
using System.Data.SQLite;
using MetalMaterial = GuiMetalMatlCode;

public partial class ModelSelectionForm : CustomForms.PersistStateForm, IModelSelectionView
{
    private static bool IsShownOnGui(EngineeringStandard es)
    {
        return es.ShowOnGUI;
    }
    private static bool HasLowFamilyCode(HxData.Model.Model m)
    {
        // Strict less-than: a family code of 29 passes, while 30 and above do not. This reads the
        // lowercase code field rather than the Code property used by the other family checks.
        return m.FamilyCode.code < 30;
    }
    private void OnObsoleteFilterChanged(object a, System.EventArgs b)
    {
        // Both checkbox handlers ignore sender and arguments and rebuild the whole filter through
        // UpdateModelFilter.
        this.UpdateModelFilter();
    }

    private void OnTestingFilterChanged(object a, System.EventArgs b)
    {
        this.UpdateModelFilter();
    }

    private static int GetBit(HxData.Model.PerformanceFactor pf)
    {
        return pf.bit;
    }
    private void SyncTestingFilter(object a, System.EventArgs b)
    {
        // The link is one-way: checking includeGasketCheck forces firstOptionCheck on, but
        // clearing either box never changes the other.
        if (!this.firstOptionCheck.Checked)
        {
            if (this.includeGasketCheck.Checked)
            {
                this.firstOptionCheck.Checked = true;
            }
        }
    }

    private bool IsAtProductionLocation(ModelComb m)
    {
        // Requires both a ModelControl for the current ProductionLocation and that location on the
        // combination itself; HasModelControl below checks only the first of these.
        return m.Model.GetModelControl(this.ProductionLocation) != null && m.HasProductionLocation(this.ProductionLocation);
    }
    private static string GetNominalModel(ModelComb m)
    {
        return m.nominalModel;
    }
    /// <summary>
    /// True for a non-DRARETRA model that is current and in neither alpha nor beta testing.
    /// </summary>
    private static bool IsDraretraAlphaOnly(ModelComb m)
    {
        // Exact complement of IsNonDraretraAlphaOnly on the DRARETRA flag; both reject any
        // obsolete, alpha or beta model.
        return !m.IsDRARETRA && !m.IsObsolete && !m.IsAlphaTesting && !m.IsBetaTesting;
    }
    /// <summary>
    /// True for an DRARETRA model that is current and in neither alpha nor beta testing.
    /// </summary>
    private static bool IsNonDraretraAlphaOnly(ModelComb m)
    {
        return m.IsDRARETRA && !m.IsObsolete && !m.IsAlphaTesting && !m.IsBetaTesting;
    }
    private static bool IsObsoleteModel(ModelComb m)
    {
        return m.IsObsolete;
    }
    private static bool IsAlphaTestingActive(ModelComb m)
    {
        // Obsolete wins over testing, so an obsolete model that is also in alpha counts only as
        // obsolete.
        return !m.IsObsolete && m.IsAlphaTesting;
    }
    private static bool IsBetaTestingActive(ModelComb m)
    {
        // Alpha wins over beta, so a model flagged for both is counted only by
        // IsAlphaTestingActive. The obsolete, alpha and beta states checked here therefore never
        // overlap.
        return !m.IsObsolete && !m.IsAlphaTesting && m.IsBetaTesting;
    }
    private static bool IsDuplicateModel(ModelComb m)
    {
        return m.IsDuplicate;
    }
    private bool HasModelControl(ModelComb m)
    {
        return m.Model.GetModelControl(this.ProductionLocation) != null;
    }
    private static string GetNominalModelName(ModelComb m)
    {
        return m.nominalModel;
    }
    private static bool IsDraretraBetaVisible(ModelComb m)
    {
        // Same test as IsDraretraAlphaOnly, and IsNonDraretraBetaVisible matches
        // IsNonDraretraAlphaOnly.
        return !m.IsDRARETRA && !m.IsObsolete && !m.IsAlphaTesting && !m.IsBetaTesting;
    }
    private static bool IsNonDraretraBetaVisible(ModelComb m)
    {
        return m.IsDRARETRA && !m.IsObsolete && !m.IsAlphaTesting && !m.IsBetaTesting;
    }
    private static bool IsMetalSpecial(MetalMaterial a)
    {
        // Matches exactly two material codes, P265GH and m316L_SS.
        return a.MetalMatlCode.Code == MetalMatlCodes.P265GH || a.MetalMatlCode.Code == MetalMatlCodes.m316L_SS;
    }
    private static bool IsSpecialFilter(InputModelMapper a)
    {
        // Nine family and model pairs match regardless of model option; the pairs with family code
        // 0 compare against the raw value 0. IsGluedSpecial covers the same pairs, but apart from
        // UX 5 it requires the Glued option.
        return a.ModelComb.Model.FamilyCode.Code == FamilyCodes.GC && a.ModelComb.Model.model == 16
            || a.ModelComb.Model.FamilyCode.Code == FamilyCodes.GC && a.ModelComb.Model.model == 26
            || a.ModelComb.Model.FamilyCode.Code == FamilyCodes.GC && a.ModelComb.Model.model == 52
            || a.ModelComb.Model.FamilyCode.Code == FamilyCodes.GC && a.ModelComb.Model.model == 54
            || a.ModelComb.Model.FamilyCode.Code == FamilyCodes.GL && a.ModelComb.Model.model == 13
            || a.ModelComb.Model.FamilyCode.Code == FamilyCodes.UX && a.ModelComb.Model.model == 5
            || (a.ModelComb.Model.FamilyCode.Code == 0 && a.ModelComb.Model.model == 26)
            || (a.ModelComb.Model.FamilyCode.Code == 0 && a.ModelComb.Model.model == 42)
            || (a.ModelComb.Model.FamilyCode.Code == 0 && a.ModelComb.Model.model == 51);
    }
    private static HxData.Model.ModelComb GetModelComb(InputModelMapper mc)
    {
        return mc.ModelComb;
    }

    /// <summary>
    /// The single object parameter fits callback delegates; this overload always calls the bool
    /// overload with false.
    /// </summary>
    private void ApplyFilters(object a)
    {
        this.ApplyFilters(false);
    }

    private bool IsPlateAtLocation(ModelPlate mp)
    {
        return mp.HasProductionLocation(this.ProductionLocation);
    }
    /// <summary>
    /// Packs material and thickness together so the later predicates can test both without the
    /// plate.
    /// </summary>
    private static TwoValues<MetalMatlCode, PlateThickness> CreateMetalThicknessPair(ModelPlate mp)
    {
        return new TwoValues<MetalMatlCode, PlateThickness>(mp.MetalMatlCode, mp.PlateThickness);
    }
    private static bool IsThinPlateSpecial(TwoValues<MetalMatlCode, PlateThickness> p)
    {
        // Matches 304 stainless at 0.4 mm or 0.5 mm. A 304 plate at 0.6 mm fails, and so does a
        // 316L plate at 0.5 mm.
        return p.First.Code == MetalMatlCodes.m304_SS && (p.Second.Thickness == new Length(LengthType.MilliMeter, 0.4) || p.Second.Thickness == new Length(LengthType.MilliMeter, 0.5));
    }
    private static bool IsHalfMillimeterPlate(TwoValues<MetalMatlCode, PlateThickness> p)
    {
        return p.Second.Thickness == new Length(LengthType.MilliMeter, 0.5);
    }
    private static bool IsMetal304(TwoValues<MetalMatlCode, PlateThickness> p)
    {
        return p.First.Code == MetalMatlCodes.m304_SS;
    }
    private bool LoadModels(string a)
    {
        // An empty path returns false without showing any message.
        if (a.Length > 0)
        {
            List<IxdeTec.LiteWeight.Serialize.ModelComb> b = null;
            try
            {
                string c;
                // The whole file is read into memory first so its text can be converted before XML
                // parsing.
                using (var reader = new StreamReader(a))
                {
                    c = reader.ReadToEnd();
                }
                // When LicenseText.CheckFlag reports a match on the raw text, that text is
                // replaced by LicenseText.ResolveValue before parsing.
                if (LicenseText.CheckFlag(c))
                {
                    c = LicenseText.ResolveValue(c);
                }
                using (var xr = XmlReader.Create(new StringReader(c)))
                {
                    var ss = new XmlSerializer(typeof(List<IxdeTec.LiteWeight.Serialize.ModelComb>));
                    // CanDeserialize checks the root element. On a mismatch b stays null, so the
                    // user sees the no-related-data message rather than the corrupted one.
                    if (ss.CanDeserialize(xr))
                    {
                        b = (List<IxdeTec.LiteWeight.Serialize.ModelComb>)ss.Deserialize(xr);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any read, conversion or deserialization exception is reported, shown to the user
                // as a corrupted file, and returns false.
                ErrorReporter.ReportExceptionWithSubject(ex, "Error opening Design Set");
                System.Windows.Forms.MessageBox.Show(string.Format("'{0}' is corrupted.", a), "Corrupt file");
                return false;
            }
            if (b != null && b.Count > 0)
            {
                for (var j = 0; j < b.Count; j++)
                {
                    // Entries whose ModelId already appears in duplicateModels are skipped, so
                    // loading the same set twice adds nothing new. The method still returns true
                    // when every entry is skipped.
                    if (!duplicateModels.Exists(c1 => c1.modelId == b[j].ModelId))
                    {
                        this.LoadModelIntoTree(IxdeTec.LiteWeight.Serialize.ModelComb.GetDuplicateModelComb(this.ProcessStateInstance, b[j]));
                    }
                }
                return true;
            }
            else
                System.Windows.Forms.MessageBox.Show(string.Format("'{0}' does not have related data to load.", Path.GetFileName(a)), "No related data");
        }
        return false;
    }
    private static bool IsNotMaxchanger(InputModelMapper a)
    {
        return a.ModelComb.Model.FamilyCode.Code != FamilyCodes.Maxchanger;
    }
    private static bool IsFactorId43(PerformanceFactor m)
    {
        return m.performanceFactorId == 43;
    }
    private static bool IsDefaultLocationFactor(PerformanceFactor pf)
    {
        // Both conditions must hold, and the mask must equal 0x1 exactly: a factor with the same
        // description and mask 0x3 does not match.
        return pf.description == "Computational Uncertainty Margin" && pf.productionLocationBitMask == 0x1;
    }
    private static double GetMargin(PerformanceFactor pf)
    {
        return pf.margin;
    }
    private static double[] TryGetCachedValues(Dictionary<InputModelMapper, double[]> a, InputModelMapper b)
    {
        double[] maxMinTP;
        // A missing key leaves the out variable null, so callers get null rather than an
        // exception.
        a.TryGetValue(b, out maxMinTP);
        return maxMinTP;
    }

    private static ValuePair<InputModelMapper, double> CreatePortDiameterPair(InputModelMapper a)
    {
        // Only the first channel constant is used, and its port diameter is converted to meters;
        // for example, 200 mm becomes 0.2.
        return new ValuePair<InputModelMapper, double>(a, a.ModelComb.ChnlConstants.FirstOrDefault().PortDiameter.Convert(LengthType.Meter));
    }
    private static InputModelMapper GetPairKey(ValuePair<InputModelMapper, double> a)
    {
        return a.First;
    }
    private static bool IsFluidNumber1555(Fluids.SeldalixFluid a)
    {
        return a.FluidNumber == 1555;
    }
    private static PressureClassCode IdentityPressureClass(PressureClassCode pc)
    {
        return pc;
    }
    private static PressureClassCode GetPressureClass(IxdeTec.FrameType ft)
    {
        return ft.PressureClass;
    }
    private static IxdeTec.FrameType WithPressureClass(PressureClassCode pc, IxdeTec.FrameType ft)
    {
        // Ignores pc and returns ft unchanged; WithSupportType does the same for support types.
        return ft;
    }
    private static SupportTypeCode IdentitySupportType(SupportTypeCode st)
    {
        return st;
    }
    private static SupportTypeCode GetSupportType(IxdeTec.FrameType ft)
    {
        return ft.SupportType;
    }
    private static IxdeTec.FrameType WithSupportType(SupportTypeCode st, IxdeTec.FrameType ft)
    {
        return ft;
    }
    private static bool IsDuplicateItem(InputModelMapper a)
    {
        if (a.ModelComb.IsDuplicate)
            return true;
        return false;
    }
    private static int CompareWithBlank(string a, string b)
    {
        // A first argument of "none" returns -1 before b is examined, so "none" sorts ahead of
        // other names. All other names fall through to string.CompareTo, which is
        // culture-sensitive.
        if (a == "none") return -1; // blank name first
        if (b == "none") return 1;
        return a.CompareTo(b);
    }
    private static bool IsBlankStringSecond(string a)
    {
        return a == "none";
    }
    private static bool IsBlankStringAlt(string a)
    {
        return a == "none";
    }
    private static bool HasFlowDiverterConstant(ModelComb m)
    {
        // True when at least one channel constant has a flowDiverterId; an empty ChnlConstants
        // gives false.
        return m.ChnlConstants.Any(c => c.flowDiverterId != null);
    }
    private static bool HasFlowDiverterId(ChnlConstant cc)
    {
        return cc.flowDiverterId != null;
    }
    private static int CompareWithBlankReversed(string a, string b)
    {
        // Orders exactly like CompareWithBlank.
        if (a == "none") return -1; // blank name first
        if (b == "none") return 1;
        return a.CompareTo(b);
    }
    private static bool IsBlankString(string a)
    {
        return a == "none";
    }
    private static bool HasFlowDiverterIdCheck(ChnlConstant c)
    {
        return c.flowDiverterId != null;
    }
    private static bool IsPlateSpecialFlag(MetalMaterial a)
    {
        // These material, frame type and nominal size checks all just forward to
        // ValidityHelper.IsValidItem, so they agree for any item.
        return ValidityHelper.IsValidItem(a);
    }
    private static bool IsFrameTypeSpecial(IxdeTec.FrameType a)
    {
        return ValidityHelper.IsValidItem(a);
    }
    private static bool IsPlateNqSpecial(MetalMaterial a)
    {
        return ValidityHelper.IsValidItem(a);
    }
    private static bool IsFrameLh(IxdeTec.FrameType a)
    {
        // A type test that is true only for UnknownFrameType instances, including subclasses; null
        // gives false.
        return a is UnknownFrameType;
    }
    private static bool IsFrameLhAlt(IxdeTec.FrameType a)
    {
        return a is UnknownFrameType;
    }
    private static bool IsNaGasket(GasketMatlCode g)
    {
        return g.Code == GasketMatlCodes.NA;
    }
    private bool IsGasketAtLocation(ModelGasket mg)
    {
        return mg.HasProductionLocation(ProductionLocation);
    }
    private static GasketMatlCode GetGasketMatlCode(ModelGasket mg)
    {
        return mg.MatlCode;
    }
    private static bool IsEpdmOrNbr(GasketMatlCode g)
    {
        // Accepts EPDM or NBR, whereas IsNbrGasket accepts only NBR.
        return g.Code == GasketMatlCodes.EPDM || g.Code == GasketMatlCodes.NBR;
    }
    private static bool IsNbrGasket(GasketMatlCode g)
    {
        return g.Code == GasketMatlCodes.NBR;
    }
    private static bool IsPlateAltSpecial(MetalMaterial a)
    {
        return ValidityHelper.IsValidItem(a);
    }
    private static bool IsNominalSizeSpecial(NominalSize m)
    {
        return ValidityHelper.IsValidItem(m);
    }
    private static bool IsNotAllWelded(Model wm)
    {
        return !wm.IsAllWelded;
    }
    private static bool IsPlateThirdSpecial(MetalMaterial a)
    {
        return ValidityHelper.IsValidItem(a);
    }
    private static bool IsPlateFourthSpecial(MetalMaterial a)
    {
        return ValidityHelper.IsValidItem(a);
    }
    private static int CompareGeneric<T0>(T0 a, T0 b) where T0 : IComparable
    {
        // Equal items give 0. Otherwise an item that passes ValidityHelper.IsValidItem sorts
        // first, with a tested before b. Only when neither item passes does CompareTo decide the
        // order.
        if (a.Equals(b)) return 0;
        if (ValidityHelper.IsValidItem(a)) return -1;
        if (ValidityHelper.IsValidItem(b)) return 1;
        return a.CompareTo(b);
    }
    private static bool IsGenericValid<T0>(T0 a) where T0 : IComparable
    {
        return ValidityHelper.IsValidItem(a);
    }
    private static Model GetModel(InputModelMapper mc)
    {
        return mc.ModelComb.Model;
    }
    private static bool IsFamilyGw(Model m)
    {
        return m.FamilyCode.Code == FamilyCodes.GW;
    }
    private static ModelComb GetModelCombFromItem(InputModelMapper mc)
    {
        return mc.ModelComb;
    }
    private static bool IsGluedSpecial(InputModelMapper a)
    {
        // UX 5 matches for any model option, but the other eight pairs need ModelOption Glued; for
        // example, GC 16 with a non-glued option gives false.
        if (a.ModelComb.Model.FamilyCode.Code == FamilyCodes.UX && a.ModelComb.Model.model == 5
            || a.ModelComb.Model.FamilyCode.Code == FamilyCodes.GL && a.ModelComb.Model.model == 13 && a.ModelOption == ModelOptionType.Glued
            || a.ModelComb.Model.FamilyCode.Code == FamilyCodes.GC && a.ModelComb.Model.model == 16 && a.ModelOption == ModelOptionType.Glued
            || a.ModelComb.Model.FamilyCode.Code == 0 && a.ModelComb.Model.model == 26 && a.ModelOption == ModelOptionType.Glued
            || a.ModelComb.Model.FamilyCode.Code == FamilyCodes.GC && a.ModelComb.Model.model == 26 && a.ModelOption == ModelOptionType.Glued
            || a.ModelComb.Model.FamilyCode.Code == 0 && a.ModelComb.Model.model == 42 && a.ModelOption == ModelOptionType.Glued
            || a.ModelComb.Model.FamilyCode.Code == FamilyCodes.GC && a.ModelComb.Model.model == 52 && a.ModelOption == ModelOptionType.Glued
            || a.ModelComb.Model.FamilyCode.Code == 0 && a.ModelComb.Model.model == 51 && a.ModelOption == ModelOptionType.Glued
            || a.ModelComb.Model.FamilyCode.Code == FamilyCodes.GC && a.ModelComb.Model.model == 54 && a.ModelOption == ModelOptionType.Glued)
            return true;
        return false;
    }
}
