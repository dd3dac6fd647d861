/*
 * Defines the data-contract shapes that carry heat-exchanger inputs and fitted fluid properties
 * between caller and service, with no logic beyond constructors that set defaults. Phase bundles
 * one Property per physical quantity, including separate mixed-liquid and mixed-vapor sets, and
 * each Property holds a list of coefficients; RawProperty holds single point values instead.
 * PlatecoilInput is a flat record of tank, ambient, platecoil, client and size fields, and it
 * refers to a PlatecoilInputSide for each of its two fluid sides. No state is shared between
 * instances, so callers can fill the fields in any order before serializing.
 */
namespace HxRemoting.Input {
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	#region Shell2Dimension

	[Serializable]
	[DataContract]
	public class Phase {
		[DataMember]
		public string Error { get; set; }

		[DataMember]
		public Property Viscosity { get; set; }
		[DataMember]
		public Property Density { get; set; }
		[DataMember]
		public Property SpecificHeat { get; set; }
		[DataMember]
		public Property ThermalConductivity { get; set; }
		[DataMember]
		public Property Enthalpy { get; set; }
		/// <summary>
		/// Name repeats the property name and IsRequired = false is the default, so the wire form
		/// matches the other members and a payload without this member still reads.
		/// </summary>
		[DataMember(IsRequired = false, Name = "SurfaceTension")]
		public Property SurfaceTension { get; set; }
		[DataMember]
		public Property MixLiqViscosity { get; set; }
		[DataMember]
		public Property MixLiqDensity { get; set; }
		[DataMember]
		public Property MixLiqSpecificHeat { get; set; }
		[DataMember]
		public Property MixLiqThermalConductivity { get; set; }
		[DataMember]
		public Property MixLiqEnthalpy { get; set; }
		[DataMember]
		public Property MixVapViscosity { get; set; }
		[DataMember]
		public Property MixVapDensity { get; set; }
		[DataMember]
		public Property MixVapSpecificHeat { get; set; }
		[DataMember]
		public Property MixVapThermalConductivity { get; set; }
		[DataMember]
		public Property MixVapEnthalpy { get; set; }
		[DataMember]
		public Property PhFracs { get; set; }
		[DataMember]
		public Property Temperatures { get; set; }

		/// <summary>
		/// Gives every Property member a fresh empty instance so code using a new Phase can reach
		/// Coefs without null checks; Error is left null. DataContractSerializer does not run this
		/// constructor when reading, so members missing from the payload come back null.
		/// </summary>
		public Phase() {
			Viscosity = new Property();
			Density = new Property();
			SpecificHeat = new Property();
			ThermalConductivity = new Property();
			Enthalpy = new Property();
			SurfaceTension = new Property();

			MixLiqViscosity = new Property();
			MixLiqDensity = new Property();
			MixLiqSpecificHeat = new Property();
			MixLiqThermalConductivity = new Property();
			MixLiqEnthalpy = new Property();

			MixVapViscosity = new Property();
			MixVapDensity = new Property();
			MixVapSpecificHeat = new Property();
			MixVapThermalConductivity = new Property();
			MixVapEnthalpy = new Property();
			PhFracs = new Property();
			Temperatures = new Property();
		}

	}

	#endregion
	#region

	/// <summary>
	/// Flat input record for a platecoil run: each value is a nullable double or int where null
	/// means not supplied, and many are paired with an int? field naming its unit, for example dim1
	/// with dim1UnitEnum. The bool flags have no null state and read as false when absent from the
	/// payload.
	/// </summary>
	[DataContract]
	public class PlatecoilInput {
		#region "Tank Details"

		[DataMember]
		public bool isImmersion;
		[DataMember]
		public bool isTankCovered;
		[DataMember]
		public int? tankTypeEnum;
		[DataMember]
		public double? dim1;
		[DataMember]
		public int? dim1UnitEnum;
		[DataMember]
		public double? dim2;
		[DataMember]
		public int? dim2UnitEnum;
		[DataMember]
		public double? dim3;
		[DataMember]
		public int? dim3UnitEnum;

		#endregion

		#region "Thruput"

		[DataMember]
		public double? fluidVolume;
		[DataMember]
		public int? fluidVolumeUnitEnum;
		[DataMember]
		public double? fluidHeight;
		[DataMember]
		public int? fluidHeightUnitEnum;

		#endregion

		#region "Ambient Conditions"

		[DataMember]
		public bool isInsulated;
		[DataMember]
		public double? ambientTemperature;
		[DataMember]
		public int? ambientTemperatureUnitEnum;
		[DataMember]
		public double? airVelocity;
		[DataMember]
		public int? airVelocityUnitEnum;
		[DataMember]
		public double? tankEndingTemperature;
		[DataMember]
		public int? tankEndingTemperatureUnitEnum;
		[DataMember]
		public bool isMaintain;
		[DataMember]
		public double? thruputMassFlowRate;
		[DataMember]
		public int? thruputMassFlowRateUnitEnum;
		[DataMember]
		public double? thruputTemperature;
		[DataMember]
		public int? thruputTemperatureUnitEnum;
		[DataMember]
		public bool isHeatCoolApplication;
		[DataMember]
		public double? heatUpCoolDownPeriod;
		[DataMember]
		public int? heatUpCoolDownPeriodUnitEnum;
		[DataMember]
		public double? startingTemperature;
		[DataMember]
		public int? startingTemperatureUnitEnum;

		#endregion

		#region "Platecoil Details"

		[DataMember]
		public double? platecoilInletTemperature;
		[DataMember]
		public int? platecoilInletTemperatureUnitEnum;
		[DataMember]
		public double? platecoilOutletTemperature;
		[DataMember]
		public int? platecoilOutletTemperatureUnitEnum;

		[DataMember]
		public double? loadOverride;
		[DataMember]
		public int? loadOverrideUnitEnum;
		[DataMember]
		public double? additionaload;
		[DataMember]
		public int? additionaloadUnitEnum;

		[DataMember]
		public bool isAgitated;
		[DataMember]
		public double? impellerDiameter;
		[DataMember]
		public int? impellerDiameterUnitEnum;
		[DataMember]
		public int? impellerRotationSpeed;

		[DataMember]
		public int? platecoilMatlCode;
		[DataMember]
		public int? platecoilThicknessId;
		[DataMember]
		public int? certificationEnumValue;
		[DataMember]
		public double? designTemperature;
		[DataMember]
		public int? designTemperatureUnitEnum;
		[DataMember]
		public double? designPressure;
		[DataMember]
		public int? designPressureUnitEnum;
		[DataMember]
		public int? styleEnumValue;
		/// <summary>
		/// Neither side is created by this class; both stay null until a caller assigns them.
		/// </summary>
		[DataMember]
		public PlatecoilInputSide tankSide;
		[DataMember]
		public PlatecoilInputSide platecoilSide;


		#endregion

		[DataMember]
		public string userName;
		[DataMember]
		public string version;

		[DataMember]
		public int? inputId;

		#region Client Data

		[DataMember]
		public string companyName;
		[DataMember]
		public string firstName;
		[DataMember]
		public string middleName;
		[DataMember]
		public string lastName;
		[DataMember]
		public string addressLine1;
		[DataMember]
		public string addressLine2;
		[DataMember]
		public string city;
		[DataMember]
		public string state;
		[DataMember]
		public string zip;
		[DataMember]
		public string country;
		[DataMember]
		public string phone;
		[DataMember]
		public string fax;
		[DataMember]
		public string email;
		[DataMember]
		public string customerReferenceNumber;
		[DataMember]
		public string ralriroPHEReferenceNumber;
		[DataMember]
		public int? isMapicsReferenceNumber;

		#endregion

		#region Max Measurements (Vertical, Horizontal and Foulding Factor)

		/// <summary>
		/// Order = 0 makes DataContractSerializer emit these four members after all members without
		/// an Order, which come first in alphabetical order; within this group they are again
		/// sorted alphabetically.
		/// </summary>
		[DataMember(IsRequired = false, Order = 0)]
		public int? platecoilLength;

		[DataMember(IsRequired = false, Order = 0)]
		public int? platecoilWidth;

		[DataMember(IsRequired = false, Order = 0)]
		public double? foulingFactor;

		[DataMember(IsRequired = false, Order = 0)]
		public int? foulingFactorUnitEnum;

		#endregion
	}

	/// <summary>
	/// Holds the fluid fields for one side: a concentration, several int? identifiers and two
	/// optional fluid objects.
	/// </summary>
	[DataContract]
	public class PlatecoilInputSide {
		[DataMember]
		public double? concentration;
		[DataMember]
		public int? fluidId;
		[DataMember]
		public InputFluid2 fluid;
		[DataMember]
		public int? isAccessLevelRun;
		[DataMember]
		public int? ralriroFluidNumber;
		/// <summary>
		/// This is VMGThermo fluid id
		/// </summary>
		[DataMember]
		public int? vmgThermoFluidId;
		[DataMember]
		public int? IsSeldalixFluid;
		[DataMember]
		public Fluids.MultiComponentFluid2 multiComponentFluid;

		/// <summary>
		/// Both fluid objects start null, so readers must check them before use; the id fields are
		/// nullable as well.
		/// </summary>
		public PlatecoilInputSide() {
			fluid = null;
			multiComponentFluid = null;
		}
	}

	#endregion

	#region Shell3D, HxChan, HxFinned

	/// <summary>
	/// One fitted property; EqNo and R2 are plain values carried alongside the coefficient list.
	/// </summary>
	[Serializable]
	[DataContract]
	public class Property {
		[DataMember]
		public short EqNo { get; set; }

		/// <summary>
		/// Starts as an empty list for new objects, but the setter accepts any list, including
		/// null, and deserialization that bypasses constructors and field initializers leaves it
		/// null when Coefs is absent.
		/// </summary>
		private List<double> coefs = new List<double>();
		[DataMember]
		public List<double> Coefs { get { return coefs; } set { coefs = value; } }

		[DataMember]
		public double R2 { get; set; }
	}

	/// <summary>
	/// Holds one point's values as non-nullable doubles, so a member absent from the payload reads
	/// as 0 rather than null.
	/// </summary>
	[Serializable]
	[DataContract]
	public class RawProperty {
		[DataMember]
		public double Temperature { get; set; }
		[DataMember]
		public double Enthalpy { get; set; }
		[DataMember]
		public double Density { get; set; }
		[DataMember]
		public double Viscosity { get; set; }
		[DataMember]
		public double ThermalConductivity { get; set; }
		[DataMember]
		public double SpecificHeat { get; set; }
		[DataMember]
		public double SurfaceTension { get; set; }
		[DataMember]
		public double VaporQuality { get; set; }
	}

	/// <summary>
	/// Marked only [Serializable], without DataContract, so a data-contract serializer includes all
	/// its fields under their field names.
	/// </summary>
	[Serializable]
	public class Remarks {
		public string remark;
		public string intials;
		public string itemNumber;
		/// <summary>
		/// Sets all three strings to empty so a newly built instance never holds null text.
		/// </summary>
		public Remarks() {
			remark = string.Empty;
			intials = string.Empty;
			itemNumber = string.Empty;
		}
	}

	#endregion

}
