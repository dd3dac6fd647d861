/*
 * Maps a cover-plate part, its pricing rows and its rating rows onto the Part and PartPricing
 * tables. Ids and descr are plain storage, while the material and the related ratings, parent
 * plate and DataPoint are loaded through DataQuery on first access and cached. Plate thickness is
 * read from descr through a static lookup that callers can also use without an instance.
 */
namespace HxData.Model
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Runtime.Serialization;
	using System.Xml.Serialization;
	using System.Linq;
	using Measurements;

	[DbTable(TableName = "Part")]
	[DataContract()]
	public class MxCoverPlate :  Cost<MxCoverPlateCost>, IProductionLocation
	{
		#region Private Member Variables

		int _mxCoverPlateId;
		string _descr;
		int _matlCodeId;
		int _productionLocationBitMask;

		/// <summary>
		/// Cache for MatlCode, filled on first read. It and the ratings list below are marked
		/// NonSerialized, so they stay out of serialization.
		/// </summary>
		[NonSerialized()]
		MetalMatlCode matlCode = null;
		[NonSerialized()]
		List<MxCoverPlateRating> mxCoverPlateRatings = null;
		#endregion

		#region Public Properties

		#region mxCoverPlateId
		[XmlAttribute()]
		[DataMember()]
		[Column(isPrimaryKey = true)] public int mxCoverPlateId
		{
			get { return _mxCoverPlateId; }
			set { _mxCoverPlateId = value; }
		}  
		#endregion mxCoverPlateId
		
		#region descr
		[ForeignKey()]
		[XmlAttribute()]
		[DataMember()]
		public string descr
		{
			get { return _descr; }
			set { _descr = value; }
		}
		#endregion descr

		#region matlCodeId
		[ForeignKey()]
		[DataMember()]
		[XmlAttribute()]
		public int matlCodeId
		{
			get { return _matlCodeId; }
			set { _matlCodeId = value; }
		}  
		#endregion matlCodeId
		
		#region productionLocationBitMask
		[XmlAttribute()]
		[DataMember()]
		[ForeignKey()]
		public int productionLocationBitMask
		{
			get { return _productionLocationBitMask; }
			set { _productionLocationBitMask = value; }
		}  
		#endregion productionLocationBitMask
		
		#endregion Public Properties

		public MetalMatlCode MatlCode
		{
			get
			{				
				// Queried once by matlCodeId. A later change to matlCodeId does not reload it.
				if ( matlCode == null) matlCode = DataQuery.GetById<MetalMatlCode>(matlCodeId);
				return matlCode;
			}
		}
		
		public ICollection<MxCoverPlateRating> MxCoverPlateRatings
		{
			get
			{
				// The column name must match MxCoverPlateRating.mxCoverPlateId. The same List
				// instance is handed out on every later read, so edits to it change the cache.
				if ( mxCoverPlateRatings == null)
					mxCoverPlateRatings = DataQuery.GetWhereIn<MxCoverPlateRating>("mxCoverPlateId", mxCoverPlateId).ToList();				
				return mxCoverPlateRatings;
			}
		}
		
		public Length Thickness
		{
			get
			{
				// Delegates to GetThickness so that the instance and the static paths share one
				// table.
				return GetThickness(descr);
			}
		}

		/// <summary>
		/// Turns a fractional-inch descr into a Length in inches. The text must match a case
		/// exactly.
		/// </summary>
		public static Length GetThickness(string descr)
		{
			Length thickness = new Length();
			// For example, "3/8" gives 0.375 inch and "1 1/4" gives 1.25 inch. Text such as
			// "1-1/4", "0.5" or null matches no case and returns the default new Length().
			switch (descr)
			{
				case "1/4":
					thickness = new Length(LengthType.Inch, 0.25);
					break;
				case "3/8":
					thickness = new Length(LengthType.Inch, 0.375);
					break;
				case "1/2":
					thickness = new Length(LengthType.Inch, 0.5);
					break;
				case "5/8":
					thickness = new Length(LengthType.Inch, 0.625);
					break;
				case "3/4":
					thickness = new Length(LengthType.Inch, 0.75);
					break;
				case "1":
					thickness = new Length(LengthType.Inch, 1.0);
					break;
				case "1 1/4":
					thickness = new Length(LengthType.Inch, 1.25);
					break;
			}
			return thickness;
		}

		///<summary>
		///A callout string for this instance. 
		///</summary>
		public override string ToString()
		{
			// Returns descr as stored, which is null if it was never set.
			return descr;
		}
	}

	/// <summary>
	/// Pricing row linked to its plate by mxCoverPlateId. It is the type argument of MxCoverPlate's
	/// Cost base.
	/// </summary>
	[DbTable(TableName = "PartPricing")]
	public class MxCoverPlateCost :  CostDetail
	{
		#region Private Member Variables

		int _mxCoverPlateCostId;
		int _mxCoverPlateId;
		#endregion

		#region Public Properties

        [Column(isPrimaryKey = true)] public int mxCoverPlateCostId
		{
			get { return _mxCoverPlateCostId; }
			set { _mxCoverPlateCostId = value; }
		}

		#region mxCoverPlateId
		[ForeignKey()]
		public int mxCoverPlateId
		{
			get { return _mxCoverPlateId; }
			set { _mxCoverPlateId = value; }
		}  
		#endregion mxCoverPlateId
		
		#endregion Public Properties
	}

	/// <summary>
	/// Rating row for one plate, holding an engineering-standard bit mask and a DataPoint id.
	/// </summary>
	[DbTable(TableName = "Part")]
	public class MxCoverPlateRating : DbObject, IEngineeringStandard
	{
		#region Private Member Variables

		int _mxCoverPlateRatingId;		
		int _mxCoverPlateId;
		int _engineeringStandardBitMask;
		int _dataPointId;
		
		MxCoverPlate mxCoverPlate = null;
		DataPoint dataPoint = null;
    	#endregion

		#region Public Properties

		[Column(isPrimaryKey = true)] public int mxCoverPlateRatingId
		{
			get { return _mxCoverPlateRatingId; }
			set { _mxCoverPlateRatingId = value; }
		}

		#region mxCoverPlateId
		[ForeignKey()]
		public int mxCoverPlateId
		{
			get { return _mxCoverPlateId; }
			set { _mxCoverPlateId = value; }
		}  
		#endregion mxCoverPlateId
		
		#region engineeringStandardBitMask
		[ForeignKey()]
		public int engineeringStandardBitMask
		{
			get { return _engineeringStandardBitMask; }
			set { _engineeringStandardBitMask = value; }
		}  
		#endregion engineeringStandardBitMask
		
		#region dataPointId
		[ForeignKey()]
		public int dataPointId
		{
			get { return _dataPointId; }
			set { _dataPointId = value; }
		}  
		#endregion dataPointId
		
		#endregion Public Properties

		public MxCoverPlate MxCoverPlate
		{
			get
			{				
				// Loaded once by mxCoverPlateId, then cached. The DataPoint below follows the same
				// rule with dataPointId.
				if ( mxCoverPlate == null) mxCoverPlate = DataQuery.GetById<MxCoverPlate>(mxCoverPlateId);
				return mxCoverPlate;
			}
		}
		
		public DataPoint DataPoint
		{
			get
			{				
				if ( dataPoint == null) dataPoint = DataQuery.GetById<DataPoint>(dataPointId);
				return dataPoint;
			}
		}
	}
}
