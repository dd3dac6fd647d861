/*
 * Maps a nominal-size row of the Part table and turns its text into a physical length in
 * millimetres. Its schedule links are loaded lazily through DataQuery. Instances order by that
 * computed length rather than by the text.
 */
namespace HxData.Model
{
	using System;
	using System.Collections;
    using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Runtime.Serialization;
	using System.Xml.Serialization;
    using System.Linq;

	[DataContract()]
	[DbTable(TableName = "Part")]
    public class NominalSize : DbObject, IComparable
	{
		#region Private Member Variables

		int _nominalSizeId;
		string _nominalSize;

		[NonSerialized()]
		Measurements.Length size = null;
		[NonSerialized()]
		List<ScheduleNominalSize> scheduleNominalSizes = null;
		#endregion

		#region Public Properties

		#region nominalSizeId
		[XmlAttribute()]
		[DataMember()]
        [Column(isPrimaryKey = true)] public int nominalSizeId
		{
			get { return _nominalSizeId; }
			set { _nominalSizeId = value; }
		}  
		#endregion nominalSizeId
		
		#region nominalSize
		[ForeignKey()]
		[XmlAttribute()]
		[DataMember()]
		public string nominalSize
		{
			get { return _nominalSize; }
			set { _nominalSize = value; }
		}
		#endregion nominalSize

		#endregion Public Properties

        public Measurements.Length Size
        {
            get
            {
                // Computed once from nominalSize through GetNozzleSizeInMM. Later changes to
                // nominalSize do not refresh it.
                if( size == null) size = new Measurements.Length( Measurements.LengthType.MilliMeter, Measurements.Length.GetNozzleSizeInMM( nominalSize));
				return size;
            }
        }
        
        public ICollection<ScheduleNominalSize> ScheduleNominalSizes
		{
			get
			{
				// The column name must match ScheduleNominalSize.nominalSizeId. The cached list is
				// returned on later reads.
				if ( scheduleNominalSizes == null)
					scheduleNominalSizes = DataQuery.GetWhereIn<ScheduleNominalSize>("nominalSizeId", nominalSizeId).ToList();				
				return scheduleNominalSizes;
			}
		}

        ///<summary>
		///A callout string for this instance. 
		///</summary>
		public override string ToString()
		{
			return nominalSize;
		}

        int IComparable.CompareTo( object obj)
        {
            // obj must be a non-null NominalSize. Otherwise `that` is null and reading that.Size
            // throws a NullReferenceException. Comparison is by Size, so sorting follows the
            // computed millimetre lengths.
            NominalSize that = obj as NominalSize;
            return Size.CompareTo( that.Size);
        }
    }
}
