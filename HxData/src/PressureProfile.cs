using System;
using System.Text;
using Measurements;

/// <summary>
/// Holds the velocities and pressure drops of the sections of a heat exchanger
/// together with the resulting total pressure drop.
/// </summary>
public class PressureProfile
{ 
    /// <summary>
    /// Gets or sets the suction velocity.
    /// </summary>
    internal Velocity SuctionVelocity { get; set; }

    /// <summary>
    /// Gets or sets the suction pressure drop.
    /// </summary>
    internal Pressure SuctionPressure { get; set; }

    /// <summary>
    /// Gets or sets the discharge velocity.
    /// </summary>
    internal Velocity DischargeVelocity { get; set; }

    /// <summary>
    /// Gets or sets the main pressure drop.
    /// </summary>
    internal Pressure MainPressure { get; set; }

    /// <summary>
    /// Gets or sets the main velocity.
    /// </summary>
    internal Velocity MainVelocity { get; set; }

    /// <summary>
    /// Gets or sets the discharge pressure drop.
    /// </summary>
    internal Pressure DischargePressure { get; set; }

    /// <summary>
    /// Gets or sets the average velocity.
    /// </summary>
    internal Velocity AverageVelocity { get; set; }

    /// <summary>
    /// Gets or sets the pressure drop at the average velocity.
    /// </summary>
    internal Pressure TotalPressureA { get; set; }

    /// <summary>
    /// Gets or sets the first loss.
    /// </summary>
    internal Pressure FirstLoss { get; set; }

    /// <summary>
    /// Gets or sets the second loss.
    /// </summary>
    internal Pressure SecondLoss { get; set; }

    /// <summary>
    /// Gets or sets the total pressure drop.
    /// </summary>
    internal Pressure TotalPressureDrop { get; set; }

    /// <summary>
    /// Calculates the pressure drop over the segments of the first fluid.
    /// </summary>
    /// <param name="process_case"> The exchanger specification.</param>
    /// <param name="unit_count"> The number of units the flow is divided over.</param>
    /// <param name="first_velocity"> The velocity in the first segment.</param>
    /// <param name="channel_velocity"> The velocity in the channel.</param>
    /// <param name="outlet_velocity"> The velocity in the outlet segment.</param>
    /// <param name="average_velocity"> The average of the outlet and channel velocity.</param>
    /// <returns> Returns the pressure drop.</returns>
    public static Pressure CalculateSegmentPressure(RunSettings process_case, int unit_count, out Velocity first_velocity, out Velocity channel_velocity, out Velocity outlet_velocity, out Velocity average_velocity)
    {
        // Declare variables.
        int FluidIndex = 0;
        HeatExchangerModel Model = process_case.Stage;
        // 32.185 ft/s² is used only in the direct-flow branch. The segment losses use
        // MathHelper.GravitationalAcceleration instead.
        Acceleration GravitationalAcceleration = new Acceleration(AccelerationType.FeetPerSqrSec, 32.185);
        // 144 in² per ft² turns lb/ft² into psi.
        double PressureDivisor = 144d;
        double UnitMassFlow;
        double SizeRatio;
        Fluids.Fluid LiquidPhase;
        VaporFraction PhaseVaporFraction;
        Density PhaseDensity;
        Viscosity PhaseViscosity;
        double FirstFriction, OutletFriction, AverageFriction, ChannelFriction;

        // Perform calculations.
        UnitMassFlow = Model.StreamMassFlows[FluidIndex].Convert(MassFlowType.PoundsPerHour) / unit_count;
        // The per-unit flow is further split over this ratio for the channel velocity only.
        SizeRatio = (double)process_case.Measurement.SizeFactor / process_case.Measurement.SectionCount;
        LiquidPhase = Model.Fluids[FluidIndex];
        PhaseVaporFraction = LiquidPhase.GetVaporQuality(process_case.Stage.AverageTemperatures[FluidIndex]);
        PhaseDensity = LiquidPhase.GetDensity(process_case.Stage.AverageTemperatures[FluidIndex], PhaseVaporFraction).Tertiary;
        PhaseViscosity = LiquidPhase.GetViscosity(process_case.Stage.AverageTemperatures[FluidIndex], PhaseVaporFraction).Tertiary;

        // Mass flow in lb/h divided by density and area, then by 3600, gives ft/s. For example,
        // 36000 lb/h at 50 lb/ft³ through 0.2 ft² gives 1 ft/s.
        first_velocity = new Velocity(VelocityType.FeetPerSec, UnitMassFlow / PhaseDensity.Convert(DensityType.LB_FT3) / CoefficientTable.Coefficient2 / 3600d);
        channel_velocity = new Velocity(VelocityType.FeetPerSec, UnitMassFlow / SizeRatio / PhaseDensity.Convert(DensityType.LB_FT3) / new Area(AreaType.FootSqrd, CoefficientTable.Coefficient4).Value / 3600d);
        outlet_velocity = new Velocity(VelocityType.FeetPerSec, UnitMassFlow / PhaseDensity.Convert(DensityType.LB_FT3) / CoefficientTable.Coefficient6 / 3600d);
        average_velocity = (outlet_velocity + channel_velocity) / 2d;

        FirstFriction = GetFrictionFactor(ChannelFlowResult.ReynoldsNumber(PhaseDensity, first_velocity, new Length(LengthType.Foot, CoefficientTable.Coefficient1), PhaseViscosity));
        OutletFriction = GetFrictionFactor(ChannelFlowResult.ReynoldsNumber(PhaseDensity, outlet_velocity, new Length(LengthType.Foot, CoefficientTable.Coefficient5), PhaseViscosity));
        AverageFriction = GetFrictionFactor(ChannelFlowResult.ReynoldsNumber(PhaseDensity, average_velocity, new Length(LengthType.Foot, CoefficientTable.Coefficient7), PhaseViscosity));
        ChannelFriction = GetFrictionFactor(ChannelFlowResult.ReynoldsNumber(PhaseDensity, channel_velocity, new Length(LengthType.Foot, CoefficientTable.Coefficient3), PhaseViscosity));

        // Direct flow returns early. It uses only the channel friction factor with the header
        // design velocity split over the units, so the four segment losses below are skipped.
        if (process_case.Measurement.UsesDirectFlow)
        {
            // This is the design velocity per unit, not the computed channel velocity, although
            // ChannelFriction comes from channel_velocity.
            double HeaderVelocity = process_case.Stage.ShellVelocity.Convert(VelocityType.FeetPerSec) / unit_count;
            return new Pressure(PressureType.PoundPerSquareInchAbsolute, 4d * ChannelFriction * process_case.Measurement.HeaderLength.Convert(LengthType.Foot) * PhaseDensity.Convert(DensityType.LB_FT3) * Math.Pow(HeaderVelocity, 2) / (2d * GravitationalAcceleration.Convert(AccelerationType.FeetPerSqrSec) * CoefficientTable.Coefficient3) / PressureDivisor);
        }

        double FirstLossFactor = CalculateFrictionLossFactor(new Length(LengthType.Foot, CoefficientTable.Coefficient1), process_case.Measurement.FirstSegmentLength, PhaseDensity, first_velocity, FirstFriction);
        double OutletLossFactor = CalculateFrictionLossFactor(new Length(LengthType.Foot, CoefficientTable.Coefficient5), process_case.Measurement.SecondSegmentLength, PhaseDensity, outlet_velocity, OutletFriction);
        double AverageLossFactor = CalculateFrictionLossFactor(new Length(LengthType.Foot, CoefficientTable.Coefficient7), process_case.Measurement.ThirdSegmentLength, PhaseDensity, average_velocity, AverageFriction);
        double ChannelLossFactor = CalculateFrictionLossFactor(new Length(LengthType.Foot, CoefficientTable.Coefficient3), process_case.Measurement.FourthSegmentLength, PhaseDensity, channel_velocity, ChannelFriction);

        // Return the resulting value.
        return new Pressure(PressureType.PoundPerSquareInchAbsolute, (FirstLossFactor + (OutletLossFactor + AverageLossFactor) / (GetPipeScheduleIndex(process_case.Measurement.SizeFactor) - 1) + ChannelLossFactor) / PressureDivisor);
    }

    /// <summary>
    /// Builds the pressure drop breakdown of the first fluid.
    /// </summary>
    /// <param name="process_case"> The exchanger specification.</param>
    /// <param name="is_detailed"> Whether the detailed sizing is used.</param>
    /// <returns> Returns the pressure profile.</returns>
    public static PressureProfile BuildPressureProfile(RunSettings process_case, bool is_detailed)
    {
        // Declare variables.
        int FluidIndex = 0;
        HeatExchangerModel Model = process_case.Stage;
        // The cast truncates, so a 1.5 in nominal diameter becomes 1.
        int NominalSize = (int)process_case.Measurement.NominalDiameter.Convert(LengthType.Inch);

        // Perform calculations.
        process_case.Measurement.SizeFactor = TubeSizing.ComputeSizeFactor(NominalSize, is_detailed);
        process_case.Measurement.SectionCount = TubeSizing.GetFactorByKind(process_case.Measurement.NozzleType, NominalSize, process_case.Measurement.IsCompact);
        // Flow is split evenly over process_case.Sequence units, while only the inner section further
        // divides by the size factor for the kind.
        MassFlow UnitMassFlow = Model.StreamMassFlows[FluidIndex] / process_case.Sequence;
        MassFlow SectionMassFlow = UnitMassFlow / TubeSizing.ComputeSizeFactorForKind(NominalSize, is_detailed, process_case.Measurement.NozzleType);
        // Properties are taken at the inlet temperature here, while CalculateSegmentPressure uses
        // the mean temperature.
        Density PhaseDensity = Model.Fluids[FluidIndex].GetDensity(Model.TemperatureStates[FluidIndex].Inlet, Model.Fluids[FluidIndex].GetVaporQuality(Model.TemperatureStates[FluidIndex].Inlet)).Tertiary;
        Viscosity PhaseViscosity = Model.Fluids[FluidIndex].GetViscosity(Model.TemperatureStates[FluidIndex].Inlet, Model.Fluids[FluidIndex].GetVaporQuality(Model.TemperatureStates[FluidIndex].Inlet)).Tertiary;

        process_case.Measurement.UsesDirectFlow = process_case.Measurement.NozzleType == ErrorCode2.Type1 || process_case.Measurement.NozzleType == ErrorCode2.Type2;
        TubeSizing.TubeSpec Tube = !process_case.Measurement.IsCompact ? TubeSizing.BuildSpecForType(TubeSizing.TubeType.Kind0, !process_case.Stage.IsVertical) : TubeSizing.BuildLayoutSpec(process_case, TubeSizing.TubeType.Kind0, !process_case.Stage.IsVertical);
        TubeSizing.FlowMode Mode = TubeSizing.PickFlowMode(process_case.Measurement.UsesDirectFlow);
        // Compact layouts size the nominal pipe at 0.75, and others at 1.
        TubeSizing.NominalPipe Pipe = TubeSizing.CreateNominalPipe(process_case.Measurement.IsCompact ? 0.75 : 1d);
        // Non-compact layouts use a fixed 8.1 ft + 3 in = 8.35 ft. Compact layouts use twice the
        // table length of the pipe diameter plus 24 in for Type1 or Type5, and 8 in otherwise.
        Length PipePathLength = !process_case.Measurement.IsCompact ? new Length(LengthType.Foot, 8.1) + new Length(LengthType.Inch, 3d) : GetPipeWallThickness(Pipe.Length) * 2d + (process_case.Measurement.NozzleType == ErrorCode2.Type1 || process_case.Measurement.NozzleType == ErrorCode2.Type5 ? new Length(LengthType.Inch, 24d) : new Length(LengthType.Inch, 8d));

        // Pipe section.
        Velocity PipeVelocity = SegmentFlow.ComputeVelocity(UnitMassFlow, PhaseDensity, Pipe.Area, 1);
        double PipeReynolds = PhaseDensity.Convert(DensityType.LB_FT3) * PipeVelocity.Convert(VelocityType.FeetPerSec) * Pipe.Length.Convert(LengthType.Foot) / PhaseViscosity.Convert(ViscosityType.LB_FT_S);
        double PipeFriction = GetFrictionFactor(PipeReynolds);
        // Path length and pipe diameter are both in inches, so their ratio has no unit. The 144
        // turns lb/ft² into psi.
        Pressure PipePressure = new Pressure(PressureType.PoundPerSquareInchAbsolute, 4d * PipeFriction * PipePathLength.Convert(LengthType.Inch) * PhaseDensity.Convert(DensityType.LB_FT3) * Math.Pow(PipeVelocity.Convert(VelocityType.FeetPerSec), 2) / (2d * MathHelper.GravitationalAcceleration * 3.28083992462135 * Pipe.Length.Convert(LengthType.Inch) * 144d));

        // Outer section.
        Velocity OuterVelocity = Mode == TubeSizing.FlowMode.None || process_case.Measurement.IsCompact ? new Velocity() : SegmentFlow.ComputeVelocity(UnitMassFlow, PhaseDensity, Tube.OuterArea, 1) / (Mode == TubeSizing.FlowMode.Double ? 1.5 : 1d);
        double OuterReynolds = PhaseDensity.Convert(DensityType.LB_FT3) * OuterVelocity.Convert(VelocityType.FeetPerSec) * Tube.OuterLength.Convert(LengthType.Foot) / PhaseViscosity.Convert(ViscosityType.LB_FT_S);
        double OuterFriction = GetFrictionFactor(OuterReynolds);
        Pressure OuterPressure = process_case.Measurement.IsCompact ? new Pressure(PressureType.PoundPerSquareInchAbsolute, 0d) : new Pressure(PressureType.PoundPerSquareInchAbsolute, 4d * OuterFriction * process_case.Measurement.SectionCount * 3.3 * PhaseDensity.Convert(DensityType.LB_FT3) * Math.Pow(OuterVelocity.Convert(VelocityType.FeetPerSec), 2) / (2d * MathHelper.GravitationalAcceleration * 3.28083992462135 * Tube.OuterLength.Convert(LengthType.Foot) * 144d));

        // Inner section.
        Velocity InnerVelocity = SegmentFlow.ComputeVelocity(SectionMassFlow, PhaseDensity, Tube.InnerArea, 1);
        double InnerReynolds = PhaseDensity.Convert(DensityType.LB_FT3) * InnerVelocity.Convert(VelocityType.FeetPerSec) * Tube.InnerLength.Convert(LengthType.Foot) / PhaseViscosity.Convert(ViscosityType.LB_FT_S);
        double InnerFriction = GetFrictionFactor(InnerReynolds);
        Length InnerPathLength = process_case.Measurement.TubeLength;
        if (is_detailed)
        {
            // The detailed path adds 16 ft between consecutive sections. For example, 4 sections
            // of 10 ft give 3 × 16 + 4 × 10 = 88 ft.
            InnerPathLength = new Length(LengthType.Foot, (process_case.Measurement.SectionCount - 1) * 16 + process_case.Measurement.SectionCount * process_case.Measurement.TubeLength.Convert(LengthType.Foot));
        }
        // 9273.6 is 2 × 32.2 × 144, which folds gravity and the ft²-to-in² conversion into one
        // constant. The path is (n - 1) × 1.2 ft plus n tube lengths less 2 in each, in feet. For
        // example, n = 4 and 120 in tubes give 3.6 + 4 × 118 / 12 ≈ 42.93 ft.
        Pressure InnerPressure = is_detailed ? new Pressure(PressureType.PoundPerSquareInchAbsolute, CalculateFrictionLossFactor(Tube.InnerLength, InnerPathLength, PhaseDensity, InnerVelocity, InnerFriction)) : new Pressure(PressureType.PoundPerSquareInchAbsolute, 4d * InnerFriction * ((process_case.Measurement.SectionCount - 1) * 1.2 + process_case.Measurement.SectionCount * (process_case.Measurement.TubeLength.Convert(LengthType.Inch) - 2d) / 12d) * PhaseDensity.Convert(DensityType.LB_FT3) * Math.Pow(InnerVelocity.Convert(VelocityType.FeetPerSec), 2) / (9273.6 * Tube.InnerLength.Convert(LengthType.Foot)));

        // Average of outer and inner section.
        Velocity MeanVelocity = Mode == TubeSizing.FlowMode.None || process_case.Measurement.IsCompact ? new Velocity() : (OuterVelocity + InnerVelocity) / 2d;
        double MeanReynolds = PhaseDensity.Convert(DensityType.LB_FT3) * MeanVelocity.Convert(VelocityType.FeetPerSec) * Tube.OuterLength.Convert(LengthType.Foot) / PhaseViscosity.Convert(ViscosityType.LB_FT_S);
        double MeanFriction = GetFrictionFactor(MeanReynolds);
        Pressure MeanPressure = process_case.Measurement.IsCompact ? new Pressure(PressureType.PoundPerSquareInchAbsolute, 0d) : new Pressure(PressureType.PoundPerSquareInchAbsolute, 4d * MeanFriction * (2d * process_case.Measurement.NominalDiameter.Convert(LengthType.Foot) + 3.3) * PhaseDensity.Convert(DensityType.LB_FT3) * Math.Pow(MeanVelocity.Convert(VelocityType.FeetPerSec), 2) / (2d * MathHelper.GravitationalAcceleration * 3.28083992462135 * Tube.OuterLength.Convert(LengthType.Foot) * 144d));

        // Losses of the compact layout.
        Pressure KineticPressure = !process_case.Measurement.IsCompact ? new Pressure(PressureType.PoundPerSquareInchAbsolute, 0d) : CalculateKineticPressureDifference(InnerVelocity, PipeVelocity, PhaseDensity);
        Pressure HeadPressure = !process_case.Measurement.IsCompact ? new Pressure(PressureType.PoundPerSquareInchAbsolute, 0d) : CalculateVelocityHeadPressure(process_case.Measurement.SectionCount, Pipe.Length, PipeVelocity, PhaseDensity);

        // Correction factors.
        double InnerFactor = !process_case.Measurement.IsCompact ? 1d : 1.7999999999999998;
        double PipeFactor = !process_case.Measurement.IsCompact ? 1d : 2.04;
        double KineticFactor = !process_case.Measurement.IsCompact ? 1d : 2.04;
        double HeadFactor = !process_case.Measurement.IsCompact ? 1d : 2.04;

        PressureProfile Profile = new PressureProfile();
        // Each section's pressure is stored beside the other section's velocity name. The outer
        // section fills DischargePressure and MainVelocity, and the inner section fills
        // MainPressure and DischargeVelocity.
        Profile.SuctionPressure = PipePressure * PipeFactor;
        Profile.SuctionVelocity = PipeVelocity;
        Profile.DischargePressure = OuterPressure;
        Profile.MainVelocity = OuterVelocity;
        Profile.MainPressure = InnerPressure * InnerFactor;
        Profile.DischargeVelocity = InnerVelocity;
        Profile.TotalPressureA = MeanPressure;
        Profile.AverageVelocity = MeanVelocity;
        Profile.FirstLoss = KineticPressure * KineticFactor;
        Profile.SecondLoss = HeadPressure * HeadFactor;
        // All six terms are always summed. Non-compact layouts contribute zero First and Second
        // losses, and compact layouts contribute zero Discharge and TotalPressureA.
        Profile.TotalPressureDrop = Profile.SuctionPressure + Profile.DischargePressure + Profile.MainPressure + Profile.TotalPressureA + Profile.FirstLoss + Profile.SecondLoss;

        // Return the resulting value.
        return Profile;
    }

    /// <summary>
    /// Calculates the velocity head pressure drop.
    /// </summary>
    /// <param name="section_count"> The number of sections.</param>
    /// <param name="pipe_length"> The length of the pipe.</param>
    /// <param name="velocity"> The velocity in the pipe.</param>
    /// <param name="density"> The density of the fluid.</param>
    /// <returns> Returns the pressure drop.</returns>
    public static Pressure CalculateVelocityHeadPressure(int section_count, Length pipe_length, Velocity velocity, Density density)
    {
        Length ParticleDiameter = new Length(LengthType.Inch, 0.824);
        // The ratio compares a fixed 0.824 in length with the pipe length over all sections.
        double PowerTerm = ParticleDiameter / (pipe_length * section_count);
        double KFactor = 0;
        // At 30 ft/s or more, K comes from a closed form instead of the table. For example, a
        // ratio of 0.5 gives (1 / (0.0418 / 0.6 + 0.582) - 1)² ≈ 0.286.
        if (velocity >= new Velocity(VelocityType.FeetPerSec, 30))
        {
            KFactor = PowerTerm != 1.1 || PowerTerm != 1.1718213058419245 ? Math.Pow(1d / (0.0418 / (1.1 - PowerTerm) + 0.582) - 1d, 2) : 0d;
        }
        else
        {
            // The ratio is folded into (0, 1] so one table serves both directions. For example, 2
            // becomes 0.5.
            PowerTerm = PowerTerm > 1 ? 1 / PowerTerm : PowerTerm;
            double ConstantValue = 0d;
            double ConstantParameter = 0d;
            if (PowerTerm <= 0)
            {
                ConstantValue = 0;
                ConstantParameter = 0.467;
            }
            else if (PowerTerm >= 0.9)
            {
                ConstantValue = -0.38;
                ConstantParameter = 0.38;
            }
            else if (PowerTerm >= 0.8)
            {
                ConstantValue = -0.57;
                ConstantParameter = 0.551;
            }
            else if (PowerTerm >= 0.73)
            {
                ConstantValue = -0.7857;
                ConstantParameter = 0.7236;
            }
            else if (PowerTerm >= 0.625)
            {
                ConstantValue = -0.819;
                ConstantParameter = 0.7479;
            }
            else if (PowerTerm >= 0.5)
            {
                ConstantValue = -0.952;
                ConstantParameter = 0.831;
            }
            else if (PowerTerm >= 0.4)
            {
                ConstantValue = -0.5;
                ConstantParameter = 0.605;
            }
            else if (PowerTerm >= 0.2)
            {
                ConstantValue = -0.225;
                ConstantParameter = 0.495;
            }
            else if (PowerTerm >= 0)
            {
                ConstantValue = -0.085;
                ConstantParameter = 0.467;
            }
            // K is the absolute value of a linear fit for the band, so it stays non-negative. For
            // example, 0.5 gives |-0.952 × 0.5 + 0.831| ≈ 0.355, and 0.1 gives 0.467 - 0.0085 ≈
            // 0.459.
            KFactor = Math.Abs(ConstantValue * PowerTerm + ConstantParameter);
        }

        // Return the resulting value.
        return new Pressure(PressureType.PoundPerSquareInchAbsolute, KFactor * Math.Pow(velocity.Convert(VelocityType.FeetPerSec), 2) * density.Convert(DensityType.LB_FT3) / (2 * MathHelper.GravitationalAcceleration * 3.28083992462135 * 144));
    }

    /// <summary>
    /// Calculates the pressure drop caused by the difference of two velocities.
    /// </summary>
    /// <param name="inlet_nozzle_velocity"> The velocity that is subtracted.</param>
    /// <param name="nozzle_inlet_velocity"> The reference velocity.</param>
    /// <param name="vapor_density"> The density of the fluid.</param>
    /// <returns> Returns the Pressure Drop.</returns>
    public static Pressure CalculateKineticPressureDifference(Velocity inlet_nozzle_velocity, Velocity nozzle_inlet_velocity, Density vapor_density)
    {
        // The difference is squared, so the argument order does not change the sign, and equal
        // velocities give zero.
        return new Pressure(PressureType.PoundPerSquareInchAbsolute, Math.Pow(nozzle_inlet_velocity.Convert(VelocityType.FeetPerSec) - inlet_nozzle_velocity.Convert(VelocityType.FeetPerSec), 2) * vapor_density.Convert(DensityType.LB_FT3) / (2 * MathHelper.GravitationalAcceleration * 3.28083992462135 * 144));
    }

    /// <summary>
    /// Gets the friction factor for the given Reynolds number.
    /// </summary>
    /// <param name="reynolds_number"> The Reynolds number.</param>
    /// <returns> Returns the friction factor.</returns>
    public static double GetFrictionFactor(double reynolds_number)
    {
        // Declare variables.
        double FrictionFactor = 0d;

        // Perform calculations.
        if (reynolds_number == 0)
        {
            // A zero velocity gives a zero Reynolds number. Returning 0 here avoids 16/0 and makes
            // that section's friction loss zero.
            FrictionFactor = 0;
        }
        else if (reynolds_number < 1500)
        {
            // These are Fanning factors, and the pieces join end to end. 16/1500 = 0.010667
            // matches the constant band, 0.04/3870^0.16 ≈ 0.04/3.75 ≈ 0.010667, and
            // 0.04/99999^0.16 ≈ 0.0063 matches the top band. Moving a threshold breaks that
            // continuity.
            FrictionFactor = 16 / reynolds_number;
        }
        else if (MathHelper.IsNearlyBelowOrEqual(reynolds_number, 1500, 3870, 0.0001, false))
        {
            FrictionFactor = 0.010667;
        }
        else if (MathHelper.IsNearlyBelowOrEqual(reynolds_number, 3870, 99999, 0.0001, false))
        {
            FrictionFactor = 0.04 / Math.Pow(reynolds_number, 0.16);
        }
        else
        {
            FrictionFactor = 0.0063;
        }
        return FrictionFactor;
    }

    /// <summary>
    /// Gets the length that belongs to the given pipe diameter.
    /// </summary>
    /// <param name="nozzle_diameter"> The inner diameter of the pipe.</param>
    /// <returns> Returns the length.</returns>
    internal static Length GetPipeWallThickness(Length nozzle_diameter)
    {
        // Declare variables.
        double Diameter = nozzle_diameter.Convert(LengthType.Inch);
        double DiameterParameter = 0.622;
        double NozzleParticleDiameter = 0d;
        double NozzleParameter = 1d;

        // Look up the table values for the diameter.
        if (Diameter <= DiameterParameter)
        {
            NozzleParticleDiameter = 3.3;
            NozzleParameter = 1;
        }
        else
        {
            if (Diameter <= 0.824)
            {
                NozzleParticleDiameter = 4.2;
                NozzleParameter = 1;
            }
            else if (Diameter <= 1.049)
            {
                NozzleParticleDiameter = 5.3;
                NozzleParameter = 1.6;
            }
            else if (Diameter <= 1.38)
            {
                NozzleParticleDiameter = 7.0;
                NozzleParameter = 2.1;
            }
            else if (Diameter <= 1.61)
            {
                NozzleParticleDiameter = 8.1;
                NozzleParameter = 2.4;
            }
            else if (Diameter <= 2.067)
            {
                NozzleParticleDiameter = 10.4;
                NozzleParameter = 3.1;
            }
            else if (Diameter <= 2.469)
            {
                NozzleParticleDiameter = 12.4;
                NozzleParameter = 3.7;
            }
            else if (Diameter <= 3.068)
            {
                NozzleParticleDiameter = 15.5;
                NozzleParameter = 4.7;
            }
            else if (Diameter <= 4.026)
            {
                NozzleParticleDiameter = 20.3;
                NozzleParameter = 6.1;
            }
            else if (Diameter <= 5.047)
            {
                NozzleParticleDiameter = 25.4;
                NozzleParameter = 7.7;
            }
            else if (Diameter <= 6.065)
            {
                NozzleParticleDiameter = 31.0;
                NozzleParameter = 9.2;
            }
            else if (Diameter <= 7.024)
            {
                NozzleParticleDiameter = 35.0;
                NozzleParameter = 10.7;
            }
            else if (Diameter <= 7.981)
            {
                NozzleParticleDiameter = 40.0;
                NozzleParameter = 12.1;
            }
            else if (Diameter <= 10.02)
            {
                NozzleParticleDiameter = 51.0;
                NozzleParameter = 15.2;
            }
            else if (Diameter <= 12.00)
            {
                NozzleParticleDiameter = 61.0;
                NozzleParameter = 18.2;
            }
            else
            {
                NozzleParticleDiameter = 71.0;
                NozzleParameter = 20.1;
            }
        }

        // The second table value is scaled by 1.34 before adding. For example, a 1.0 in diameter
        // gives 5.3 + 1.6 × 1.34 = 7.444 ft.
        NozzleParameter *= 1.34;

        // Return resulting value.
        return new Length(LengthType.Foot, NozzleParticleDiameter + NozzleParameter);
    }

    /// <summary>
    /// Calculates the friction loss factor of a pipe section.
    /// </summary>
    /// <param name="nozzle_diameter"> The diameter of the section.</param>
    /// <param name="nozzle_pipe_length"> The length of the section.</param>
    /// <param name="vapor_density"> The density of the fluid.</param>
    /// <param name="nozzle_inlet_velocity"> The velocity in the section.</param>
    /// <param name="nozzle_friction_coefficient"> The friction coefficient of the section.</param>
    /// <returns> Returns the friction loss factor.</returns>
    internal static double CalculateFrictionLossFactor(Length nozzle_diameter, Length nozzle_pipe_length, Density vapor_density, Velocity nozzle_inlet_velocity, double nozzle_friction_coefficient)
    {
        // This is 4f·(L/D)·ρv²/(2g) divided by 144 for psi. With a Fanning f, 4f equals the Darcy
        // factor. Length and diameter are both in feet.
        return 4 * nozzle_friction_coefficient * nozzle_pipe_length.Convert(LengthType.Foot) * vapor_density.Convert(DensityType.LB_FT3) * Math.Pow(nozzle_inlet_velocity.Convert(VelocityType.FeetPerSec), 2) / (2 * MathHelper.GravitationalAcceleration * 3.28083992462135 * nozzle_diameter.Convert(LengthType.Foot) * 144);
    }

    /// <summary>
    /// Gets the schedule index that belongs to the given size.
    /// </summary>
    /// <param name="nozzle_number"> The size.</param>
    /// <returns> Returns the index, or 0 for an unknown size.</returns>
    internal static int GetPipeScheduleIndex(int nozzle_number)
    {
        // Declare the variables.
        int NozzleMillerNumber = 0;

        // Perform calculations.
        switch (nozzle_number)
        {
            // 10 and 12 share index 3, and 14 and 16 share index 4.
            case 10:
                NozzleMillerNumber = 3;
                break;
            case 12:
                NozzleMillerNumber = 3;
                break;
            case 14:
                NozzleMillerNumber = 4;
                break;
            case 16:
                NozzleMillerNumber = 4;
                break;
            case 11:
                break;
            case 13:
                break;
            case 15:
                break;
            default:
                // Sizes 6, 20 and 24 map to 2, 5 and 6. Sizes 11, 13, 15 and any unlisted size
                // keep 0.
                if (nozzle_number == 6)
                    NozzleMillerNumber = 2;
                else if (nozzle_number == 20)
                    NozzleMillerNumber = 5;
                else if (nozzle_number == 24)
                    NozzleMillerNumber = 6;
                break;
        }
        return NozzleMillerNumber;
    }
}
