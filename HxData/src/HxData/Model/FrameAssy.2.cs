/*
 * FrameAssy holds the stored dimensions, bolt lengths, weight and codes of an assembly built on a
 * Frame, and carries DataContract and XML attributes for serialization. Related Frame, support
 * type and flag records are fetched lazily by id and cached. Its main logic is GetMaxNoOfPlates.
 * The instance overload gathers the frame's thicknesses, the bolt diameter and the tightening
 * dimensions, then hands them to the static overload. The static overload returns the smallest of
 * three whole-number plate limits: one from the guidebar and one from each bolt length.
 * FrameAssyCost is the cost-detail row tied to an assembly through frameAssyId.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using HxData.Measurements;

namespace HxData.Model
{
    [DataContract]
    [TypeInfo(Summary = "Part")]
    public class FrameAssy : Cost<FrameAssyCost>, IProductionLocation
    {
        private Frame frame;
        private SupportTypeCode supportTypeCode;
        private FrameAssyFlag frameAssyFlag;

        [DataMember]
        [XmlAttribute]
        public int frameAssyId { get; set; }

        [DataMember]
        [XmlAttribute]
        [FieldInfo]
        public int frameId { get; set; }

        /// <summary>
        /// IsRequired = false lets deserialization accept data that lacks this member.
        /// </summary>
        [DataMember(IsRequired = false)]
        [XmlAttribute]
        [FieldInfo]
        public double bDim { get; set; }

        [DataMember(IsRequired = false)]
        [XmlAttribute]
        [FieldInfo]
        public double cDim { get; set; }

        [DataMember]
        [XmlAttribute]
        [FieldInfo]
        public int supportTypeCodeId { get; set; }

        [DataMember]
        [XmlAttribute]
        [FieldInfo]
        public double upperGuidebarLength { get; set; }

        [DataMember]
        [XmlAttribute]
        [FieldInfo]
        public double lowerGuidebarLength { get; set; }

        [DataMember]
        [XmlAttribute]
        [FieldInfo]
        public double longBoltLength { get; set; }

        [DataMember]
        [XmlAttribute]
        [FieldInfo]
        public double shortBoltLength { get; set; }

        [DataMember]
        [XmlAttribute]
        [FieldInfo]
        public double weight { get; set; }

        /// <summary>
        /// The flag is optional, and unlike its neighbours this property has no XmlAttribute
        /// marking.
        /// </summary>
        [DataMember]
        [FieldInfo]
        public int? frameAssyFlagId { get; set; }

        [DataMember]
        [XmlAttribute]
        [FieldInfo]
        public int productionLocationBitMask { get; set; }

        public Frame Frame => this.frame ?? (this.frame = DataQuery.FindById<Frame>(this.frameId));

        public SupportTypeCode SupportTypeCode => this.supportTypeCode ?? (this.supportTypeCode = DataQuery.FindById<SupportTypeCode>(this.supportTypeCodeId));

        public FrameAssyFlag FrameAssyFlag => this.frameAssyFlag ?? (this.frameAssyFlag = DataQuery.FindById<FrameAssyFlag>(this.frameAssyFlagId));

        public Length BDim => new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), this.bDim);

        public Length CDim => new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), this.cDim);

        public Length UpperGuidebarLength => new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), this.upperGuidebarLength);

        public Length LowerGuidebarLength => new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), this.lowerGuidebarLength);

        public Length LongBoltLength => new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), this.longBoltLength);

        public Length ShortBoltLength => new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), this.shortBoltLength);

        public Mass Weight => new Mass(Measurement<MassType, Mass>.GetDatabaseUOM(), this.weight);


        /// <summary>
        /// Reading Frame and its BoltDiameterCode here may trigger their lazy queries. The movable
        /// thickness comes from MoveFrameThicknessHoles, which falls back to the stationary
        /// thickness.
        /// </summary>
        public int GetMaxNoOfPlates(ModelControl modelControl, TighteningDimension tighteningDimension, ProductionLocation productionLocation)
        {
            return FrameAssy.GetMaxNoOfPlates(
                this.Frame.StatFrameThickness,
                this.Frame.MoveFrameThicknessHoles,
                tighteningDimension.LooseDimension,
                tighteningDimension.ADimensionMax,
                tighteningDimension.ADimensionMin,
                tighteningDimension.TiltDimension,
                this.UpperGuidebarLength,
                this.LowerGuidebarLength,
                this.Frame.BoltDiameterCode.GetBoltDiameter(),
                this.LongBoltLength,
                this.ShortBoltLength,
                productionLocation.Location,
                modelControl
            );
        }

        public static int GetMaxNoOfPlates(Length statFrameThickness, Length moveFrameThickness,
            Length looseDimension, Length aDimensionMax, Length aDimensionMin, Length tiltDimension,
            Length upperGBLength, Length lowerGBLength, Length boltDiameter, Length longBoltLength,
            Length shortBoltLength, ProductionLocations productionLocation, ModelControl modelControl)
        {
            // size1 is the guidebar length left after the movable frame. size2 is the mean of the
            // A dimension's maximum and minimum.
            var size1 = upperGBLength - moveFrameThickness;
            var size2 = (aDimensionMax + aDimensionMin) / 2;
            
            // Only when the upper and lower guidebars are equal is the tilt allowance also
            // removed.
            if (upperGBLength == lowerGBLength)
            {
                size1 = size1 - tiltDimension;
            }

            // The guidebar limit is how many loose dimensions fit in size1. For example, upper
            // guidebar 100, movable thickness 4 and tilt 2 give size1 = 94, and with a loose
            // dimension of 3 this is floor(31.33) = 31.
            int frame = (int)Math.Floor(size1 / looseDimension);

            if (productionLocation == ProductionLocations.WichitaFalls)
            {
                // Both bolt limits subtract the two frame thicknesses plus twice the bolt
                // diameter.
                var moveThickness = statFrameThickness + moveFrameThickness + boltDiameter * 2;

                int? top;
                int? bottom;

                // For family UX model 5 the bolts get no allowance. Otherwise 6 inches come off
                // the long bolt and 3 inches off the short bolt. At this location the short-bolt
                // limit divides by aDimensionMax.
                if ((FamilyCodes)modelControl.Model.FamilyCode == FamilyCodes.UX && modelControl.Model.model == 5)
                {
                    top = (int)Math.Floor((longBoltLength - moveThickness) / looseDimension);
                    bottom = (int)Math.Floor((shortBoltLength - moveThickness) / aDimensionMax);
                }
                else
                {
                    top = (int)Math.Floor((longBoltLength - new Length(LengthType.Inch, 6) - moveThickness) / looseDimension);
                    bottom = (int)Math.Floor((shortBoltLength - new Length(LengthType.Inch, 3) - moveThickness) / aDimensionMax);
                }

                // Floor can go negative when a bolt is shorter than the subtracted thickness, so
                // the minimum may be zero or negative.
                return Math.Min(frame, Math.Min(top.Value, bottom.Value));
            }
            else
            {
                var moveThickness = statFrameThickness + moveFrameThickness + boltDiameter * 2;
                
                // Here there is no inch allowance. The short bolt is divided by the mean A
                // dimension; for example, short bolt 60, moveThickness 10 and size2 (3.2+2.8)/2 =
                // 3 give floor(50/3) = 16.
                int? top = (int)Math.Floor((longBoltLength - moveThickness) / looseDimension);

                int? bottom = (int)Math.Floor((shortBoltLength - moveThickness) / size2);

                return Math.Min(frame, Math.Min(top.Value, bottom.Value));
            }
        }

        /// <summary>
        /// Appends SupportTypeCode, which may trigger its lookup.
        /// </summary>
        public override string ToString() => "FrameAssy " + this.upperGuidebarLength + " " + this.lowerGuidebarLength + " " + this.longBoltLength + " " + this.shortBoltLength + " " + this.SupportTypeCode;
    }

    /// <summary>
    /// A cost-detail row linked to its FrameAssy by frameAssyId.
    /// </summary>
    public class FrameAssyCost : CostDetail
    {
        public int frameAssyCostId { get; set; }

        [FieldInfo]
        public int frameAssyId { get; set; }
    }
}
