/*
 * Represents a metal material code stored in the Part table, with a label for each engineering
 * standard, a metal group bit mask and lookups of material properties by codeId. The constructor
 * adds each new instance to a shared static list. Elastic modulus, allowable stress and rating are
 * queried on first access and kept in fields. Thermal conductivity and density are queried on
 * every access instead. GetLabel chooses the ASME, PED or IS label according to the standard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Xml.Serialization;


namespace HxData.Model
{
	[DbTable(TableName = "Part")]
	[DataContract]
	public class MetalMatlCode : Code
	{
		public MetalMatlCode()
		{
			// Nothing in this class removes entries, so the list keeps every instance built
			// through this constructor.
			CachedMetalMatlCode.Add(this);
		}

		#region Serialized Fields
		[DataMember(Name = "asme")]
		[XmlAttribute("asme")]
		[ForeignKey]
		public string AsmeLabel { get; set; }

		[ForeignKey]
		[DataMember(Name = "ped")]
		[XmlAttribute("ped")]
		public string PedLabel { get; set; }

		[DataMember(Name = "is")]
		[XmlAttribute("is")]
		public string IsLabel { get; set; }

		[DataMember]
		[XmlAttribute]
		[ForeignKey]
		public int metalGroupBitMask { get; set; }

		[DataMember]
		[XmlAttribute]
		[ForeignKey]
		public string defaultLabel { get; set; }
		#endregion

		#region Non-Serialized Members
		[NonSerialized]
		MatlElasticModulus matlElasticModulus = null;
		[NonSerialized]
		MatlAllowableStress matlAllowableStress = null;
		[NonSerialized]
		MatlRating matlRating = null;
		#endregion

		#region Referencing
		/// <summary>
		/// The int mask is cast straight to MetalGroups, with no check of which bits are set.
		/// </summary>
		public MetalGroups MetalGroup
			{ get{ return (MetalGroups) metalGroupBitMask;}}
		public MetalMatlCodes Code
			{ get{ return (MetalMatlCodes) code;}}
		public static System.Collections.Generic.List<MetalMatlCode> CachedMetalMatlCode = new System.Collections.Generic.List<MetalMatlCode>();
		#endregion

		#region Implementation
		#region Interface
		/// <summary>
		/// Reads and writes defaultLabel, so label and defaultLabel always hold the same value.
		/// </summary>
		[XmlAttribute]
		[DataMember]
		public override string label
			{ get{ return this.defaultLabel;}
			set{ this.defaultLabel = value;}}

		public Measurements.ThermalConductivity ThermalConductivity
		{
			get
			{ 
				// When no row matches, a new default measurement is returned instead of null.
				MatlThermalConductivity matlThermalConductivity = DataQuery.GetWhereIn<MatlThermalConductivity>("matlCodeId", this.codeId).FirstOrDefault();
				if (matlThermalConductivity != null)
					return matlThermalConductivity.ThermalConductivity;
				else
					return new Measurements.ThermalConductivity();                        
			}
		}



		#endregion

		public MatlElasticModulus MatlElasticModulus
		{ get
		{    
			// A null result is not remembered, so a code with no matching row is queried again on
			// every access.
			if (matlElasticModulus == null)
				matlElasticModulus = DataQuery.GetWhereIn<MatlElasticModulus>("MatlElasticModulus SELECT * FROM MatlElasticModulus WHERE CodeId = ?", this.codeId).FirstOrDefault();
			return matlElasticModulus;
		}}

        public MatlAllowableStress MatlAllowableStress
		{ get
		{
			if (matlAllowableStress == null)
				matlAllowableStress = DataQuery.GetWhereIn<MatlAllowableStress>("MatlAllowableStress SELECT * FROM MatlAllowableStress WHERE CodeId = ?", this.codeId).FirstOrDefault();
			return matlAllowableStress;
		}}

        public MatlRating MatlRating
		{ get
		{  
			if (matlRating == null)
				matlRating = DataQuery.GetWhereIn<MatlRating>("MatlRating SELECT * FROM MatlRating WHERE CodeId = ?", this.codeId).FirstOrDefault();
			return matlRating;
		}}

		public Measurements.Density Density
		{
			get
			{
				MatlDensity matlDensity = DataQuery.GetWhereIn<MatlDensity>("matlCodeId", this.codeId).FirstOrDefault();
				if (matlDensity != null)
					return matlDensity.Density;
				else
					return new Measurements.Density();
			}
		}
		#endregion

		#region Casting
		/// <summary>
		/// Dereferences the argument, so casting a null instance throws NullReferenceException.
		/// </summary>
		public static implicit operator MetalMatlCodes(MetalMatlCode code)
			{ return code.Code;}

		#region MetalGroup m
		/// <summary>
		/// True only when every bit of metalGroup is set. With mask 0b0101, asking for 0b0100 gives
		/// true and 0b0110 gives false. Passing zero always gives true.
		/// </summary>
		public bool HasMetalGroup(MetalGroups metalGroup)
			{ return (this.MetalGroup & metalGroup) == metalGroup;}
		#endregion

		#region GetLabel
		public string GetLabel(EngineeringStandard engineeringStandard)
			{ return this.GetLabel(engineeringStandard.Standard);}
		/// <summary>
		/// NBT47006 shares the ASME label and NBT47004 shares the PED label. Any other standard
		/// falls back to the ASME label.
		/// </summary>
		public string GetLabel(EngineeringStandards engineeringStandard)
		{
			if (engineeringStandard == EngineeringStandards.ASME||engineeringStandard == EngineeringStandards.NBT47006)
				return this.AsmeLabel;
			else if (engineeringStandard == EngineeringStandards.PED||engineeringStandard == EngineeringStandards.NBT47004)
				return this.PedLabel;
			else if (engineeringStandard == EngineeringStandards.IS)
				return this.IsLabel;
			else
				return this.AsmeLabel;
		}
		#endregion
		#endregion
	}
}
