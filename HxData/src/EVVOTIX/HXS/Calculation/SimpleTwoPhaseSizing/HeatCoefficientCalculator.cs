/*
 * Computes heat-transfer coefficients for one side of an exchanger, returned as two-element arrays
 * with one entry per channel. CalculateCoefficients picks the route: a spiral model goes to
 * CalculateDeferredCoefficients, two-phase flow goes through CalculateSideCoefficients to a
 * condensing or a boiling path, and anything else goes to the single-phase path. The condensing
 * path blends a gravity film coefficient with a shear-driven one. The boiling path adds liquid
 * convection to a suppressed nucleate term and switches to a vapor-only value once its dryout
 * ratio reaches 1. The boiling path carries state across sizing iterations through the ref arrays
 * dryoutIterations and convectiveCoefficients, and iteration 0 resets that state. Further entry
 * points cover flow boiling, blended condensation, agitated-vessel and jacket film coefficients in
 * BTU/h·ft²·°F, and natural convection.
 */
using EVVOTIX.HXS.Calculation;
using Measurements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EVVOTIX.HXS.Calculation.SimpleTwoPhaseSizing
{
    /// <summary>
    /// Static helpers that return coefficient pairs indexed by channel. A channel with zero weight
    /// in model.TubePasses is left at 0 or at a default coefficient.
    /// </summary>
    internal sealed class HeatCoefficientCalculator
    {
        private Measurements.HeatCoefficient[] coefficients;

        /// <summary>
        /// Read-only from outside the class, because the setter is private and the array can only
        /// be replaced from inside it.
        /// </summary>
        public Measurements.HeatCoefficient[] Coefficients
        {
            get
            {
                return this.coefficients;
            }
            private set
            {
                this.coefficients = value;
            }
        }

        /// <summary>
        /// A spiral model is checked first, so it ignores twoPhase. Single-phase flow uses the
        /// Third composition entries.
        /// </summary>
        internal static Measurements.HeatCoefficient[] CalculateCoefficients(HeatExchanger model, HeatExchangerModel exchanger, int side, StreamState properties, StreamState previousProperties, int iteration, bool twoPhase, Measurements.Temperature wallTemperature, double factor, double secondaryFactor, Measurements.TemperatureInterval lmtd, Measurements.HeatCoefficient[] previousCoefficients, ref Measurements.HeatCoefficient[] convectiveCoefficients, ref int[] dryoutIterations)
        {
            // The spiral test comes before the twoPhase flag, so a spiral model never reaches the
            // condensing or boiling correlations. Its result fills only channel 0; channel 1 is a
            // default coefficient.
            if (model.IsSpiral)
            {
                return CalculateDeferredCoefficients(side, exchanger, model, properties);
            }

            // Two-phase flow passes a literal multiplier of 1.0, so boiling values are not scaled
            // on this route.
            if (twoPhase)
            {
                return CalculateSideCoefficients(model, exchanger, side, properties, previousProperties, wallTemperature, lmtd, factor, iteration, previousCoefficients, ref convectiveCoefficients, ref dryoutIterations, 1.0);
            }

            // Single-phase flow reads the Tertiary entries throughout. The conductivity-profile
            // value is passed as the correction that multiplies each channel's Nusselt value
            // before the geometric factor is applied.
            return CalculateSinglePhaseCoefficients(model, side, properties.PhaseList.Tertiary, properties.PropertyModel.ConductivityProfile.Tertiary, properties.ThermalConductivities.Tertiary, lmtd);
        }

        internal static Measurements.HeatCoefficient[] CalculateSinglePhaseCoefficients(HeatExchanger model, int side, ChannelResult flow, double correction, Measurements.ThermalConductivity conductivity, Measurements.TemperatureInterval lmtd)
        {
            // The coefficient is built as h = Nu × correction × FlowRate × k / perimeter, with the
            // perimeter in metres as the length scale. For example, Nu 50, correction 1.1,
            // FlowRate 1, k 0.6 W/m·K and perimeter 0.004 m give 55 × 150 = 8250 W/m²·°C.
            double perimeter = model.Geometry.Perimeter.Convert(Measurements.LengthType.Meter);
            double[] values = new double[2];
            double[] nusselt = new double[2];
            for (int i = 0; i < 2; i++)
            {
                // Only channels with a positive pass weight are evaluated. Other channels keep the
                // zero the new array starts with, and multiplying by the factor below leaves them
                // zero.
                if (model.TubePasses[side][i] > 0)
                {
                    // ComputeChannelValue receives the channel's Velocities entry, its segment
                    // model, the temperature interval and this side's nozzle set. Its result is
                    // kept separately as nusselt before the correction is applied.
                    nusselt[i] = ChannelResult.ComputeChannelValue(flow.Velocities[i], model.Segments[side][i], lmtd, model.Nozzles[side]);
                    values[i] = nusselt[i] * correction;
                }
            }

            // The geometric factor is the same for both channels, so it is applied once after the
            // loop instead of inside it.
            double factor = model.Geometry.FlowRate * conductivity.Convert(Measurements.ThermalConductivityType.W_MK) / perimeter;
            values[0] *= factor;
            values[1] *= factor;
            return new Measurements.HeatCoefficient[]
            {
                new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.WATTS_M2C, values[0]),
                new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.WATTS_M2C, values[1])
            };
        }

        internal static Measurements.HeatCoefficient[] CalculateSideCoefficients(HeatExchanger model, HeatExchangerModel exchanger, int side, StreamState properties, StreamState previousProperties, Measurements.Temperature wallTemperature, Measurements.TemperatureInterval lmtd, double factor, int iteration, Measurements.HeatCoefficient[] previousCoefficients, ref Measurements.HeatCoefficient[] convectiveCoefficients, ref int[] dryoutIterations, double multiplier = 1.0)
        {
            // SideSwapped decides the regime: true routes the side to the condensing correlations,
            // false to the boiling ones, using this side's fluid from exchanger.Fluids.
            if (exchanger.SideSwapped[side])
            {
                return CalculateCondensingCoefficients(model, side, iteration, exchanger.Fluids[side], properties, lmtd);
            }

            if (!exchanger.SideSwapped[side])
            {
                // The boiling route receives the caller's ref arrays unchanged, so the dryout
                // state it writes survives into the next iteration.
                return CalculateBoilingCoefficients(model, side, exchanger.Fluids[side], wallTemperature, properties, previousProperties, lmtd, factor, iteration, previousCoefficients, ref convectiveCoefficients, ref dryoutIterations, 1.0);
            }

            return new Measurements.HeatCoefficient[2];
        }

        internal static Measurements.HeatCoefficient[] CalculateCondensingCoefficients(HeatExchanger model, int side, int iteration, IFluid fluid, StreamState properties, Measurements.TemperatureInterval lmtd)
        {
            // The two-phase Reynolds value for each channel is the liquid (Primary) and vapor
            // (Secondary) velocity entries weighted by mass quality. It is floored at 1e-6 so
            // later powers and divisions see a positive value. For example, a liquid entry of
            // 2000, a vapor entry of 8000 and x = 0.25 give 1500 + 2000 = 3500.
            Measurements.VaporFraction quality = properties.VaporFraction;
            double massQuality = quality.Convert(Measurements.VaporFractionType.Mass, fluid);
            double[] reynolds = new double[2];
            reynolds[0] = Math.Max(1E-06, properties.PhaseList.Primary.Velocities[0] * (1.0 - massQuality) + properties.PhaseList.Secondary.Velocities[0] * massQuality);
            reynolds[1] = Math.Max(1E-06, properties.PhaseList.Primary.Velocities[1] * (1.0 - massQuality) + properties.PhaseList.Secondary.Velocities[1] * massQuality);

            double[] shearParameters;
            // At exactly zero quality the shear parameters are fixed at 1.0. This skips
            // CalculateShearParameters, which divides by mass quality. A value of 1.0 falls in the
            // top band below, so each channel averages the gravity and combined coefficients.
            if (quality.Value == 0.0)
            {
                shearParameters = new double[] { 1.0, 1.0 };
            }
            else
            {
                shearParameters = CalculateShearParameters(model, side, reynolds, quality, fluid, properties.Densities, properties.Viscosities, properties.PhaseList.Primary.MassFluxes);
            }

            // The gravity term is a falling-film coefficient from liquid loading per unit width.
            // Channels whose pass weight is zero get 0.
            Measurements.HeatCoefficient[] gravityCoefficients = CalculateFilmCoefficients(quality, fluid, properties.ThermalConductivities, properties.Densities, properties.Viscosities, model.TubePasses[side], model.Geometry, properties.PhaseList.Primary.MassFlows);
            // The shear term is the convective correlation evaluated at the blended Reynolds
            // values from above, scaled by the Quaternary conductivity and conductivity-profile
            // entries.
            Measurements.HeatCoefficient[] shearCoefficients = CalculateConvectiveCoefficients(model, side, iteration, reynolds, properties.VaporFraction, fluid, properties.Densities, properties.Viscosities, properties.ThermalConductivities, properties.PropertyModel.ConductivityProfile, properties.PhaseList.Primary.MassFluxes, lmtd);
            Measurements.HeatCoefficient[] result = new Measurements.HeatCoefficient[2];
            for (int i = 0; i < 2; i++)
            {
                // The two coefficients are combined in W/m²·K by passing each one through the
                // single-argument MathHelper.IsNearlyBelowOrEqual, adding the results and taking
                // the square root. This combined value appears in every branch below.
                Measurements.HeatCoefficient combined = new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.WATTS_M2K, Math.Sqrt(MathHelper.IsNearlyBelowOrEqual(gravityCoefficients[i].Convert(Measurements.HeatCoefficientType.WATTS_M2K)) + MathHelper.IsNearlyBelowOrEqual(shearCoefficients[i].Convert(Measurements.HeatCoefficientType.WATTS_M2K))));
                // The band chosen depends on the shear parameter. Above 0.7 the result is the mean
                // of the gravity and combined values. In the 0.3–0.7 band it is the combined
                // value. In the 0.1–0.3 band it is the mean of the shear and combined values.
                // Anything else, including channels left at 0, takes the combined value. For
                // example, a parameter of 0.9 gives (gravity + combined) / 2, and 0.05 gives the
                // combined value.
                if (shearParameters[i] > 0.7)
                {
                    result[i] = (gravityCoefficients[i] + combined) / 2.0;
                }
                else if (MathHelper.IsNearlyBelowOrEqual(shearParameters[i], 0.3, 0.7, 0.0001, false))
                {
                    result[i] = combined;
                }
                else if (MathHelper.IsNearlyBelowOrEqual(shearParameters[i], 0.1, 0.3, 0.0001, false))
                {
                    result[i] = (shearCoefficients[i] + combined) / 2.0;
                }
                else
                {
                    result[i] = combined;
                }
            }

            return result;
        }

        public static double[] CalculateShearParameters(HeatExchanger model, int side, double[] reynolds, Measurements.VaporFraction quality, IFluid fluid, ValueSet<Measurements.Density> density, ValueSet<Measurements.Viscosity> viscosity, double[] massFluxes)
        {
            // Channels whose pass weight is zero keep a shear parameter of 0, which the condensing
            // selector maps to the combined coefficient.
            double[] parameters = new double[2];
            double[] flows = new double[2];
            double[] fluxes = new double[2];
            double massQuality = quality.Convert(Measurements.VaporFractionType.Mass, fluid);
            for (int i = 0; i < 2; i++)
            {
                if (model.TubePasses[side][i] != 0)
                {
                    double friction;
                    double smoothFriction;
                    // Only the ratio friction / smoothFriction is used below, so any common scale
                    // in the two friction factors cancels.
                    CalculateFrictionFactors(reynolds[i], model.Segments[side][i], model.Geometry, out friction, out smoothFriction);
                    // The pass count appears in flows and again in the divisor of fluxes, so it
                    // cancels. Each channel's flux therefore reduces to Re × √(f/f_smooth) × width
                    // × μ_liquid / (2 × wettedArea).
                    flows[i] = reynolds[i] * Math.Sqrt(friction / smoothFriction) * model.TubePasses[side][i] * model.Geometry.Width.Convert(Measurements.LengthType.Meter) * viscosity.Primary.Convert(Measurements.ViscosityType.PAS) / 2.0;
                    fluxes[i] = flows[i] / (model.TubePasses[side][i] * model.Geometry.WettedArea.Convert(Measurements.AreaType.MeterSqrd));
                    // The parameter is a vapor-driven velocity scale, √(perimeter × g × ρ_v × (ρ_l
                    // − ρ_v) × (1 − x) / x), divided by the channel flux. Mass quality must be
                    // nonzero here, which is why the caller handles zero quality before calling.
                    parameters[i] = Math.Sqrt(model.Geometry.Perimeter.Convert(Measurements.LengthType.Meter) * MathHelper.Gravity * density.Secondary.Convert(Measurements.DensityType.KG_MT3) * (density.Primary - density.Secondary).Convert(Measurements.DensityType.KG_MT3) * (1.0 - massQuality) / massQuality) / fluxes[i];
                }
            }

            return parameters;
        }

        internal static Measurements.HeatCoefficient[] CalculateFilmCoefficients(Measurements.VaporFraction quality, IFluid fluid, ValueSet<Measurements.ThermalConductivity> conductivity, ValueSet<Measurements.Density> density, ValueSet<Measurements.Viscosity> viscosity, int[] weights, ShellGeometry geometry, Measurements.MassFlow[] massFlows)
        {
            // Liquid loading per metre of width is massFlow × (1 − x) / width. For example, 0.5
            // kg/s at x = 0.2 over 0.5 m gives 0.8 kg/(s·m). Channels with zero weight stay at 0.
            double[] loadings = new double[2];
            for (int i = 0; i < 2; i++)
            {
                if (weights[i] != 0)
                {
                    loadings[i] = massFlows[i].Convert(Measurements.MassFlowType.KiloGramsPerSec) * (1.0 - quality.Convert(Measurements.VaporFractionType.Mass, fluid)) / geometry.Width.Convert(Measurements.LengthType.Meter);
                }
            }

            double liquidDensity = density.Primary.Convert(Measurements.DensityType.KG_MT3);
            double vaporDensity = density.Secondary.Convert(Measurements.DensityType.KG_MT3);
            double[] thickness = new double[2];
            for (int i = 0; i < 2; i++)
            {
                // The film thickness comes from 3 × loading × μ_l / (ρ_l × (ρ_l − ρ_v) × g),
                // passed through MathHelper.IsNearlyBelowOrEqual with 1/3. Both channels are
                // processed, including those whose loading stayed 0.
                thickness[i] = MathHelper.IsNearlyBelowOrEqual(3.0 * loadings[i] * viscosity.Primary.Convert(Measurements.ViscosityType.PAS) / (liquidDensity * (liquidDensity - vaporDensity) * MathHelper.Gravity), 0.3333333333333333);
            }

            Measurements.HeatCoefficient[] result = new Measurements.HeatCoefficient[2];
            for (int i = 0; i < 2; i++)
            {
                // The film coefficient is k_liquid / thickness. An exactly zero thickness yields a
                // 0 coefficient instead of a division by zero.
                result[i] = thickness[i] != 0.0 ? new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.WATTS_M2K, conductivity.Primary.Convert(Measurements.ThermalConductivityType.W_MK) / thickness[i]) : new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.WATTS_M2K, 0.0);
            }

            return result;
        }

        internal static Measurements.HeatCoefficient[] CalculateConvectiveCoefficients(HeatExchanger model, int side, int iteration, double[] reynolds, Measurements.VaporFraction quality, IFluid fluid, ValueSet<Measurements.Density> density, ValueSet<Measurements.Viscosity> viscosity, ValueSet<Measurements.ThermalConductivity> conductivity, ValueSet<double> factors, double[] massFluxes, Measurements.TemperatureInterval lmtd)
        {
            // Both entries start as explicit zero coefficients, so a channel with zero pass weight
            // returns 0 W/m²·K rather than a default-constructed value.
            Measurements.HeatCoefficient[] result = new Measurements.HeatCoefficient[2];
            result[0] = new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.WATTS_M2K, 0.0);
            result[1] = new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.WATTS_M2K, 0.0);
            double perimeter = model.Geometry.Perimeter.Convert(Measurements.LengthType.Meter);
            for (int i = 0; i < 2; i++)
            {
                if (model.TubePasses[side][i] != 0)
                {
                    int row;
                    int column;
                    double correction;
                    // CalculateSegmentValueDetailed returns the channel value and reports a
                    // correction through its out parameter. The row and column outputs are not
                    // used here. The value is scaled first by the Quaternary conductivity-profile
                    // factor.
                    result[i] = new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.WATTS_M2K, ChannelResult.CalculateSegmentValueDetailed(model, side, i, reynolds[i], lmtd, quality, fluid, density, viscosity, massFluxes[i], out row, out column, out correction, true)) * factors.Quaternary;
                    // Then the value is scaled by the Quaternary conductivity over the perimeter
                    // and by the correction from the segment call, turning it into a coefficient
                    // in W/m²·K.
                    result[i] = result[i] * (conductivity.Quaternary.Convert(Measurements.ThermalConductivityType.W_MK) / perimeter * correction);
                }
            }

            return result;
        }

        internal static Measurements.HeatCoefficient[] CalculateBlendedCoefficients(HeatExchanger model, int side, IFluid fluid, StreamState properties, Measurements.TemperatureInterval lmtd)
        {
            Measurements.HeatCoefficient[] gravityCoefficients = null;
            Measurements.HeatCoefficient[] shearCoefficients = null;
            Measurements.VaporFraction quality = properties.VaporFraction;
            // One vapor-velocity parameter per channel decides between shear-controlled and
            // gravity-controlled condensation.
            double[] parameters = CalculateVaporVelocityParameters(model, side, quality, fluid, properties.Densities, properties.PhaseList.Primary.MassFluxes);
            // The gravity coefficients are computed only when some channel's parameter exceeds
            // 0.4, which is the only case the selection below reads them.
            if (parameters[0] > 0.4 || parameters[1] > 0.4)
            {
                gravityCoefficients = CalculateGravityCoefficients(model, side, properties.PhaseList, properties.ThermalConductivities, properties.Densities, properties.Viscosities, properties.PropertyModel.HeatProfile);
            }

            // The shear coefficients are computed only when some parameter lies strictly between 0
            // and 1. A parameter in (0, 0.4] or in (0.4, 1) is covered by this test, so the
            // branches below that read shearCoefficients find it populated.
            if ((parameters[0] > 0.0 && parameters[0] < 1.0) || (parameters[1] > 0.0 && parameters[1] < 1.0))
            {
                shearCoefficients = CalculateShearCoefficients(model, side, properties.Densities, properties.ThermalConductivities, properties.PropertyModel.ConductivityProfile, properties.PhaseList, lmtd, parameters);
            }

            Measurements.HeatCoefficient[] result = new Measurements.HeatCoefficient[2];
            for (int i = 0; i < 2; i++)
            {
                // A zero parameter marks a channel with no passes and yields a default-constructed
                // coefficient.
                if (parameters[i] == 0.0)
                {
                    result[i] = new Measurements.HeatCoefficient();
                }
                else if (parameters[i] <= 0.4)
                {
                    result[i] = shearCoefficients[i];
                }
                else if (parameters[i] < 1.0)
                {
                    // Between 0.4 and 1.0 the coefficient moves linearly from the shear value at
                    // 0.4 to the gravity value at 1.0. For example, a parameter of 0.7 lies
                    // halfway and gives the mean of the two.
                    result[i] = new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.WATTS_M2K, Interpolator.Linear(shearCoefficients[i].Convert(Measurements.HeatCoefficientType.WATTS_M2K), gravityCoefficients[i].Convert(Measurements.HeatCoefficientType.WATTS_M2K), 0.4, 1.0, parameters[i]));
                }
                else
                {
                    // A parameter of 1 or more is gravity-controlled. Zero quality always lands
                    // here, because CalculateVaporVelocityParameters then returns 1.0 for both
                    // channels.
                    result[i] = gravityCoefficients[i];
                }
            }

            return result;
        }

        public static double[] CalculateVaporVelocityParameters(HeatExchanger model, int side, Measurements.VaporFraction quality, IFluid fluid, ValueSet<Measurements.Density> density, double[] massFluxes)
        {
            double[] parameters = new double[2];
            // Zero quality returns {1, 1} before any division by mass quality. Both entries are 1
            // even for a channel with no passes.
            if (quality.Value == 0.0)
            {
                parameters = new double[] { 1.0, 1.0 };
                return parameters;
            }

            double massQuality = quality.Convert(Measurements.VaporFractionType.Mass, fluid);
            double liquidDensity = density.Primary.Convert(Measurements.DensityType.KG_MT3);
            double vaporDensity = density.Secondary.Convert(Measurements.DensityType.KG_MT3);
            // The velocity scale is √(perimeter × g × ρ_l × (ρ_l − ρ_v) × (1 − x) / x). It uses
            // the liquid density in the first density factor, where CalculateShearParameters uses
            // the vapor density.
            double velocity = Math.Sqrt(model.Geometry.Perimeter.Convert(Measurements.LengthType.Meter) * MathHelper.Gravity * liquidDensity * (liquidDensity - vaporDensity) * (1.0 - massQuality) / massQuality);
            // Each channel's parameter is the velocity scale divided by that channel's mass flux.
            // Channels without passes stay 0.
            if (model.TubePasses[side][0] != 0)
            {
                parameters[0] = velocity / massFluxes[0];
            }

            if (model.TubePasses[side][1] != 0)
            {
                parameters[1] = velocity / massFluxes[1];
            }

            return parameters;
        }

        internal static Measurements.HeatCoefficient[] CalculateShearCoefficients(HeatExchanger model, int side, ValueSet<Measurements.Density> density, ValueSet<Measurements.ThermalConductivity> conductivity, ValueSet<double> factors, ValueSet<ChannelResult> composition, Measurements.TemperatureInterval lmtd, double[] parameters)
        {
            Measurements.HeatCoefficient[] result = new Measurements.HeatCoefficient[2];
            result[0] = new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.WATTS_M2K, 0.0);
            result[1] = new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.WATTS_M2K, 0.0);
            // The liquid-only coefficient comes from the single-phase correlation with the Primary
            // composition, the Primary profile factor and the Primary conductivity.
            Measurements.HeatCoefficient[] liquidCoefficients = CalculateSinglePhaseCoefficients(model, side, composition.Primary, factors.Primary, conductivity.Primary, lmtd);
            // Liquid and vapor outlet pressures are computed with unit multipliers. Their ratio
            // forms the per-channel parameter below.
            Measurements.Pressure[] liquidPressures = PressureDropCalculator.ComputeOutletPressures(composition.Primary, density.Primary, new double[] { 1.0, 1.0 });
            Measurements.Pressure[] vaporPressures = PressureDropCalculator.ComputeOutletPressures(composition.Secondary, density.Secondary, new double[] { 1.0, 1.0 });
            for (int i = 0; i < 2; i++)
            {
                if (model.TubePasses[side][i] != 0)
                {
                    // Parameters of 0.5 or more use a scale of 1. Smaller ones use
                    // MathHelper.IsNearlyEqual of parameter + 0.5.
                    double scale = parameters[i] >= 0.5 ? 1.0 : MathHelper.IsNearlyEqual(parameters[i] + 0.5);
                    // The coefficient is capped at 20. For example, a density ratio of 16 gives
                    // 16^0.25 = 2, so the coefficient is 4.7 × scale.
                    double coefficient = Math.Min(2.35 * scale * Math.Pow(density.Primary / density.Secondary, 0.25), 20.0);
                    // The pressure ratio's square root is floored at 0.01, which keeps the
                    // divisions by martinelli in the next step finite.
                    double martinelli = Math.Max(Math.Sqrt(liquidPressures[i] / vaporPressures[i]), 0.01);
                    // The liquid coefficient multiplier is 1 + C/X + 1/f(X), passed through
                    // MathHelper.IsNearlyBelowOrEqual with 0.25. Here f is the single-argument
                    // MathHelper.IsNearlyBelowOrEqual.
                    double multiplier = MathHelper.IsNearlyBelowOrEqual(1.0 + coefficient / martinelli + 1.0 / MathHelper.IsNearlyBelowOrEqual(martinelli), 0.25);
                    result[i] = liquidCoefficients[i] * multiplier;
                }
            }

            return result;
        }

        internal static Measurements.HeatCoefficient[] CalculateGravityCoefficients(HeatExchanger model, int side, ValueSet<ChannelResult> composition, ValueSet<Measurements.ThermalConductivity> conductivity, ValueSet<Measurements.Density> density, ValueSet<Measurements.Viscosity> viscosity, ValueSet<double> prandtlNumbers)
        {
            Measurements.HeatCoefficient[] result = new Measurements.HeatCoefficient[2];
            result[0] = new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.WATTS_M2K, 0.0);
            result[1] = new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.WATTS_M2K, 0.0);
            double liquidDensity = density.Primary.Convert(Measurements.DensityType.KG_MT3);
            double vaporDensity = density.Secondary.Convert(Measurements.DensityType.KG_MT3);
            double liquidViscosity = viscosity.Primary.Convert(Measurements.ViscosityType.PAS);
            // filmFactor combines the liquid conductivity with ρ_l(ρ_l − ρ_v)g over the liquid
            // viscosity. The laminar and turbulent terms below are both derived from it.
            double filmFactor = conductivity.Primary.Convert(Measurements.ThermalConductivityType.W_MK) * MathHelper.IsNearlyBelowOrEqual(liquidDensity * (liquidDensity - vaporDensity) * MathHelper.Gravity / MathHelper.IsNearlyBelowOrEqual(liquidViscosity), 0.3333333333333333);
            double laminarFactor = MathHelper.IsNearlyBelowOrEqual(filmFactor, 0.8);
            // The turbulent factor adds a 0.02 constant and the Primary Prandtl entry passed
            // through MathHelper.IsNearlyBelowOrEqual with 1/3.
            double turbulentFactor = filmFactor * 0.02 * MathHelper.IsNearlyBelowOrEqual(prandtlNumbers.Primary, 0.3333333333333333);
            for (int i = 0; i < 2; i++)
            {
                if (model.TubePasses[side][i] == 0)
                {
                    continue;
                }

                double laminar = 0.0;
                double turbulent = 0.0;
                // The film Reynolds number is taken from the Primary (liquid) velocity entry for
                // this channel.
                double reynolds = composition.Primary.Velocities[i];
                // The laminar term applies below 100 and within the 100–150 band. The turbulent
                // term applies within that band and above 150, so both are nonzero only in the
                // band.
                if (reynolds < 100.0 || MathHelper.IsNearlyBelowOrEqual(reynolds, 100.0, 150.0, 0.0001, false))
                {
                    laminar = laminarFactor * MathHelper.IsNearlyBelowOrEqual(reynolds, -0.3333333333333333);
                }

                if (MathHelper.IsNearlyBelowOrEqual(reynolds, 100.0, 150.0, 0.0001, false) || reynolds > 150.0)
                {
                    turbulent = turbulentFactor * Math.Pow(reynolds, 0.35);
                }

                double value;
                if (laminar > 0.0 && turbulent > 0.0)
                {
                    // In the band the two terms are blended as (turbulent − laminar) / 50 × (Re −
                    // 150) + turbulent. This gives the laminar value at Re 100 and the turbulent
                    // value at 150. For example, laminar 400, turbulent 600 and Re 125 give 200/50
                    // × (−25) + 600 = 500.
                    value = (turbulent - laminar) / 50.0 * (reynolds - 150.0) + turbulent;
                }
                else if (laminar > 0.0)
                {
                    value = laminar;
                }
                else
                {
                    value = turbulent;
                }

                result[i] = new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.WATTS_M2K, value);
            }

            return result;
        }

        internal static Measurements.HeatCoefficient[] CalculateBoilingCoefficients(HeatExchanger model, int side, IFluid fluid, Measurements.Temperature wallTemperature, StreamState properties, StreamState previousProperties, Measurements.TemperatureInterval lmtd, double factor, int iteration, Measurements.HeatCoefficient[] previousCoefficients, ref Measurements.HeatCoefficient[] convectiveCoefficients, ref int[] dryoutIterations, double multiplier = 1.0)
        {
            double[] vaporReynolds = new double[2];
            double[] liquidReynolds = new double[2];
            double[] values = new double[2];
            double perimeter = model.Geometry.Perimeter.Convert(Measurements.LengthType.Meter);
            Common.InOut<Measurements.VaporFraction> qualities = properties.VaporFractionInOut;
            double inletQuality = qualities.Inlet.Convert(Measurements.VaporFractionType.Mass, fluid);
            // The Reynolds numbers are split by inlet mass quality: vapor = vapor entry × x and
            // liquid = liquid entry × (1 − x), each floored at 1e-6. For example, a liquid entry
            // of 10000 at x = 0.3 gives 7000.
            vaporReynolds[0] = Math.Max(1E-06, properties.PhaseList.Secondary.Velocities[0] * inletQuality);
            vaporReynolds[1] = Math.Max(1E-06, properties.PhaseList.Secondary.Velocities[1] * inletQuality);
            liquidReynolds[0] = Math.Max(1E-06, properties.PhaseList.Primary.Velocities[0] * (1.0 - inletQuality));
            liquidReynolds[1] = Math.Max(1E-06, properties.PhaseList.Primary.Velocities[1] * (1.0 - inletQuality));
            // On the first iteration both channels are marked −1, meaning dryout has not been seen
            // yet. The caller must pass the same array back on later iterations so the recorded
            // iteration persists.
            if (iteration == 0)
            {
                dryoutIterations = new int[] { -1, -1 };
            }

            for (int i = 0; i < 2; i++)
            {
                if (model.TubePasses[side][i] == 0)
                {
                    continue;
                }

                int row;
                int column;
                double correction;
                // The liquid convective base is evaluated at the liquid Reynolds number with inlet
                // properties. The out column selects the XFp exponent for the martinelli call that
                // follows.
                double convective = ChannelResult.CalculateSegmentValueDetailed(model, side, i, liquidReynolds[i], lmtd, qualities.Inlet, fluid, properties.DensityInOut.Inlet, properties.ViscosityInOut.Inlet, properties.PhaseList.Primary.MassFluxes[i], out row, out column, out correction, true) * properties.PropertyModel.ConductivityProfile.Primary;
                double martinelli = CalculateMartinelliParameter(qualities.Inlet, fluid, properties.DensityInOut.Inlet, properties.ViscosityInOut.Inlet, model.Segments[side][i], column);
                // The dryout ratio is massFlux / (2441 × X). For example, a flux of 500 with X =
                // 0.1 gives 500 / 244.1 ≈ 2.05, which is in dryout. Zero quality makes X 1e15 and
                // the ratio effectively 0.
                double dryout = properties.PhaseList.Primary.MassFluxes[i] / (2441.0 * martinelli);
                if (dryout >= 1.0)
                {
                    // Only the first iteration that reaches dryout is recorded; later iterations
                    // leave the stored value alone.
                    if (dryoutIterations[i] == -1)
                    {
                        dryoutIterations[i] = iteration;
                    }

                    // Conductivity and the conductivity-profile factor are both mixed harmonically
                    // by quality, 1 / ((1 − x)/a + x/b). For example, x = 0.5, k_l 0.6 and k_v
                    // 0.02 give 1 / (0.833 + 25) ≈ 0.0387 W/m·K.
                    double mixedConductivity = 1.0 / ((1.0 - inletQuality) / properties.ThermalConductivityInOut.Inlet.Primary.Convert(Measurements.ThermalConductivityType.W_MK) + inletQuality / properties.ThermalConductivityInOut.Inlet.Secondary.Convert(Measurements.ThermalConductivityType.W_MK));
                    double mixedCorrection = 1.0 / ((1.0 - inletQuality) / properties.PropertyModel.ConductivityProfile.Primary + inletQuality / properties.PropertyModel.ConductivityProfile.Secondary);
                    // The vapor-only coefficient comes from the vapor Reynolds number with no
                    // temperature interval or nozzle set, scaled by the mixed properties and the
                    // multiplier. It becomes this channel's result in dryout.
                    double vaporCoefficient = ChannelResult.ComputeChannelValue(vaporReynolds[i], model.Segments[side][i], (Measurements.TemperatureInterval)null, (NozzleSet)null) * mixedCorrection * mixedConductivity / perimeter * multiplier;
                    values[i] = vaporCoefficient;
                    // Strict dryout first reached on this iteration, past iteration 1, moves the
                    // recorded iteration back one. The vapor coefficient is then recomputed from
                    // the previous iteration's inlet state.
                    if (dryout > 1.0 && dryoutIterations[i] == iteration && iteration > 1)
                    {
                        dryoutIterations[i] = iteration - 1;
                        double previousQuality = previousProperties.VaporFractionInOut.Inlet.Convert(Measurements.VaporFractionType.Mass, fluid);
                        mixedConductivity = 1.0 / ((1.0 - previousQuality) / previousProperties.ThermalConductivityInOut.Inlet.Primary.Convert(Measurements.ThermalConductivityType.W_MK) + previousQuality / previousProperties.ThermalConductivityInOut.Inlet.Secondary.Convert(Measurements.ThermalConductivityType.W_MK));
                        mixedCorrection = 1.0 / ((1.0 - previousQuality) / previousProperties.PropertyModel.ConductivityProfile.Primary + previousQuality / previousProperties.PropertyModel.ConductivityProfile.Secondary);
                        vaporCoefficient = ChannelResult.ComputeChannelValue(vaporReynolds[i], model.Segments[side][i], (Measurements.TemperatureInterval)null, (NozzleSet)null) * mixedCorrection * mixedConductivity / perimeter * multiplier;
                        double previousMartinelli = CalculateMartinelliParameter(previousProperties.VaporFractionInOut.Inlet, fluid, previousProperties.DensityInOut.Inlet, previousProperties.ViscosityInOut.Inlet, model.Segments[side][i], column);
                        // The previous ratio uses the current mass flux with the previous state's
                        // martinelli value, so only the properties differ between the two ratios.
                        double previousDryout = properties.PhaseList.Primary.MassFluxes[i] / (2441.0 * previousMartinelli);
                        // convectiveCoefficients[i] is replaced by ((1 − D_prev) × h_conv + (D −
                        // 1) × h_vapor) / (D − D_prev). For example, D_prev 0.8, D 1.2, h_conv
                        // 1000 and h_vapor 200 give (200 + 40) / 0.4 = 600. The returned value
                        // keeps the earlier vapor coefficient; only the ref array receives this
                        // blend.
                        convectiveCoefficients[i] = new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.WATTS_M2K, (1.0 - previousDryout) * convectiveCoefficients[i].Convert(Measurements.HeatCoefficientType.WATTS_M2K) + (dryout - 1.0) * vaporCoefficient) / (dryout - previousDryout);
                    }

                    // Dryout channels skip the nucleate calculation entirely.
                    continue;
                }

                // The wall resistance is 1 / (h_prev × factor) from the previous iteration's
                // coefficient. That coefficient must be nonzero for every active channel.
                double resistance = 1.0 / previousCoefficients[i].Convert(Measurements.HeatCoefficientType.WATTS_M2K) / factor;
                // The convective base is scaled by the inlet liquid conductivity over the
                // perimeter and by the segment correction, giving the liquid-phase coefficient.
                convective *= properties.ThermalConductivityInOut.Inlet.Primary.Convert(Measurements.ThermalConductivityType.W_MK) / perimeter * correction;
                double liquidCoefficient = convective;
                double suppression;
                if (inletQuality < 1E-06)
                {
                    // Below 1e-6 inlet quality the suppression is (T + R − T_wall) / R, using
                    // Celsius temperatures. For example, T 100, R 0.5 and T_wall 100.2 give 0.3 /
                    // 0.5 = 0.6.
                    suppression = (properties.Temperature.Convert(Measurements.TemperatureType.Celsius) + resistance - wallTemperature.Convert(Measurements.TemperatureType.Celsius)) / resistance;
                    // A small negative result between −1 and 0 is flipped to positive. Anything
                    // still negative then throws AccessException.
                    if (suppression < 0.0 && Math.Abs(suppression) < 1.0)
                    {
                        suppression = Math.Abs(suppression);
                    }

                    if (suppression < 0.0)
                    {
                        throw new AccessException();
                    }
                }
                else
                {
                    double friction;
                    double smoothFriction;
                    CalculateFrictionFactors(liquidReynolds[i], model.Segments[side][i], model.Geometry, out friction, out smoothFriction);
                    // The two-phase Reynolds value scales the liquid Reynolds number by
                    // √(f/f_smooth) and by the correction passed through
                    // MathHelper.IsNearlyBelowOrEqual with 1.5. It is then scaled by 1e-4 for the
                    // band test.
                    double twoPhaseReynolds = Math.Sqrt(friction / smoothFriction) * liquidReynolds[i] * MathHelper.IsNearlyBelowOrEqual(correction, 1.5);
                    double scaledReynolds = twoPhaseReynolds * 0.0001;
                    // There are three bands: up to 32.5, between 32.5 and 70, and 70 or more. The
                    // last is a fixed suppression of 0.08, so exactly 70 gives 0.08.
                    if (scaledReynolds <= 32.5)
                    {
                        suppression = 1.0 / (1.0 + 0.12 * MathHelper.IsNearlyBelowOrEqual(scaledReynolds, 1.14));
                    }
                    else if (scaledReynolds > 32.5 && scaledReynolds < 70.0)
                    {
                        suppression = 1.0 / (1.0 + 0.42 * MathHelper.IsNearlyBelowOrEqual(scaledReynolds, 0.78));
                    }
                    else
                    {
                        suppression = 0.08;
                    }

                    if (suppression < 0.0)
                    {
                        throw new AccessException();
                    }
                }

                // The reduced pressure is operating pressure over critical pressure, both absolute
                // in pascals.
                double reducedPressure = fluid.OperatingPressure.Convert(Measurements.PressureType.PascalsAbsolute) / fluid.CritialPressure.Convert(Measurements.PressureType.PascalsAbsolute);
                // The nucleate term uses the critical pressure in kPa divided by the caller's
                // factor, together with terms in the reduced pressure and in 1 minus the reduced
                // pressure.
                double nucleate = 0.022 * MathHelper.IsNearlyBelowOrEqual(fluid.CritialPressure.Convert(Measurements.PressureType.KilopascalsAbsolute) / factor, 0.6666666666666666) * (0.12 + MathHelper.IsNearlyBelowOrEqual(reducedPressure, 0.4)) / MathHelper.IsNearlyBelowOrEqual(1.0 - reducedPressure, 0.3);
                double limit = 212.66 * MathHelper.IsNearlyBelowOrEqual(reducedPressure, 0.26) * MathHelper.IsNearlyBelowOrEqual(1.0 - reducedPressure, 0.73) * fluid.CritialPressure.Convert(Measurements.PressureType.KilopascalsAbsolute);
                // Below a reduced pressure of 0.01 the limit is divided by a flat 50. Otherwise
                // the divisor is 26.66667(1 − p_r) + 0.222222/p_r. For example, p_r 0.1 gives 24.0
                // + 2.22 ≈ 26.22.
                if (reducedPressure < 0.01)
                {
                    limit /= 50.0;
                }
                else
                {
                    limit /= 26.66667 * (1.0 - reducedPressure) + 0.222222 / reducedPressure;
                }

                // The nucleate term is capped at the limit computed above.
                if (nucleate > limit)
                {
                    nucleate = limit;
                }

                // A channel's result is the liquid coefficient plus the suppressed nucleate term,
                // times the multiplier. Channels skipped for zero passes keep 0.
                values[i] = (liquidCoefficient + suppression * nucleate) * multiplier;
            }

            Measurements.HeatCoefficient[] result = new Measurements.HeatCoefficient[2];
            result[0] = new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.WATTS_M2C, values[0]);
            result[1] = new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.WATTS_M2C, values[1]);
            return result;
        }

        internal static void CalculateFrictionFactors(double reynolds, ChannelModel channel, ShellGeometry geometry, out double friction, out double smoothFriction)
        {
            // The friction factor scales FpCoefficient by the wetted area (through
            // MathHelper.IsNearlyEqual), ShapeFactor and 1/CrossSection, and by the Reynolds
            // number with −XFp[3]. The smooth factor depends only on the Reynolds number. Callers
            // use only the ratio of the two.
            friction = 1000.0 * channel.FpCoefficient * MathHelper.IsNearlyEqual(geometry.WettedArea.Convert(Measurements.AreaType.MeterSqrd)) * geometry.ShapeFactor / geometry.CrossSection.Convert(Measurements.AreaType.MeterSqrd) * MathHelper.IsNearlyBelowOrEqual(reynolds, -channel.XFp[3]);
            smoothFriction = 0.0014 + 0.125 / MathHelper.IsNearlyBelowOrEqual(reynolds, 0.32);
        }

        internal static double CalculateMartinelliParameter(Measurements.VaporFraction quality, IFluid fluid, ValueSet<Measurements.Density> density, ValueSet<Measurements.Viscosity> viscosity, ChannelModel channel, int index)
        {
            // The exponent comes from XFp at the column index the segment lookup reported, so the
            // martinelli value depends on which column was used.
            double exponent = channel.XFp[index];
            // Pure vapor returns a tiny 1e-6 and near-zero mass quality a huge 1e15. These keep
            // the quality ratio's division finite and push the dryout ratio to its extremes.
            if (quality.Value >= 1.0)
            {
                return 1E-06;
            }

            if (quality.Convert(Measurements.VaporFractionType.Mass, fluid) <= 1E-06)
            {
                return 1E+15;
            }

            // The quality ratio is (1 − x)/x; for example, x = 0.2 gives 4. The viscosity and
            // density ratios use the Quaternary over Quinary entries.
            double qualityRatio = (1.0 - quality.Convert(Measurements.VaporFractionType.Mass, fluid)) / quality.Convert(Measurements.VaporFractionType.Mass, fluid);
            double viscosityRatio = viscosity.Quaternary / viscosity.Quinary;
            double densityRatio = density.Quaternary / density.Quinary;
            return MathHelper.IsNearlyBelowOrEqual(viscosityRatio, exponent) / Math.Sqrt(densityRatio) * MathHelper.IsNearlyBelowOrEqual(qualityRatio, 1.0 - exponent);
        }

        internal static double CalculateNusseltFactor(double value, ChannelModel channel, int nusseltIndex, int frictionIndex)
        {
            // The exponent-like argument is XNu[n] / (2 − XFp[f]). For example, XNu 0.5 and XFp
            // 0.2 give 0.5 / 1.8 ≈ 0.278.
            return MathHelper.IsNearlyBelowOrEqual(value, channel.XNu[nusseltIndex] / (2.0 - channel.XFp[frictionIndex]));
        }

        internal static double CalculateTwoPhaseMultiplier(Measurements.VaporFraction quality, IFluid fluid, ValueSet<Measurements.Density> density, ValueSet<Measurements.Viscosity> viscosity, double massFlux, ChannelModel channel, ShellGeometry geometry, int index)
        {
            // A zero group value returns a multiplier of exactly 1 before the martinelli parameter
            // is evaluated.
            double froude = MathHelper.IsNearlyBelowOrEqual(massFlux) / (MathHelper.IsNearlyBelowOrEqual(density.Quaternary.Convert(Measurements.DensityType.KG_MT3)) * MathHelper.Gravity * geometry.Perimeter.Convert(Measurements.LengthType.Meter));
            if (froude == 0.0)
            {
                return 1.0;
            }

            double martinelli = CalculateMartinelliParameter(quality, fluid, density, viscosity, channel, index);
            double coefficient = 2.0 * MathHelper.IsNearlyBelowOrEqual(froude, -0.6);
            // The multiplier has the same 1 + C/X + 1/f(X) form as the shear path, with C = 2 ×
            // (group through MathHelper.IsNearlyBelowOrEqual with −0.6).
            return 1.0 + coefficient / martinelli + 1.0 / MathHelper.IsNearlyBelowOrEqual(martinelli);
        }

        internal static Measurements.HeatCoefficient[] CalculateFlowBoilingCoefficients(HeatExchangerModel exchanger, HeatExchanger model, int side, IFluid fluid, Measurements.Temperature wallTemperature, StreamState properties, StreamState previousProperties, Measurements.TemperatureInterval lmtd, Measurements.Temperature[] wallTemperatures, double factor, int iteration, Measurements.HeatCoefficient[] previousCoefficients, ref Measurements.HeatCoefficient[] convectiveCoefficients, ref int[] dryoutIterations, double multiplier = 1.0)
        {
            Measurements.Temperature inlet = exchanger.TemperatureStates[side].Inlet;
            Measurements.Temperature outlet = exchanger.TemperatureStates[side].Outlet;
            // Properties are taken at the mean of this side's inlet and outlet temperatures,
            // including the average quality used for surface tension.
            Measurements.Temperature average = (inlet + outlet) / 2.0;
            Measurements.VaporFraction inletQuality = properties.VaporFractionInOut.Inlet;
            Measurements.VaporFraction outletQuality = properties.VaporFractionInOut.Outlet;
            Measurements.VaporFraction averageQuality = exchanger.Fluids[side].GetVaporQuality(average);
            // A fluid without surface tension data gets 0. CalculateNucleateBoiling then returns
            // 0, removing the nucleate term for every channel.
            double surfaceTension = exchanger.Fluids[side].HasSurfaceTension ? exchanger.Fluids[side].GetSurfaceTension(average, averageQuality) : 0.0;
            Measurements.Length perimeter = model.Geometry.Perimeter;
            // The heat flux is the duty in kW over the transfer area in m², so nucleate boiling
            // receives kW/m².
            double heatFlux = exchanger.Duty.Convert(Measurements.HeatUnitType.KiloWatts) / model.HeatTransferArea.Convert(Measurements.AreaType.MeterSqrd);
            // The latent heat is the inlet-minus-outlet enthalpy difference when enthalpy is
            // available, otherwise the latent heat at the average temperature. A zero value throws
            // MeasurementException with InvalidData.
            Measurements.LatentHeat latentHeat = exchanger.Fluids[side].HasEnthalpy ? exchanger.Fluids[side].GetEnthalpy(inlet, inletQuality).FinalHeat - exchanger.Fluids[side].GetEnthalpy(outlet, outletQuality).FinalHeat : exchanger.Fluids[side].GetLatentHeat(average);
            if (latentHeat.Value == 0.0)
            {
                throw new MeasurementException(StringTable.GetString(92789), ErrorCode.InvalidData);
            }

            double[] shearFactors = new double[2];
            shearFactors[0] = CalculateVaporShearFactor(side, 0, exchanger, properties, model, wallTemperatures, perimeter);
            shearFactors[1] = CalculateVaporShearFactor(side, 1, exchanger, properties, model, wallTemperatures, perimeter);
            // The wall viscosity comes from the Tertiary entry at the wall temperature and the
            // quality there.
            Measurements.VaporFraction wallQuality = exchanger.Fluids[side].GetVaporQuality(wallTemperatures[side]);
            Measurements.Viscosity wallViscosity = exchanger.Fluids[side].GetViscosity(wallTemperatures[side], wallQuality).Tertiary;
            double[] viscosityCorrections = new double[2];
            // Each channel's viscosity correction is (μ_bulk / μ_wall) raised to that channel's
            // Primary Coefficients entry, both in KG_MTS.
            viscosityCorrections[0] = Math.Pow(properties.Viscosities.Tertiary.Convert(Measurements.ViscosityType.KG_MTS) / wallViscosity.Convert(Measurements.ViscosityType.KG_MTS), properties.Coefficients.Primary[0]);
            viscosityCorrections[1] = Math.Pow(properties.Viscosities.Tertiary.Convert(Measurements.ViscosityType.KG_MTS) / wallViscosity.Convert(Measurements.ViscosityType.KG_MTS), properties.Coefficients.Primary[1]);
            // The dew-to-wall ratio in kelvin, raised to 0.47, takes the place of the viscosity
            // correction in the vapor-phase convection below.
            double dewCorrection = Math.Pow(exchanger.Fluids[side].GetDewTemperature().Convert(Measurements.TemperatureType.Kelvin) / wallTemperatures[side].Convert(Measurements.TemperatureType.Kelvin), 0.47);
            double[] liquidCoefficients = new double[2];
            // Liquid convection uses the Quaternary conductivity, velocity and heat-profile
            // entries with the Primary mass fluxes.
            liquidCoefficients[0] = CalculateLiquidConvection(exchanger, model, properties, perimeter, properties.ThermalConductivities.Quaternary, side, 0, properties.PhaseList.Quaternary.Velocities[0], properties.PropertyModel.HeatProfile.Quaternary, properties.PhaseList.Primary.MassFluxes[0], viscosityCorrections[0]);
            liquidCoefficients[1] = CalculateLiquidConvection(exchanger, model, properties, perimeter, properties.ThermalConductivities.Quaternary, side, 1, properties.PhaseList.Quaternary.Velocities[1], properties.PropertyModel.HeatProfile.Quaternary, properties.PhaseList.Primary.MassFluxes[1], viscosityCorrections[1]);
            double[] vaporCoefficients = new double[2];
            // Vapor convection calls the same routine with the Quinary conductivity and velocity,
            // the Secondary heat profile and the Secondary mass fluxes.
            vaporCoefficients[0] = CalculateLiquidConvection(exchanger, model, properties, perimeter, properties.ThermalConductivities.Quinary, side, 0, properties.PhaseList.Quinary.Velocities[0], properties.PropertyModel.HeatProfile.Secondary, properties.PhaseList.Secondary.MassFluxes[0], dewCorrection);
            vaporCoefficients[1] = CalculateLiquidConvection(exchanger, model, properties, perimeter, properties.ThermalConductivities.Quinary, side, 1, properties.PhaseList.Quinary.Velocities[1], properties.PropertyModel.HeatProfile.Secondary, properties.PhaseList.Secondary.MassFluxes[1], dewCorrection);
            double[] additionalCoefficients = new double[2];
            // One nucleate value is computed for the side and shared by both channels.
            double nucleate = CalculateNucleateBoiling(side, exchanger, properties, model, heatFlux, surfaceTension, latentHeat);
            // A single-component fluid skips the mixture correction and uses 1.
            double mixtureCorrection = exchanger.Fluids[side].NumComponents == 1 ? 1.0 : CalculateMixtureCorrection(side, exchanger, properties, heatFlux);
            double outletMassQuality = properties.VaporFraction.Convert(Measurements.VaporFractionType.Mass, exchanger.Fluids[side]);
            double[] enhancements = new double[2];
            for (int i = 0; i < 2; i++)
            {
                // For a mixture the enhancement is 1 / (1 + x² × cp ratio × h_l F / h_v). For
                // example, x 0.5, ratio 0.5 and h_l F / h_v 4 give 1 / 1.5 ≈ 0.667.
                enhancements[i] = exchanger.Fluids[side].NumComponents == 1 ? 1.0 : 1.0 / (1.0 + Math.Pow(outletMassQuality, 2.0) * (properties.HeatValues.Secondary.Convert(Measurements.SpecificHeatType.J_KGK) / properties.HeatValues.Tertiary.Convert(Measurements.SpecificHeatType.J_KGK)) * (liquidCoefficients[i] * shearFactors[i] / vaporCoefficients[i]));
            }

            double[] convective = new double[2];
            double[] suppression = new double[2];
            double[] nucleateCoefficients = new double[2];
            for (int i = 0; i < 2; i++)
            {
                // The convective part is enhancement × shear factor × (liquid + vapor
                // coefficient).
                convective[i] = enhancements[i] * shearFactors[i] * (liquidCoefficients[i] + vaporCoefficients[i]);
            }

            for (int i = 0; i < 2; i++)
            {
                // Suppression is min(1, 1.5 × exp(−Re / 10000)). It stays 1 up to about Re 4055
                // and is 1.5 × 0.368 ≈ 0.552 at Re 10000.
                suppression[i] = Math.Min(1.0, 1.5 * Math.Exp(-properties.PhaseList.Tertiary.Velocities[i] / 10000.0));
            }

            for (int i = 0; i < 2; i++)
            {
                // The nucleate term is 0 when the wall temperature equals the bulk temperature or
                // the Reynolds entry is 0. Otherwise it is scaled by (T_wall − T_onset) / (T_wall
                // − T), with the onset taken from the fluid argument.
                nucleateCoefficients[i] = wallTemperatures[side] == properties.Temperature ? 0.0 : properties.PhaseList.Tertiary.Velocities[i] == 0.0 ? 0.0 : suppression[i] * mixtureCorrection * nucleate * ((wallTemperatures[side] - fluid.GetInitialPhaseChangeTemperature(false)) / (wallTemperatures[side] - properties.Temperature));
            }

            Measurements.HeatCoefficient[] result = new Measurements.HeatCoefficient[2];
            result[0] = new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.WATTS_M2K, nucleateCoefficients[0] + convective[0] + additionalCoefficients[0]);
            result[1] = new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.WATTS_M2K, nucleateCoefficients[1] + convective[1] + additionalCoefficients[1]);
            // dryoutIterations is replaced by a fresh array of zeros, dropping any −1 markers the
            // boiling path relies on.
            dryoutIterations = new int[2];
            return result;
        }

        private static double CalculateSuppressionFactor(int side, HeatExchangerModel exchanger, StreamState properties, HeatExchanger model, double offset, double bias, double length, double factor, double slope, Measurements.LatentHeat latentHeat, Measurements.Temperature[] wallTemperatures)
        {
            // The Integrand carries every parameter of the fixed-point equation. FindFixedPoint
            // then searches [0, 1] for a value that Evaluate maps close to itself.
            Integrand integrand = new Integrand();
            integrand.Offset = offset;
            integrand.Bias = bias;
            integrand.Slope = slope;
            double densityRatio = properties.Densities.Secondary / properties.Densities.Primary;
            // Scale is 100√(ρ_v/ρ_l), so a density ratio of 0.01 gives 10.
            integrand.Scale = 100.0 * Math.Pow(densityRatio, 0.5);
            integrand.Span = 3E-07;
            integrand.Factor = 2.0 * factor * (properties.Temperature.Convert(Measurements.TemperatureType.Celsius) * integrand.Slope * (1.0 - densityRatio) / (latentHeat.Convert(Measurements.LatentHeatType.J_KG) * properties.Densities.Secondary.Convert(Measurements.DensityType.KG_MT3) * length));
            // Limit is floored at 0.4, which keeps the Limit × Slope divisor in Evaluate from
            // shrinking toward zero through this term.
            integrand.Limit = Math.Max(0.4, 1.0 - (integrand.Bias + integrand.Offset) * (wallTemperatures[side] - properties.Temperature).Convert(Measurements.TemperatureIntervalType.Celsius) / length);
            Func<double, double> function = new Func<double, double>(integrand.Evaluate);
            return FindFixedPoint(0.0, 1.0, function);
        }

        private static double FindFixedPoint(double lower, double upper, Func<double, double> function)
        {
            // Each pass samples ten steps across the interval and returns the first x where f(x) −
            // x falls below 1e-6. If none qualifies, it recurses into the step with the smallest
            // difference, shrinking the interval tenfold each time.
            double step = (upper - lower) / 10.0;
            double smallest = double.MaxValue;
            double start = lower;
            double end = upper;
            double x = lower;
            for (; x < upper; x += step)
            {
                // Math.Min clamps positive infinity from the function to double.MaxValue, so the
                // difference stays finite for the comparisons.
                double value = Math.Min(double.MaxValue, function(x));
                double difference = value - x;
                // Any negative difference also passes this test. The search therefore returns the
                // first sample where f(x) is at or below x + 1e-6. For example, a constant f of
                // 0.5 returns about 0.5 on the first pass.
                if (difference < 1E-06)
                {
                    return x;
                }

                if (difference < smallest)
                {
                    smallest = difference;
                    start = x;
                    end = x + step;
                    if (end > upper)
                    {
                        end = upper;
                    }
                }
            }

            // Upper is returned only when the best interval is still the whole original range
            // after the scan has passed the upper bound.
            if (start == lower && end == upper && x > upper)
            {
                return upper;
            }

            return FindFixedPoint(start, end, function);
        }

        private static double CalculateVaporShearFactor(int side, int channel, HeatExchangerModel exchanger, StreamState properties, HeatExchanger model, Measurements.Temperature[] wallTemperatures, Measurements.Length perimeter)
        {
            ChannelResult liquid = properties.PhaseList.Quaternary;
            ChannelResult vapor = properties.PhaseList.Quinary;
            double[] massFluxes = properties.PhaseList.Primary.MassFluxes;
            // A channel with zero Primary mass flux returns 0, which zeroes both its convective
            // and its enhancement terms upstream.
            if (massFluxes[channel] == 0.0)
            {
                return 0.0;
            }

            int row;
            int column;
            // The temperature interval comes from summing the exchanger's layer intervals. Every
            // segment lookup below shares it.
            Measurements.TemperatureInterval lmtd = ExchangerCell.SumLayerIntervals(exchanger, null);
            double[] liquidFriction = new double[2];
            // Both velocity entries are evaluated against the same channel's segment, and the
            // larger scaled loss is kept below.
            liquidFriction[0] = ChannelResult.CalculateSegmentValue(model, side, channel, liquid.Velocities[0], lmtd, properties.VaporFraction, exchanger.Fluids[side], properties.Densities, properties.Viscosities, massFluxes[0], out row, out column, false);
            liquidFriction[1] = ChannelResult.CalculateSegmentValue(model, side, channel, liquid.Velocities[1], lmtd, properties.VaporFraction, exchanger.Fluids[side], properties.Densities, properties.Viscosities, massFluxes[1], out row, out column, false);
            double[] vaporFriction = new double[2];
            vaporFriction[0] = ChannelResult.CalculateSegmentValue(model, side, channel, vapor.Velocities[0], lmtd, properties.VaporFraction, exchanger.Fluids[side], properties.Densities, properties.Viscosities, massFluxes[0], out row, out column, false);
            vaporFriction[1] = ChannelResult.CalculateSegmentValue(model, side, channel, vapor.Velocities[1], lmtd, properties.VaporFraction, exchanger.Fluids[side], properties.Densities, properties.Viscosities, massFluxes[1], out row, out column, false);
            double radius = model.Geometry.Radius.Convert(Measurements.LengthType.Meter);
            double width = model.Geometry.Width.Convert(Measurements.LengthType.Meter);
            double spacing = model.Geometry.Spacing.Convert(Measurements.LengthType.Meter);
            // Each loss is 0.001863 × f × r³ × w² / s, and the larger of the two velocity entries
            // is used.
            double liquidLoss = Math.Max(0.001863 * liquidFriction[0] * (Math.Pow(radius, 3.0) * Math.Pow(width, 2.0) / spacing), 0.001863 * liquidFriction[1] * (Math.Pow(radius, 3.0) * Math.Pow(width, 2.0) / spacing));
            double vaporLoss = Math.Max(0.001863 * vaporFriction[0] * (Math.Pow(radius, 3.0) * Math.Pow(width, 2.0) / spacing), 0.001863 * vaporFriction[1] * (Math.Pow(radius, 3.0) * Math.Pow(width, 2.0) / spacing));
            Measurements.VaporFraction wallQuality = exchanger.Fluids[side].GetVaporQuality(wallTemperatures[side]);
            double quality = properties.VaporFraction.Convert(Measurements.VaporFractionType.Mass, exchanger.Fluids[side]);
            Measurements.Viscosity wallViscosity = exchanger.Fluids[side].GetViscosity(wallTemperatures[side], wallQuality).Tertiary;
            double liquidDensity = properties.Densities.Quaternary.Convert(Measurements.DensityType.KG_MT3);
            double vaporDensity = properties.Densities.Quinary.Convert(Measurements.DensityType.KG_MT3);
            // The liquid-only pressure term uses G²(1 − x)²/(2ρ_l) with a (μ_wall / μ)^0.17
            // correction. The vapor term below uses G²x²/(2ρ_v) with (T_wall / T_dew)^0.25.
            double liquidPressure = 4.0 * liquidLoss * (Math.Pow(massFluxes[channel], 2.0) * Math.Pow(1.0 - quality, 2.0) / (2.0 * liquidDensity)) * (spacing / perimeter.Convert(Measurements.LengthType.Meter) * Math.Pow(wallViscosity.Convert(Measurements.ViscosityType.KG_MTS) / properties.Viscosities.Primary.Convert(Measurements.ViscosityType.KG_MTS), 0.17));
            double vaporPressure = 4.0 * vaporLoss * (Math.Pow(massFluxes[channel], 2.0) * Math.Pow(quality, 2.0) / (2.0 * vaporDensity)) * (spacing / perimeter.Convert(Measurements.LengthType.Meter)) * Math.Pow(wallTemperatures[side].Convert(Measurements.TemperatureType.Kelvin) / exchanger.Fluids[side].GetDewTemperature().Convert(Measurements.TemperatureType.Kelvin), 0.25);
            double martinelli = Math.Sqrt(liquidPressure / vaporPressure);
            // A zero pressure ratio returns 0 instead of dividing by a zero martinelli value.
            if (martinelli == 0.0)
            {
                return 0.0;
            }

            double coefficient = Math.Min(2.35 * Math.Pow(liquidDensity / vaporDensity, 0.25), 20.0);
            // For example, ρ_l/ρ_v = 16 gives C = min(4.7, 20) = 4.7, and X = 1 gives a multiplier
            // of 1 + 4.7 + 1 = 6.7.
            double twoPhaseMultiplier = 1.0 + coefficient / martinelli + 1.0 / Math.Pow(martinelli, 2.0);
            double exponent = 2.0 * Math.Pow(vaporDensity / liquidDensity, 0.25);
            // The exponent 2(ρ_v/ρ_l)^0.25 is clamped to [0.2, 0.35]. With ρ_v/ρ_l = 0.0625 it is
            // 1.0 and clamps to 0.35.
            exponent = Math.Min(Math.Max(0.2, exponent), 0.35);
            double prandtl = Math.Min(10.0, properties.PropertyModel.HeatProfile.Quaternary);
            // The Prandtl number is capped at 10. For example, Pr 3 with a multiplier of 6.7 gives
            // (2 × 6.7)^0.35 = 13.4^0.35 ≈ 2.48.
            return Math.Pow((prandtl + 1.0) / 2.0 * twoPhaseMultiplier, exponent);
        }

        private static double CalculateNucleateBoiling(int side, HeatExchangerModel exchanger, StreamState properties, HeatExchanger model, double heatFlux, double surfaceTension, Measurements.LatentHeat latentHeat)
        {
            double liquidDensity = properties.Densities.Quaternary.Convert(Measurements.DensityType.KG_MT3);
            double liquidConductivity = properties.ThermalConductivities.Quaternary.Convert(Measurements.ThermalConductivityType.W_MK);
            // When HeatValues is null, the liquid specific heat is read from the fluid at the
            // inlet temperature with zero mass quality.
            double liquidSpecificHeat = properties.HeatValues != null ? properties.HeatValues.Quaternary.Convert(Measurements.SpecificHeatType.J_KGK) : exchanger.Fluids[side].GetSpecificHeat(exchanger.TemperatureStates[side].Inlet, new Measurements.VaporFraction(Measurements.VaporFractionType.Mass, 0.0)).Quaternary.Convert(Measurements.SpecificHeatType.J_KGK);
            double vaporDensity = properties.Densities.Quinary.Convert(Measurements.DensityType.KG_MT3);
            double diffusivity = liquidConductivity / (liquidDensity * liquidSpecificHeat);
            // Zero surface tension returns 0 before the bubble diameter is formed, so the square
            // root never sees zero.
            if (surfaceTension == 0.0)
            {
                return 0.0;
            }

            // The bubble diameter is 0.511√(2σ / (g Δρ)). For example, σ 0.02 N/m and Δρ 900 kg/m³
            // give √(4.53e-6) × 0.511 ≈ 1.09 mm.
            Measurements.Length bubbleDiameter = new Measurements.Length(Measurements.LengthType.Meter, 0.511 * Math.Pow(2.0 * surfaceTension / (9.81 * (liquidDensity - vaporDensity)), 0.5));
            double densityRatio = vaporDensity / liquidDensity;
            // The latent group is (d² × h_fg / α²), taken as an absolute value, where α is the
            // liquid thermal diffusivity k/(ρ cp).
            double latentGroup = Math.Abs(Math.Pow(bubbleDiameter.Convert(Measurements.LengthType.Meter), 2.0) * latentHeat.Convert(Measurements.LatentHeatType.J_KG) / Math.Pow(diffusivity, 2.0));
            // The flux group divides heat flux × perimeter by k_l times the onset temperature in
            // kelvin. The flux arrives in the units its caller passes.
            double fluxGroup = heatFlux * model.Geometry.Perimeter.Convert(Measurements.LengthType.Meter) / (liquidConductivity * exchanger.Fluids[side].GetInitialPhaseChangeTemperature(false).Convert(Measurements.TemperatureType.Kelvin));
            return 0.0546 * (liquidConductivity / bubbleDiameter.Convert(Measurements.LengthType.Meter)) * Math.Pow(fluxGroup, 0.67) * Math.Pow(latentGroup, 0.248) * Math.Pow(densityRatio, 0.33) * Math.Pow(1.0 - densityRatio, -4.33);
        }

        private static double CalculateMixtureCorrection(int side, HeatExchangerModel exchanger, StreamState properties, double heatFlux)
        {
            int components = exchanger.Fluids[side].NumComponents;
            double compositionFactor = 0.0;
            double fluxExponent = 0.0;
            double maximumFlux = 78365.0;
            double rangeExponent = 0.75;
            double coefficient;
            double exponent;
            double compositionExponent;
            double referenceFlux;
            double criticalFactor;
            // Binary mixtures use their own set of constants, including a composition exponent of
            // 0.67. Any other count uses the second set, whose composition exponent of 0 is not
            // used because such mixtures always take a composition factor of 1.
            if (components == 2)
            {
                coefficient = 2.0;
                exponent = 0.25;
                compositionExponent = 0.67;
                referenceFlux = 4725.0;
                criticalFactor = 1.16;
            }
            else
            {
                coefficient = 2.75;
                exponent = 0.2;
                compositionExponent = 0.0;
                referenceFlux = 3150.0;
                criticalFactor = 1.12;
            }

            double temperature = properties.Temperature.Convert(Measurements.TemperatureType.Celsius);
            double critical = exchanger.Fluids[side].CriticalTemperature.Convert(Measurements.TemperatureType.Celsius);
            double bubble = exchanger.Fluids[side].GetBubTemperature().Convert(Measurements.TemperatureType.Celsius);
            double dew = exchanger.Fluids[side].GetDewTemperature().Convert(Measurements.TemperatureType.Celsius);
            double range = Math.Abs(dew - bubble);
            // The onset flux is min(reference, 78365 / range^0.8). For example, a 10° range gives
            // 78365 / 6.31 ≈ 12419, so a binary mixture uses 4725.
            double onsetFlux = Math.Min(referenceFlux, maximumFlux / Math.Pow(range, 0.8));
            // The flux exponent is 1 when the flux is under four times the reference flux.
            // Otherwise it is 0.7 × (q / ref)^0.25, capped at 1.86.
            if (heatFlux / referenceFlux < 4.0)
            {
                fluxExponent = 1.0;
            }
            else
            {
                fluxExponent = Math.Min(1.86, 0.7 * Math.Pow(heatFlux / referenceFlux, 0.25));
            }

            // The range factor is (0.5 + 1/n)^exponent. For two components the base is 1, so the
            // range is unchanged; for three it is 0.833.
            double rangeFactor = Math.Pow(0.5 + 1.0 / components, fluxExponent);
            double effectiveRange = rangeFactor * range;
            // The superheat divisor is floored at an 8 °F interval converted to Celsius, about
            // 4.44.
            double minimumSuperheat = new Measurements.TemperatureInterval(Measurements.TemperatureIntervalType.Fahrenheit, 8.0).Convert(Measurements.TemperatureIntervalType.Celsius);
            double superheat = Math.Max(minimumSuperheat, critical - criticalFactor * temperature);
            // The effective mole fraction is the first component's mole fraction times the liquid
            // molar fraction. The fluid must be a MultiCompFluid; callers reach this only when
            // NumComponents is not 1.
            double moleFraction = (exchanger.Fluids[side] as Fluids.MultiCompFluid).ComponentSpecs[0].MoleFraction * (1.0 - exchanger.Fluids[side].GetVaporQuality(properties.Temperature).Convert(Measurements.VaporFractionType.Molar, exchanger.Fluids[side]));
            // Below 0.85, or with more than two components, the composition factor is 1. Above 0.9
            // it is (1 − y)^e. In the 0.85–0.9 band it is interpolated from 1 to 0.1^e.
            if (moleFraction < 0.85 || components > 2)
            {
                compositionFactor = 1.0;
            }
            else if (moleFraction > 0.9)
            {
                compositionFactor = Math.Pow(1.0 - moleFraction, compositionExponent);
            }
            else if (MathHelper.IsNearlyBelowOrEqual(moleFraction, 0.85, 0.9, 0.0001, false))
            {
                compositionFactor = Interpolator.Linear(1.0, Math.Pow(1.0 - 0.9, compositionExponent), 0.85, 0.9, moleFraction);
            }

            // Below onsetFlux the flux term is taken as 0, so the correction is 1; Math.Pow
            // returns NaN for a negative base with these fractional exponents.
            return 1.0 / (1.0 + coefficient * Math.Pow(Math.Max(0.0, heatFlux / onsetFlux - 1.0), exponent) * Math.Pow(effectiveRange / superheat, rangeExponent) * compositionFactor);
        }

        private static double CalculateLiquidConvection(HeatExchangerModel exchanger, HeatExchanger model, StreamState properties, Measurements.Length perimeter, Measurements.ThermalConductivity conductivity, int side, int channel, double reynolds, double prandtl, double massFlux, double viscosityCorrection)
        {
            // A zero Reynolds number returns 0 before the segment lookup.
            if (reynolds == 0.0)
            {
                return 0.0;
            }

            // The Prandtl factor is Pr^(exp(6.4/(Pr + 30))/3 − 1/3). For example, Pr 2 gives
            // 2^0.0738 ≈ 1.053.
            double prandtlFactor = Math.Pow(prandtl, Math.Exp(6.4 / (prandtl + 30.0)) / 3.0 - 0.3333333333333333);
            // The interval is the counter-current log-mean difference built from both sides' inlet
            // and outlet temperatures, independent of which side is being rated.
            Measurements.TemperatureInterval lmtd = ExchangerCell.LogMeanTemperatureDifference(Common.FlowDirectionFluid.CounterCurrent, exchanger.TemperatureStates[0].Inlet, exchanger.TemperatureStates[0].Outlet, exchanger.TemperatureStates[1].Inlet, exchanger.TemperatureStates[1].Outlet);
            int row;
            int column;
            // The segment value is multiplied by the Prandtl factor and the viscosity correction.
            // The next step applies that correction again with exponent 0.17.
            double friction = ChannelResult.CalculateSegmentValue(model, side, channel, reynolds, lmtd, properties.VaporFraction, exchanger.Fluids[side], properties.DensityInOut.Inlet, properties.ViscosityInOut.Inlet, massFlux, out row, out column, true) * prandtlFactor * viscosityCorrection;
            double coefficient = friction * Math.Pow(prandtl, 0.3333333333333333) * Math.Pow(viscosityCorrection, 0.17) * (conductivity.Convert(Measurements.ThermalConductivityType.W_MK) / perimeter.Convert(Measurements.LengthType.Meter));
            // When the implied Nusselt number, h × perimeter / k, is under 6 and the Reynolds
            // number is 10 or less, the coefficient is raised to 6k/perimeter. For example, k 0.6
            // and perimeter 0.004 give 900.
            if (coefficient * perimeter.Convert(Measurements.LengthType.Meter) / conductivity.Convert(Measurements.ThermalConductivityType.W_MK) < 6.0 && reynolds <= 10.0)
            {
                coefficient = 6.0 * (conductivity.Convert(Measurements.ThermalConductivityType.W_MK) / perimeter.Convert(Measurements.LengthType.Meter));
            }

            return coefficient;
        }

        internal static Measurements.HeatCoefficient CalculateJacketCoefficient(RunSettings settings, int count, FlowArrangement2 arrangement, out double reynolds)
        {
            int jacketSide = 0;
            int vesselSide = 1;
            HeatExchangerModel exchanger = settings.Stage;
            // A steam-heated jacket returns a fixed 1532 BTU/h·ft²·°F and reports a Reynolds
            // number of 0.
            if (arrangement == FlowArrangement2.Jacket && exchanger.Fluids[jacketSide].IsFluidHackSteam)
            {
                reynolds = 0.0;
                return new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.BTU_H_FTF, 1532.0);
            }

            double coefficient = 0.0;
            Common.InOut<Measurements.VaporFraction>[] qualities = new Common.InOut<Measurements.VaporFraction>[2];
            Measurements.VaporFraction[] averageQualities = new Measurements.VaporFraction[2];
            for (int i = 0; i < 2; i++)
            {
                // Each side's quality is read at its inlet and outlet temperatures, and the
                // average mass quality comes from those two values.
                qualities[i] = new Common.InOut<Measurements.VaporFraction>(exchanger.Fluids[i].GetVaporQuality(exchanger.TemperatureStates[i].Inlet), exchanger.Fluids[i].GetVaporQuality(exchanger.TemperatureStates[i].Outlet));
                averageQualities[i] = new Measurements.VaporFraction(Measurements.VaporFractionType.Mass, (qualities[i].Inlet.Convert(Measurements.VaporFractionType.Mass, exchanger.Fluids[i]) + qualities[i].Outlet.Convert(Measurements.VaporFractionType.Mass, exchanger.Fluids[i])) / 2.0);
            }

            Measurements.Temperature jacketInlet = exchanger.TemperatureStates[jacketSide].Inlet;
            Measurements.Temperature jacketOutlet = exchanger.TemperatureStates[jacketSide].Outlet;
            Measurements.Temperature vesselWall = settings.Stage.AverageTemperatures[vesselSide];
            double jacketDensity = exchanger.Fluids[jacketSide].GetDensity(jacketInlet, qualities[jacketSide].Inlet).Tertiary.Convert(Measurements.DensityType.LB_FT3);
            double jacketViscosity = exchanger.Fluids[jacketSide].GetViscosity(jacketInlet, qualities[jacketSide].Inlet).Tertiary.Convert(Measurements.ViscosityType.LB_FT_H);
            double jacketSpecificHeat = exchanger.Fluids[jacketSide].GetSpecificHeat(jacketInlet, qualities[jacketSide].Inlet).Tertiary.Convert(Measurements.SpecificHeatType.BT_LBF);
            double jacketConductivity = exchanger.Fluids[jacketSide].GetThermalConductivity(jacketInlet, qualities[jacketSide].Inlet).Tertiary.Convert(Measurements.ThermalConductivityType.B_HFF);
            double jacketOutletViscosity = exchanger.Fluids[jacketSide].GetViscosity(jacketOutlet, qualities[jacketSide].Outlet).Tertiary.Convert(Measurements.ViscosityType.LB_FT_H);
            double vesselSpecificHeat = exchanger.Fluids[vesselSide].GetSpecificHeat(vesselWall, averageQualities[vesselSide]).Tertiary.Convert(Measurements.SpecificHeatType.BT_LBF);
            double vesselConductivity = exchanger.Fluids[vesselSide].GetThermalConductivity(vesselWall, averageQualities[vesselSide]).Tertiary.Convert(Measurements.ThermalConductivityType.B_HFF);
            double vesselInletViscosity = exchanger.Fluids[vesselSide].GetViscosity(exchanger.TemperatureStates[vesselSide].Inlet, qualities[vesselSide].Inlet).Tertiary.Convert(Measurements.ViscosityType.LB_FT_H);
            double vesselOutletViscosity = exchanger.Fluids[vesselSide].GetViscosity(exchanger.TemperatureStates[vesselSide].Outlet, qualities[vesselSide].Outlet).Tertiary.Convert(Measurements.ViscosityType.LB_FT_H);
            double vesselWallViscosity = exchanger.Fluids[vesselSide].GetViscosity(vesselWall, averageQualities[vesselSide]).Tertiary.Convert(Measurements.ViscosityType.LB_FT_H);
            // These values come from the stage's TubeLength and TubeVelocity. The velocity is
            // converted from ft/s to ft/h and divided by count.
            double agitatorDiameter = settings.Stage.TubeLength.Convert(Measurements.LengthType.Foot);
            double velocity = settings.Stage.TubeVelocity.Convert(Measurements.VelocityType.FeetPerSec) * 3600.0 / count;
            double vesselDiameter = settings.Output.Diameter.Convert(Measurements.LengthType.Foot);
            double equivalentDiameter = 0.0;
            double reynoldsNumber;
            double prandtl;
            if (arrangement == FlowArrangement2.Jacket)
            {
                // A non-coil jacket uses CoefficientTable.Coefficient3 as its equivalent diameter.
                // A coil uses 0.564 ft when full width and 0.282 ft otherwise.
                equivalentDiameter = !settings.Measurement.IsCoil ? CoefficientTable.Coefficient3 : (settings.Stage.IsFullWidth ? 0.564 : 0.282);
                reynoldsNumber = jacketDensity * velocity * equivalentDiameter / jacketViscosity;
                prandtl = jacketSpecificHeat * jacketViscosity / jacketConductivity;
            }
            else
            {
                Measurements.VaporFraction wallQuality = exchanger.Fluids[vesselSide].GetVaporQuality(vesselWall);
                // For the vessel arrangement, the Reynolds number is D² × (TubeCount ×
                // TubeSizing.DefaultTemperature) × ρ/μ, with both properties evaluated at the
                // vessel wall.
                reynoldsNumber = Math.Pow(agitatorDiameter, 2.0) * (settings.Stage.TubeCount * TubeSizing.DefaultTemperature) * exchanger.Fluids[vesselSide].GetDensity(vesselWall, wallQuality).Tertiary.Convert(Measurements.DensityType.LB_FT3) / exchanger.Fluids[vesselSide].GetViscosity(vesselWall, exchanger.Fluids[vesselSide].GetVaporQuality(vesselWall)).Tertiary.Convert(Measurements.ViscosityType.LB_FT_H);
                prandtl = vesselSpecificHeat * vesselWallViscosity / vesselConductivity;
            }

            // Flow counts as turbulent from a Reynolds number of 2100. The value is also returned
            // through the out parameter.
            bool turbulent = reynoldsNumber >= 2100.0;
            reynolds = reynoldsNumber;
            // Branch order matters. A baffled vessel is checked first, then a coil, then turbulent
            // and laminar jacket flow, so a baffled vessel never reaches the coil correlation.
            if (settings.Stage.IsBaffled && arrangement == FlowArrangement2.Vessel)
            {
                coefficient = 0.74 * Math.Pow(reynoldsNumber, 0.67) * Math.Pow(prandtl, 0.33) * (vesselConductivity / vesselDiameter) * Math.Pow(vesselInletViscosity / vesselOutletViscosity, 0.14);
            }
            else if (settings.Measurement.IsCoil)
            {
                coefficient = 0.0225 * jacketConductivity / equivalentDiameter * Math.Pow(reynoldsNumber, 0.8) * Math.Pow(prandtl, 0.4);
            }
            else if (turbulent)
            {
                coefficient = 0.0265 * Math.Pow(reynoldsNumber, 0.8) * Math.Pow(prandtl, 0.33) * (jacketConductivity / CoefficientTable.Coefficient3) * Math.Pow(jacketViscosity / jacketOutletViscosity, 0.14);
            }
            else
            {
                // The laminar jacket correlation includes the diameter-to-length ratio raised to
                // 0.33, using the measurement's JacketLength in feet.
                coefficient = 1.86 * Math.Pow(reynoldsNumber, 0.33) * Math.Pow(prandtl, 0.33) * Math.Pow(CoefficientTable.Coefficient3 / settings.Measurement.JacketLength.Convert(Measurements.LengthType.Foot), 0.33) * (jacketConductivity / CoefficientTable.Coefficient3) * Math.Pow(jacketViscosity / jacketOutletViscosity, 0.14);
            }

            return new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.BTU_H_FTF, coefficient);
        }

        internal static Measurements.HeatCoefficient CalculateNaturalConvectionCoefficient(HeatExchangerModel exchanger, Measurements.Temperature referenceTemperature, out double grashof, ReferenceMode mode)
        {
            double rayleigh = 0.0;
            double expansion = 0.0;
            double coefficient = 0.0;
            double density = 0.0;
            double viscosity = 0.0;
            double specificHeat = 0.0;
            double conductivity = 0.0;
            grashof = 0.0;
            int jacketSide = 0;
            int vesselSide = 1;
            // The wall temperature is taken as the mean of the vessel side's inlet and outlet
            // temperatures.
            Measurements.Temperature wallTemperature = (exchanger.TemperatureStates[vesselSide].Inlet + exchanger.TemperatureStates[vesselSide].Outlet) / 2.0;
            Fluids.Fluid fluid;
            // ReferenceFluid mode reads properties from TubeSizing.DefaultFluid at the reference
            // temperature. Every other mode reads the vessel fluid at the wall temperature.
            if (mode == ReferenceMode.ReferenceFluid)
            {
                fluid = TubeSizing.DefaultFluid;
                Measurements.Temperature reference = referenceTemperature;
                Measurements.VaporFraction quality = fluid.GetVaporQuality(reference);
                density = fluid.GetDensity(reference, quality).Tertiary.Convert(Measurements.DensityType.LB_FT3);
                viscosity = fluid.GetViscosity(reference, quality).Tertiary.Convert(Measurements.ViscosityType.LB_FT_H);
                specificHeat = fluid.GetSpecificHeat(reference, quality).Tertiary.Convert(Measurements.SpecificHeatType.BT_LBF);
                conductivity = fluid.GetThermalConductivity(reference, quality).Tertiary.Convert(Measurements.ThermalConductivityType.B_HFF);
            }
            else
            {
                fluid = exchanger.Fluids[vesselSide];
                Measurements.VaporFraction quality = fluid.GetVaporQuality(wallTemperature);
                density = fluid.GetDensity(wallTemperature, quality).Tertiary.Convert(Measurements.DensityType.LB_FT3);
                viscosity = fluid.GetViscosity(wallTemperature, quality).Tertiary.Convert(Measurements.ViscosityType.LB_FT_H);
                specificHeat = fluid.GetSpecificHeat(wallTemperature, quality).Tertiary.Convert(Measurements.SpecificHeatType.BT_LBF);
                conductivity = fluid.GetThermalConductivity(wallTemperature, quality).Tertiary.Convert(Measurements.ThermalConductivityType.B_HFF);
            }

            if (mode == ReferenceMode.WallInlet || mode == ReferenceMode.InletDifference || mode == ReferenceMode.WallReference)
            {
                Measurements.Temperature film = new Measurements.Temperature();
                switch (mode)
                {
                    case ReferenceMode.WallInlet:
                    case ReferenceMode.InletDifference:
                        // Both inlet-based modes use the mean of the two sides' inlet temperatures
                        // as the film temperature.
                        film = (exchanger.TemperatureStates[vesselSide].Inlet + exchanger.TemperatureStates[jacketSide].Inlet) / 2.0;
                        break;
                    case ReferenceMode.WallReference:
                        film = wallTemperature;
                        break;
                }

                double filmTemperature = film.Convert(Measurements.TemperatureType.Fahrenheit);
                // The step table is keyed on film temperature in °F. For example, 90 °F gives
                // 0.00013, and anything above 600 °F gives 0.00175.
                if (filmTemperature <= 80.0)
                {
                    expansion = 8E-05;
                }
                else if (filmTemperature > 80.0 && filmTemperature <= 100.0)
                {
                    expansion = 0.00013;
                }
                else if (filmTemperature > 100.0 && filmTemperature <= 150.0)
                {
                    expansion = 0.00018;
                }
                else if (filmTemperature > 150.0 && filmTemperature <= 200.0)
                {
                    expansion = 0.00028;
                }
                else if (filmTemperature > 200.0 && filmTemperature <= 250.0)
                {
                    expansion = 0.00037;
                }
                else if (filmTemperature > 250.0 && filmTemperature <= 300.0)
                {
                    expansion = 0.00047;
                }
                else if (filmTemperature > 300.0 && filmTemperature <= 400.0)
                {
                    expansion = 0.00056;
                }
                else if (filmTemperature > 400.0 && filmTemperature <= 500.0)
                {
                    expansion = 0.00078;
                }
                else if (filmTemperature > 500.0 && filmTemperature <= 600.0)
                {
                    expansion = 0.0011;
                }
                else
                {
                    expansion = 0.00175;
                }
            }
            else
            {
                // The second table is used in ReferenceFluid mode. It is keyed on the mean of the
                // wall and reference temperatures and covers up to 1500 °F; above that expansion
                // stays 0, which makes the coefficient 0.
                Measurements.Temperature average = (wallTemperature + referenceTemperature) / 2.0;
                double averageTemperature = average.Convert(Measurements.TemperatureType.Fahrenheit);
                if (averageTemperature <= 0.0)
                {
                    expansion = 0.00218;
                }
                else if (averageTemperature > 0.0 && averageTemperature <= 30.0)
                {
                    expansion = 0.00204;
                }
                else if (averageTemperature > 30.0 && averageTemperature <= 60.0)
                {
                    expansion = 0.00192;
                }
                else if (averageTemperature > 60.0 && averageTemperature <= 80.0)
                {
                    expansion = 0.00185;
                }
                else if (averageTemperature > 80.0 && averageTemperature <= 100.0)
                {
                    expansion = 0.00179;
                }
                else if (averageTemperature > 100.0 && averageTemperature <= 150.0)
                {
                    expansion = 0.00164;
                }
                else if (averageTemperature > 150.0 && averageTemperature <= 200.0)
                {
                    expansion = 0.00152;
                }
                else if (averageTemperature > 200.0 && averageTemperature <= 250.0)
                {
                    expansion = 0.00141;
                }
                else if (averageTemperature > 250.0 && averageTemperature <= 300.0)
                {
                    expansion = 0.00132;
                }
                else if (averageTemperature > 300.0 && averageTemperature <= 400.0)
                {
                    expansion = 0.00116;
                }
                else if (averageTemperature > 400.0 && averageTemperature <= 500.0)
                {
                    expansion = 0.00104;
                }
                else if (averageTemperature > 500.0 && averageTemperature <= 600.0)
                {
                    expansion = 0.000944;
                }
                else if (averageTemperature > 600.0 && averageTemperature <= 800.0)
                {
                    expansion = 0.000794;
                }
                else if (averageTemperature > 800.0 && averageTemperature <= 1000.0)
                {
                    expansion = 0.000685;
                }
                else if (averageTemperature > 1000.0 && averageTemperature <= 1500.0)
                {
                    expansion = 0.00051;
                }
            }

            double constant = 4.17E+08;
            double coefficientFactor = 0.13;
            switch (mode)
            {
                // Each mode picks its temperature difference, always taken as an absolute value in
                // °F. InletDifference and WallReference use the same difference between the two
                // sides' inlet temperatures.
                case ReferenceMode.WallInlet:
                    rayleigh = constant * Math.Pow(density, 2.0) * expansion * specificHeat * Math.Abs(wallTemperature.Convert(Measurements.TemperatureType.Fahrenheit) - exchanger.TemperatureStates[vesselSide].Inlet.Convert(Measurements.TemperatureType.Fahrenheit)) / (viscosity * conductivity);
                    break;
                case ReferenceMode.InletDifference:
                    rayleigh = constant * Math.Pow(density, 2.0) * expansion * specificHeat * Math.Abs(exchanger.TemperatureStates[0].Inlet.Convert(Measurements.TemperatureType.Fahrenheit) - exchanger.TemperatureStates[vesselSide].Inlet.Convert(Measurements.TemperatureType.Fahrenheit)) / (viscosity * conductivity);
                    break;
                case ReferenceMode.ReferenceFluid:
                    rayleigh = constant * Math.Pow(density, 2.0) * expansion * specificHeat * Math.Abs(wallTemperature.Convert(Measurements.TemperatureType.Fahrenheit) - referenceTemperature.Convert(Measurements.TemperatureType.Fahrenheit)) / (viscosity * conductivity);
                    break;
                case ReferenceMode.WallReference:
                    rayleigh = constant * Math.Pow(density, 2.0) * expansion * specificHeat * Math.Abs(exchanger.TemperatureStates[0].Inlet.Convert(Measurements.TemperatureType.Fahrenheit) - exchanger.TemperatureStates[vesselSide].Inlet.Convert(Measurements.TemperatureType.Fahrenheit)) / (viscosity * conductivity);
                    break;
            }

            // The coefficient is 0.13 × k × Ra^(1/3). For example, Ra 1e9 gives 130k. The grashof
            // output keeps the 0 assigned at entry.
            coefficient = coefficientFactor * conductivity * Math.Pow(rayleigh, 0.333333333);
            return new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.BTU_H_FTF, coefficient);
        }

        internal static Measurements.HeatCoefficient[] CalculateDeferredCoefficients(int side, HeatExchangerModel exchanger, HeatExchanger model, StreamState properties)
        {
            double nusselt = CalculateMaximumNusselt(side, properties.PhaseList.Tertiary.Velocities[0], properties.PropertyModel.HeatProfile.Tertiary, model);
            // The Nusselt number is floored at 7.6, and h = Nu × k / (2 × channel spacing). For
            // example, 5 mm spacing and k 0.6 give 7.6 × 0.6 / 0.01 = 456 W/m²·K.
            Measurements.HeatCoefficient coefficient = new Measurements.HeatCoefficient(Measurements.HeatCoefficientType.WATTS_M2K, Math.Max(7.6, nusselt) * properties.ThermalConductivities.Tertiary.Convert(Measurements.ThermalConductivityType.W_MK) / (2.0 * model.ChannelSpacings[side].Convert(Measurements.LengthType.Meter)));
            Measurements.HeatCoefficient[] result = new Measurements.HeatCoefficient[2];
            result[0] = coefficient;
            // Only channel 0 carries the spiral coefficient; channel 1 is a default coefficient.
            result[1] = new Measurements.HeatCoefficient();
            return result;
        }

        /// <summary>
        /// Returns the largest of five correlations. Writes model.ShellDiameter as a side effect, which
        /// the ratio below then uses.
        /// </summary>
        internal static double CalculateMaximumNusselt(int side, double reynolds, double prandtl, HeatExchanger model)
        {
            double[] correlations = new double[5];
            // The diameter squares the core diameter less both spacings, then adds a term from the
            // spacings, twice the wall thickness, the transfer area and √(π × width). It is stored
            // on the model before use.
            double diameter = Math.Pow((model.CoreDiameter - (model.ChannelSpacings[0] + model.ChannelSpacings[1])).Convert(Measurements.LengthType.Meter), 2.0) + 4.0 * ((model.ChannelSpacings[0] + model.ChannelSpacings[1]).Convert(Measurements.LengthType.Meter) + 2.0 * model.Geometry.WallThickness.Convert(Measurements.LengthType.Meter)) / 2.0 * model.HeatTransferArea.Convert(Measurements.AreaType.MeterSqrd) / Math.Pow(model.Geometry.Width.Convert(Measurements.LengthType.Meter) * 3.141592653589793, 0.5);
            model.ShellDiameter = new Measurements.Length(Measurements.LengthType.Meter, diameter);
            // The ratio is twice this side's spacing over the root-mean-square of the computed and
            // core diameters.
            double ratio = 2.0 * model.ChannelSpacings[side].Convert(Measurements.LengthType.Meter) / Math.Pow((Math.Pow(diameter, 2.0) + Math.Pow(model.CoreDiameter.Convert(Measurements.LengthType.Meter), 2.0)) / 2.0, 0.5);
            // The subtracted constant is about 3.58. This correlation is therefore negative below
            // roughly Re 371, and the maximum then comes from the others.
            correlations[0] = (0.0315 * Math.Pow(reynolds, 0.8) - 6.65E-07 * Math.Pow(5500.0, 1.8)) * Math.Pow(prandtl, 0.25);
            // This correlation contributes only inside the 800–1000 Reynolds band; elsewhere it is
            // 0.
            correlations[1] = MathHelper.IsNearlyBelowOrEqual(reynolds, 800.0, 1000.0, 0.0001, false) ? 0.089 * Math.Pow(reynolds, 0.8) * Math.Pow(prandtl, 0.25) * Math.Pow(2750.0, -0.15) : 0.0;
            correlations[2] = 2.94 * Math.Pow(reynolds, 0.62) * Math.Pow(prandtl, 0.42) * Math.Pow(7000.0, -0.5);
            correlations[3] = 0.023 * (1.0 + 3.54 * ratio) * (Math.Pow(reynolds, 0.8) * Math.Pow(prandtl, 0.3333333333333333));
            correlations[4] = 0.33 * (Math.Pow(ratio, 0.16666666666666666) * Math.Pow(reynolds, 0.475) * Math.Pow(prandtl, 0.3333333333333333));
            return correlations.Max();
        }

        /// <summary>
        /// Holds the parameters CalculateSuppressionFactor sets before passing Evaluate to
        /// FindFixedPoint.
        /// </summary>
        private sealed class Integrand
        {
            public double Scale;
            public double Span;
            public double Factor;
            public double Limit;
            public double Offset;
            public double Bias;
            public double Slope;

            public double Evaluate(double value)
            {
                // Evaluate returns exp(−Scale × Factor / Span × ((v × Slope + Offset + Bias) /
                // (Limit × Slope) − 1)). It equals 1 where v × Slope + Offset + Bias equals Limit
                // × Slope.
                return Math.Exp(-this.Scale * (this.Factor / this.Span) * ((value * this.Slope + this.Offset + this.Bias) / (this.Limit * this.Slope) - 1.0));
            }
        }
    }
}
