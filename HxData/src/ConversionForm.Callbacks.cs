/*
 * Routines and small context classes used as callbacks by the conversion form. The context classes
 * hold captured values in public fields. Those fields must be set before the predicate or action
 * is invoked. The routines steer a fluid to one of a selector's three selection methods. The
 * filters match thickness rows, platecoil ratings and fluids against the held values.
 */
using System;

using CustomForms;
using Fluids;

using HxData.Model;
using Fluid = Fluids.Fluid;

public partial class ConversionForm : PersistStateForm, IConversionView
{
    /// <summary>
    /// Multi-component fluids are checked first, so a mixture goes to SelectMixFluid whatever its
    /// access level. A fluid whose access level is not Run is selected by number and package. Only
    /// single Run-level fluids are passed as objects to SelectCustomFluid.
    /// </summary>
    static void RouteFluid(Fluid fluid, FluidSelector selector)
    {
        if (fluid.IsMultiCompFluid) { selector.SelectMixFluid(fluid as IMultiCompFluid); return; }
        if (fluid.FluidAccessLevel != FluidAccessLevel.Run) { selector.SelectFluid(fluid.FluidNumber, fluid.Package); return; }
        selector.SelectCustomFluid(fluid);
    }
    /// <summary>
    /// Uses the same three-way order as RouteFluid.
    /// </summary>
    static void RouteFluidDirect(Fluid fluid, FluidSelector selector)
    {
        if (fluid.IsMultiCompFluid) { selector.SelectMixFluid(fluid as IMultiCompFluid); return; }
        if (fluid.FluidAccessLevel != FluidAccessLevel.Run) { selector.SelectFluid(fluid.FluidNumber, fluid.Package); return; }
        selector.SelectCustomFluid(fluid);
    }
    private sealed class BusyContext
    {
        public ConversionForm Form;
        public bool flagValue;
        /// <summary>
        /// The object argument is ignored. Form and flagValue must be set beforehand, and the
        /// presenter is then enabled or disabled to match flagValue.
        /// </summary>
        public void ApplyFlag(object a) { Form.customerPresenter.Enabled = flagValue; }
    }
    private sealed class ApplyContext
    {
        public ConversionForm Form;
        public CustomerDetailsEventArgs Source;
        public void UpdateStatusText(object a)
        {
            // Shows the customer when IsClosed is true, otherwise the fixed text with id 21637.
            switch (Source.Details.IsClosed)
            {
                case true: Form.helpLink.Text = Source.Details.ToString(); break;
                default: Form.helpLink.Text = StringTable.GetText2(21637); break;
            }
        }
    }
    private sealed class PlatecoilFilter
    {
        public HxData.Model.MetalMatlCode PlatecoilMatlCode;
        public int expectedDoubleEmbossed;
        public int expectedEconocoil;
        public ConversionForm Form;
        public string description;
        public bool MatchesDescription(PlateThickness row)
        {
            // string.Equals here is an ordinal, case-sensitive comparison, so "Steel" and "steel"
            // do not match.
            return row.description.Equals(description);
        }
        public bool MatchesRating(PlatecoilRating pl)
        {
            // All four tests must pass. The location test requires the rating's mask to contain
            // the form's bit. For example, with mask 6 and bit 2, 6 & 2 = 2, which matches. With
            // bit 8, 6 & 8 = 0, which fails.
            if (pl.isDoubleEmbossed == expectedDoubleEmbossed)
                if (pl.metalMatlCodeId == PlatecoilMatlCode.codeId)
                    if ((pl.productionLocationBitMask & Form.ProductionLocation.productionLocationBit) == Form.ProductionLocation.productionLocationBit)
                        return pl.isEconocoil == expectedEconocoil;
            return false;
        }
    }
    private sealed class FluidMatchFilter
    {
        public HxRemoting.Input.PlatecoilInputSide Side;
        public bool MatchesRalriroFluid(Fluid a)
        {
            return a.FluidNumber == Side.ralriroFluidNumber.Value;
        }
        public bool MatchesFluidId(Fluid a)
        {
            return a.FluidNumber == Side.fluidId.Value;
        }
    }
    private sealed class FluidCollector
    {
        public FluidList Collection;
        public void AddClone(Fluid a)
        {
            Collection.Add(a.Clone());
        }
    }
    /// <summary>
    /// Every row not flagged as millimetres is treated as inches.
    /// </summary>
    static bool IsInches(PlateThickness pt)
    {
        return !pt.IsMM;
    }
    static double GetThicknessValue(PlateThickness pt)
    {
        return pt.thickness;
    }
}
