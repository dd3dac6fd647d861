/*
 * CalculateSpan returns a length from 2π(S² − (Pt − d0 − d1)²) / (4·Nt·(d0 + d1 + 2·Tbc)), with
 * every value converted to metres. S defaults to 2.4 m, or in the other overload is derived from
 * the pass count. The instance arrays Widths and Heights are not touched by these static methods.
 */
using System;
using System.Text;

using Measurements;

internal sealed class LengthCalculator
{
    private double[] widths;
    private double[] heights;

    public LengthCalculator()
    {

    }

    public double[] Widths
    {
        get => this.widths;
        set => this.widths = value;
    }

    public double[] Heights
    {
        get => this.heights;
        set => this.heights = value;
    }

    internal static Length CalculateSpan(Length[] PrTube, Length Pt, Length Tbc, Length BCut, int Nt, Length SBfit = null)
    {
        if (SBfit == null)
        {
            SBfit = new Length(LengthType.Meter, 2.4);
        }
        var wantedId = new double[2];
        wantedId[0] = PrTube[0].Convert(LengthType.Meter);
        wantedId[1] = PrTube[1].Convert(LengthType.Meter);
        var wanId = wantedId;
        double d2 = SBfit.Convert(LengthType.Meter);
        double a = Pt.Convert(LengthType.Meter);
        double num2 = Tbc.Convert(LengthType.Meter);
        BCut.Convert(LengthType.Meter);
        return new Length(LengthType.Meter, (6.283185307179586 * (Math.Pow(d2, 2.0) - Math.Pow(a - wanId[0] - wanId[1], 2.0))) / ((4 * Nt) * (wanId[0] + wanId[1] + (2.0 * num2))));
    }

    internal static Length CalculateSpan(Length[] PrTube, Length Pt, Length Tbc, Length BCut, int Nt, int TPass = 5)
    {
        // S = 2·(TPass + 0.5)·(d0 + d1 + 2·Tbc) + Pt; with the default TPass of 5 the factor is
        // 11.
        Length SBfit = ((2.0 * (TPass + 0.5) * (PrTube[0] + PrTube[1] + (2.0 * Tbc))) + Pt);
        return CalculateSpan(PrTube, Pt, Tbc, BCut, Nt, SBfit);
    }
}
