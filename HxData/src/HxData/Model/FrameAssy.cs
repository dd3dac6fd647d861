/*
 * Maps one frame assembly row, adding cost details, serialization attributes and unit-aware views
 * of its guidebar and bolt lengths. Related records such as the parent Frame, support type and
 * flag load lazily through DataQuery. However, TighteningDimension and EngineeringStandard are
 * queried again on every read. GetMaxNoOfPlates collects dimensions from a tightening dimension,
 * the parent frame and this assembly, then hands them to a static overload. The overload computes
 * a guidebar travel limit and two bolt-length limits and returns the smallest, with separate bolt
 * rules for the WichitaFalls location.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Data.Common;

using Measurements;

namespace HxData.Model
{
    [Table(ModelGroup = "Part")]
    [DataContract]
    public class FrameAssy : Cost<FrameAssyCost>, IProductionLocation
    {
        /// <summary>
        /// Cached related objects, each loaded from its id column on first read.
        /// </summary>
        private Frame frame;
        private SupportTypeCode supportTypeCode;
        private FrameAssyFlag frameAssyFlag;

        public FrameAssy() : base() { this.Frame = null; }

        //Table Fields
        private int frameAssyId_Val;
        [DataMember] [XmlAttribute]
        [Column(isPrimaryKey = true)] public int frameAssyId { get { return frameAssyId_Val; } set { frameAssyId_Val = value; } }

        private int frameId_Val;
        [Column] [DataMember] [XmlAttribute]
        public int frameId { get { return frameId_Val; } set { frameId_Val = value; } }

        private double bDim_Val;
        [XmlAttribute] [DataMember(IsRequired=false)] [Column]
        public double bDim { get { return bDim_Val; } set { bDim_Val = value; } }

        private double cDim_Val;
        [XmlAttribute] [DataMember(IsRequired = false)] [Column]
        public double cDim { get { return cDim_Val; } set { cDim_Val = value; } }

        private int supportTypeCodeId_Val;
        [Column] [XmlAttribute] [DataMember]
        public int supportTypeCodeId { get { return supportTypeCodeId_Val;} set { supportTypeCodeId_Val = value; } }

        private double upperGuidebarLength_Val;
        [Column] [XmlAttribute] [DataMember]
        public double upperGuidebarLength { get { return upperGuidebarLength_Val; } set { upperGuidebarLength_Val = value; } }

        private double lowerGuidebarLength_Val;
        [Column] [XmlAttribute] [DataMember]
        public double lowerGuidebarLength { get { return lowerGuidebarLength_Val; } set { lowerGuidebarLength_Val = value; } }

        private double longBoltLength_Val;
        [XmlAttribute] [DataMember] [Column]
        public double longBoltLength { get { return longBoltLength_Val; } set { longBoltLength_Val = value; } }

        private double shortBoltLength_Val;
        [XmlAttribute] [DataMember] [Column]
        public double shortBoltLength { get { return shortBoltLength_Val; } set { shortBoltLength_Val = value; } }

        private double weight_Val;
        [Column] [XmlAttribute] [DataMember]
        public double weight { get { return weight_Val; } set { weight_Val = value; } }

        /// <summary>
        /// Nullable, so it is resolved with GetByOptionalId rather than GetById.
        /// </summary>
        private Nullable<int> frameAssyFlagId_Val;
        [DataMember] [Column]
        public Nullable<int> frameAssyFlagId { get { return frameAssyFlagId_Val; } set { frameAssyFlagId_Val = value; } }

        private int productionLocationBitMask_Val;
        [Column] [XmlAttribute] [DataMember]
        public int productionLocationBitMask { get { return productionLocationBitMask_Val; } set { productionLocationBitMask_Val = value; } }

        [Column] public int tighteningDimensionId { get; set; }

        [Column] public int engineeringStandardId { get; set; }

        /// <summary>
        /// Not cached: every read issues a new GetById query, so callers that read it repeatedly
        /// should keep the result.
        /// </summary>
        public TighteningDimension TighteningDimension
        {
            get { return DataQuery.GetById<TighteningDimension>(tighteningDimensionId); }
        }

        public EngineeringStandard EngineeringStandard
        {
            get { return DataQuery.GetById<EngineeringStandard>(engineeringStandardId); }
        }

        public Frame Frame
        {
            // Loads the parent frame by frameId on first read and keeps it. GetMaxNoOfPlates
            // depends on this getter for the frame thicknesses and bolt diameter.
            get
            {
                if (frame == null)
                    frame = DataQuery.GetById<Frame>(frameId);
                return frame;
            }
            set
            {

            }
        }

        public SupportTypeCode SupportTypeCode
        {
            get
            {
                if (supportTypeCode == null)
                    supportTypeCode = DataQuery.GetById<SupportTypeCode>(supportTypeCodeId);
                return supportTypeCode;
            }
            set { }
        }

        public FrameAssyFlag FrameAssyFlag
        {
            get
            {
                // Resolved only while the field is null. If the id is null or no row is found, the
                // lookup is retried on each read.
                if (frameAssyFlag == null)
                    frameAssyFlag = DataQuery.GetByOptionalId<FrameAssyFlag>(frameAssyFlagId);
                return frameAssyFlag;
            }
        }


        #region Measurements
        /// <summary>
        /// These getters wrap the raw columns as Length or Mass values in the database unit,
        /// creating a new object per read.
        /// </summary>
        public Length BDim
        {
            get
            {
                return new Length(Length.GetDatabaseUOM(), bDim);
            }
        }

        public Length CDim
        {
            get
            {
                return new Length(Length.GetDatabaseUOM(), cDim);
            }
        }

        public Length UpperGuidebarLength
        {
            get
            {
                return new Length(Length.GetDatabaseUOM(), upperGuidebarLength);
            }
        }

        public Length LowerGuidebarLength
        {
            get
            {
                return new Length(Length.GetDatabaseUOM(), lowerGuidebarLength);
            }
        }

        public Length LongBoltLength
        {
            get
            {
                return new Length(Length.GetDatabaseUOM(), longBoltLength);
            }
        }

        public Length ShortBoltLength
        {
            get
            {
                return new Length(Length.GetDatabaseUOM(), shortBoltLength);
            }
        }

        public Mass Weight
        {
            get
            {
                return new Mass(Mass.GetDatabaseUOM(), weight);
            }
        }

        /// <summary>
        /// Uses the tighteningDimension argument, not this row's TighteningDimension property.
        /// Reading Frame and Frame.BoltDiameterCode can trigger lazy database loads before the
        /// static calculation runs.
        /// </summary>
        public int GetMaxNoOfPlates(ModelControl modelControl, TighteningDimension tighteningDimension, ProductionLocation productionLocation)
        {
            Length looseDim = tighteningDimension.LooseDimension;

            Length statFrameThickness = Frame.StatFrameThickness;
            Length moveFrameThickness = Frame.MoveFrameThicknessHoles;
            Length aDimensionMax = tighteningDimension.ADimensionMax;
            Length aDimensionMin = tighteningDimension.ADimensionMin;
            Length tiltDimension = tighteningDimension.TiltDimension;
            Length upperGBLength = UpperGuidebarLength;
            Length lowerGBLength = LowerGuidebarLength;
            Length boltDiameter = Frame.BoltDiameterCode.GetBoltDiameter();
            Length longBoltLength = LongBoltLength;
            Length shortBoltLength = ShortBoltLength;

            return GetMaxNoOfPlates(statFrameThickness, moveFrameThickness, looseDim, aDimensionMax, aDimensionMin, 
                tiltDimension, upperGBLength, lowerGBLength, boltDiameter, longBoltLength, shortBoltLength, 
                productionLocation.Location, modelControl);
        }

        /// <summary>
        /// Returns the smallest of three plate counts: how many loose plate widths fit in the
        /// guidebar travel, how many fit on the long bolts, and how many fit on the short bolts.
        /// Each count is floored to a whole number.
        /// </summary>
        public static int GetMaxNoOfPlates(Length statFrameThickness, Length moveFrameThickness, Length looseDimension,
            Length aDimensionMax, Length aDimensionMin, Length tiltDimension, Length upperGBLength, Length lowerGBLength,
            Length boltDiameter, Length longBoltLength, Length shortBoltLength, ProductionLocations productionLocation, ModelControl modelControl)
        {
            int shortHandLimit = 0, guideBarLimit = 0;

            // Usable travel starts as the upper guidebar length minus the moving frame thickness.
            Length updatedMaxTravel = upperGBLength - moveFrameThickness;
            // The mean of the A dimension maximum and minimum is used only in the non-WichitaFalls
            // branch, as the divisor for the short bolt limit.
            Length maxTravel = aDimensionMax + aDimensionMin;
            maxTravel = maxTravel / 2;


            // The tilt allowance is subtracted only when both guidebars have the same length.
            // Example: upper = lower = 40, move thickness 3, tilt 1 gives 36. With a loose
            // dimension of 2, that is floor(36 / 2) = 18 plates.
            if (upperGBLength == lowerGBLength)
                updatedMaxTravel -= tiltDimension;

            int maxNoOfPlates = (int)Math.Floor(updatedMaxTravel / looseDimension);

            if (productionLocation == ProductionLocations.WichitaFalls)
            {
                // The bolt offset is stationary thickness + moving thickness + twice the bolt
                // diameter. For example, 3 + 3 + 2 × 1 = 8.
                Length offsetDim = statFrameThickness + moveFrameThickness + boltDiameter * 2;

                // Only the UX family's E model skips the extra 6-inch and 3-inch deductions taken
                // in the else branch below.
                if ((FamilyCodes)modelControl.Model.FamilyCode == FamilyCodes.UX && modelControl.Model.model == (int)Families.UX.E)
                {
                    guideBarLimit = (int)Math.Floor(((longBoltLength - offsetDim) / looseDimension));
                    shortHandLimit = (int)Math.Floor(((shortBoltLength - offsetDim) / aDimensionMax));
                }
                else
                {
                    // For other models at this location, 6 inches come off the long bolt and 3
                    // inches off the short bolt before the offset is subtracted. The short bolt
                    // limit divides by aDimensionMax, not by the averaged maxTravel.
                    guideBarLimit = (int)Math.Floor(((longBoltLength - new Length(LengthType.Inch, 6) - offsetDim) / looseDimension));
                    shortHandLimit = (int)Math.Floor(((shortBoltLength - new Length(LengthType.Inch, 3) - offsetDim) / aDimensionMax));
                }
            }
            else
            {
                var offsetDim = statFrameThickness + moveFrameThickness + boltDiameter * 2;

                // Example: a long bolt of 50 with offset 8 and loose dimension 2 gives floor(42 /
                // 2) = 21. A short bolt of 30 with an A max of 2.2 and an A min of 1.8 gives
                // maxTravel 2, so floor(22 / 2) = 11.
                guideBarLimit = (int)Math.Floor(((longBoltLength - offsetDim) / looseDimension));
                shortHandLimit = (int)Math.Floor(((shortBoltLength - offsetDim) / maxTravel));
            }

            // With the numbers above, min(18, 21, 11) = 11. If a bolt is shorter than the offset,
            // its limit goes negative, and that negative value is what gets returned.
            return Math.Min(maxNoOfPlates, Math.Min(guideBarLimit, shortHandLimit));
        }
        #endregion

        public override string ToString()
        {
            // Prints the raw stored doubles without units, and reading SupportTypeCode may trigger
            // its lazy lookup.
            return String.Concat(" ", upperGuidebarLength, " x ", lowerGuidebarLength, " ", longBoltLength, " x ",
                shortBoltLength, "with ", this.SupportTypeCode);
        }
    }

    /// <summary>
    /// A cost detail row tied back to its assembly through frameAssyId. FrameAssy takes this as the
    /// type argument of its Cost base class.
    /// </summary>
    public class FrameAssyCost : CostDetail
    {
        //Table Fields
        private int frameAssyCostId_Val;	
        [Column(isPrimaryKey = true)] public int frameAssyCostId
        { get { return frameAssyCostId_Val; } set{ frameAssyCostId_Val = value; } }
	
        private int frameAssyId_Val;
        [Column]
        public int frameAssyId
        { get { return frameAssyId_Val; } set { frameAssyId_Val = value; } }
    }
}
