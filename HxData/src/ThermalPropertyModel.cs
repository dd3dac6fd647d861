/*
 * Builds three linked per-slot property profiles from heat, viscosity and conductivity inputs.
 * Each heat-profile slot is cp·μ/k, using kJ/kgK, cP and W/mK. Each viscosity-profile slot is
 * derived from the heat slot at the same position, and each conductivity-profile slot from both of
 * those. The delegates read the profile properties when they run, so HeatProfile must be in place
 * before the other two are evaluated.
 */
using System;

using Measurements;

sealed class ThermalPropertyModel
{
	private ValueSet<double> heatProfile;
	private ValueSet<double> viscosityProfile;
	private ValueSet<double> conductivityProfile;

	/// <summary>
	/// Leaves all three profiles null, so callers must assign them through the setters.
	/// </summary>
	public ThermalPropertyModel()
	{
	}

	public ThermalPropertyModel( ValueSet<Measurements.IHeat> heat, ValueSet<Measurements.Viscosity> viscosity, ValueSet<Measurements.ThermalConductivity> conductivity, FluidPhase phase = FluidPhase.LoadAsNeeded )
	{
		// LoadAsNeeded fills five slots; any other phase builds two-slot sets that also receive
		// the phase value.
		if( phase == FluidPhase.LoadAsNeeded )
		{
			// HeatProfile is assigned first because the viscosity and conductivity delegates below
			// read it.
			HeatProfile = new LazyValueSet<double>( () => ComputePrandtl( heat.Primary, viscosity.Primary, conductivity.Primary ), () => ComputePrandtl( heat.Secondary, viscosity.Secondary, conductivity.Secondary ), () => ComputePrandtl( heat.Tertiary, viscosity.Tertiary, conductivity.Tertiary ), () => ComputePrandtl( heat.Quaternary, viscosity.Quaternary, conductivity.Quaternary ), () => ComputePrandtl( heat.Quinary, viscosity.Quinary, conductivity.Quinary ) );
			ViscosityProfile = new LazyValueSet<double>( ViscosityFirst, ViscositySecond, ViscosityThird, ViscosityFourth, ViscosityFifth );
			ConductivityProfile = new LazyValueSet<double>( ConductivityFirst, ConductivitySecond, ConductivityThird, ConductivityFourth, ConductivityFifth );
		}
		else
		{
			HeatProfile = new LazyValueSet<double>( () => ComputePrandtl( heat.Primary, viscosity.Primary, conductivity.Primary ), () => ComputePrandtl( heat.Secondary, viscosity.Secondary, conductivity.Secondary ), phase );
			ViscosityProfile = new LazyValueSet<double>( PairViscosityFirst, PairViscositySecond, phase );
			ConductivityProfile = new LazyValueSet<double>( PairConductivityFirst, PairConductivitySecond, phase );
		}
	}

	public ValueSet<double> HeatProfile { get{ return heatProfile; }set{ heatProfile = value; } }
	public ValueSet<double> ViscosityProfile { get{ return viscosityProfile; }set{ viscosityProfile = value; } }
	public ValueSet<double> ConductivityProfile { get{ return conductivityProfile; }set{ conductivityProfile = value; } }

	public static double ComputePrandtl( Measurements.IHeat heat, Viscosity viscosity, Measurements.ThermalConductivity conductivity )
	{
		return heat.Convert( Measurements.SpecificHeatType.KJ_KGK ) * viscosity.Convert( Measurements.ViscosityType.CPS ) / conductivity.Convert( Measurements.ThermalConductivityType.W_MK );
	}

	private double ViscosityFirst()
	{
		// (1/3)·exp(6.4/(x+30)), with x the matching heat-profile value. For x = 5, 6.4/35 ≈
		// 0.1829, its exp ≈ 1.2006, and the result ≈ 0.400. An x of −30 divides by zero.
		return 1d / 3d * Math.Exp( 6.4 / ( HeatProfile.Primary + 30.0 ) );
	}

	private double ViscositySecond()
	{
		return 1d / 3d * Math.Exp( 6.4 / ( HeatProfile.Secondary + 30.0 ) );
	}

	private double ViscosityThird()
	{
		return 1d / 3d * Math.Exp( 6.4 / ( HeatProfile.Tertiary + 30.0 ) );
	}

	private double ViscosityFourth()
	{
		return 1d / 3d * Math.Exp( 6.4 / ( HeatProfile.Quaternary + 30.0 ) );
	}

	private double ViscosityFifth()
	{
		return 1d / 3d * Math.Exp( 6.4 / ( HeatProfile.Quinary + 30.0 ) );
	}

	private double ConductivityFirst()
	{
		// Heat-profile value raised to the matching viscosity-profile value; with x = 5 and 0.400
		// from the example above, 5^0.400 ≈ 1.90.
		return MathHelper.Pow( HeatProfile.Primary, ViscosityProfile.Primary );
	}

	private double ConductivitySecond()
	{
		return MathHelper.Pow( HeatProfile.Secondary, ViscosityProfile.Secondary );
	}

	private double ConductivityThird()
	{
		return MathHelper.Pow( HeatProfile.Tertiary, ViscosityProfile.Tertiary );
	}

	private double ConductivityFourth()
	{
		return MathHelper.Pow( HeatProfile.Quaternary, ViscosityProfile.Quaternary );
	}

	private double ConductivityFifth()
	{
		return MathHelper.Pow( HeatProfile.Quinary, ViscosityProfile.Quinary );
	}

	private double PairViscosityFirst()
	{
		// Same formula as ViscosityFirst, used for the two-slot sets.
		return 1d / 3d * Math.Exp( 6.4 / ( HeatProfile.Primary + 30.0 ) );
	}

	private double PairViscositySecond()
	{
		return 1d / 3d * Math.Exp( 6.4 / ( HeatProfile.Secondary + 30.0 ) );
	}

	private double PairConductivityFirst()
	{
		// Same formula as ConductivityFirst, used for the two-slot sets.
		return MathHelper.Pow( HeatProfile.Primary, ViscosityProfile.Primary );
	}

	private double PairConductivitySecond()
	{
		return MathHelper.Pow( HeatProfile.Secondary, ViscosityProfile.Secondary );
	}

}
