/*
 * Maps a corner-angle part, its pricing rows and its rating rows onto the Part and PartPricing
 * tables through attributes. The id and descr properties are plain storage. The related material,
 * ratings, parent angle and DataPoint are fetched through DataQuery on first read and then kept in
 * fields. A rating points back to its angle by mxCornerAngleId, which is also the column the angle
 * filters on to list its ratings. Thickness and IsHalfPipe are both derived from descr by exact
 * text match.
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
	public class MxCornerAngle :  Cost<MxCornerAngleCost>, IProductionLocation
	{
		#region Private Member Variables

		int _mxCornerAngleId;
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
		List<MxCornerAngleRating> mxCornerAngleRatings = null;
		#endregion

		#region Public Properties

		[DataMember()]
		[XmlAttribute()]
		[Column(isPrimaryKey = true)] public int mxCornerAngleId
		{
			get { return _mxCornerAngleId; }
			set { _mxCornerAngleId = value; }
		}

		#region descr
		[XmlAttribute()]
		[ForeignKey()]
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
		#endregion

		#region productionLocationBitMask
		[XmlAttribute()]
		[ForeignKey()]
		[DataMember()]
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
				// Queried once by matlCodeId. If matlCodeId is changed afterwards, the previously
				// loaded material is still returned.
				if ( matlCode == null) matlCode = DataQuery.GetById<MetalMatlCode>(matlCodeId);
				return matlCode;
			}
		}
		
		public ICollection<MxCornerAngleRating> MxCornerAngleRatings
		{
			get
			{
				// The column name passed here must match MxCornerAngleRating.mxCornerAngleId.
				// Later reads return this same List instance, so a caller that adds to or removes
				// from it changes the cached set.
				if ( mxCornerAngleRatings == null)
					mxCornerAngleRatings = DataQuery.GetWhereIn<MxCornerAngleRating>("mxCornerAngleId", mxCornerAngleId).ToList();				
				return mxCornerAngleRatings;
			}
		}
		
		public Length Thickness
		{
			get
			{
				Length thickness = new Length();
				// The match is exact and case-sensitive. Any other descr, including null, falls
				// through and returns the default new Length(). For example, "WCN5" gives 0.1875
				// inch.
				switch (descr)
				{
					case "WCN3.5/4":
						thickness = new Length(LengthType.Inch, 0.135);
						break;
					case "WCN5":
						thickness = new Length(LengthType.Inch, 0.1875);
						break;
					case "WCN6":
						thickness = new Length(LengthType.Inch, 0.25);
						break;
                    // This text must stay identical to the one IsHalfPipe compares against, or the
                    // two properties will disagree about the same part.
                    case "Halfpipe NPS 8":
                        thickness = new Length(LengthType.Inch, 0.203);
						break;
				}
				return thickness;
			}
		}

		public bool IsHalfPipe
		{
			get { return descr == "Halfpipe NPS 8"; }
		}

		///<summary>
		///A callout string for this instance. 
		///</summary>
		public override string ToString()
		{
			return descr;
		}
	}

	/// <summary>
	/// Pricing row tied to an angle by mxCornerAngleId. MxCornerAngle's Cost base is parameterised
	/// with this type.
	/// </summary>
	[DbTable(TableName = "PartPricing")]
	public class MxCornerAngleCost :  CostDetail
	{
		#region Private Member Variables

		int _mxCornerAngleCostId;
		int _mxCornerAngleId;
		#endregion

		#region Public Properties

		[Column(isPrimaryKey = true)] public int mxCornerAngleCostId
		{
			get { return _mxCornerAngleCostId; }
			set { _mxCornerAngleCostId = value; }
		}

		#region mxCornerAngleId
		[ForeignKey()]
		public int mxCornerAngleId
		{
			get { return _mxCornerAngleId; }
			set { _mxCornerAngleId = value; }
		}  
		#endregion mxCornerAngleId
		
		#endregion Public Properties
	}

	/// <summary>
	/// Rating row for one angle, carrying an engineering-standard bit mask and the id of a
	/// DataPoint.
	/// </summary>
	[DbTable(TableName = "Part")]
	public class MxCornerAngleRating : DbObject, IEngineeringStandard
	{
		#region Private Member Variables

		int _mxCornerAngleRatingId;		
		int _mxCornerAngleId;
		int _engineeringStandardBitMask;
		int _dataPointId;
		
		MxCornerAngle mxCornerAngle = null;
		DataPoint dataPoint = null;
    	#endregion

		#region Public Properties

		[Column(isPrimaryKey = true)] public int mxCornerAngleRatingId
		{
			get { return _mxCornerAngleRatingId; }
			set { _mxCornerAngleRatingId = value; }
		}

		#region mxCornerAngleId
		[ForeignKey()]
		public int mxCornerAngleId
		{
			get { return _mxCornerAngleId; }
			set { _mxCornerAngleId = value; }
		}  
		#endregion mxCornerAngleId
		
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

		public MxCornerAngle MxCornerAngle
		{
			get
			{				
				// One query runs on first read. After that the cached angle is returned, even if
				// mxCornerAngleId is changed.
				if ( mxCornerAngle == null) mxCornerAngle = DataQuery.GetById<MxCornerAngle>(mxCornerAngleId);
				return mxCornerAngle;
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
