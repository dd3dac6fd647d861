#pragma warning disable 1591

#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace HxData.Model
{
    /// <summary>
    /// Holds one set of default part choices in the Part database. For frame, frame support, roller
    /// assembly, foot pads, guide bars, plate, gasket, bolts and nozzle, it stores material,
    /// surface type and surface color ids, plus lengths, flags and a location mask. Plain int ids
    /// go to GetById in their lookups, and Nullable&lt;int&gt; ids go to GetByOptionalId. The class
    /// is also used as an IProductionLocation.
    /// </summary>
    [Table(Database="Part")]
    public class OutputDefault : DbObject, IProductionLocation
    {
        /// <summary>
        /// Leaves every int id and flag at 0, every Nullable column at null and every lookup cache
        /// empty.
        /// </summary>
        public OutputDefault() { }


        #region public int outputDefaultId
        /// <summary>
        /// DefaultForAllModels passes this key to GetWhereIn, so it must hold its final value
        /// before that list is first read.
        /// </summary>
        int _outputDefaultId;
        /// <summary>
        /// The key column. Its value also keys the DefaultForAllModels query.
        /// </summary>
        [Column(isPrimaryKey = true)]
        public int outputDefaultId
        {
            get { return _outputDefaultId; }
            set { _outputDefaultId = value; }
        }
        #endregion // public int outputDefaultId


        #region public int frameSurfaceTypeCodeId
        /// <summary>
        /// Plain int, so an unset value is 0, and FrameSurfaceTypeCode passes that 0 to GetById as
        /// it is.
        /// </summary>
        int _frameSurfaceTypeCodeId;
        [Column]
        public int frameSurfaceTypeCodeId
        {
            get { return _frameSurfaceTypeCodeId; }
            set { _frameSurfaceTypeCodeId= value; }
        }
        #endregion // public int frameSurfaceTypeCodeId


        #region public int frameSurfaceColorCodeId
        /// <summary>
        /// Read by FrameSurfaceColorCode through GetById.
        /// </summary>
        int _frameSurfaceColorCodeId;
        [Column]
        public int frameSurfaceColorCodeId
        {
            get { return _frameSurfaceColorCodeId; }
            set { _frameSurfaceColorCodeId= value; }
        }
        #endregion // public int frameSurfaceColorCodeId


        #region public int frameSupportMatlCodeId
        /// <summary>
        /// Resolved as a MetalMatlCode by FrameSupportMatlCode.
        /// </summary>
        int _frameSupportMatlCodeId;
        [Column]
        public int frameSupportMatlCodeId
        {
            get { return _frameSupportMatlCodeId; }
            set { _frameSupportMatlCodeId= value; }
        }
        #endregion // public int frameSupportMatlCodeId


        #region public int frameSupportSurfaceTypeCodeId
        int _frameSupportSurfaceTypeCodeId;
        [Column]
        public int frameSupportSurfaceTypeCodeId
        {
            get { return _frameSupportSurfaceTypeCodeId; }
            set { _frameSupportSurfaceTypeCodeId= value; }
        }
        #endregion // public int frameSupportSurfaceTypeCodeId


        #region public int frameSupportSurfaceColorCodeId
        int _frameSupportSurfaceColorCodeId;
        [Column]
        public int frameSupportSurfaceColorCodeId
        {
            get { return _frameSupportSurfaceColorCodeId; }
            set { _frameSupportSurfaceColorCodeId= value; }
        }
        #endregion // public int frameSupportSurfaceColorCodeId


        #region public int rollerAssyMatlCodeId
        /// <summary>
        /// Required material id for the roller assembly. Every material id in this class resolves
        /// to MetalMatlCode except the gasket one.
        /// </summary>
        int _rollerAssyMatlCodeId;
        [Column]
        public int rollerAssyMatlCodeId
        {
            get { return _rollerAssyMatlCodeId; }
            set { _rollerAssyMatlCodeId= value; }
        }
        #endregion // public int rollerAssyMatlCodeId


        #region public int footPadMatlCodeId
        /// <summary>
        /// Foot pad material, with its surface type and color in the next two columns. All three
        /// are required ints.
        /// </summary>
        int _footPadMatlCodeId;
        [Column]
        public int footPadMatlCodeId
        {
            get { return _footPadMatlCodeId; }
            set { _footPadMatlCodeId= value; }
        }
        #endregion // public int footPadMatlCodeId


        #region public int footPadSurfaceTypeCodeId
        int _footPadSurfaceTypeCodeId;
        [Column]
        public int footPadSurfaceTypeCodeId
        {
            get { return _footPadSurfaceTypeCodeId; }
            set { _footPadSurfaceTypeCodeId= value; }
        }
        #endregion // public int footPadSurfaceTypeCodeId


        #region public int footPadSurfaceColorCodeId
        int _footPadSurfaceColorCodeId;
        [Column]
        public int footPadSurfaceColorCodeId
        {
            get { return _footPadSurfaceColorCodeId; }
            set { _footPadSurfaceColorCodeId= value; }
        }
        #endregion // public int footPadSurfaceColorCodeId


        #region public int isDefaultForAllModels
        /// <summary>
        /// Kept as a raw int. No bool wrapper reads it here, unlike IsCustomizable and IsElbow
        /// further down, so callers compare the number themselves.
        /// </summary>
        int _isDefaultForAllModels;
        [Column]
        public int isDefaultForAllModels
        {
            get { return _isDefaultForAllModels; }
            set { _isDefaultForAllModels= value; }
        }
        #endregion // public int isDefaultForAllModels


        #region public Nullable<double> frameSupportLength
        /// <summary>
        /// Nullable, so a length that is not given stays null instead of reading as 0.0.
        /// </summary>
        Nullable<double> _frameSupportLength;
        [Column]
        public Nullable<double> frameSupportLength
        {
            get { return _frameSupportLength; }
            set { _frameSupportLength= value; }
        }
        #endregion // public Nullable<double> frameSupportLength


        #region public Nullable<int> upperGuideBarMatlCodeId
        /// <summary>
        /// From here on most ids are Nullable&lt;int&gt;. Their lookups use GetByOptionalId instead
        /// of GetById.
        /// </summary>
        Nullable<int> _upperGuideBarMatlCodeId;
        [Column]
        public Nullable<int> upperGuideBarMatlCodeId
        {
            get { return _upperGuideBarMatlCodeId; }
            set { _upperGuideBarMatlCodeId= value; }
        }
        #endregion // public Nullable<int> upperGuideBarMatlCodeId


        #region public Nullable<int> upperGuideBarSurfaceTypeCodeId
        /// <summary>
        /// Upper guide bar surface type. It is optional like the other guide bar columns.
        /// </summary>
        Nullable<int> _upperGuideBarSurfaceTypeCodeId;
        [Column]
        public Nullable<int> upperGuideBarSurfaceTypeCodeId
        {
            get { return _upperGuideBarSurfaceTypeCodeId; }
            set { _upperGuideBarSurfaceTypeCodeId= value; }
        }
        #endregion // public Nullable<int> upperGuideBarSurfaceTypeCodeId


        #region public Nullable<int> upperGuideBarSurfaceColorCodeId
        Nullable<int> _upperGuideBarSurfaceColorCodeId;
        [Column]
        public Nullable<int> upperGuideBarSurfaceColorCodeId
        {
            get { return _upperGuideBarSurfaceColorCodeId; }
            set { _upperGuideBarSurfaceColorCodeId= value; }
        }
        #endregion // public Nullable<int> upperGuideBarSurfaceColorCodeId


        #region public Nullable<int> lowerGuideBarMatlCodeId
        Nullable<int> _lowerGuideBarMatlCodeId;
        [Column]
        public Nullable<int> lowerGuideBarMatlCodeId
        {
            get { return _lowerGuideBarMatlCodeId; }
            set { _lowerGuideBarMatlCodeId= value; }
        }
        #endregion // public Nullable<int> lowerGuideBarMatlCodeId


        #region public Nullable<int> lowerGuideBarSurfaceTypeCodeId
        Nullable<int> _lowerGuideBarSurfaceTypeCodeId;
        [Column]
        public Nullable<int> lowerGuideBarSurfaceTypeCodeId
        {
            get { return _lowerGuideBarSurfaceTypeCodeId; }
            set { _lowerGuideBarSurfaceTypeCodeId= value; }
        }
        #endregion // public Nullable<int> lowerGuideBarSurfaceTypeCodeId


        #region public Nullable<int> lowerGuideBarSurfaceColorCodeId
        Nullable<int> _lowerGuideBarSurfaceColorCodeId;
        [Column]
        public Nullable<int> lowerGuideBarSurfaceColorCodeId
        {
            get { return _lowerGuideBarSurfaceColorCodeId; }
            set { _lowerGuideBarSurfaceColorCodeId= value; }
        }
        #endregion // public Nullable<int> lowerGuideBarSurfaceColorCodeId


        #region public Nullable<double> rollerAssyLength
        /// <summary>
        /// A second optional length. No member here relates it to frameSupportLength.
        /// </summary>
        Nullable<double> _rollerAssyLength;
        [Column]
        public Nullable<double> rollerAssyLength
        {
            get { return _rollerAssyLength; }
            set { _rollerAssyLength= value; }
        }
        #endregion // public Nullable<double> rollerAssyLength


        #region public Nullable<int> plateMatlCodeId
        Nullable<int> _plateMatlCodeId;
        [Column]
        public Nullable<int> plateMatlCodeId
        {
            get { return _plateMatlCodeId; }
            set { _plateMatlCodeId= value; }
        }
        #endregion // public Nullable<int> plateMatlCodeId


        #region public Nullable<int> plateThicknessId
        /// <summary>
        /// Resolved into a PlateThickness object by the PlateThickness property.
        /// </summary>
        Nullable<int> _plateThicknessId;
        [Column]
        public Nullable<int> plateThicknessId
        {
            get { return _plateThicknessId; }
            set { _plateThicknessId= value; }
        }
        #endregion // public Nullable<int> plateThicknessId


        #region public Nullable<int> isDiagonalFlow
        /// <summary>
        /// A nullable int flag. Nothing here narrows it to a bool, so null, 0, 1 and any other
        /// number all stay distinct to a reader.
        /// </summary>
        Nullable<int> _isDiagonalFlow;
        [Column]
        public Nullable<int> isDiagonalFlow
        {
            get { return _isDiagonalFlow; }
            set { _isDiagonalFlow= value; }
        }
        #endregion // public Nullable<int> isDiagonalFlow


        #region public Nullable<int> isColdFirst
        /// <summary>
        /// Another nullable flag, handled like isDiagonalFlow.
        /// </summary>
        Nullable<int> _isColdFirst;
        [Column]
        public Nullable<int> isColdFirst
        {
            get { return _isColdFirst; }
            set { _isColdFirst= value; }
        }
        #endregion // public Nullable<int> isColdFirst


        #region public Nullable<int> gasketMatlCodeId
        /// <summary>
        /// The only material id here that is resolved as a GasketMatlCode instead of a
        /// MetalMatlCode.
        /// </summary>
        Nullable<int> _gasketMatlCodeId;
        [Column]
        public Nullable<int> gasketMatlCodeId
        {
            get { return _gasketMatlCodeId; }
            set { _gasketMatlCodeId= value; }
        }
        #endregion // public Nullable<int> gasketMatlCodeId


        #region public Nullable<int> chnlCombinationId
        Nullable<int> _chnlCombinationId;
        [Column]
        public Nullable<int> chnlCombinationId
        {
            get { return _chnlCombinationId; }
            set { _chnlCombinationId= value; }
        }
        #endregion // public Nullable<int> chnlCombinationId


        #region public Nullable<int> isAsmeCertified
        /// <summary>
        /// A nullable int flag with no bool wrapper.
        /// </summary>
        Nullable<int> _isAsmeCertified;
        [Column]
        public Nullable<int> isAsmeCertified
        {
            get { return _isAsmeCertified; }
            set { _isAsmeCertified= value; }
        }
        #endregion // public Nullable<int> isAsmeCertified


        #region public Nullable<int> ceCategory
        /// <summary>
        /// Stored as a nullable int. No member maps it to an object.
        /// </summary>
        Nullable<int> _ceCategory;
        [Column]
        public Nullable<int> ceCategory
        {
            get { return _ceCategory; }
            set { _ceCategory= value; }
        }
        #endregion // public Nullable<int> ceCategory


        #region public Nullable<int> frameMatlCodeId
        Nullable<int> _frameMatlCodeId;
        [Column]
        public Nullable<int> frameMatlCodeId
        {
            get { return _frameMatlCodeId; }
            set { _frameMatlCodeId= value; }
        }
        #endregion // public Nullable<int> frameMatlCodeId


        #region public Nullable<int> boltMatlCodeId
        Nullable<int> _boltMatlCodeId;
        [Column]
        public Nullable<int> boltMatlCodeId
        {
            get { return _boltMatlCodeId; }
            set { _boltMatlCodeId= value; }
        }
        #endregion // public Nullable<int> boltMatlCodeId


        #region public Nullable<int> boltSurfaceTypeCodeId
        Nullable<int> _boltSurfaceTypeCodeId;
        [Column]
        public Nullable<int> boltSurfaceTypeCodeId
        {
            get { return _boltSurfaceTypeCodeId; }
            set { _boltSurfaceTypeCodeId= value; }
        }
        #endregion // public Nullable<int> boltSurfaceTypeCodeId


        #region public Nullable<int> nozzleRatingCodeId
        /// <summary>
        /// Resolved as a RatingCode by NozzleRatingCode.
        /// </summary>
        Nullable<int> _nozzleRatingCodeId;
        [Column]
        public Nullable<int> nozzleRatingCodeId
        {
            get { return _nozzleRatingCodeId; }
            set { _nozzleRatingCodeId= value; }
        }
        #endregion // public Nullable<int> nozzleRatingCodeId


        #region public Nullable<int> nozzleMatlCodeId
        Nullable<int> _nozzleMatlCodeId;
        [Column]
        public Nullable<int> nozzleMatlCodeId
        {
            get { return _nozzleMatlCodeId; }
            set { _nozzleMatlCodeId= value; }
        }
        #endregion // public Nullable<int> nozzleMatlCodeId


        #region public Nullable<int> connectionCodeId
        /// <summary>
        /// Resolved as a ConnectionCode by the ConnectionCode property.
        /// </summary>
        Nullable<int> _connectionCodeId;
        [Column]
        public Nullable<int> connectionCodeId
        {
            get { return _connectionCodeId; }
            set { _connectionCodeId= value; }
        }
        #endregion // public Nullable<int> connectionCodeId


        #region public Nullable<int> nozzleNominalSizeId
        /// <summary>
        /// Resolved as a NominalSize. Pipe uses a different type, ScheduleNominalSize, for its own
        /// size id.
        /// </summary>
        Nullable<int> _nozzleNominalSizeId;
        [Column]
        public Nullable<int> nozzleNominalSizeId
        {
            get { return _nozzleNominalSizeId; }
            set { _nozzleNominalSizeId= value; }
        }
        #endregion // public Nullable<int> nozzleNominalSizeId


        #region public int productionLocationBitMask
        /// <summary>
        /// An int column, so the mask holds at most 32 bits. PerformanceFactor carries a column
        /// with the same name.
        /// </summary>
        int _productionLocationBitMask;
        [Column]
        public int productionLocationBitMask
        {
            get { return _productionLocationBitMask; }
            set { _productionLocationBitMask= value; }
        }
        #endregion // public int productionLocationBitMask


        #region Non-Schema Attributes

        /// <summary>
        /// [NonSerialized] keeps this cached list out of field-based serialization. A deserialized
        /// copy therefore starts with null and queries again on first read. No other cache field in
        /// the class carries the attribute.
        /// </summary>
        [NonSerialized]
        List<OutputDefault> defaultForAllModels;
        /// <summary>
        /// On first read, runs GetWhereIn with DataManager.IsModelDependent and this row's key,
        /// copies the result into a List, and returns that same list on every later read. An empty
        /// result becomes an empty list, which is not null, so it is not queried again.
        /// </summary>
        public IEnumerable<OutputDefault> DefaultForAllModels
        {
            get
            {
                if (defaultForAllModels == null)
                    this.defaultForAllModels = DataQuery.GetWhereIn<OutputDefault>(
                        DataContext.DataManager.IsModelDependent, this.outputDefaultId)
                        .ToList<OutputDefault>();
                return this.defaultForAllModels;
            }
        }

        SurfaceTypeCode frameSurfaceTypeCode;
        /// <summary>
        /// Looks up the surface type by frameSurfaceTypeCodeId on first read and keeps it. If
        /// GetById returns null, nothing is kept and the next read queries again. If
        /// frameSurfaceTypeCodeId changes afterwards, the kept object still belongs to the old id.
        /// </summary>
        public SurfaceTypeCode FrameSurfaceTypeCode
        {
            get
            {
                if (this.frameSurfaceTypeCode == null)
                    this.frameSurfaceTypeCode =
                        DataQuery.GetById<SurfaceTypeCode>(this.frameSurfaceTypeCodeId);
                return this.frameSurfaceTypeCode;
            }
        }

        SurfaceColorCode frameSurfaceColorCode;
        /// <summary>
        /// Same lazy pattern as FrameSurfaceTypeCode, keyed by frameSurfaceColorCodeId.
        /// </summary>
        public SurfaceColorCode FrameSurfaceColorCode
        {
            get
            {
                if (this.frameSurfaceColorCode == null)
                    this.frameSurfaceColorCode =
                        DataQuery.GetById<SurfaceColorCode>(this.frameSurfaceColorCodeId);
                return this.frameSurfaceColorCode;
            }
        }

        MetalMatlCode frameSupportMatlCode;
        /// <summary>
        /// Same lazy pattern with MetalMatlCode, keyed by frameSupportMatlCodeId.
        /// </summary>
        public MetalMatlCode FrameSupportMatlCode
        {
            get
            {
                if (this.frameSupportMatlCode == null)
                    this.frameSupportMatlCode =
                        DataQuery.GetById<MetalMatlCode>(this.frameSupportMatlCodeId);
                return this.frameSupportMatlCode;
            }
        }

        SurfaceTypeCode frameSupportSurfaceTypeCode;
        /// <summary>
        /// Frame support surface type. Its cache is separate from the frame's own, even when both
        /// ids are equal.
        /// </summary>
        public SurfaceTypeCode FrameSupportSurfaceTypeCode
        {
            get
            {
                if (this.frameSupportSurfaceTypeCode == null)
                    this.frameSupportSurfaceTypeCode =
                        DataQuery.GetById<SurfaceTypeCode>(this.frameSupportSurfaceTypeCodeId);
                return this.frameSupportSurfaceTypeCode;
            }
        }

        SurfaceColorCode frameSupportSurfaceColorCode;
        /// <summary>
        /// Lazy GetById lookup of the frame support color. A null result is not remembered.
        /// </summary>
        public SurfaceColorCode FrameSupportSurfaceColorCode
        {
            get
            {
                if (this.frameSupportSurfaceColorCode == null)
                    this.frameSupportSurfaceColorCode =
                        DataQuery.GetById<SurfaceColorCode>(this.frameSupportSurfaceColorCodeId);
                return this.frameSupportSurfaceColorCode;
            }
        }

        MetalMatlCode rollerAssyMatlCode;
        /// <summary>
        /// Lazy GetById lookup of the roller assembly material.
        /// </summary>
        public MetalMatlCode RollerAssyMatlCode
        {
            get
            {
                if (this.rollerAssyMatlCode == null)
                    this.rollerAssyMatlCode =
                        DataQuery.GetById<MetalMatlCode>(this.rollerAssyMatlCodeId);
                return this.rollerAssyMatlCode;
            }
        }

        MetalMatlCode footPadMatlCode;
        /// <summary>
        /// Lazy lookup of the foot pad material. The foot pad's surface type and color follow the
        /// same pattern.
        /// </summary>
        public MetalMatlCode FootPadMatlCode
        {
            get
            {
                if (this.footPadMatlCode == null)
                    this.footPadMatlCode =
                        DataQuery.GetById<MetalMatlCode>(this.footPadMatlCodeId);
                return this.footPadMatlCode;
            }
        }

        SurfaceTypeCode footPadSurfaceTypeCode;
        /// <summary>
        /// Lazy GetById lookup keyed by footPadSurfaceTypeCodeId.
        /// </summary>
        public SurfaceTypeCode FootPadSurfaceTypeCode
        {
            get
            {
                if (this.footPadSurfaceTypeCode == null)
                    this.footPadSurfaceTypeCode =
                        DataQuery.GetById<SurfaceTypeCode>(this.footPadSurfaceTypeCodeId);
                return this.footPadSurfaceTypeCode;
            }
        }

        SurfaceColorCode footPadSurfaceColorCode;
        /// <summary>
        /// Lazy GetById lookup keyed by footPadSurfaceColorCodeId.
        /// </summary>
        public SurfaceColorCode FootPadSurfaceColorCode
        {
            get
            {
                if (this.footPadSurfaceColorCode == null)
                    this.footPadSurfaceColorCode =
                        DataQuery.GetById<SurfaceColorCode>(this.footPadSurfaceColorCodeId);
                return this.footPadSurfaceColorCode;
            }
        }

        MetalMatlCode upperGuideBarMatlCode;
        /// <summary>
        /// First lookup through GetByOptionalId, which receives the Nullable id as it is. What
        /// comes back for a null id depends on DataQuery. A null result is not cached, so each read
        /// repeats the query.
        /// </summary>
        public MetalMatlCode UpperGuideBarMatlCode
        {
            get
            {
                if (this.upperGuideBarMatlCode == null)
                    this.upperGuideBarMatlCode =
                        DataQuery.GetByOptionalId<MetalMatlCode>(this.upperGuideBarMatlCodeId);
                return this.upperGuideBarMatlCode;
            }
        }

        SurfaceTypeCode upperGuideBarSurfaceTypeCode;
        public SurfaceTypeCode UpperGuideBarSurfaceTypeCode
        {
            get
            {
                return this.upperGuideBarSurfaceTypeCode =
                    DataQuery.GetByOptionalId<SurfaceTypeCode>(this.upperGuideBarSurfaceTypeCodeId);
            }
        }

        SurfaceColorCode upperGuideBarSurfaceColorCode;
        /// <summary>
        /// Lazy GetByOptionalId lookup of the upper guide bar color.
        /// </summary>
        public SurfaceColorCode UpperGuideBarSurfaceColorCode
        {
            get
            {
                if (this.upperGuideBarSurfaceColorCode == null)
                    this.upperGuideBarSurfaceColorCode =
                        DataQuery.GetByOptionalId<SurfaceColorCode>(this.upperGuideBarSurfaceColorCodeId);
                return this.upperGuideBarSurfaceColorCode;
            }
        }

        MetalMatlCode lowerGuideBarMatlCode;
        /// <summary>
        /// Lower guide bar material, cached after the first non-null result.
        /// </summary>
        public MetalMatlCode LowerGuideBarMatlCode
        {
            get
            {
                if (this.lowerGuideBarMatlCode == null)
                    this.lowerGuideBarMatlCode =
                        DataQuery.GetByOptionalId<MetalMatlCode>(this.lowerGuideBarMatlCodeId);
                return this.lowerGuideBarMatlCode;
            }
        }

        SurfaceTypeCode lowerGuideBarSurfaceTypeCode;
        public SurfaceTypeCode LowerGuideBarSurfaceTypeCode
        {
            get
            {
                return this.lowerGuideBarSurfaceTypeCode =
                    DataQuery.GetByOptionalId<SurfaceTypeCode>(this.lowerGuideBarSurfaceTypeCodeId);
            }
        }

        SurfaceColorCode lowerGuideBarSurfaceColorCode;
        /// <summary>
        /// Lazy GetByOptionalId lookup of the lower guide bar color.
        /// </summary>
        public SurfaceColorCode LowerGuideBarSurfaceColorCode
        {
            get
            {
                if (this.lowerGuideBarSurfaceColorCode == null)
                    this.lowerGuideBarSurfaceColorCode =
                        DataQuery.GetByOptionalId<SurfaceColorCode>(this.lowerGuideBarSurfaceColorCodeId);
                return this.lowerGuideBarSurfaceColorCode;
            }
        }

        MetalMatlCode plateMatlCode;
        public MetalMatlCode PlateMatlCode
        {
            get
            {
                // The check and the assignment share one statement here, but the behaviour matches
                // the other lazy lookups.
                if (this.plateMatlCode == null) this.plateMatlCode =
                    DataQuery.GetByOptionalId<MetalMatlCode>(this.plateMatlCodeId);
                return this.plateMatlCode;
            }
        }

        PlateThickness plateThickness;
        /// <summary>
        /// The property has the same name as its type. In the generic argument, PlateThickness
        /// still names the type, because C# resolves a name in a type position to the type.
        /// </summary>
        public PlateThickness PlateThickness
        {
            get
            {
                if (this.plateThickness == null) this.plateThickness =
                    DataQuery.GetByOptionalId<PlateThickness>(this.plateThicknessId);
                return this.plateThickness;
            }
        }

        GasketMatlCode gasketMatlCode;
        /// <summary>
        /// Lazy lookup keyed by gasketMatlCodeId through GetByOptionalId.
        /// </summary>
        public GasketMatlCode GasketMatlCode
        {
            get
            {
                if (this.gasketMatlCode == null)
                    this.gasketMatlCode = DataQuery.GetByOptionalId<GasketMatlCode>(this.gasketMatlCodeId);
                return this.gasketMatlCode;
            }
        }

        ChnlCombination chnlCombination;
        /// <summary>
        /// Lazy lookup keyed by chnlCombinationId. The property and its type share a name, as with
        /// PlateThickness.
        /// </summary>
        public ChnlCombination ChnlCombination
        {
            get
            {
                if (this.chnlCombination == null)
                    this.chnlCombination = DataQuery.GetByOptionalId<ChnlCombination>(this.chnlCombinationId);
                return this.chnlCombination;
            }
        }

        MetalMatlCode frameMatlCode;
        /// <summary>
        /// Frame material, optional here even though the frame's surface ids above are required
        /// ints.
        /// </summary>
        public MetalMatlCode FrameMatlCode
        {
            get
            {
                if (this.frameMatlCode == null) this.frameMatlCode =
                    DataQuery.GetByOptionalId<MetalMatlCode>(this.frameMatlCodeId);
                return this.frameMatlCode;
            }
        }

        MetalMatlCode boltMatlCode;
        /// <summary>
        /// Lazy lookup of the bolt material. The bolt has a surface type id but no color id in this
        /// class.
        /// </summary>
        public MetalMatlCode BoltMatlCode
        {
            get
            {
                if (this.boltMatlCode == null) this.boltMatlCode =
                    DataQuery.GetByOptionalId<MetalMatlCode>(this.boltMatlCodeId);
                return this.boltMatlCode;
            }
        }

        SurfaceTypeCode boltSurfaceTypeCode;
        /// <summary>
        /// Lazy GetByOptionalId lookup keyed by boltSurfaceTypeCodeId.
        /// </summary>
        public SurfaceTypeCode BoltSurfaceTypeCode
        {
            get
            {
                if (this.boltSurfaceTypeCode == null) this.boltSurfaceTypeCode =
                    DataQuery.GetByOptionalId<SurfaceTypeCode>(this.boltSurfaceTypeCodeId);
                return this.boltSurfaceTypeCode;
            }
        }

        RatingCode nozzleRatingCode;
        /// <summary>
        /// The first of four nozzle lookups. Each keeps its own cache field.
        /// </summary>
        public RatingCode NozzleRatingCode
        {
            get
            {
                if (this.nozzleRatingCode == null)
                    this.nozzleRatingCode = DataQuery.GetByOptionalId<RatingCode>(this.nozzleRatingCodeId);
                return this.nozzleRatingCode;
            }
        }

        MetalMatlCode nozzleMatlCode;
        /// <summary>
        /// Lazy lookup of the nozzle material as a MetalMatlCode.
        /// </summary>
        public MetalMatlCode NozzleMatlCode
        {
            get
            {
                if (this.nozzleMatlCode == null)
                    this.nozzleMatlCode = DataQuery.GetByOptionalId<MetalMatlCode>(this.nozzleMatlCodeId);
                return this.nozzleMatlCode;
            }
        }

        ConnectionCode connectionCode;
        /// <summary>
        /// Lazy lookup keyed by connectionCodeId.
        /// </summary>
        public ConnectionCode ConnectionCode
        {
            get
            {
                if (this.connectionCode == null)
                    this.connectionCode = DataQuery.GetByOptionalId<ConnectionCode>(this.connectionCodeId);
                return this.connectionCode;
            }
        }

        NominalSize nozzleNominalSize;
        /// <summary>
        /// Lazy lookup keyed by nozzleNominalSizeId.
        /// </summary>
        public NominalSize NozzleNominalSize
        {
            get
            {
                if (this.nozzleNominalSize == null)
                    this.nozzleNominalSize = DataQuery.GetByOptionalId<NominalSize>(this.nozzleNominalSizeId);
                return this.nozzleNominalSize;
            }
        }

        #endregion // Non-Schema Attributes
    }


    /// <summary>
    /// One performance factor row in the SizingProgram database. It holds a description, three
    /// coefficients, a bit value, a customizable flag, a location mask and a margin. Nothing in the
    /// class combines the coefficients; they are only stored.
    /// </summary>
    [Table(Database = "SizingProgram")]
    public class PerformanceFactor : DbObject
    {
        /// <summary>
        /// Leaves the coefficients and margin at 0.0, the description null and PerformanceFactors
        /// unloaded.
        /// </summary>
        public PerformanceFactor() { }

        #region public int performanceFactorId
        int _performanceFactorId;
        [Column(isPrimaryKey = true)]
        public int performanceFactorId
        {
            get { return _performanceFactorId; }
            set { _performanceFactorId = value; }
        }
        #endregion // public int performanceFactorId


        #region public string description
        /// <summary>
        /// May be null. No member of the class reads it.
        /// </summary>
        string _description;
        [Column]
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }
        #endregion // public string description


        #region public double CoefficientA
        /// <summary>
        /// The three coefficients are non-nullable doubles with no range checks.
        /// </summary>
        double _coefficientA;
        [Column]
        public double CoefficientA
        {
            get { return _coefficientA; }
            set { _coefficientA = value; }
        }
        #endregion // public double CoefficientA


        #region public double CoefficientB
        double _coefficientB;
        [Column]
        public double CoefficientB
        {
            get { return _coefficientB; }
            set { _coefficientB = value; }
        }
        #endregion // public double CoefficientB


        #region public double CoefficientC
        double _coefficientC;
        [Column]
        public double CoefficientC
        {
            get { return _coefficientC; }
            set { _coefficientC = value; }
        }
        #endregion // public double CoefficientC


        #region public int bit
        /// <summary>
        /// Stored as given. No member of the class reads it.
        /// </summary>
        int _bit;
        [Column]
        public int bit
        {
            get { return _bit; }
            set { _bit = value; }
        }
        #endregion // public int bit


        #region public int isCustomizable
        /// <summary>
        /// Raw int behind IsCustomizable. Storing 2 keeps 2, but IsCustomizable then reads false.
        /// </summary>
        int _isCustomizable;
        [Column]
        public int isCustomizable
        {
            get { return _isCustomizable; }
            set { _isCustomizable = value; }
        }
        #endregion // public int isCustomizable


        #region public int productionLocationBitMask
        /// <summary>
        /// Same int mask as OutputDefault.productionLocationBitMask, although this class is
        /// declared only as a DbObject.
        /// </summary>
        int _productionLocationBitMask;

        [Column]
        public int productionLocationBitMask
        {
            get { return _productionLocationBitMask; }
            set { _productionLocationBitMask = value; }
        }
        #endregion // public int productionLocationBitMask


        #region public double margin
        /// <summary>
        /// Plain double with no checks. A zero or negative margin is stored as given.
        /// </summary>
        double _margin;
        [Column]
        public double margin
        {
            get { return _margin; }
            set { _margin = value; }
        }
        #endregion // public double margin


        #region Non-Schema Attributes
        /// <summary>
        /// True only when the column is exactly 1, so 0, 2 and -1 all read false. It is computed on
        /// each read, with no cache.
        /// </summary>
        public bool IsCustomizable
        {
            get { return this.isCustomizable == 1; }
        }

        List<PerformanceFactor> performanceFactors;
        /// <summary>
        /// Loads every PerformanceFactor row through GetAll, not just rows tied to this instance,
        /// and keeps the list per instance. Each object that reads it holds its own full copy, and
        /// rows added after the first read are not seen.
        /// </summary>
        public ICollection<PerformanceFactor> PerformanceFactors
        {
            get
            {
                if (this.performanceFactors == null) this.performanceFactors = 
                    DataQuery.GetAll< PerformanceFactor>().ToList<PerformanceFactor>();
                return this.performanceFactors;
            }
        }
        #endregion // Non-Schema Attributes
    }


    /// <summary>
    /// Carries a performanceFactorId and a modelCombId alongside the same three coefficient columns
    /// as PerformanceFactor. The class neither loads the referenced PerformanceFactor nor applies
    /// its coefficients; matching on those two ids is left to callers.
    /// </summary>
    [Table(Database = "SizingProgram")]
    public class PerformanceFactorException : DbObject
    {
        public PerformanceFactorException() { }

        #region public int performanceFactorExceptionId
        int _performanceFactorExceptionId;
        [Column(isPrimaryKey = true)]
        public int performanceFactorExceptionId
        {
            get { return _performanceFactorExceptionId; }
            set { _performanceFactorExceptionId = value; }
        }
        #endregion // public int performanceFactorExceptionId


        #region public int performanceFactorId
        /// <summary>
        /// Refers to a PerformanceFactor only by its key value. An unset value is 0.
        /// </summary>
        int _performanceFactorId;
        [Column]
        public int performanceFactorId
        {
            get { return _performanceFactorId; }
            set { _performanceFactorId = value; }
        }
        #endregion // public int performanceFactorId


        #region public int modelCombId
        /// <summary>
        /// Plain int. No member resolves it to an object.
        /// </summary>
        int _modelCombId;
        [Column]
        public int modelCombId
        {
            get { return _modelCombId; }
            set { _modelCombId = value; }
        }
        #endregion // public int modelCombId


        #region public double CoefficientA
        /// <summary>
        /// Same names as PerformanceFactor's coefficients, but the two classes share no base type
        /// beyond DbObject. Code that treats them alike must read each type separately.
        /// </summary>
        double _coefficientA;
        [Column]
        public double CoefficientA
        {
            get { return _coefficientA; }
            set { _coefficientA = value; }
        }
        #endregion // public double CoefficientA


        #region public double CoefficientB
        double _coefficientB;
        [Column]
        public double CoefficientB
        {
            get { return _coefficientB; }
            set { _coefficientB = value; }
        }
        #endregion // public double CoefficientB


        #region public double CoefficientC
        double _coefficientC;
        [Column]
        public double CoefficientC
        {
            get { return _coefficientC; }
            set { _coefficientC = value; }
        }
        #endregion // public double CoefficientC
    }


    /// <summary>
    /// A pipe part in the Part database, linked through Cost&lt;PipeCost&gt; to its cost rows. It
    /// stores a material id, a size id and an elbow flag, and resolves the two ids lazily the way
    /// OutputDefault does.
    /// </summary>
    [Table(Database = "Part")]
    public class Pipe : Cost<PipeCost>
    {
        /// <summary>
        /// Leaves both ids and isElbow at 0 and both lookups empty.
        /// </summary>
        public Pipe() { }

        #region public int pipeId
        int _pipeId;
        [Column(isPrimaryKey = true)]
        public int pipeId
        {
            get { return _pipeId; }
            set { _pipeId = value; }
        }
        #endregion // public int pipeId


        #region public int matlCodeId
        /// <summary>
        /// Required int id, resolved by GetById in MatlCode.
        /// </summary>
        int _matlCodeId;
        [Column]
        public int matlCodeId
        {
            get { return _matlCodeId; }
            set { _matlCodeId = value; }
        }
        #endregion // public int matlCodeId


        #region public int scheduleNominalSizeId
        /// <summary>
        /// Required int id, resolved by GetById in ScheduleNominalSize.
        /// </summary>
        int _scheduleNominalSizeId;
        [Column]
        public int scheduleNominalSizeId
        {
            get { return _scheduleNominalSizeId; }
            set { _scheduleNominalSizeId = value; }
        }
        #endregion // public int scheduleNominalSizeId


        #region public int isElbow
        /// <summary>
        /// Raw int. Any value other than 1 makes IsElbow false.
        /// </summary>
        int _isElbow;
        [Column]
        public int isElbow
        {
            get { return _isElbow; }
            set { _isElbow = value; }
        }
        #endregion // public int isElbow


        #region Non-Schema Attributes
        MetalMatlCode matlCode;
        /// <summary>
        /// Looks up the material on first read and keeps it. Changing matlCodeId later does not
        /// refresh the kept object.
        /// </summary>
        public MetalMatlCode MatlCode
        {
            get
            {
                if (this.matlCode == null)
                    this.matlCode = DataQuery.GetById<MetalMatlCode>(this.matlCodeId);
                return this.matlCode;
            }
        }

        ScheduleNominalSize scheduleNominalSize;
        /// <summary>
        /// Same lazy GetById pattern. As with PlateThickness, the property shares its name with its
        /// type.
        /// </summary>
        public ScheduleNominalSize ScheduleNominalSize
        {
            get
            {
                if (this.scheduleNominalSize == null)
                    this.scheduleNominalSize = DataQuery.GetById<ScheduleNominalSize>(this.scheduleNominalSizeId);
                return this.scheduleNominalSize;
            }
        }

        /// <summary>
        /// Compares against 1 on every read, with no cache, so it follows changes to isElbow at
        /// once.
        /// </summary>
        public bool IsElbow
        {
            get { return this.isElbow == 1; }
        }
        #endregion // Non-Schema Attributes
    }


    /// <summary>
    /// A cost row in the PartPricing database, a different database from the Pipe it points to. The
    /// link is only the pipeId value; this class has no lookup property for it.
    /// </summary>
    [Table(Database = "PartPricing")]
    public class PipeCost : CostDetail
    {
        public PipeCost() { }

        #region public int pipeCostId
        int _pipeCostId;
        [Column(isPrimaryKey = true)]
        public int pipeCostId
        {
            get { return _pipeCostId; }
            set { _pipeCostId = value; }
        }
        #endregion // public int pipeCostId


        #region public int pipeId
        /// <summary>
        /// Holds the owning Pipe's pipeId. Nothing in this class checks that such a Pipe exists.
        /// </summary>
        int _pipeId;
        [Column]
        public int pipeId
        {
            get { return _pipeId; }
            set { _pipeId = value; }
        }
        #endregion // public int pipeId
    }
}
