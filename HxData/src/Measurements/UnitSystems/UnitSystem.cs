/*
 * Defines the abstract set of default measurement units, with one virtual property for each
 * quantity, plus helpers that every unit system uses. CopyTo moves each stored default from one
 * system to another, and CreateInstance maps a UnitSystems value to a concrete system. Gauge and
 * absolute pressure units are derived from DefaultPressures by scaling its numeric value by ten.
 * DefaultFlow picks the mass or the volume flow unit according to IsMassFlowDefaultFlow.
 */
using System;

namespace Measurements.UnitSystems
{
	public abstract class UnitSystem
	{
		/// <summary>
		/// Each value is assigned through the virtual setter, so any override in the target type
		/// runs. Only stored properties are copied; DefaultPressuresGauge, DefaultPressuresAbsolute
		/// and DefaultFlow follow from them. Both arguments must be non-null.
		/// </summary>
		public static void CopyTo(UnitSystem fromUnitSystem, UnitSystem toUnitSystem)
		{
			toUnitSystem.DefaultArea = fromUnitSystem.DefaultArea;
			toUnitSystem.DefaultBatchHeatLoad = fromUnitSystem.DefaultBatchHeatLoad;
			toUnitSystem.DefaultDensity = fromUnitSystem.DefaultDensity;
			toUnitSystem.DefaultEnergy = fromUnitSystem.DefaultEnergy;
			// Copying the flag along with the units makes DefaultFlow on the target pick the same
			// kind of flow as the source.
			toUnitSystem.IsMassFlowDefaultFlow = fromUnitSystem.IsMassFlowDefaultFlow;
			toUnitSystem.DefaultFoulingResistance = fromUnitSystem.DefaultFoulingResistance;
			toUnitSystem.DefaultHeatCoefficient = fromUnitSystem.DefaultHeatCoefficient;
			toUnitSystem.DefaultHeatUnit = fromUnitSystem.DefaultHeatUnit;
			toUnitSystem.DefaultLength = fromUnitSystem.DefaultLength;
			toUnitSystem.DefaultMass = fromUnitSystem.DefaultMass;
			toUnitSystem.DefaultMassFlow = fromUnitSystem.DefaultMassFlow;
			toUnitSystem.DefaultPressureAbsolute = fromUnitSystem.DefaultPressureAbsolute;
			toUnitSystem.DefaultPressureGauge = fromUnitSystem.DefaultPressureGauge;
			toUnitSystem.DefaultPressures = fromUnitSystem.DefaultPressures;
			toUnitSystem.DefaultPressureDrops = fromUnitSystem.DefaultPressureDrops;
			toUnitSystem.DefaultShearStress = fromUnitSystem.DefaultShearStress;
			toUnitSystem.DefaultSpecificHeat = fromUnitSystem.DefaultSpecificHeat;
			toUnitSystem.DefaultTemperature = fromUnitSystem.DefaultTemperature;
			toUnitSystem.DefaultThermalConductivity = fromUnitSystem.DefaultThermalConductivity;
			toUnitSystem.DefaultTime = fromUnitSystem.DefaultTime;
			toUnitSystem.DefaultVelocity = fromUnitSystem.DefaultVelocity;
			toUnitSystem.DefaultViscosity = fromUnitSystem.DefaultViscosity;
			toUnitSystem.DefaultVolume = fromUnitSystem.DefaultVolume;
			toUnitSystem.DefaultVolumeFlow = fromUnitSystem.DefaultVolumeFlow;
		}
		
		/// <summary>
		/// Creates an instance of the given unit system.
		/// </summary>
		/// <param name="unitSystem">Unit system to create.</param>
		/// <returns>Created unit system.</returns>
		public static UnitSystem CreateInstance(UnitSystems unitSystem)
		{
			// Stays null for any UnitSystems value that has no case below, and in that case the
			// method returns null.
			UnitSystem newUnitSystem = null;

			switch (unitSystem)
			{
				case UnitSystems.US:
					newUnitSystem = new ImperialUnitSystem();
					break;
				case UnitSystems.SI:
					newUnitSystem = new MetricUnitSystem2();
					break;
				case UnitSystems.Metric:
					newUnitSystem = new MetricUnitSystem();
					break;
				// The two custom cases return the Instance property of their types instead of
				// constructing a new object.
				case UnitSystems.CustomInput:
					newUnitSystem = CustomInputUnitSystem.Instance;
					break;
				case UnitSystems.CustomOutput:
					newUnitSystem = CustomOutputUnitSystem.Instance;
					break;
			}

			return newUnitSystem;
		}

		public virtual AreaType DefaultArea { get; set; }
		
		public virtual EnergyType DefaultBatchHeatLoad { get; set; }
		
		public virtual DensityType DefaultDensity { get; set; }
		
		public virtual EnergyType DefaultEnergy { get; set; }
		
		/// <summary>
		/// Selects which unit DefaultFlow returns. CustomUnitSystem.Deserialize may replace the
		/// stored value when the file's mass flow name is unknown or the file holds no flag.
		/// </summary>
		public virtual bool IsMassFlowDefaultFlow { get; set; }
		
		public virtual HeatCoefficientType DefaultHeatCoefficient { get; set; }
		
		public virtual HeatUnitType DefaultHeatUnit { get; set; }
		
		public virtual HxResistanceType DefaultFoulingResistance { get; set; }
		
		public virtual LengthType DefaultLength { get; set; }
		
		public virtual MassType DefaultMass { get; set; }
		
		public virtual MassFlowType DefaultMassFlow { get; set; }
		
		public virtual PressureType DefaultPressureAbsolute { get; set; }

		/// <summary>
		/// This is obsolete use DefaultPressuresGauge or Default Pressures
		/// </summary>
		[Obsolete("This is obsolete use DefaultPressuresGauge or Default Pressures")]
		public virtual PressureType DefaultPressureGauge { get; set; }
		
		/// <summary>
		/// Both derived pressure properties below read this value. XmlSerializer writes it, but it
		/// does not write the get-only derived properties.
		/// </summary>
		public virtual PressureType DefaultPressures { get; set; }

		/// <summary>
		/// Maps DefaultPressures to its gauge form by number: a value below ten is multiplied by
		/// ten, so 3 becomes 30, and 30 stays 30.
		/// </summary>
		public PressureType DefaultPressuresGauge
		{
			get
			{
				int value = (int)DefaultPressures;

				if (value < 10)
				{
					value *= 10;
				}

				// The cast keeps the number whether or not PressureType defines a member for it.
				return (PressureType) value;
			}
		}

		/// <summary>
		/// Does the reverse of DefaultPressuresGauge: a value of ten or more is integer-divided by
		/// ten, so 30 becomes 3 and 35 also becomes 3, while 3 stays 3.
		/// </summary>
		public PressureType DefaultPressuresAbsolute
		{
			get
			{
				int value = (int)DefaultPressures;

				if (value >= 10)
				{
					value /= 10;
				}

				return (PressureType)value;
			}
		}
        
		public virtual PressureType DefaultPressureDrops { get; set; }
		
		public virtual PressureType DefaultShearStress { get; set; }
		
		public virtual SpecificHeatType DefaultSpecificHeat { get; set; }
		
		public virtual TemperatureType DefaultTemperature { get; set; }
		
		public virtual ThermalConductivityType DefaultThermalConductivity { get; set; }
		
		public virtual TimeType DefaultTime { get; set; }
		
		public virtual VelocityType DefaultVelocity { get; set; }
		
		public virtual ViscosityType DefaultViscosity { get; set; }
		
		public virtual VolumeType DefaultVolume { get; set; }
		
		public virtual VolumeFlowType DefaultVolumeFlow { get; set; }

		/// <summary>
		/// Returns whichever enum applies as a boxed object, so callers must check for MassFlowType
		/// or VolumeFlowType before using the value.
		/// </summary>
		public object DefaultFlow
		{
			get { return (IsMassFlowDefaultFlow ? (object)DefaultMassFlow : (object)DefaultVolumeFlow); }
		}
	}
}
