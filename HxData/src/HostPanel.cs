using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Common;
using Fluids;
using Measurements;

/// <summary>
/// The "On Off Charge" panel of TargetForm: draws the temperature profiles of both sides of the
/// result the sizing form last calculated, temperature against duty (side one red, side two blue).
/// </summary>
public class HostPanel : UserControl
{
    private CalculationResult documents;
    private List<HeatSetting>[] profiles;
    private double lowerBound;
    private double upperBound;

    public HostPanel()
    {
        ResizeRedraw = true;
    }

    /// <summary>The shown result; null clears the panel.</summary>
    public CalculationResult Documents
    {
        get { return documents; }
        set
        {
            documents = value;
            profiles = value == null ? null : CalculateProfiles(value, out lowerBound, out upperBound);
            Invalidate();
        }
    }

    /// <summary>
    /// The temperature profile of each side (index 0 side one, 1 side two) of the case the
    /// result's owner (the sizing form's presenter) holds, along the duty from lowerBound (0) to
    /// upperBound (the exchanger's duty, in the unit of the form's duty box). Each segment holds the
    /// temperatures at its lower and its upper duty end, in the result's unit, and its duty; a
    /// side's segments end where it starts and stops changing phase, and share the duty as the
    /// side's fluid changes its enthalpy over them. The hot side runs from its inlet; in
    /// counter-current flow the other side runs from its outlet. A result of no sizing has none.
    /// </summary>
    public static List<HeatSetting>[] CalculateProfiles(CalculationResult result, out double lowerBound, out double upperBound)
    {
        HeatExchangerPresenter presenter = result.Owner as HeatExchangerPresenter;
        lowerBound = 0d;
        upperBound = 0d;
        if (presenter == null)
            return null;

        HeatUnit duty = presenter.HeatUnitInput.Value;
        upperBound = duty.Value;
        bool sideOneHot = presenter.ActiveSide == HeatExchangerSide.Side1;
        return new[] { SideProfile(presenter.side1Panel, sideOneHot, result, duty), SideProfile(presenter.side2Panel, !sideOneHot, result, duty) };
    }

    private static List<HeatSetting> SideProfile(FluidInputPanel side, bool isHot, CalculationResult result, HeatUnit duty)
    {
        Fluid fluid = side.SelectedFluid;
        Temperature inlet = side.InletTemperatureValue.Value;
        Temperature outlet = side.OutletTemperatureValue.Value;
        VaporFraction inletQuality = side.VaporFractionValue.Value;
        VaporFraction outletQuality = side.OutletVaporFractionValue.Value;

        // The side's states from inlet to outlet, with the start and the end of its phase change
        // where they lie between the two (the heat balance's own split of the duty).
        bool cooling = inlet >= outlet;
        Temperature start = fluid.GetInitialPhaseChangeTemperature(cooling);
        Temperature end = fluid.GetEndingPhaseChangeTemperature(cooling);
        List<Temperature> temperatures = new List<Temperature> { inlet };
        List<VaporFraction> qualities = new List<VaporFraction> { inletQuality };
        if (start.Between(inlet, outlet, true))
        {
            temperatures.Add(start);
            qualities.Add(inletQuality);
        }
        if (end.Between(inlet, outlet, true))
        {
            temperatures.Add(end);
            qualities.Add(outletQuality);
        }
        temperatures.Add(outlet);
        qualities.Add(outletQuality);

        // Each segment's enthalpy change (its duty at 1 kg/s, as the heat balance works it out).
        MassFlow unitFlow = new MassFlow(MassFlowType.KiloGramsPerSec, 1d);
        double[] enthalpy = new double[temperatures.Count - 1];
        double total = 0d;
        for (int i = 0; i < enthalpy.Length; i++)
        {
            enthalpy[i] = HeatExchangerBalance.CalculateHeatDuty(fluid, unitFlow, temperatures[i], temperatures[i + 1], qualities[i], qualities[i + 1]).Convert(HeatUnitType.KiloWatts);
            total += enthalpy[i];
        }

        List<HeatSetting> profile = new List<HeatSetting>();
        for (int i = 0; i < enthalpy.Length; i++)
        {
            HeatSetting segment = new HeatSetting();
            segment.HeatInput = new InOut<double>(temperatures[i].Convert(result.TemperatureUnit), temperatures[i + 1].Convert(result.TemperatureUnit));
            segment.Unit = new HeatUnit(duty.MeasurementUOM, duty.Value * enthalpy[i] / total);
            profile.Add(segment);
        }

        if (!isHot && result.FlowDirection == FlowDirectionFluid.CounterCurrent)
        {
            profile.Reverse();
            foreach (HeatSetting segment in profile)
                segment.HeatInput = new InOut<double>(segment.HeatInput.Outlet, segment.HeatInput.Inlet);
        }
        return profile;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        if (profiles == null || !(upperBound > lowerBound))
            return;

        double low = double.MaxValue, high = double.MinValue;
        foreach (List<HeatSetting> profile in profiles)
        {
            foreach (HeatSetting segment in profile)
            {
                low = Math.Min(low, Math.Min(segment.HeatInput.Inlet, segment.HeatInput.Outlet));
                high = Math.Max(high, Math.Max(segment.HeatInput.Inlet, segment.HeatInput.Outlet));
            }
        }

        Rectangle area = new Rectangle(50, 10, Math.Max(1, Width - 60), Math.Max(1, Height - 20 - Font.Height));
        Func<double, double, PointF> at = (duty, temperature) => new PointF(
            area.Left + (float)((duty - lowerBound) / (upperBound - lowerBound) * area.Width),
            area.Bottom - (float)((temperature - low) / Math.Max(high - low, 1d) * area.Height));
        string temperatureUnit = Measurement<TemperatureType, Temperature>.ToString(documents.TemperatureUnit);
        string dutyUnit = Measurement<HeatUnitType, HeatUnit>.ToString(profiles[0][0].Unit.MeasurementUOM);
        e.Graphics.DrawRectangle(Pens.Gray, area);
        e.Graphics.DrawString(string.Format("{0:0.#} {1}", high, temperatureUnit), Font, Brushes.Black, 0, area.Top);
        e.Graphics.DrawString(string.Format("{0:0.#} {1}", low, temperatureUnit), Font, Brushes.Black, 0, area.Bottom - Font.Height);
        string total = string.Format("{0:0.#} {1}", upperBound, dutyUnit);
        e.Graphics.DrawString(total, Font, Brushes.Black, area.Right - e.Graphics.MeasureString(total, Font).Width, area.Bottom + 2);

        Pen[] pens = { Pens.Red, Pens.Blue };
        for (int side = 0; side < profiles.Length; side++)
        {
            double duty = lowerBound;
            foreach (HeatSetting segment in profiles[side])
            {
                double next = duty + segment.Unit.Value;
                e.Graphics.DrawLine(pens[side], at(duty, segment.HeatInput.Inlet), at(next, segment.HeatInput.Outlet));
                duty = next;
            }
        }
    }
}
