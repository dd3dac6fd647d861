/*
 * Maps a row of the Part table onto a model's physical dimensions, plate limits, gasket weights,
 * option and location masks, and the keys of its per-standard schedules. Each related record is
 * fetched on the first read of its property and kept in a private field, so later reads reuse the
 * same instance. Raw numbers are stored as plain doubles and wrapped as Mass or Length in the
 * database unit on every read. GetSchedule turns an engineering standard into one of the cached
 * schedules.
 */
namespace HxData.Model
{
   using System;
   using Measurements;

   [Table(Name = "Part")]
   public class ModelControl : DbObject   , IProductionLocation
   {
      /// <summary>
      /// The NonSerialized caches start out null and are filled by the matching property on first
      /// read. A deserialized instance therefore starts with empty caches and reloads each record
      /// when it is next read.
      /// </summary>
      [NonSerialized]
       private Model model;
       [NonSerialized]
      private Schedule asmeSchedule;
      [NonSerialized]
      private Schedule pedSchedule;
      [NonSerialized]
      private Schedule nonCodeSchedule;
      [NonSerialized]
      private Schedule ad2000Schedule;
      [NonSerialized]
      private Schedule isSchedule;
      [NonSerialized]
      private PlateCountGroup plateCountGroup;
      [NonSerialized]
      private PlateThetaCode substituteThetaCode;

      public ModelControl()
      {
      }

      #region DataFields
      private int modelControlIdValue;
      /// <summary>
      /// Primary key of the row.
      /// </summary>
      [Column(isPrimaryKey = true)] public int modelControlId
      {
         get { return modelControlIdValue; }
         set { modelControlIdValue = value; }
      }

      private int modelIdValue;
      [ColumnAttribute()]
      public int modelId
      {
         get { return modelIdValue; }
         set { modelIdValue = value; }
      }

      private double nozzleProjectionValue;
      [ColumnAttribute()]
      public double nozzleProjection
      {
         get { return nozzleProjectionValue; }
         set { nozzleProjectionValue = value; }
      }

      private double plateLengthValue;
      [ColumnAttribute()]
      public double plateLength
      {
         get { return plateLengthValue; }
         set { plateLengthValue = value; }
      }

      private double plateWidthValue;
      [ColumnAttribute()]
      public double plateWidth
      {
         get { return plateWidthValue; }
         set { plateWidthValue = value; }
      }

      private double horizontalPortDistanceValue;
      [ColumnAttribute()]
      public double horizontalPortDistance
      {
         get { return horizontalPortDistanceValue; }
         set { horizontalPortDistanceValue = value; }
      }

      private double verticalPortDistanceValue;
      [ColumnAttribute()]
      public double verticalPortDistance
      {
         get { return verticalPortDistanceValue; }
         set { verticalPortDistanceValue = value; }
      }

      /// <summary>
      /// Stored as an int flag. AllowRemovableCore treats only the value 1 as true, so 0, 2 or -1
      /// all read as false.
      /// </summary>
      private int allowRemovableCoreValue;
      [ColumnAttribute()]
      public int allowRemovableCore
      {
         get { return allowRemovableCoreValue; }
         set { allowRemovableCoreValue = value; }
      }

      private double staggeredNozzleProjectionValue;
      [ColumnAttribute()]
      public double staggeredNozzleProjection
      {
         get { return staggeredNozzleProjectionValue; }
         set { staggeredNozzleProjectionValue = value; }
      }

      /// <summary>
      /// Each nullable schedule key may be null when the model has no schedule for that standard.
      /// The schedule properties pass it to GetByOptionalId rather than GetById.
      /// </summary>
      private int? asmeScheduleIdValue;
      [ColumnAttribute()]
      public int? asmeScheduleId
      {
         get { return asmeScheduleIdValue; }
         set { asmeScheduleIdValue = value; }
      }

      private int? pedScheduleIdValue;
      [ColumnAttribute()]
      public int? pedScheduleId
      {
         get { return pedScheduleIdValue; }
         set { pedScheduleIdValue = value; }
      }

      private int? nonCodeScheduleIdValue;
      [ColumnAttribute()]
      public int? nonCodeScheduleId
      {
         get { return nonCodeScheduleIdValue; }
         set { nonCodeScheduleIdValue = value; }
      }

      private int? ad2000ScheduleIdValue;
      [ColumnAttribute()]
      public int? ad2000ScheduleId
      {
         get { return ad2000ScheduleIdValue; }
         set { ad2000ScheduleIdValue = value; }
      }

      private int? isScheduleIdValue;
      [ColumnAttribute()]
      public int? isScheduleId
      {
         get { return isScheduleIdValue; }
         set { isScheduleIdValue = value; }
      }

      private int maxNoPlatesValue;
      [ColumnAttribute()]
      public int maxNoPlates
      {
         get { return maxNoPlatesValue; }
         set { maxNoPlatesValue = value; }
      }

      private int minNoOfPlatesValue;
      [ColumnAttribute()]
      public int minNoOfPlates
      {
         get { return minNoOfPlatesValue; }
         set { minNoOfPlatesValue = value; }
      }

      private double channelGasketWeightValue;
      [ColumnAttribute()]
      public double channelGasketWeight
      {
         get { return channelGasketWeightValue; }
         set { channelGasketWeightValue = value; }
      }

      /// <summary>
      /// Unlike channelGasketWeight this is nullable. OtherGasketWeight returns null instead of a
      /// zero Mass when it is null.
      /// </summary>
      private double? otherGasketWeightValue;
      [ColumnAttribute()]
      public double? otherGasketWeight
      {
         get { return otherGasketWeightValue; }
         set { otherGasketWeightValue = value; }
      }

      private int maxPassesValue;
      [ColumnAttribute()]
      public int maxPasses
      {
         get { return maxPassesValue; }
         set { maxPassesValue = value; }
      }

      private int? plateCountGroupIdValue;
      [ColumnAttribute()]
      public int? plateCountGroupId
      {
         get { return plateCountGroupIdValue; }
         set { plateCountGroupIdValue = value; }
      }

      private int usesHalfThickGasketValue;
      [ColumnAttribute()]
      public int usesHalfThickGasket
      {
         get { return usesHalfThickGasketValue; }
         set { usesHalfThickGasketValue = value; }
      }

      private int hasEndGasketValue;
      [ColumnAttribute()]
      public int hasEndGasket
      {
         get { return hasEndGasketValue; }
         set { hasEndGasketValue = value; }
      }

      private int? substituteThetaCodeIdValue;
      [ColumnAttribute()]
      public int? substituteThetaCodeId
      {
         get { return substituteThetaCodeIdValue; }
         set { substituteThetaCodeIdValue = value; }
      }

      private int productionLocationBitMaskValue;
      [ColumnAttribute()]
      public int productionLocationBitMask
      {
         get { return productionLocationBitMaskValue; }
         set { productionLocationBitMaskValue = value; }
      }

      /// <summary>
      /// Read back through ModelOption as a ModelOptionType.
      /// </summary>
      private int modelOptionBitMaskValue;
      [ColumnAttribute()]
      public int modelOptionBitMask
      {
         get { return modelOptionBitMaskValue; }
         set { modelOptionBitMaskValue = value; }
      }

      private double tiltDimensionValue;
      [ColumnAttribute()]
      public double tiltDimension
      {
         get { return tiltDimensionValue; }
         set { tiltDimensionValue = value; }
      }

      #endregion DataFields

      #region DataObjects

      /// <summary>
      /// Loads the model on first read and keeps it. If GetById yields null, the cache stays empty
      /// and the query runs again on the next read. Once loaded, changing modelId does not change
      /// what this returns.
      /// </summary>
      public virtual Model Model => model ?? (model = DataQuery.GetById<Model>(modelId));

      /// <summary>
      /// A direct cast with no check, so any stored int passes through even when it matches no
      /// named ModelOptionType value.
      /// </summary>
      public ModelOptionType ModelOption => (ModelOptionType)modelOptionBitMask;

      /// <summary>
      /// Each schedule is cached the same way as Model. A null result is not cached, and a later
      /// change to the key is not reflected once a schedule has been loaded.
      /// </summary>
      public Schedule AsmeSchedule => asmeSchedule ?? (asmeSchedule = DataQuery.GetByOptionalId<Schedule>(asmeScheduleId));
      
      public Schedule PedSchedule => pedSchedule ?? (pedSchedule = DataQuery.GetByOptionalId<Schedule>(pedScheduleId));

      public Schedule NonCodeSchedule => nonCodeSchedule ?? (nonCodeSchedule = DataQuery.GetByOptionalId<Schedule>(nonCodeScheduleId));

      public Schedule AD2000Schedule => ad2000Schedule ?? (ad2000Schedule = DataQuery.GetByOptionalId<Schedule>(ad2000ScheduleId));

      public Schedule IsSchedule => isSchedule ?? (isSchedule = DataQuery.GetByOptionalId<Schedule>(isScheduleId));

      public PlateCountGroup PlateCountGroup => plateCountGroup ?? (plateCountGroup = DataQuery.GetByOptionalId<PlateCountGroup>(plateCountGroupId));

      public PlateThetaCode SubstituteThetaCode => substituteThetaCode ?? (substituteThetaCode = DataQuery.GetByOptionalId<PlateThetaCode>(substituteThetaCodeId));

      /// <summary>
      /// Reading this triggers the lazy load of SubstituteThetaCode, so it may run a query.
      /// </summary>
      public bool HasSubstituteThetaCode => SubstituteThetaCode != null;

      public bool AllowRemovableCore => allowRemovableCore == 1;


      /// <summary>
      /// A new Mass is built on every read, tagged with the database unit of mass. The stored
      /// double is taken to already be in that unit.
      /// </summary>
      public Mass ChannelGasketWeight =>  new Mass(Measurement<MassType, Mass>.GetDatabaseUOM(), channelGasketWeight);
      /// <summary>
      /// Returns null when no value is stored, so callers must check it before using the Mass.
      /// </summary>
      public Mass OtherGasketWeight => otherGasketWeight == null ? null : new Mass(Measurement<MassType, Mass>.GetDatabaseUOM(), otherGasketWeight.Value);
      /// <summary>
      /// The Length properties follow the same pattern: a fresh object on each read, in the
      /// database unit of length.
      /// </summary>
      public Length HorizontalPortDistance => new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), horizontalPortDistance);
      public Length VerticalPortDistance => new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), verticalPortDistance);
      public Length NozzleProjection => new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), nozzleProjection);
      public Length PlateLength => new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), plateLength);
      public Length PlateWidth => new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), plateWidth);
      public Length StaggeredNozzleProjection => new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), staggeredNozzleProjection);

      public Length TiltDimension => new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), tiltDimension);


      public Schedule GetSchedule(EngineeringStandard engineeringStandard)
      {
         // Unwraps the standard's enum value and reuses the switch in the overload below.
         return GetSchedule(engineeringStandard.Standard);

      }
      public Schedule GetSchedule(EngineeringStandards engineeringStandard)
      {
         // Maps each standard to one cached schedule. The schedule may still be null when its key
         // is null or no record matches it.
         switch (engineeringStandard)
         {
            case EngineeringStandards.ASME:
               return AsmeSchedule;

            case EngineeringStandards.PED:
               // PED prefers the AD2000 schedule and falls back to the PED schedule only when
               // AD2000Schedule comes back null.
               return AD2000Schedule ?? PedSchedule;

            case EngineeringStandards.NBT47004:
               // NBT47004 uses the PED schedule directly and never looks at the AD2000 schedule.
               return PedSchedule ;

            case EngineeringStandards.NonCode:
                return NonCodeSchedule;

            case EngineeringStandards.IS:
                return IsSchedule;
            default:
               // Any other standard gets null, so callers must handle a missing schedule.
               return null;
         }
      }


      #endregion DataObjects
   }
}
