/*
 * Holds a fluid's temperature, density, specific heat, thermal conductivity and viscosity as
 * measurement objects, and answers property queries from numbers cached in fixed units. Each
 * property setter stores the measurement and converts it once, so the calculator methods only read
 * cached doubles. Properties must be assigned before querying; until then the cached values stay
 * at zero.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Fluids
{
	[DataContract]
	public class CustomFluidProperty : IThermalState, IFluidPropertyCalculator
	{
		public const double OpenProperty = 1e-06;

		/// <summary>
		/// Cached temperature in Celsius and Rankine, refreshed only by the Temperature setter.
		/// </summary>
		private double tempC;
		private double tempR;
		private double densityKG_MT3;
		private double specificHeatKJ_KGK;
		private double thermalConductivityW_MK;
		private double viscosityCPS;
		private Measurements.Temperature temp;
		private Measurements.Density density;
		private Measurements.SpecificHeat specificHeat;
		private Measurements.ThermalConductivity thermalConductivity;
		private Measurements.Viscosity viscosity;

		public CustomFluidProperty()
		{
		}

		/// <summary>
		/// Assigns through the property setters so that every cached unit value is computed at
		/// construction.
		/// </summary>
		public CustomFluidProperty( Measurements.Temperature temperature, Measurements.Density density, Measurements.SpecificHeat specificHeat, Measurements.ThermalConductivity thermalConductivity, Measurements.Viscosity viscosity )
		{
			this.Temperature = temperature;
			this.Density = density;
			this.SpecificHeat = specificHeat;
			this.ThermalConductivity = thermalConductivity;
			this.Viscosity = viscosity;
		}

		Measurements.VaporFraction IThermalState.VaporQuality
		{
			get
			{
				// A new default fraction is built on each read, because no vapor quality is
				// stored.
				return new Measurements.VaporFraction();
			}
		}

		double IFluidPropertyCalculator.CalculatePropertyAtState( Axis xFluidProperty, YFluidProperty yFluidProperty )
		{
			if ( yFluidProperty == YFluidProperty.Viscosity )
				return tempR;

			return tempC;
		}

		/// <summary>
		/// Returns the cached value in the unit its setter chose, for example density in kg/m³ and
		/// viscosity in cP; any other property throws.
		/// </summary>
		double IFluidPropertyCalculator.CalculateProperty( YFluidProperty yFluidProperty )
		{
			switch ( yFluidProperty )
			{
				case YFluidProperty.Density:
					return this.densityKG_MT3;

				case YFluidProperty.SpecificHeat:
					return this.specificHeatKJ_KGK;

				case YFluidProperty.ThermalConductivity:
					return this.thermalConductivityW_MK;

				case YFluidProperty.Viscosity:
					return this.viscosityCPS;

				default:
					throw new ArgumentOutOfRangeException( "yFluidProperty" );
			}
		}

		[DataMember]
		public Measurements.Density Density
		{
			get { return density; }
			set
			{
				// The field is set before converting because the conversion reads it back through
				// the Density getter.
				this.density = value;
				this.densityKG_MT3 = Density.Convert( Measurements.DensityType.KG_MT3 );
			}
		}

		[DataMember]
		public Measurements.SpecificHeat SpecificHeat
		{
			get { return specificHeat; }
			set
			{
				this.specificHeat = value;
				this.specificHeatKJ_KGK = SpecificHeat.Convert( Measurements.SpecificHeatType.KJ_KGK );
			}
		}

		[DataMember]
		public Measurements.ThermalConductivity ThermalConductivity
		{
			get { return thermalConductivity; }
			set
			{
				this.thermalConductivity = value;
				this.thermalConductivityW_MK = ThermalConductivity.Convert( Measurements.ThermalConductivityType.W_MK );
			}
		}

		[DataMember]
		public Measurements.Viscosity Viscosity
		{
			get { return viscosity; }
			set
			{
				this.viscosity = value;
				this.viscosityCPS = Viscosity.Convert( Measurements.ViscosityType.CPS );
			}
		}

		[DataMember]
		public Measurements.Temperature Temperature
		{
			get { return temp; }
			set
			{
				this.temp = value;
				// Both scales are cached so that either can be returned later without converting
				// again.
				this.tempC = temp.Convert( Measurements.TemperatureType.Celsius );
				this.tempR = temp.Convert( Measurements.TemperatureType.Rankine );
			}
		}
	}
}
