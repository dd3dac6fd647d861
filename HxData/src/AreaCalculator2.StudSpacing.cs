/*
 * Works out stud spacing for the two channel sides of a plate exchanger and records, for each
 * acceptable plate thickness, a width pitch and a length pitch for each side. It also narrows
 * channel combinations by the configured combination and flow diverter, rejects some welded
 * channel choices for FKG models, and wraps a calculator run into a ModelOutput. getStudSpacing
 * picks one of four branches from the two side checkboxes. A checked side gets its pitches from a
 * search, while an unchecked side takes the user's pitches and gives a minimum plate thickness
 * instead. Accepted results go into the caller's thicknessVsTy dictionary, keyed by
 * PlateThickness.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using Common;
using HxData.Model;
using Measurements;

#endregion

public partial class AreaCalculator2 : CalculatorBase<ExchangerSpecification, CalculationResult3> {
    /// <summary>
    /// Fills thicknessVsTy with one 2x2 matrix per accepted plate. Row 0 holds the width and length
    /// pitch checked against Sides[1] and StudDiameter[0]. Row 1 holds the pair checked against
    /// Sides[0] and StudDiameter[1]. Dictionary.Add throws if a plate key is already present, so
    /// the caller must not pass in entries for these plates.
    /// </summary>
    private static void getStudSpacing(ExchangerSpecification input, 
        ref Dictionary<PlateThickness, 
        int[,]> thicknessVsTy, 
        out double side1widthStudPitch, 
        out double side2widthStudPitch) {
      var channel1DesignPressure = 0d;
      var channel2DesignPressure = 0d;
      var minPlateThickness1 = 0d;
      var minPlateThickness2 = 0d;
      var requiredStudArea2 = 0d;
      var requiredStudArea1 = 0d;
      var av = new double();
      var av2 = new double();
      var requiredStudDiameter1 = new double();
      var requiredStudDiameter2 = new double();
      // Both out values are set to 50 here and are not reassigned anywhere in this method.
      side1widthStudPitch = 50;
      side2widthStudPitch = 50;

      var stPitch1 = 0d;
      var stPitch2 = 0d;


      // Candidate plates are the whole SizeCatalog list when the input names none; otherwise only
      // the first input plate is used.
      var plateThickness = new List<HxData.Model.PlateThickness>();
      
      if (input.PlateThickness.Count == 0)
        plateThickness = SizeCatalog.PlateThickness;
      else
        plateThickness.Add(input.PlateThickness.FirstOrDefault());

      var stressFactor = 1.0;

      // Milling tolerance and corrosion allowance are in millimetres and are subtracted from the
      // plate thickness to get the effective thickness used in every formula below.
      var millingTolerance = input.MillingTolerance.Convert(Measurements.LengthType.MilliMeter);

      var corrosionAllowance = input.CoilCorrosionAllowance.Convert(Measurements.LengthType.MilliMeter);
      // Allowable stress comes from the first plate material code at the maximum side temperature,
      // and is converted to MPa wherever it is used.
      var allowableStress = SizeCatalog.getSpiralMatlProperty(input.PlateMatlCode.FirstOrDefault(), input.MaxSideTemperature);
      if (input.IsSide1StudSpacingCheckBox && input.IsSide2StudSpacingCheckBox)
      {
        
        foreach (var PlateTh in plateThickness)
        {
          // Sides[1] pressure, in bar gauge, drives the av/stPitch2 pair; the later division by 10
          // turns bar into MPa.
          channel1DesignPressure = (input.Sides[1].DesignPressure).Convert(PressureType.BarGauge);
          var Thickness = PlateTh.Thickness.Convert(LengthType.MilliMeter);
        
          // Tries widths of 50, 45, 40 and 35 mm. If none passes, av leaves the loop at 30, and
          // stPitch2 keeps the value from the 35 mm try, so the combined check further down
          // rejects the plate.
          for (av = 50; av >= 35; av-=5) 
          {
            // Solves for the length pitch: sqrt(10*S*t^2/(1.5*P*0.16) - av^2)/5. For S=100, t=3,
            // P=10, the first term is 9000/2.4=3750. At av=50 this gives sqrt(1250)/5≈7.07, and at
            // av=40 it gives sqrt(2150)/5≈9.27. A negative radicand yields NaN.
            stPitch2 = Math.Pow(10d * (allowableStress.Convert(Measurements.PressureType.MegapascalsGauge) * stressFactor) * Math.Pow(Thickness - millingTolerance - corrosionAllowance, 2) / (1.5 * channel1DesignPressure * Math.Pow(0.4, 2)) - Math.Pow(av, 2), .5)/5;
            // Stud load area equals width times length pitch times pressure in MPa, divided by
            // stress. With av=40, (int)9.27*5=45, S=100 and P=10, the area is 40*45/100*1 = 18
            // mm².
            requiredStudArea1 = av * (int)stPitch2 * 5/ allowableStress.Convert(Measurements.PressureType.MegapascalsGauge)  * (channel1DesignPressure/10);
            // Diameter of a circle with that area; 18 mm² gives about 4.79 mm.
            requiredStudDiameter1 = Math.Pow(4 * requiredStudArea1 / Math.PI, .5);
            // A width is accepted when the pitch is a real number in the 7 to 20 range, the width
            // does not exceed the length in mm, and the stud fits the side's stud diameter. In the
            // example, av=50 fails because 50 > (int)35.4 = 35, while av=40 passes because 40 <=
            // 46.
            if (!double.IsNaN(stPitch2) && stPitch2 >= 7 && stPitch2 <= 20 && av <= (int)(stPitch2 * 5)
              && requiredStudDiameter1 <= input.StudDiameter[0].Convert(LengthType.MilliMeter))
            {
              if ((int)stPitch2 * 5 <= 100)
                break;
              else
              {
                stPitch2 = 20;
                break;
              }
            }
          }
          // Sides[0] pressure drives the av2/stPitch1 pair, which is checked against
          // StudDiameter[1].
          channel2DesignPressure = (input.Sides[0].DesignPressure).Convert(PressureType.BarGauge);
          for (av2 = 50; av2 >= 35; av2-=5)
          {
            stPitch1 = Math.Pow(10d * (allowableStress.Convert(Measurements.PressureType.MegapascalsGauge) * stressFactor) * Math.Pow(Thickness - millingTolerance - corrosionAllowance, 2) / (1.5 * channel2DesignPressure * Math.Pow(0.4, 2)) - Math.Pow(av2, 2), .5) / 5;
            requiredStudArea2 = av2 * (int)stPitch1 * 5 / allowableStress.Convert(Measurements.PressureType.MegapascalsGauge) * (channel2DesignPressure / 10);
            requiredStudDiameter2 = Math.Pow(4 * requiredStudArea2 / Math.PI, .5);
            if (!double.IsNaN(stPitch1) && stPitch1 >= 7 && stPitch1 <= 20 && av2 <= (int)(stPitch1 * 5)
              && requiredStudDiameter2 <= input.StudDiameter[1].Convert(LengthType.MilliMeter))
            {
              if ((int)stPitch1 * 5 <= 100)
                break;
              else
              {
                stPitch1 = 20;
                break;
              }
            }
          }
         
          // Both searches may have run out without a break, so both sides are checked again before
          // this plate is stored.
          if (!double.IsNaN(stPitch2) && stPitch2 >= 7 && stPitch2 <= 20 && !double.IsNaN(stPitch1) && stPitch1 >= 7 && stPitch1 <= 20
            && av <= (int)(stPitch2 * 5) && av2 <= (int)(stPitch1 * 5) && requiredStudDiameter1 <= input.StudDiameter[0].Convert(LengthType.MilliMeter)
            && requiredStudDiameter2 <= input.StudDiameter[1].Convert(LengthType.MilliMeter))
          {
            // Width is truncated to whole millimetres. Length is (int)stPitch*5, which truncates
            // before multiplying, so it is always a multiple of 5; the example gives 45, not 46.
            var matrix = new int[2, 2];
            matrix[0, 0] = (int)av;
            matrix[0, 1] = (int)stPitch2 * 5;
            matrix[1, 0] = (int)av2;
            matrix[1, 1] = (int)stPitch1 * 5;
            thicknessVsTy.Add(PlateTh, matrix);
          }  
        }
      }
      else if (!input.IsSide1StudSpacingCheckBox && input.IsSide2StudSpacingCheckBox)
      {
        // Side-2-only branch. Row 0 is fixed from the user's index-0 pitches, so it sets a minimum
        // plate thickness, and only row 1 is searched.
        channel1DesignPressure = (input.Sides[1].DesignPressure).Convert(PressureType.BarGauge);
        // Dividing by 5 puts the user's length pitch on the same scale as the searched stPitch
        // values, which are multiplied back by 5 wherever a length in mm is needed.
        stPitch2 = (input.LengthStudPitch[0]).Convert(LengthType.MilliMeter)/5;
        av = input.WidthStudPitch[0].Convert(LengthType.MilliMeter);
        // Inverts the pitch formula: t_min = sqrt(1.5*P*0.16*(av^2+L^2)/(10*S*sf^2)) plus
        // tolerance and corrosion. With P=10, av=40, L=45 and S=100, this is sqrt(2.4*3625/1000) ≈
        // 2.95 mm before the allowances.
        minPlateThickness1 = Math.Pow(1.5 * channel1DesignPressure * Math.Pow(0.4, 2) * (Math.Pow(av, 2) + Math.Pow(stPitch2 * 5, 2)) / (10 * (allowableStress.Convert(Measurements.PressureType.MegapascalsGauge) * stressFactor * stressFactor)), .5) + millingTolerance + corrosionAllowance;
      
        // The query is ordered thinnest first and is deferred, so it is re-evaluated at each Any
        // and FirstOrDefault call inside the loop.
        var suitablePlate = plateThickness.Where(t => t.Thickness.Convert(Measurements.LengthType.MilliMeter) >= minPlateThickness1).OrderBy(t => t.thickness);
        channel2DesignPressure = (input.Sides[0].DesignPressure).Convert(PressureType.BarGauge);
        foreach (var PlateTh in plateThickness)
        {
         
          // Every candidate at least as thick as the thinnest suitable plate is tried, in the
          // candidate list's own order.
          if (suitablePlate.Any() && (PlateTh.Thickness).Convert(LengthType.MilliMeter) >= (suitablePlate).FirstOrDefault().Thickness.Convert(LengthType.MilliMeter))
          {
            var Thickness = PlateTh.Thickness.Convert(LengthType.MilliMeter);
            for (av2 = 50; av2 >= 35; av2 -=5)
            {
              stPitch1 = Math.Pow(10d * (allowableStress.Convert(Measurements.PressureType.MegapascalsGauge) * stressFactor) * Math.Pow(Thickness - millingTolerance - corrosionAllowance, 2) / (1.5 * channel2DesignPressure * Math.Pow(0.4, 2)) - Math.Pow(av2, 2), .5) / 5;
            
              // The fixed row 0 stud size is recomputed on each try and must still fit
              // StudDiameter[0]. If it does not, no plate is stored in this branch.
              requiredStudArea1 = av * (int)stPitch2 * 5 / allowableStress.Convert(Measurements.PressureType.MegapascalsGauge) * (channel1DesignPressure / 10);
              requiredStudDiameter1 = Math.Pow(4 * requiredStudArea1 / Math.PI, .5);
              requiredStudArea2 = av2 * (int)stPitch1 * 5 / allowableStress.Convert(Measurements.PressureType.MegapascalsGauge) * (channel2DesignPressure / 10);
              requiredStudDiameter2 = Math.Pow(4 * requiredStudArea2 / Math.PI, .5);
              if(!double.IsNaN(stPitch1) && stPitch1 >= 7 && stPitch1 <= 20 && av2 <= (int)(stPitch1 * 5)
                && requiredStudDiameter1 <= input.StudDiameter[0].Convert(LengthType.MilliMeter)
                && requiredStudDiameter2 <= input.StudDiameter[1].Convert(LengthType.MilliMeter))
              {
                if ((int)stPitch1 * 5 > 100)
                  stPitch1 = 20;
                var matrix = new int[2, 2];
                matrix[0, 0] = (int)av;
                matrix[0, 1] = (int)stPitch2 * 5;
                matrix[1, 0] = (int)av2;
                matrix[1, 1] = (int)stPitch1 * 5;
                thicknessVsTy.Add(PlateTh, matrix);
                // Only the first passing width for this plate is stored.
                break;
              }
            }
          }
        }
      }
      else if (input.IsSide1StudSpacingCheckBox && !input.IsSide2StudSpacingCheckBox)
      {
        // Mirror of the previous branch: row 1 is fixed from the user's index-1 pitches, and row 0
        // is searched against Sides[1].
        channel2DesignPressure = (input.Sides[0].DesignPressure).Convert(PressureType.BarGauge);
        stPitch1 = (input.LengthStudPitch[1]).Convert(LengthType.MilliMeter)/5;
        av2 = input.WidthStudPitch[1].Convert(LengthType.MilliMeter);
        minPlateThickness2 = Math.Pow(1.5 * channel2DesignPressure * Math.Pow(0.4, 2) * (Math.Pow(av2, 2) + Math.Pow(stPitch1 * 5, 2)) / (10 * (allowableStress.Convert(Measurements.PressureType.MegapascalsGauge) * stressFactor * stressFactor)), .5) + millingTolerance + corrosionAllowance;
        var suitablePlate = plateThickness.Where(t => t.Thickness.Convert(Measurements.LengthType.MilliMeter) >= minPlateThickness2).OrderBy(t => t.thickness);
        channel1DesignPressure = (input.Sides[1].DesignPressure).Convert(PressureType.BarGauge);
        foreach (var PlateTh in plateThickness)
        {

          if (suitablePlate.Any() && (PlateTh.Thickness).Convert(LengthType.MilliMeter) >= (suitablePlate).FirstOrDefault().Thickness.Convert(LengthType.MilliMeter))
          {
            var Thickness = PlateTh.Thickness.Convert(LengthType.MilliMeter);
            for (av = 50; av >= 35; av-=5)
            {
              stPitch2 = Math.Pow(10d * (allowableStress.Convert(Measurements.PressureType.MegapascalsGauge) * stressFactor) * Math.Pow(Thickness - millingTolerance - corrosionAllowance, 2) / (1.5 * channel1DesignPressure * Math.Pow(0.4, 2)) - Math.Pow(av, 2), .5) / 5;
              
              requiredStudArea1 = av * (int)stPitch2 * 5 / allowableStress.Convert(Measurements.PressureType.MegapascalsGauge) * (channel1DesignPressure / 10);
              requiredStudDiameter1 = Math.Pow(4 * requiredStudArea1 / Math.PI, .5);
              requiredStudArea2 = av2 * (int)stPitch1 * 5 / allowableStress.Convert(Measurements.PressureType.MegapascalsGauge) * (channel2DesignPressure / 10);
              requiredStudDiameter2 = Math.Pow(4 * requiredStudArea2 / Math.PI, .5);
              if (!double.IsNaN(stPitch2) && stPitch2 >= 7 && stPitch2 <= 20 && av <= (int)(stPitch2 * 5) 
                && requiredStudDiameter1 <= input.StudDiameter[0].Convert(LengthType.MilliMeter)
                && requiredStudDiameter2 <= input.StudDiameter[1].Convert(LengthType.MilliMeter))
              {
                if ((int)stPitch2 * 5 > 100)
                  stPitch2 = 20;
                var matrix = new int[2, 2];
                matrix[0, 0] = (int)av;
                matrix[0, 1] = (int)stPitch2 * 5;
                matrix[1, 0] = (int)av2;
                matrix[1, 1] = (int)stPitch1 * 5;
                thicknessVsTy.Add(PlateTh, matrix);
                break;
              }
            }
          }
        }
      }
      else if (!input.IsSide1StudSpacingCheckBox && !input.IsSide2StudSpacingCheckBox)
      {
        // Both rows come from user input, so no search runs; a single entry is produced, or none
        // at all.
        stPitch2 = (input.LengthStudPitch[0]).Convert(LengthType.MilliMeter)/5;
        av = input.WidthStudPitch[0].Convert(LengthType.MilliMeter);
        stPitch1 = (input.LengthStudPitch[1]).Convert(LengthType.MilliMeter)/5;
        av2 = input.WidthStudPitch[1].Convert(LengthType.MilliMeter);

        channel1DesignPressure = (input.Sides[1].DesignPressure).Convert(PressureType.BarGauge);
      
        minPlateThickness1 = Math.Pow(1.5 * channel1DesignPressure * Math.Pow(0.4, 2) * (Math.Pow(av, 2) + Math.Pow(stPitch2 * 5, 2)) / (10 * (allowableStress.Convert(Measurements.PressureType.MegapascalsGauge) * stressFactor * stressFactor)), .5) + millingTolerance + corrosionAllowance;
        
        channel2DesignPressure = (input.Sides[0].DesignPressure).Convert(PressureType.BarGauge);

        minPlateThickness2 = Math.Pow(1.5 * channel2DesignPressure * Math.Pow(0.4, 2) * (Math.Pow(av2, 2) + Math.Pow(stPitch1 * 5, 2)) / (10 * (allowableStress.Convert(Measurements.PressureType.MegapascalsGauge) * stressFactor * stressFactor)), .5) + millingTolerance + corrosionAllowance;
        requiredStudArea1 = av * (int)stPitch2 * 5 / allowableStress.Convert(Measurements.PressureType.MegapascalsGauge) * (channel1DesignPressure / 10);
        requiredStudDiameter1 = Math.Pow(4 * requiredStudArea1 / Math.PI, .5);
        requiredStudArea2 = av2 * (int)stPitch1 * 5 / allowableStress.Convert(Measurements.PressureType.MegapascalsGauge) * (channel2DesignPressure / 10);
        requiredStudDiameter2 = Math.Pow(4 * requiredStudArea2 / Math.PI, .5);
        // A plate must satisfy the larger of the two minimum thicknesses.
        var suitablePlate = plateThickness.Where(t => t.Thickness.Convert(Measurements.LengthType.MilliMeter) >= Math.Max(minPlateThickness1, minPlateThickness2)).OrderBy(t => t.thickness);
        if (suitablePlate.Any() && requiredStudDiameter1 <= input.StudDiameter[0].Convert(LengthType.MilliMeter) && requiredStudDiameter2 <= input.StudDiameter[1].Convert(LengthType.MilliMeter))
        {
          if (input.PlateThickness.Any() && input.PlateThickness.FirstOrDefault().Thickness.Convert(LengthType.MilliMeter) < (suitablePlate).FirstOrDefault().Thickness.Convert(LengthType.MilliMeter))
            return;
          var matrix = new int[2, 2];
          matrix[0, 0] = (int)av;
          matrix[0, 1] = (int)stPitch2 * 5;
          matrix[1, 0] = (int)av2;
          matrix[1, 1] = (int)stPitch1 * 5;
          // The key is the thinnest suitable plate, and the matrix holds the user's pitches after
          // the same truncation.
          thicknessVsTy.Add((suitablePlate).FirstOrDefault(), matrix);
        }
      }
    }

    /// <summary>
    /// Returns a lazily filtered sequence. The filter objects and the context are read when the
    /// caller enumerates the result, not when this method is called.
    /// </summary>
    private static IEnumerable<ChannelComb> GetChnlCombinations(ExchangerSpecification input, IEnumerable<ChannelComb> chnlCombs) {
      var filter = new ChannelCombinationFilter();
      filter.Context = input;

      // An empty combination setting, or one equal to StringTable text 70210, leaves the
      // combinations unfiltered.
      if (!string.IsNullOrEmpty(filter.Context.ChnlCombination)) {
        if (filter.Context.ChnlCombination != StringTable.GetText2(70210)) {
          // Back-calculation and rating runs must match the full channel combination; other run
          // types only need to match the channel type.
          if (filter.Context.RunType == RunType.BackCalculation || filter.Context.RunType == RunType.Rating) {
            chnlCombs = chnlCombs.Where(channelComb => filter.MatchesChannelCombination(channelComb));
          }
          else {
            chnlCombs = chnlCombs.Where(channelComb => filter.MatchesChannelType(channelComb));
          }
        }
      }
       
      // The flow diverter filter follows the same skip rule and is applied on top of the
      // combination filter.
      if (!string.IsNullOrEmpty(filter.Context.FlowDiverter)) {
        if (filter.Context.FlowDiverter != StringTable.GetText2(70210)) {
          chnlCombs = chnlCombs.Where(channelComb => filter.HasFlowDiverter(channelComb));
        }
      }  

      return chnlCombs;
    }

    /// <summary>
    /// A channel constant with no flow diverter matches any requested diverter; otherwise the names
    /// must be equal.
    /// </summary>
    private static bool CheckFlowDiverter(HxData.Model.ChnlConstant chnlConst, string flowDiverter) {
      if (chnlConst.FlowDiverter == null)
        return true;
      return chnlConst.FlowDiverter.flowDiverter == flowDiverter;
    }  
     
    /// <summary>
    /// Only the FKG family can be rejected here. For each side i marked welded, model 81 is
    /// rejected when the side's first channel name ends in text 10225, and model 82 when it ends in
    /// text 54945. isWelded must not be longer than channelComb.ChnlConstants.
    /// </summary>
    private static bool CanCalculateChannel(ModelComb modelComb, bool[] isWelded, ChannelComb channelComb) {
      var canCalculate = true;

      var family = modelComb.Model.FamilyCode.Code;

      if (family == FamilyCodes.FKG) {
        for (int i = 0; i < isWelded.Length; i++) {
          if (isWelded[i]) {
            if (modelComb.Model.model == 81 && channelComb.ChnlConstants[i][0].chnlName.EndsWith(StringTable.GetText2(10225)) ||
                modelComb.Model.model == 82 && channelComb.ChnlConstants[i][0].chnlName.EndsWith(StringTable.GetText2(54945)))
              canCalculate = false;
          }
        }
      }

      return canCalculate;
    }

    /// <summary>
    /// Runs the calculation with the supplied callback, derives the construction state from the
    /// gasket material and the case, and wraps all of it in a ModelOutput. That output is passed to
    /// ValidateDesignInputs before it is returned.
    /// </summary>
    private static ModelOutput BuildResult(PlateExchangerCalculator calculator, Func<bool> callCanWeldBetweenPlatesLast) {
      var exchangerCase = calculator.Calculate(callCanWeldBetweenPlatesLast);

      CalcState answer;
      answer = GetConstructionAnswer(calculator, calculator.GasketMatlCode, exchangerCase);
      var output = new ModelOutput(calculator.InputData, calculator.InputModelProperty, exchangerCase, answer);
      ValidateDesignInputs(output, calculator.CalcContext, calculator);
      return output;
    }

    private static ModelOutput BuildEmptyResult(PlateExchangerCalculator calculator, ExchangerCase exchangerCase) {
      return null;
    }  
}
