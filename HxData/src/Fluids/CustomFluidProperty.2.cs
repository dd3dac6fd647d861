/*
 * Stores one fixed set of fluid properties given by the caller and answers converter lookups from
 * them. Each property setter keeps the supplied measurement and also caches its value in one unit,
 * so both lookup methods return plain doubles without converting on each call. Temperature is
 * cached twice, in Celsius and Rankine, and the lookup picks one by the requested property. The
 * reported vapor fraction is a newly built default each time.
 */
#region Using directives

using System;

using Measurements;

using System.Runtime.Serialization;

#endregion

namespace Fluids
{

	[DataContract]
	public class CustomFluidProperty : IVaporFractionSource, ConverterBase
	{
		public const double OpenProperty = 1.0E-06;

		/// <summary>
		/// Celsius copy of temp, refreshed only by the Temperature setter.
		/// </summary>
		private double tempC;

		private double tempR;

		private double densityKG_MT3;

		private double specificHeatKJ_KGK;

		private double thermalConductivityW_MK;

		private double viscosityCPS;

		private Temperature temp;

		private Density density;

		private SpecificHeat specificHeat;

		private ThermalConductivity thermalConductivity;

		private Viscosity viscosity;

		[DataMember]
		public Density Density
		{
			set
			{
				density = value;
				// Converts by reading back through the getter, so it relies on the field having
				// been assigned on the line above.
				densityKG_MT3 = Density.Convert(DensityType.KG_MT3);
			}
			get
			{
				return density;
			}
		}

		[DataMember]
		public SpecificHeat SpecificHeat
		{
			set
			{
				specificHeat = value;
				specificHeatKJ_KGK = SpecificHeat.Convert(SpecificHeatType.KJ_KGK);
			}
			get
			{
				return specificHeat;
			}
		}

		[DataMember]
		public ThermalConductivity ThermalConductivity
		{
			set
			{
				thermalConductivity = value;
				thermalConductivityW_MK = ThermalConductivity.Convert(ThermalConductivityType.W_MK);
			}
			get
			{
				return thermalConductivity;
			}
		}

		[DataMember]
		public Viscosity Viscosity
		{
			set
			{
				viscosity = value;
				viscosityCPS = Viscosity.Convert(ViscosityType.CPS);
			}
			get
			{
				return viscosity;
			}
		}

		[DataMember]
		public Temperature Temperature
		{
			set
			{
				temp = value;
				tempC = temp.Convert(TemperatureType.Celsius);
				tempR = temp.Convert(TemperatureType.Rankine);
			}
			get
			{
				return temp;
			}
		}

		/// <summary>
		/// A new default VaporFraction is built on every read; nothing is kept.
		/// </summary>
		VaporFraction IVaporFractionSource.CurrentVaporFraction
		{
			get
			{
				return new VaporFraction();
			}
		}

		/// <summary>
		/// Each setter fills only its own cached fields, so the order of these assignments does not
		/// change the result.
		/// </summary>
		public CustomFluidProperty(Temperature temperature, Density density, SpecificHeat specificHeat, ThermalConductivity thermalConductivity, Viscosity viscosity)
		{
			Density = density;
			SpecificHeat = specificHeat;
			ThermalConductivity = thermalConductivity;
			Viscosity = viscosity;
			Temperature = temperature;
		}

		double ConverterBase.GetCalculationFluidProperty(FluidContext xFluidProperty, YFluidProperty yFluidProperty)
		{
			// Viscosity requests get the temperature in Rankine; every other property gets
			// Celsius.
			if (yFluidProperty == YFluidProperty.Viscosity)
			{
				return tempR;
			}
			return tempC;
		}

		double ConverterBase.GetCalculationFluidProperty(YFluidProperty yFluidProperty)
		{
			// Returns the value cached by the matching setter, for example density in KG_MT3; any
			// other enum value throws.
			switch (yFluidProperty)
			{
				case YFluidProperty.Density:
					return densityKG_MT3;
				case YFluidProperty.SpecificHeat:
					return specificHeatKJ_KGK;
				case YFluidProperty.ThermalConductivity:
					return thermalConductivityW_MK;
				case YFluidProperty.Viscosity:
					return viscosityCPS;
				default:
					throw new ArgumentOutOfRangeException("yFluidProperty");
			}
		}
	}
}
