/*
 * Maps a nozzle-rating row of the Part table that links a rating code, an engineering standard, a
 * metal material code and a DataPoint by id. Each related object is fetched through DataQuery on
 * first access and then cached in a field. The rating's text form is built from two of these.
 */
namespace HxData.Model
{
	using System.Windows.Forms;

	[DbTable(TableName = "Part")]
	public class NozzleRating : DbObject
	{
		#region Private Member Variables

		int _nozzleRatingId;
		int _ratingCodeId;
		int _engineeringStandardId;
		int _metalMatlCodeId;
		int _dataPointId;

		RatingCode ratingCode = null;
		EngineeringStandard engineeringStandard = null;
		MetalMatlCode metalMatlCode = null;
		DataPoint dataPoint = null;
		#endregion

		#region Public Properties

		[Column(isPrimaryKey = true)] public int nozzleRatingId
		{
			get { return _nozzleRatingId; }
			set { _nozzleRatingId = value; }
		}

		#region ratingCodeId
		[ForeignKey()]
		public int ratingCodeId
		{
			get { return _ratingCodeId; }
			set { _ratingCodeId = value; }
		}  
		#endregion ratingCodeId
		
		#region engineeringStandardId
		[ForeignKey()]
		public int engineeringStandardId
		{
			get { return _engineeringStandardId; }
			set { _engineeringStandardId = value; }
		}  
		#endregion engineeringStandardId
		
		#region metalMatlCodeId
		[ForeignKey()]
		public int metalMatlCodeId
		{
			get { return _metalMatlCodeId; }
			set { _metalMatlCodeId = value; }
		}  
		#endregion metalMatlCodeId
		
		#region dataPointId
		[ForeignKey()]
		public int dataPointId
		{
			get { return _dataPointId; }
			set { _dataPointId = value; }
		}  
		#endregion dataPointId
		
		#endregion Public Properties

		public RatingCode RatingCode
		{
			get
			{				
				// One query runs per related object on first read. The cached object is returned
				// afterwards, even if its id changes. The three properties below work the same
				// way.
				if ( ratingCode == null) ratingCode = DataQuery.GetById<RatingCode>(ratingCodeId);
				return ratingCode;
			}
		}
		
		public EngineeringStandard EngineeringStandard
		{
			get
			{				
				if ( engineeringStandard == null) engineeringStandard = DataQuery.GetById<EngineeringStandard>(engineeringStandardId);
				return engineeringStandard;
			}
		}
		
		public MetalMatlCode MetalMatlCode
		{
			get
			{				
				if ( metalMatlCode == null) metalMatlCode = DataQuery.GetById<MetalMatlCode>(metalMatlCodeId);
				return metalMatlCode;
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

		///<summary>
		///A callout string for this instance. 
		///</summary>
		public override string ToString()
		{
			// Reading each operand triggers its lazy load, so a first ToString call may run two
			// queries. A null operand contributes empty text to the concatenation.
			return MetalMatlCode + "/" + RatingCode;
        }		
	}
}
