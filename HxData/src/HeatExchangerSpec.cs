/*
 * Carries the result values of a heat exchanger answer as one settable object: heat loads, LMTD,
 * Ft, area, U values, fouling resistance, unit counts, per-side models, flow directions and spiral
 * geometry. It can be built empty, from explicit values (with or without spiral geometry), or from
 * an EngineAnswer, and ToEngineAnswer writes the same fields back into a new EngineAnswer. Detail
 * and side entries are converted in both directions through AnswerDetailModel and AnswerSideModel,
 * while measurement values pass across as the references the fields hold. Nothing is validated:
 * every setter is a plain assignment and accepts any value, including null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Common;
using HxData.Model;
using HxRemoting.Output.v2;
using Measurements;
using System.Linq;

/// <summary>
/// The constructors and the plain properties read and write the fields; TotalUnits is the one value
/// derived from others.
/// </summary>
public class HeatExchangerSpec
{
      #region Private Member Variables
      private Energy _batchHeatLoad;

      private ChnlCombination _chnlCombination;

      private double _ft;

      private HeatUnit _heatLoad;

      private Area _heatTransferArea;

      private TemperatureInterval _lmtd;

      private Temperature _maxColdTemp;

      private Temperature _minHotTemp;

      /// <summary>
      /// Together with _noOfSerialUnits this gives TotalUnits; both stay 0 after the parameterless
      /// constructor.
      /// </summary>
      private int _noOfParallelUnits;

      private int _noOfSerialUnits;

      private double _overSurface;

      private HxResistance _foulingResistance;

      private HeatCoefficient _uClean;

      private HeatCoefficient _uReq;

      /// <summary>
      /// The concrete type depends on the constructor: a fixed-size array of two from the
      /// parameterless one, a ReadOnlyCollection wrapper from the two explicit-value ones, and a
      /// List from the EngineAnswer one; of these only the List accepts Add or Remove.
      /// </summary>
      private IList<AnswerSideModel> _side;

      /// <summary>
      /// Starts empty in every constructor except the EngineAnswer one, which fills it from
      /// answer.Details.
      /// </summary>
      private List<AnswerDetailModel> _details;

      /// <summary>
      /// Two entries with in and out both RightLeft.NotSet; only the parameterless constructor
      /// keeps this default, because each of the other three overwrites the field.
      /// </summary>
      private InOut<RightLeft>[] _rightLeftDirection = new InOut<RightLeft>[]
                                                       {
                                                             new InOut<RightLeft>(RightLeft.NotSet, RightLeft.NotSet), 
                                                             new InOut<RightLeft>(RightLeft.NotSet, RightLeft.NotSet)
                                                       };

      private Length _SpiralPlateWidth;

      private Length _SpiralPlateLength;

      private Length _SpiralExtDia;

      private Length _SpiralCoreDia;

      private Length _Side1StudPitchWidth;

      private Length _Side1StudPitchLength;

      private Length _Side2StudPitchWidth;

      private Length _Side2StudPitchLength;

      private Length _ChannelSpacing1;

      private Length _ChannelSpacing2;

      /// <summary>
      /// Backs SideEnabled; among the constructors only the spiral-geometry one assigns it, so
      /// otherwise it stays null until the setter is used.
      /// </summary>
      private bool[] _spiralChIndex;

      #endregion Private Member Variables

      #region Constructor
      /// <summary>
      /// Gives every measurement field, Details and Side a fresh default object so their getters do
      /// not return null; the spiral Length fields and SideEnabled are left unset.
      /// </summary>
      public HeatExchangerSpec()
      {
            _batchHeatLoad = new Energy();
            _heatTransferArea = new Area();
            _lmtd = new TemperatureInterval();
            _maxColdTemp = new Temperature();
            _minHotTemp = new Temperature();
            _heatLoad = new HeatUnit();
            _uReq = new HeatCoefficient();
            _uClean = new HeatCoefficient();
            _foulingResistance = new HxResistance();
            _details = new List<AnswerDetailModel>();
            // One entry per side held in an array, so an entry can be replaced but the count of
            // two cannot change.
            _side = new AnswerSideModel[] {new AnswerSideModel(), new AnswerSideModel()};
      }

      /// <summary>
      /// Stores explicit values without spiral geometry; the spiral Length fields and SideEnabled
      /// are left unset.
      /// </summary>
      public HeatExchangerSpec(Energy batchHeatLoad, ChnlCombination chnlCombination, double ft, HeatUnit heatLoad,
                 Area heatTransferArea, TemperatureInterval lmtd,
                 Temperature maxColdTemp, Temperature minHotTemp, int noOfParallelUnits, int noOfSerialUnits,
                 double overSurface, HxResistance foulingResistance, HeatCoefficient uClean, HeatCoefficient uReq,
                 AnswerSideModel[] side,
                 InOut<RightLeft>[] rightLeftDirection)
      {
            // Only the batch heat load is checked for null and may stay null; every other
            // measurement argument below has Clone called on it unconditionally, so it must not be
            // null.
            _batchHeatLoad = batchHeatLoad != null ? batchHeatLoad.Clone() : null;
            ChnlCombination = chnlCombination;
            _ft = ft;
            _heatLoad = heatLoad.Clone();
            _heatTransferArea = heatTransferArea.Clone();
            _lmtd = lmtd.Clone();
            _maxColdTemp = maxColdTemp.Clone();
            _minHotTemp = minHotTemp.Clone();
            _noOfParallelUnits = noOfParallelUnits;
            _noOfSerialUnits = noOfSerialUnits;
            _overSurface = overSurface;
            _foulingResistance = foulingResistance.Clone();
            _uClean = uClean.Clone();
            _uReq = uReq.Clone();
            _details = new List<AnswerDetailModel>();
            // Wraps the caller's array instead of copying it: Add, Remove and index assignment
            // through Side throw NotSupportedException, yet later changes the caller makes to the
            // array show through.
            _side = new ReadOnlyCollection<AnswerSideModel>(side);
            // The caller's array itself is kept, so later edits to it change this object's
            // directions as well.
            _rightLeftDirection = rightLeftDirection;
      }

      /// <summary>
      /// Works like the previous constructor, with side and rightLeftDirection kept the same way,
      /// but also takes the spiral geometry and the SideEnabled flags and never sets
      /// ChnlCombination, which keeps its default. The Length arguments and spiralChIndex are
      /// stored as given, without Clone. In the argument list SpiralCoreDia comes before
      /// spiralExtDia, opposite to the order of the fields.
      /// </summary>
      public HeatExchangerSpec(Energy batchHeatLoad, double ft, HeatUnit heatLoad,
                 Area heatTransferArea, TemperatureInterval lmtd,
                 Temperature maxColdTemp, Temperature minHotTemp, int noOfParallelUnits, int noOfSerialUnits,
                 double overSurface, HxResistance foulingResistance, HeatCoefficient uClean, HeatCoefficient uReq,
                 AnswerSideModel[] side,
                 InOut<RightLeft>[] rightLeftDirection, Length SpiralPlateWidth, Length SpiralPlateLength,
                 Length SpiralCoreDia, Length spiralExtDia, Length side1StudPitchWidth, Length side1StudPitchLength,
                 Length side2StudPitchWidth, Length side2StudPitchLength, Length ChnlSpacing1, Length ChnlSpacing2,
                 bool[] spiralChIndex)
      {
            _batchHeatLoad = batchHeatLoad != null ? batchHeatLoad.Clone() : null;
            _ft = ft;
            _maxColdTemp = maxColdTemp.Clone();
            _noOfSerialUnits = noOfSerialUnits;
            _SpiralPlateWidth = SpiralPlateWidth;
            _noOfParallelUnits = noOfParallelUnits;
            _Side1StudPitchLength = side1StudPitchLength;
            _overSurface = overSurface;
            _minHotTemp = minHotTemp.Clone();
            _SpiralExtDia = spiralExtDia;
            _foulingResistance = foulingResistance.Clone();
            _uReq = uReq.Clone();
            _details = new List<AnswerDetailModel>();
            _side = new ReadOnlyCollection<AnswerSideModel>(side);
            _lmtd = lmtd.Clone();
            _heatTransferArea = heatTransferArea.Clone();
            _rightLeftDirection = rightLeftDirection;
            _Side2StudPitchWidth = side2StudPitchWidth;
            _SpiralPlateLength = SpiralPlateLength;
            _Side2StudPitchLength = side2StudPitchLength;
            _ChannelSpacing1 = ChnlSpacing1;
            _ChannelSpacing2 = ChnlSpacing2;
            _Side1StudPitchWidth=side1StudPitchWidth;
            _SpiralCoreDia = SpiralCoreDia;
            _heatLoad = heatLoad.Clone();
            _uClean = uClean.Clone();
            _spiralChIndex = spiralChIndex;
      }

      /// <summary>
      /// Assigns the answer's values directly with no Clone call; only the detail and side entries
      /// are rebuilt as new model objects. Nothing here reads SideEnabled, so it stays null.
      /// </summary>
      public HeatExchangerSpec(EngineAnswer answer)
      {
            _batchHeatLoad = answer.BatchHeatLoad;
            ChnlCombination = answer.ChnlCombination;
            // Each engine detail becomes a new AnswerDetailModel and an empty sequence gives an
            // empty list; a null answer.Details makes Select throw ArgumentNullException.
            // ToEngineAnswer reverses this through BuildDetail.
            _details = answer.Details.Select(a => new AnswerDetailModel(a)).ToList();
            _heatLoad = answer.HeatLoad;
            _lmtd = answer.LMTD;
            _minHotTemp = answer.MinHotTemperature;
            _rightLeftDirection = answer.RightLeftDirection;
            _noOfParallelUnits = answer.NoOfParallelUnits;
            _overSurface = answer.Oversurface;
            _foulingResistance = answer.FoulingResistance;
            _maxColdTemp = answer.MaxColdTemperature;
            _ft = answer.Ft;
            _heatTransferArea = answer.HeatTransferArea;
            _noOfSerialUnits = answer.NoOfSerialUnits;
            // Produces a resizable List whose count follows answer.Side rather than being fixed at
            // two.
            _side = answer.Side.Select(a => new AnswerSideModel(a)).ToList();
            _uClean = answer.UClean;
            _uReq = answer.URequired;
            _SpiralPlateWidth = answer.spiralPlateWidth;
            _SpiralPlateLength = answer.spiralPlateLength;
            _SpiralExtDia = answer.externalSpiralDiameter;
            _SpiralCoreDia = answer.coreDiameter;
            _Side1StudPitchWidth = answer.side1widthStudPitch;
            _Side1StudPitchLength = answer.side1lenthStudPitch;
            _Side2StudPitchWidth = answer.side2widthStudPitch;
            _Side2StudPitchLength = answer.side2lenthStudPitch;
            _ChannelSpacing1 = answer.channelSpacing1;
            _ChannelSpacing2 = answer.channelSpacing2;
      }
      #endregion Constructor

      #region Public Properties
      public Energy BatchHeatLoad
      {
            get { return _batchHeatLoad; }
            set { _batchHeatLoad = value; }
      }

      public ChnlCombination ChnlCombination
      {
            get { return _chnlCombination; }
            set { _chnlCombination = value; }
      }

      public double Ft
      {
            get { return _ft; }
            set { _ft = value; }
      }

      public HeatUnit HeatLoad
      {
            get { return _heatLoad; }
            set { _heatLoad = value; }
      }

      public Area HeatTransferArea
      {
            get { return _heatTransferArea; }
            set { _heatTransferArea = value; }
      }

      public TemperatureInterval Lmtd
      {
            get { return _lmtd; }
            set { _lmtd = value; }
      }

      public Temperature MaxColdTemperature
      {
            get { return _maxColdTemp; }
            set { _maxColdTemp = value; }
      }

      public Temperature MinHotTemperature
      {
            get { return _minHotTemp; }
            set { _minHotTemp = value; }
      }

      public int NoOfParallelUnits
      {
            get { return _noOfParallelUnits; }
            set { _noOfParallelUnits = value; }
      }

      public int NoOfSerialUnits
      {
            get { return _noOfSerialUnits; }
            set { _noOfSerialUnits = value; }
      }

      public double Oversurface
      {
            get { return _overSurface; }
            set { _overSurface = value; }
      }

      public HxResistance FoulingResistance
      {
            get { return _foulingResistance; }
            set { _foulingResistance = value; }
      }

      public HeatCoefficient UClean
      {
            get { return _uClean; }
            set { _uClean = value; }
      }

      public HeatCoefficient URequired
      {
            get { return _uReq; }
            set { _uReq = value; }
      }

      /// <summary>
      /// What can be done with the returned list, such as adding or replacing entries, depends on
      /// which constructor or setter supplied it; see _side.
      /// </summary>
      public IList<AnswerSideModel> Side
      {
            get { return _side; }
            set { _side = value; }
      }

      /// <summary>
      /// The list is handed out as is, so entries added through the getter show up in
      /// ToEngineAnswer.
      /// </summary>
      public List<AnswerDetailModel> Details
      {
            get { return _details; }
            set { _details = value; }
      }

      public InOut<RightLeft>[] RightLeftDirection
      {
            get { return _rightLeftDirection; }
            set { _rightLeftDirection = value; }
      }

      /// <summary>
      /// Computed on each read and never stored: 2 parallel by 3 serial units gives 6, and a zero
      /// in either count, as after the parameterless constructor, gives 0.
      /// </summary>
      public int TotalUnits
      {
            get { return _noOfParallelUnits * _noOfSerialUnits; }
      }

      public Length SpiralPlateWidth
      {
            get { return _SpiralPlateWidth; }
            set { _SpiralPlateWidth = value; }
      }

      public Length SpiralPlateLength
      {
            get { return _SpiralPlateLength; }
            set { _SpiralPlateLength = value; }
      }

      public Length ExternalSpiralDiameter
      {
            get { return _SpiralExtDia; }
            set { _SpiralExtDia = value; }
      }

      public Length CoreDiameter
      {
            get { return _SpiralCoreDia; }
            set { _SpiralCoreDia = value; }
      }

      public Length Side1WidthStudPitch
      {
            get { return _Side1StudPitchWidth; }
            set { _Side1StudPitchWidth = value; }
      }

      public Length Side1LengthStudPitch
      {
            get { return _Side1StudPitchLength; }
            set { _Side1StudPitchLength = value; }
      }

      public Length Side2WidthStudPitch
      {
            get { return _Side2StudPitchWidth; }
            set { _Side2StudPitchWidth = value; }
      }

      public Length Side2LengthStudPitch
      {
            get { return _Side2StudPitchLength; }
            set { _Side2StudPitchLength = value; }
      }

      public Length ChannelSpacing1
      {
            get { return _ChannelSpacing1; }
            set { _ChannelSpacing1 = value; }
      }

      public Length ChannelSpacing2
      {
            get { return _ChannelSpacing2; }
            set { _ChannelSpacing2 = value; }
      }

      /// <summary>
      /// Backed by _spiralChIndex; the array is returned and stored as is, so edits through any
      /// held reference change this object.
      /// </summary>
      public bool[] SideEnabled
      {
            get { return _spiralChIndex; }
            set { _spiralChIndex = value; }
      }
      #endregion Public Properties

      #region Public Methods
      /// <summary>
      /// Fills a new EngineAnswer from the same set of fields the EngineAnswer constructor reads,
      /// so a spec built from an answer maps back field for field; SideEnabled has no counterpart
      /// here. Measurement values, the direction array and the spiral lengths are assigned
      /// directly, without Clone.
      /// </summary>
      public EngineAnswer ToEngineAnswer()
      {
            var model = new EngineAnswer {BatchHeatLoad = _batchHeatLoad, ChnlCombination = ChnlCombination};
            // Each AnswerDetailModel is turned back into an engine detail through BuildDetail; a
            // null list, possible through the Details setter, makes Select throw
            // ArgumentNullException.
            model.Details = _details.Select(a => a.BuildDetail()).ToList();
            model.HeatLoad = _heatLoad;
            model.LMTD = _lmtd;
            model.MinHotTemperature = _minHotTemp;
            model.RightLeftDirection = _rightLeftDirection;
            model.NoOfParallelUnits = _noOfParallelUnits;
            model.Oversurface = _overSurface;
            model.FoulingResistance = _foulingResistance;
            model.MaxColdTemperature = _maxColdTemp;
            model.Ft = _ft;
            model.HeatTransferArea = _heatTransferArea;
            model.NoOfSerialUnits = _noOfSerialUnits;
            // The result is a new array whose length equals the current Side count, two after the
            // parameterless constructor.
            model.Side = _side.Select(a => a.ToEngineAnswerSide()).ToArray();
            model.UClean = _uClean;
            model.URequired = _uReq;
            model.spiralPlateWidth = _SpiralPlateWidth;
            model.spiralPlateLength = _SpiralPlateLength;
            model.externalSpiralDiameter = _SpiralExtDia;
            model.coreDiameter = _SpiralCoreDia;
            model.side1widthStudPitch = _Side1StudPitchWidth;
            model.side1lenthStudPitch = _Side1StudPitchLength;
            model.side2widthStudPitch = _Side2StudPitchWidth;
            model.side2lenthStudPitch = _Side2StudPitchLength;
            model.channelSpacing1 = _ChannelSpacing1;
            model.channelSpacing2 = _ChannelSpacing2;
            return model;
      }
      #endregion Public Methods
}
