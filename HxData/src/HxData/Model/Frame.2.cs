/*
 * Frame maps one stored record of raw numbers and foreign-key ids, and exposes them as typed
 * values. Dimension columns are held as doubles in the database unit of measure and wrapped in new
 * Length objects on each read. Related code records and child collections are loaded through
 * DataQuery on first access and cached in private fields. Later changes to an id property do not
 * reset an object that is already cached.
 */
using System.Collections.Generic;
using System.Linq;
using HxData.Measurements;

namespace HxData.Model
{
    [TypeInfo(Summary = "Part")]
    public class Frame : DbObject, IProductionLocation
    {
        /// <summary>
        /// Cache fields for the lazy getters below; each stays null until its getter first runs a
        /// query.
        /// </summary>
        PressureClassCode pressureClassCode;
        private MetalMatlCode metalMatlCode;
        private BoltDiameterCode boltDiameterCode;
        private List<FrameAssy> frameAssies;
        private List<FrameRating> frameRatings;

        public int frameId { get; set; }

        [FieldInfo]
        public int pressureClassCodeId { get; set; }

        [FieldInfo]
        public int metalMatlCodeId { get; set; }

        [FieldInfo]
        public double width { get; set; }

        [FieldInfo]
        public double statHeight { get; set; }

        [FieldInfo]
        public double statThickness { get; set; }

        [FieldInfo]
        public double moveHeight { get; set; }

        [FieldInfo]
        public double? moveThickenssHoles { get; set; }

        [FieldInfo]
        public double? moveThicknessNoHole { get; set; }

        [FieldInfo]
        public int boltDiameterCodeId { get; set; }

        [FieldInfo]
        public int shortBoltQty { get; set; }

        /// <summary>
        /// This is a constant of four for every frame, not a stored column, so it has no FieldInfo
        /// attribute.
        /// </summary>
        public int longBoltQty => 4;

        [FieldInfo]
        public int productionLocationBitMask { get; set; }

        public PressureClassCode PressureClassCode
        {
            // A null result from FindById is not cached, so the ?? runs the query again on the
            // next read.
            get => this.pressureClassCode ?? (this.pressureClassCode = DataQuery.FindById<PressureClassCode>(this.pressureClassCodeId));
        }

        public MetalMatlCode MetalMatlCode
        {
            get => this.metalMatlCode ?? (this.metalMatlCode = DataQuery.FindById<MetalMatlCode>(this.metalMatlCodeId));
        }

        public BoltDiameterCode BoltDiameterCode
        {
            get => this.boltDiameterCode ?? (this.boltDiameterCode = DataQuery.FindById<BoltDiameterCode>(this.boltDiameterCodeId));
        }

        /// <summary>
        /// Each read builds a new Length in the database unit from the raw column, so changing
        /// width is reflected at once.
        /// </summary>
        public Length Width => new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), this.width);

        public Length StatFrameHeight => new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), this.statHeight);

        public Length StatFrameThickness => new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), this.statThickness);

        public Length MoveFrameHeight => new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), this.moveHeight);

        /// <summary>
        /// If the nullable column is null, the stationary thickness is used instead. A frame with
        /// no separate movable value therefore reports equal thicknesses.
        /// </summary>
        public Length MoveFrameThicknessHoles => this.moveThickenssHoles != null ? new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), this.moveThickenssHoles.Value) : new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), this.statThickness);

        public Length MoveFrameThicknessNoHoles => this.moveThicknessNoHole != null ? new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), this.moveThicknessNoHole.Value) : new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), this.statThickness);
        /// <summary>
        /// Fetches every FrameAssy row whose frame-id column equals frameId. The result is copied
        /// to a list once and the same list is returned afterwards.
        /// </summary>
        public ICollection<FrameAssy> FrameAssies => this.frameAssies ?? (this.frameAssies = DataQuery.Fetch<FrameAssy>(Common.Constants.FrameIdColumnName, this.frameId).ToList());

        public ICollection<FrameRating> FrameRatings => this.frameRatings ?? (this.frameRatings = DataQuery.Fetch<FrameRating>(Common.Constants.FrameIdColumnName, this.frameId).ToList());

        /// <summary>
        /// The text is built from the two code records and the stationary thickness, so reading it
        /// may trigger both lookups.
        /// </summary>
        public override string ToString() => this.PressureClassCode + " " + this.MetalMatlCode + " " + this.StatFrameThickness;
    }
}
