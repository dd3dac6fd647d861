using System;
using System.Linq;
using Common;
using HxData.Model;
using Measurements;

/// <summary>
///     The sizing model for a given exchanger 
/// </summary>
internal sealed class HeatExchangerModel3
{
    internal HeatExchangerModel3()
    {
        StreamStates = new InOut<bool>[] 
                       { new InOut<bool>(false, false), new InOut<bool>(false, false) };
        AreaPairs    = new InOut<Area>[]
                       { new InOut<Area>(new Area(), new Area()), new InOut<Area>(new Area(), new Area()) };
        // The inner arrays stay null until Weights is assigned. ComputeSpacingFactor,
        // CountActiveCells and Clone index Weights[side][0..1], so they throw until then.
        Weights      = new int[2][];
        Counts       = new int[][] { new int[2], new int[2] };
        Geometry     = new ShellGeometry();
        Cells        = new ChannelModel[][]
                       {
                           new ChannelModel[] { new ChannelModel(), new ChannelModel() },
                           new ChannelModel[] { new ChannelModel(), new ChannelModel() }
                       };
        Sections     = new LossFactors[2];
        Width        = new Length();
        Height       = new Length();
        IsDeferred   = false;
        ZoneEnabled  = new bool[2];
        // While IsMirrored is true, CountActiveCells returns one fewer cell. FromSource leaves
        // this default in place.
        IsMirrored   = true;
        Adjusters    = new UpDown[2];
        Scale        = 1;
        Depths       = new Length[] { new Length(), new Length() };
        Diameter     = new Length();
        Thickness    = new Length();
        Lengths      = new Length[] { new Length(), new Length() };
        Widths       = new Length[] { new Length(), new Length() };
        Heights      = new Length[] { new Length(), new Length() };
    }
    
    /// <summary>
    ///     Gets or sets the <see cref="CalcMethods"/> value for the exchanger 
    /// </summary>
    internal CalcMethods CalcMethod { get; set; }

    /// <summary>
    ///     Gets or sets the insulated flag 
    /// </summary>
    internal bool IsInsulated { get; set; }

    /// <summary>
    ///     Gets or sets the retrofit flag 
    /// </summary>
    internal bool IsRetrofit { get; set; }

    /// <summary>
    ///     Gets or sets the zone flags 
    /// </summary>
    internal bool[] ZoneEnabled { get; set; }

    /// <summary>
    ///     Gets or sets the inlet and outlet states of both streams
    /// </summary>
    internal InOut<bool>[] StreamStates { get; set; }

    /// <summary>
    ///     Gets or sets the weights of both streams
    /// </summary>
    internal int[][] Weights { get; set; }

    /// <summary>
    ///     Gets or sets the counts of both streams
    /// </summary>
    internal int[][] Counts { get; set; }

    /// <summary>
    ///     Gets or sets the <see cref="HeatExchanger"/> geometry
    /// </summary>
    internal ShellGeometry Geometry { get; set; }

    /// <summary>
    ///     Gets or sets the channel cells
    /// </summary>
    internal ChannelModel[][] Cells { get; set; }

    /// <summary>
    ///     Gets or sets the deferred flag
    /// </summary>
    internal bool IsDeferred { get; set; }

    /// <summary>
    ///     Gets or sets the multiplicity
    /// </summary> 
    internal int Multiplicity { get; set; }

    /// <summary>
    ///     Gets or sets the lengths 
    /// </summary>
    internal Length[] Lengths { get; set; }

    /// <summary>
    ///     Gets or sets the widths
    /// </summary>
    internal Length[] Widths { get; set; }

    /// <summary>
    ///     Gets or sets the heights
    /// </summary>
    internal Length[] Heights { get; set; }

    /// <summary>
    ///     Gets or sets the depths
    /// </summary>
    internal Length[] Depths { get; set; }

    /// <summary>
    ///     Gets or sets the diameter
    /// </summary>
    internal Length Diameter { get; set; }

    /// <summary>
    ///     Gets or sets the thickness
    /// </summary>
    internal Length Thickness { get; set; }

    /// <summary>
    ///     Gets or sets the capacity
    /// </summary>
    internal Volume Capacity { get; set; }

    /// <summary>
    ///     Gets the total <see cref="Area"/>
    /// </summary>
    internal Area TotalArea                   { get { return ComputeTotalArea(this);    } }

    /// <summary>
    ///     Gets the number of segments
    /// </summary>
    internal int SegmentCount                 { get { return ComputeSegmentCount(this); } }

    /// <summary>
    ///     Gets or sets the inlet and outlet <see cref="Area"/> pairs
    /// </summary>
    internal InOut<Area>[] AreaPairs          { get; set; }

    /// <summary>
    ///     Gets or sets the <see cref="LossFactors"/> sections
    /// </summary>
    internal LossFactors[] Sections           { get; set; }

    /// <summary>
    ///     Gets or sets the section index
    /// </summary>
    internal int SectionIndex                 { get; set; }

    /// <summary>
    ///     Gets or sets the scale
    /// </summary>
    internal int Scale                        { get; set; }

    /// <summary>
    ///     Gets or sets the split flag 
    /// </summary>
    internal bool IsSplit                     { get; set; }

    /// <summary>
    ///     Gets or sets the model variant 
    /// </summary>
    internal int ModelVariant                 { get; set; }

    /// <summary>
    ///     Gets or sets the <see cref="FamilyCode"/> 
    /// </summary>
    internal FamilyCodes FamilyCode           { get; set; }

    /// <summary>
    ///     Gets or sets the extended flag 
    /// </summary>
    internal bool IsExtended                  { get; set; }

    /// <summary>
    ///     Gets or sets the legacy flag 
    /// </summary>
    internal bool IsLegacy                    { get; set; }

    /// <summary>
    ///     Gets or sets the width 
    /// </summary>
    internal Length Width                     { get; set; }

    /// <summary>
    ///     Gets or sets the height 
    /// </summary>
    internal Length Height                    { get; set; }

    /// <summary>
    ///     Gets or sets the zone 
    /// </summary>
    internal int Zone                         { get; set; }

    /// <summary>
    ///     Gets or sets the mirrored flag 
    /// </summary>
    internal bool IsMirrored                  { get; set; }

    /// <summary>
    ///     Gets or sets the adjusters 
    /// </summary>
    internal UpDown[] Adjusters               { get; set; }

    /// <summary>
    ///     Does either stream have more than one count 
    /// </summary>
    internal bool HasOverflow
    {
        get
        {
            // Deferred models never report overflow. Example: Counts {1,0} and {0,1} give false,
            // and {1,1} on one side gives true.
            return !IsDeferred &&
                   (Counts[0][0] + Counts[0][1] > 1 ||
                    Counts[1][0] + Counts[1][1] > 1);
        }
    }
    
    /// <summary>
    ///     Gets or sets the factor 
    /// </summary>
    internal double Factor { get; set; }
    
    /// <summary>
    ///     Gets the <see cref="FamilyKind"/> for the model that has been selected 
    /// </summary>
    /// <returns>
    ///     <see cref="FamilyKind"/>
    /// </returns>
    internal FamilyKind ResolveModelType()
    {
        return CopyHelper.GetModelType(FamilyCode, ModelVariant, IsExtended);
    }

    /// <summary>
    ///     Gets the spacing factor
    /// </summary>
    /// <returns>
    ///     double
    /// </returns>
    internal double ComputeFactor()
    {
        return ComputeSpacingFactor(this);
    }

    /// <summary>
    ///     Gets the temperature correction factor and indicates 
    ///     if the conditions are out of range. 
    /// </summary>
    /// <param name="nArrangement">
    ///     <see cref="FlowArrangement"/>
    /// </param>
    /// <param name="nTempLmtd">
    ///     <see cref="Temperature"/>
    /// </param>
    /// <param name="nFtProduct">
    ///     double
    /// </param>
    /// <param name="nError">
    ///     boolean value indicating that the conditions are out of range 
    /// </param>
    internal void CalculateTemperatureFactor(FlowArrangement nArrangement, InOut<Temperature>[] nTempLmtd, out double nFtProduct, out bool nError)
    {
        int[] nNumPasses; 
        // An arrangement other than the two handled below leaves the factor at 1 and the error
        // flag false.
        nFtProduct    = 1d;
        nError        = false;
        nNumPasses    = new int[2];
        // A side's pass count is the sum of its inlet and outlet counts.
        nNumPasses[0] = Counts[0].Sum();
        nNumPasses[1] = Counts[1].Sum();

        switch (nArrangement)
        {
            case FlowArrangement.ShellAndTube:
                ApplyAnalyticFactor(nNumPasses, nTempLmtd, ref nFtProduct, ref nError);
                break;
            case FlowArrangement.Multipass:
                ApplyInterpolatedFactor(nNumPasses, nTempLmtd, ref nFtProduct, ref nError);
                break;
        }
    }

    /// <summary>
    ///     Interpolates the temperature correction factor
    /// </summary>
    /// <param name="nNumPasses">
    ///     number of passes 
    /// </param>
    /// <param name="nTempLmtd">
    ///     inlet and outlet <see cref="Temperature"/>
    /// </param>
    /// <param name="nFtProduct">
    ///     double, the calculated value
    /// </param>
    /// <param name="nError">
    ///     indicates if an error happened during the calculations or operation
    /// </param>
    private static void ApplyInterpolatedFactor(int[] nNumPasses, InOut<Temperature>[] nTempLmtd, ref double nFtProduct, ref bool nError)
    {
        // Interpolation runs only when at least one side has more than one pass. Otherwise the
        // factor stays 1 with no error.
        if(nNumPasses[0] > 1 || nNumPasses[1] > 1)
        {
            try
            {
                nFtProduct = InterpolationPoint.InterpolateRange(nNumPasses[0], nNumPasses[1], nTempLmtd[0], nTempLmtd[1], true);
                // InterpolateRange returns −2 for out-of-range conditions. A thrown exception is
                // mapped to the same −2 and the same error flag.
                nError     = nFtProduct == -2d;
            }
            catch
            {
                nError                             = true;
                nFtProduct                         = -2d;
            }
        }
    }

    /// <summary>
    ///     Calculates the temperature correction factor from the stream temperatures
    /// </summary>
    /// <param name="nNumPasses">
    ///     array of number of passes  
    /// </param>
    /// <param name="nTempLmtd">
    ///     inlet and outlet <see cref="Temperature"/>
    /// </param>
    /// <param name="nFtProduct">
    ///     double, the calculated value
    /// </param>
    /// <param name="nError">
    ///     indicates if an error happened during the calculations or operation
    /// </param>
    private static void ApplyAnalyticFactor(int[] nNumPasses, InOut<Temperature>[] nTempLmtd, ref double nFtProduct, ref bool nError)
    {
        double nDeltaPx, nValueY, nCalcF, nValueQ, nValueLa, nValueLb, nValueLc;
        int nOne, nOther;

        // With equal pass counts the factor stays at the caller's 1 and no error is raised.
        if (nNumPasses[0] == nNumPasses[1])
        {
            return;
        }

        if (nNumPasses[0] > nNumPasses[1])
        {
            nOne   = 0;
            nOther = 1;
        }
        else
        {
            nOne   = 1;
            nOther = 0;
        }

        // nOne is the side with more passes. Q is that side's temperature range divided by the gap
        // between the two inlets, and Y is the other side's range divided by nOne's range. Every
        // temperature goes to Fahrenheit first, so inputs given in different scales can be mixed;
        // a ratio of differences is the same on any linear scale.
        nValueQ   = Math.Abs(nTempLmtd[nOne].Inlet.Convert(TemperatureType.Fahrenheit) -
                             nTempLmtd[nOne].Outlet.Convert(TemperatureType.Fahrenheit)) /
                    Math.Abs(nTempLmtd[nOne].Inlet.Convert(TemperatureType.Fahrenheit) -
                             nTempLmtd[nOther].Inlet.Convert(TemperatureType.Fahrenheit));

        nValueY   = Math.Abs(nTempLmtd[nOther].Outlet.Convert(TemperatureType.Fahrenheit) -
                             nTempLmtd[nOther].Inlet.Convert(TemperatureType.Fahrenheit)) /
                    Math.Abs(nTempLmtd[nOne].Inlet.Convert(TemperatureType.Fahrenheit) -
                             nTempLmtd[nOne].Outlet.Convert(TemperatureType.Fahrenheit));

        nCalcF    = 0d;
        nDeltaPx  = nValueQ * (nValueY + 1 + Math.Sqrt(nValueY * nValueY + 1));

        // Q(Y+1+√(Y²+1)) < 2 is what keeps the second log argument below positive. If the test
        // fails, or if Q or Y is NaN or infinite because a temperature difference is zero, nCalcF
        // stays 0 and the method takes the error path.
        if (nDeltaPx < 2)
        {
            // At Y = 1 both (Y − 1) and the first log are zero, which gives 0/0, so Y is moved
            // just off 1.
            if (Math.Abs(nValueY - 1) < 0.0001)
            {
                nValueY = 1.0001;
            }

            nValueLa  = Math.Sqrt(nValueY * nValueY + 1);
            nValueLb  = nValueLa * Math.Log((1 - nValueQ) / (1 - nValueY * nValueQ));
            nValueLc  = (nValueY - 1) * 
                Math.Log((2 - nValueQ * (nValueY + 1 - nValueLa)) / (2 - nValueQ * (nValueY + 1 + nValueLa)));

            // Worked example: Q = 0.5 and Y = 0.5 give La ≈ 1.118, Lb ≈ −0.453, Lc ≈ −0.481, so F
            // ≈ 0.942.
            nCalcF    = nValueLb / nValueLc;
        }

        // Only factors from 0.7 to 1 are accepted. Anything else, including the 0 left when the
        // guard fails, is reported as −2 with nError set.
        if (nCalcF >= 0.7 && nCalcF <= 1)
        {
            nFtProduct = nCalcF;
            return;
        }

        nFtProduct = -2d;
        nError     = true;
    }

    /// <summary>
    ///     Gets the calculated value that is represented by the counts or weights,
    ///     calculation method and an inlet and outlet value of a process stream  
    /// </summary>
    /// <param name="nWhichSide">
    ///     int 
    /// </param>
    /// <param name="nRatios">
    ///     array of double
    /// </param>
    /// <returns>
    ///     double, the calculated value 
    /// </returns>
    internal double GetWeightedAverage(int nWhichSide, double[] nRatios)
    {
        if (IsDeferred)
        {
            return nRatios[0];
        }

        // A deferred model returns the first value unchanged. InletOutlet weights by Counts, and
        // every other method weights by Weights.
        return CalcMethod == CalcMethods.Normal ? WeightedMean(nRatios, Counts[nWhichSide]) : 
                                                       WeightedMeanAlternate(nRatios, Weights[nWhichSide]);
    }

    /// <summary>
    ///     Gets a copy of the model 
    /// </summary>
    /// <returns>
    ///     <see cref="HeatExchangerModel3"/> instance
    /// </returns>
    public HeatExchangerModel3 Clone()
    {
        var nCopy = new HeatExchangerModel3();
        // Cells, AreaPairs, Sections, Geometry, Capacity, Diameter, Thickness and the length arrays
        // are shared with the original, so changing them through the copy also changes the
        // original. StreamStates, Weights, Counts, Height and Width are new objects.
        nCopy.Cells           = Cells;
        nCopy.IsDeferred      = IsDeferred;
        nCopy.IsMirrored      = IsMirrored;
        nCopy.Factor          = Factor;
        nCopy.Multiplicity    = Multiplicity;
        nCopy.Lengths         = Lengths;
        nCopy.Widths          = Widths;
        nCopy.Heights         = Heights;
        nCopy.Depths          = Depths;
        nCopy.Diameter        = Diameter;
        nCopy.Thickness       = Thickness;
        nCopy.Capacity        = Capacity;
        nCopy.CalcMethod      = CalcMethod;
        nCopy.IsInsulated     = IsInsulated;
        nCopy.IsRetrofit      = IsRetrofit;
        nCopy.ZoneEnabled[0]  = ZoneEnabled[0];
        nCopy.ZoneEnabled[1]  = ZoneEnabled[1];
        nCopy.ModelVariant    = ModelVariant;
        nCopy.FamilyCode      = FamilyCode;
        nCopy.IsExtended      = IsExtended;
        nCopy.StreamStates[0] = new InOut<bool>(StreamStates[0].Inlet, StreamStates[0].Outlet);
        nCopy.StreamStates[1] = new InOut<bool>(StreamStates[1].Inlet, StreamStates[1].Outlet);
        // Only the first two entries of each side are copied. A shorter inner array throws.
        nCopy.Weights         = new int[][]
                                {
                                    new int[] { Weights[0][0], Weights[0][1] },
                                    new int[] { Weights[1][0], Weights[1][1] }
                                };
        nCopy.SectionIndex    = SectionIndex;
        nCopy.Scale           = Scale;
        nCopy.Counts          = new int[][]
                                {
                                    new int[] { Counts[0][0], Counts[0][1] },
                                    new int[] { Counts[1][0], Counts[1][1] }
                                };
        nCopy.AreaPairs       = AreaPairs;
        nCopy.Sections        = Sections;
        nCopy.Geometry        = Geometry;
        nCopy.Height          = CopyHelper.DeepCopy<Length>(Height);
        nCopy.Width           = CopyHelper.DeepCopy<Length>(Width);
        nCopy.IsLegacy        = IsLegacy;
        nCopy.Zone            = Zone;
        nCopy.IsSplit         = IsSplit;
        nCopy.Adjusters[0]    = Adjusters[0];
        nCopy.Adjusters[1]    = Adjusters[1];

        return nCopy;
    }

    /// <summary>
    ///     Gets the spacing factor based on the weights of both streams 
    /// </summary>
    /// <param name="nCs">
    ///     <see cref="HeatExchangerModel3"/>
    /// </param>
    /// <returns>
    ///     double, the calculated value 
    /// </returns>
    internal static double ComputeSpacingFactor(HeatExchangerModel3 nCs)
    {
        var nModelType = nCs.ResolveModelType();
        // Pure counterflow units and deferred models always use a factor of 1.
        if (nModelType == FamilyKind.PureCounterflow || nCs.IsDeferred)
        {
            return 1.0;
        }

        const double nHeatTransferFactor = 0.9;
        double nTotalResistances;
        if (nCs.CalcMethod == CalcMethods.Normal)
        {
            // InletOutlet uses twice the smaller of the two sides' first weights. Other methods
            // add all four weights.
            nTotalResistances = Math.Min(nCs.Weights[0][0], nCs.Weights[1][0]) * 2;
        }
        else
        {
            nTotalResistances = nCs.Weights[0][1] + nCs.Weights[0][0] + 
                                nCs.Weights[1][1] + nCs.Weights[1][0];
        }
        
        // Totals below 4 mean no reduction. Example: a total of 6 gives 1 − 0.9/6 = 0.85, and the
        // lowest possible result is 0.775, at a total of 4.
        if (nTotalResistances < 4)
        {
            return 1.0;
        }
        
        return 1.0 - nHeatTransferFactor / nTotalResistances;
    }
    
    /// <summary>
    ///     Gets the pressure on one side in <see cref="Pressure"/> units.
    /// </summary>
    /// <param name="nCst">
    ///     <see cref="HeatExchangerModel3"/>
    /// </param>
    /// <param name="nWhichSide">
    ///     integer indicating the side
    /// </param>
    /// <param name="nOther">
    ///     <see cref="Pressure"/> array
    /// </param>
    /// <returns>
    ///     <see cref="Pressure"/>, the calculated value 
    /// </returns>
    internal static Pressure ComputePressure(HeatExchangerModel3 nCst, int nWhichSide, Pressure[] nOther)
    {
        double nCalcPx;
        switch (nCst.CalcMethod)
        {
            case CalcMethods.Normal:
                // InletOutlet returns a count-weighted sum, not a mean, in the units of the given
                // pressures.
                return nOther[0] * nCst.Counts[nWhichSide][0] + 
                          nOther[1] * nCst.Counts[nWhichSide][1];
            default:
                var nPressureCrcOth = new double[2];
                nPressureCrcOth[0] = nOther[0].Convert(PressureType.KilopascalsAbsolute);
                nPressureCrcOth[1] = nOther[1].Convert(PressureType.KilopascalsAbsolute);

                // Other methods take the weighted mean in kPa absolute and scale it by the side's
                // first count only. Example: 100 and 200 kPa with weights {1,1} and a count of 2
                // give 300 kPa. Zero weights give NaN.
                nCalcPx = WeightedMeanAlternate(nPressureCrcOth, 
                                 nCst.Weights[nWhichSide]);
                break;
        }
        
        return new Pressure(PressureType.KilopascalsAbsolute, 
            nCalcPx * nCst.Counts[nWhichSide][0]);
    }
    
    /// <summary>
    ///     Gets the calculated value that is represented by the counts or weights,
    ///     calculation method and an inlet and outlet value of a process stream  
    /// </summary>
    /// <param name="nCs">
    ///     <see cref="HeatExchangerModel3"/>
    /// </param>
    /// <param name="nWhichSide">
    ///     int 
    /// </param>
    /// <param name="nRatios">
    ///     params double
    /// </param>
    /// <returns>
    ///     double, the calculated value 
    /// </returns>
    internal static double ComputeWeightedValue(HeatExchangerModel3 nCs, int nWhichSide, params double[] nRatios)
    {
        if (nCs.IsDeferred)
        {
            return nRatios[0];
        }

        // If no values are passed, nRatios[0] throws IndexOutOfRangeException, in the deferred
        // branch as well.
        return nCs.CalcMethod == CalcMethods.Normal ? WeightedMean(nRatios, nCs.Counts[nWhichSide]) : 
                                                           WeightedMeanAlternate(nRatios, nCs.Weights[nWhichSide]);
    }
    
    /// <summary>
    ///     Gets the weighted mean of an inlet and outlet value from a process stream 
    /// </summary>
    /// <param name="nRatios">
    ///     array of double
    /// </param>
    /// <param name="nNumPasses">
    ///     array of int
    /// </param>
    /// <returns>
    ///     double, the calculated value 
    /// </returns>
    internal static double WeightedMean(double[] nRatios, int[] nNumPasses)
    {
        // The numerator is double, so a zero weight sum gives NaN or infinity rather than an
        // exception. Example: values {2, 4} with weights {1, 3} give (2 + 12) / 4 = 3.5.
        return (nRatios[0] * nNumPasses[0] + nRatios[1] * nNumPasses[1]) / (nNumPasses[0] + nNumPasses[1]);
    }

    /// <summary>
    ///     Gets the weighted mean of a provided array of values 
    ///     from a process stream 
    /// </summary>
    /// <param name="nRatios">
    ///     array of double
    /// </param>
    /// <param name="nNumPasses">
    ///     array of int
    /// </param>
    /// <returns>
    ///     double, the calculated value 
    /// </returns>
    internal static double WeightedMeanAlternate(double[] nRatios, int[] nNumPasses)
    {
        return (nRatios[0] * nNumPasses[0] + nRatios[1] * nNumPasses[1]) / (nNumPasses[0] + nNumPasses[1]);
    }

    /// <summary>
    ///     Gets a <see cref="HeatExchangerModel3"/> instance of a <see cref="BaseExchanger"/> instance
    /// </summary>
    /// <param name="nInputs">
    ///     <see cref="BaseExchanger"/>
    /// </param>
    /// <param name="nSectionIndex">
    ///     the section index
    /// </param>
    /// <param name="nStreamStates">
    ///     inlet and outlet states of both streams
    /// </param>
    /// <param name="nCounts">
    ///     counts array struct
    /// </param>
    /// <param name="nWeights">
    ///     weights array struct 
    /// </param>
    /// <param name="nScale">
    ///     the scale
    /// </param>
    /// <returns>
    ///     <see cref="HeatExchangerModel3"/> instance
    /// </returns>
    internal static HeatExchangerModel3 FromSource(BaseExchanger nInputs, int nSectionIndex, InOut<bool>[] nStreamStates, 
                                                   int[][] nCounts, int[][] nWeights, int nScale = 1)
    {
        // The caller's arrays and objects are stored by reference, so later changes by the caller
        // show up in this model. Diameter, Capacity, Adjusters and IsMirrored keep the constructor
        // values.
        var nCst = new HeatExchangerModel3();
        nCst.CalcMethod        = nInputs.CalcMethod;
        nCst.Cells             = nInputs.Cells;
        nCst.Height            = nInputs.Height;
        nCst.Width             = nInputs.Width;
        nCst.IsLegacy          = nInputs.IsArchived;
        nCst.IsInsulated       = nInputs.IsBatchRun;
        nCst.ZoneEnabled       = nInputs.ActiveFlags;
        nCst.IsRetrofit        = nInputs.IsDryRun;
        nCst.IsDeferred        = nInputs.IsLocked;
        nCst.ModelVariant      = nInputs.Variant;
        nCst.FamilyCode        = nInputs.FamilyCode;
        nCst.IsExtended        = nInputs.IsExtended;
        nCst.StreamStates      = nStreamStates;
        nCst.Weights           = nWeights;
        nCst.SectionIndex      = nSectionIndex;
        nCst.Scale             = nScale;
        nCst.Counts            = nCounts;
        nCst.AreaPairs         = nInputs.AreaSlots;
        nCst.Sections          = nInputs.Elements;
        nCst.Geometry          = nInputs.CalcConfig;
        nCst.IsSplit           = nInputs.IsEnabled;
        nCst.Zone              = nInputs.Stage;
        nCst.Factor            = nInputs.Ratio;
        nCst.Depths            = nInputs.SpanLengths;
        nCst.Multiplicity      = nInputs.ItemCount;
        nCst.Widths            = nInputs.MinLengths;
        nCst.Lengths           = nInputs.MaxLengths;
        nCst.Thickness         = nInputs.DefaultLength;
        nCst.Heights           = nInputs.OffsetLengths;
        
        return nCst;
    }

    /// <summary>
    ///     Gets the total <see cref="Area"/> of the model
    /// </summary>
    /// <param name="nCs">
    ///     <see cref="HeatExchangerModel3"/> 
    /// </param>
    /// <returns>
    ///     <see cref="Area"/>
    /// </returns>
    internal static Area ComputeTotalArea(HeatExchangerModel3 nCs)
    {
        if (!nCs.IsDeferred)
        {
            var nCount = CountActiveCells(nCs);
            // Example: 5 active cells with a cross-section of 0.5 and Scale 2 give 5.0 in area
            // units.
            return (nCount * nCs.Geometry.CrossSection) * nCs.Scale;
        }
        
        // A deferred model ignores counts and weights. Its area is width × spacing per item, times
        // Multiplicity and Scale.
        return ((nCs.Geometry.Width * nCs.Geometry.Spacing) * nCs.Multiplicity) * nCs.Scale;
    }

    /// <summary>
    ///     Gets the number of active cells from the counts and weights of both streams
    /// </summary>
    /// <param name="nCs">
    ///     <see cref="HeatExchangerModel3"/> 
    /// </param>
    /// <returns>
    ///     integer value
    /// </returns>
    private static int CountActiveCells(HeatExchangerModel3 nCs)
    {
        int nShellSideCount, nTubeSideCount;
        switch (nCs.CalcMethod)
        {
            case CalcMethods.Normal:
                // Example for InletOutlet: Weights {2,1} and Counts {1,1} on both sides give 3 + 3
                // cells, which is 5 when mirrored.
                nTubeSideCount  = nCs.Weights[0][0] * nCs.Counts[0][0] + 
                                  nCs.Weights[0][1] * nCs.Counts[0][1];
                
                nShellSideCount = nCs.Weights[1][0] * nCs.Counts[1][0] + 
                                  nCs.Weights[1][1] * nCs.Counts[1][1];
                break;
            default:
                // Other methods add both weights and multiply by the first count only. The second
                // count is not used.
                nTubeSideCount  = (nCs.Weights[0][0] + nCs.Weights[0][1]) * 
                                   nCs.Counts[0][0];
                
                nShellSideCount = (nCs.Weights[1][0] + nCs.Weights[1][1]) * 
                                   nCs.Counts[1][0];
                break;
        }

        if(nCs.IsMirrored)
        {
            // With all counts or weights at zero, this returns −1.
            return nTubeSideCount + nShellSideCount - 1;
        }
        
        return nTubeSideCount + nShellSideCount;
    }

    /// <summary>
    ///     Gets the number of segments of the model
    /// </summary>
    /// <param name="nCs">
    ///     <see cref="HeatExchangerModel3"/>
    /// </param>
    /// <returns>
    ///     integer value
    /// </returns>
    private static int ComputeSegmentCount(HeatExchangerModel3 nCs)
    {
        int nResult;
        // Steps come from the total pass count of each side. They are added only when the model is
        // split.
        int nTubeRatios = TableSplitter.CountSteps(nCs.Counts[0].Sum(), nCs.Counts[1].Sum());
        
        // The segment count is always two more than the active cells.
        nResult = CountActiveCells(nCs) + 2;

        if (nCs.IsSplit)
        {
            return nResult + nTubeRatios;
        }

        return nResult;
    }
}
