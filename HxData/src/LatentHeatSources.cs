/*
 * Supplies start, peak and final latent heats and their difference, either fixed at construction
 * or computed on first read from delegates and then kept in the base profile. HeatDelta is derived
 * from StartHeat and PeakHeat, so reading it first can trigger both of their delegates.
 */
using Measurements;
using System;

internal sealed class LatentHeatSources : LatentHeatProfile
{
    #region fields

    /// <summary>
    /// Flags start false under the delegate constructor and true under the value constructor; a
    /// getter sets its flag only after the delegate returns, so a delegate that throws is called
    /// again on the next read.
    /// </summary>
    private bool finalHeat_hasvalue;
    private bool heatDelta_hasvalue;
    private bool startHeat_hasvalue;
    private bool peakHeat_hasvalue;
    private Func<LatentHeat> _finalHeatFunc;
    private Func<LatentHeat> _startHeatFunc;
    private Func<LatentHeat> _peakHeatFunc;

    #endregion

    #region constructors and destructor

    /// <summary>
    /// Stores the delegates without calling them; nothing is computed until a property is read.
    /// </summary>
    public LatentHeatSources( Func<LatentHeat> startHeatFunc, Func<LatentHeat> peakHeatFunc, Func<LatentHeat> finalHeatFunc )
    {
        _finalHeatFunc = finalHeatFunc;
        _peakHeatFunc = peakHeatFunc;
        _startHeatFunc = startHeatFunc;
    }

    public LatentHeatSources( LatentHeat startHeat, LatentHeat peakHeat, LatentHeat finalHeat )
    {
        StartHeat = startHeat;
        PeakHeat = peakHeat;
        FinalHeat = finalHeat;
        // Delta is the absolute gap in kJ/kg, so start 200 and peak 150 give 50, the same as start
        // 150 and peak 200; FinalHeat plays no part.
        HeatDelta = new LatentHeat(LatentHeatType.KJ_KG, Math.Abs(peakHeat.Convert(LatentHeatType.KJ_KG) - startHeat.Convert(LatentHeatType.KJ_KG)));

        finalHeat_hasvalue = true;
        heatDelta_hasvalue = true;
        startHeat_hasvalue = true;
        peakHeat_hasvalue = true;
    }

#endregion

    #region properties

    public override LatentHeat FinalHeat
    {
        get
        {
            if (!finalHeat_hasvalue)
            {
                base.FinalHeat = _finalHeatFunc();
                finalHeat_hasvalue = true;
            }

            return base.FinalHeat;
        }
        protected set
        {
            base.FinalHeat = value;
        }
    }

    public override LatentHeat HeatDelta
    {
        get
        {
            if (!heatDelta_hasvalue)
            {
                base.HeatDelta = new LatentHeat(LatentHeatType.KJ_KG, Math.Abs(PeakHeat.Convert(LatentHeatType.KJ_KG) - StartHeat.Convert(LatentHeatType.KJ_KG)));
                heatDelta_hasvalue = true;
            }

            return base.HeatDelta;
        }
        protected set
        {
            base.HeatDelta = value;
        }
    }

    public override LatentHeat StartHeat
    {
        get
        {
            if (!startHeat_hasvalue)
            {
                base.StartHeat = _startHeatFunc();
                startHeat_hasvalue = true;
            }

            return base.StartHeat;
        }
        protected set
        {
            base.StartHeat = value;
        }
    }

    public override LatentHeat PeakHeat
    {
        get
        {
            if (!peakHeat_hasvalue)
            {
                base.PeakHeat = _peakHeatFunc();
                peakHeat_hasvalue = true;
            }

            return base.PeakHeat;
        }
        protected set
        {
            base.PeakHeat = value;
        }
    }

#endregion
}
