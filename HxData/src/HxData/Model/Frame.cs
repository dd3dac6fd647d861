/*
 * Maps one frame row to an object, keeping the raw database columns beside getters that resolve
 * related records and wrap stored numbers as unit-aware measurements. Related code objects and
 * child collections load lazily through DataQuery on first access and are then kept in private
 * fields, so the key columns must be set before those getters are read. The thickness getters for
 * the moving frame fall back to the stationary thickness when their nullable column is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Measurements;

namespace HxData.Model
{
    [Table(ModelGroup = "Part")]
    public class Frame : DbObject, IProductionLocation
    {
        /// <summary>
        /// Cached related objects, filled on first access from the matching id columns below and
        /// reused after that.
        /// </summary>
        private PressureClassCode pressureClassCode;
        private MetalMatlCode metalMatlCode;
        private BoltDiameterCode boltDiameterCode;

        /// <summary>
        /// Child rows are cached the same way, loaded by this frame's frameId the first time each
        /// collection is read.
        /// </summary>
        private List<FrameAssy> frameAssies;
        private List<FrameRating> frameRatings;

        //Constructors
        public Frame()
        {
        }

        //Table Fields
        private int frameId_Val;
        [Column(isPrimaryKey = true)] public int frameId { get { return frameId_Val; } set { frameId_Val = value; } }
        private int pressureClassCodeId_Val;
        [Column] public int pressureClassCodeId { get { return pressureClassCodeId_Val; } set { pressureClassCodeId_Val = value; } }
        private int metalMatlCodeId_Val;
        [Column] public int metalMatlCodeId { get { return metalMatlCodeId_Val; } set { metalMatlCodeId_Val = value; } }
        private double width_Val;
        [Column] public double width { get { return width_Val; } set { width_Val = value; } }
        private double statHeight_Val;
        [Column] public double statHeight { get { return statHeight_Val; } set { statHeight_Val = value; } }
        private double statThickness_Val;
        [Column] public double statThickness { get { return statThickness_Val; } set { statThickness_Val = value; } }
        private double moveHeight_Val;
        [Column] public double moveHeight { get { return moveHeight_Val; } set { moveHeight_Val = value; } }
        /// <summary>
        /// Null means no separate value is stored, and MoveFrameThicknessHoles then returns
        /// statThickness instead.
        /// </summary>
        private Nullable<double> moveThickenssHoles_Val;
        [Column] public Nullable<double> moveThickenssHoles { get { return moveThickenssHoles_Val; } set { moveThickenssHoles_Val = value; } }
        private Nullable<double> moveThicknessNoHole_Val;
        [Column] public Nullable<double> moveThicknessNoHole { get { return moveThicknessNoHole_Val; } set { moveThicknessNoHole_Val = value; } }
        private int boltDiameterCodeId_Val;
        [Column] public int boltDiameterCodeId { get { return boltDiameterCodeId_Val; } set { boltDiameterCodeId_Val = value; } }
        private int shortBoltQty_Val;
        [Column] public int shortBoltQty { get { return shortBoltQty_Val; } set { shortBoltQty_Val = value; } }
        /// <summary>
        /// Fixed at 4 and has no Column attribute, so it is never read from or written to the
        /// table.
        /// </summary>
        public int longBoltQty { get { return 4; } }
        private int productionLocationBitMask_Val;
        [Column] public int productionLocationBitMask { get { return productionLocationBitMask_Val; } set { productionLocationBitMask_Val = value; } }
        private double length_Val;
        [Column] public double length { get { return length_Val; } set { length_Val = value; } }

        //Related Objects
        public PressureClassCode PressureClassCode
        {
            get
            {
                // The lookup runs only while the field is null, so if it returns null it is
                // repeated on the next read. Once loaded, changing pressureClassCodeId does not
                // refresh it.
                if (pressureClassCode == null)
                    pressureClassCode = DataQuery.GetById<PressureClassCode>(pressureClassCodeId);
                return pressureClassCode;
            }
        }

        public MetalMatlCode MetalMatlCode
        {
            get
            {
                if (metalMatlCode == null)
                    metalMatlCode = DataQuery.GetById<MetalMatlCode>(metalMatlCodeId);
                return metalMatlCode;
            }
        }

        public BoltDiameterCode BoltDiameterCode
        {
            get
            {
                if (boltDiameterCode == null)
                    boltDiameterCode = DataQuery.GetById<BoltDiameterCode>(boltDiameterCodeId);
                return boltDiameterCode;
            }
        }

        #region Measurements
        /// <summary>
        /// Each measurement getter builds a new Length from the raw column, tagged with the
        /// database unit of measure, so callers can convert without touching the stored double.
        /// </summary>
        public Length Width
        {
            get
            {
                return new Length(Length.GetDatabaseUOM(), width);
            }
        }

        public Length Length
        {
            get { return new Length(Length.GetDatabaseUOM(), length); }
        }

        public Length StatFrameHeight
        {
            get
            {
                return new Length(Length.GetDatabaseUOM(), statHeight);
            }
        }

        public Length StatFrameThickness
        {
            get
            {
                return new Length(Length.GetDatabaseUOM(), statThickness);
            }
        }

        public Length MoveFrameHeight
        {
            get
            {
                return new Length(Length.GetDatabaseUOM(), moveHeight);
            }
        }

        public Length MoveFrameThicknessHoles
        {
            get
            {
                // Example: with moveThickenssHoles null and statThickness 3, the result is a
                // Length of 3 in the database unit.
                if (moveThickenssHoles != null)
                    return new Length(Length.GetDatabaseUOM(), (double)moveThickenssHoles);
                else
                    return new Length(Length.GetDatabaseUOM(), statThickness);
            }
        }

        public Length MoveFrameThicknessNoHoles
        {
            get
            {
                // The same fallback applies here: a null moveThicknessNoHole yields the stationary
                // thickness.
                if (moveThicknessNoHole != null)
                    return new Length(Length.GetDatabaseUOM(), (double)moveThicknessNoHole);
                else
                    return new Length(Length.GetDatabaseUOM(), statThickness);
            }
        }
        #endregion

        #region Collections
        public ICollection<FrameAssy> FrameAssies
        {
            get
            {
                // The list is fetched once and kept, so rows added later, or a changed frameId,
                // are not reflected until a new Frame is loaded.
                if (frameAssies == null)
                    frameAssies = DataQuery.GetWhereIn<FrameAssy>("frameId", frameId).ToList();
                return frameAssies;
            }
        }

        public ICollection<FrameRating> FrameRatings
        {
            get
            {
                if (frameRatings == null)
                    frameRatings = DataQuery.GetWhereIn<FrameRating>("frameId", frameId).ToList();
                return frameRatings;
            }
        }
        #endregion

        public override string ToString()
        {
            // Reading PressureClassCode and MetalMatlCode here can trigger their database lookups
            // the first time this is called.
            return String.Concat(PressureClassCode, " ", MetalMatlCode, " ", this.StatFrameThickness);
        }
    }
}
