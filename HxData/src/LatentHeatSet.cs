/*
 * Holds three latent heats and the difference between the first two, either given up front or
 * computed by delegates on first read. Each getter checks its done flag, runs its delegate once,
 * and stores the result through the base property. Delta is derived from First and Second, so
 * reading it forces both of them to be calculated.
 */
using System;

using Measurements;

/// <summary>
/// Set of latent heats whose values are given or calculated on first use.
/// </summary>
internal sealed class LatentHeatSet : LatentHeatProfile
{
    private bool _thirdDone;
    private bool _deltaDone;
    private bool _firstDone;
    private bool _secondDone;
    private Func<LatentHeat> _thirdCalc;
    private Func<LatentHeat> _firstCalc;
    private Func<LatentHeat> _secondCalc;

    public LatentHeatSet(Func<LatentHeat> firstCalc, Func<LatentHeat> secondCalc, Func<LatentHeat> thirdCalc)
    {
        _thirdCalc = thirdCalc;
        _firstCalc = firstCalc;
        _secondCalc = secondCalc;
    }

    public LatentHeatSet(LatentHeat first, LatentHeat second, LatentHeat third)
    {
        First = first;
        Second = second;
        Third = third;
        // Values passed here go through the protected setters, and every flag is then set, so no
        // getter ever calls a delegate; the delegates stay null. For example, first 200 kJ/kg and
        // second 150 kJ/kg give a Delta of 50 kJ/kg.
        Delta = new LatentHeat(LatentHeatType.KJ_KG, Math.Abs(second.Convert(LatentHeatType.KJ_KG) - first.Convert(LatentHeatType.KJ_KG)));
        _thirdDone = true;
        _deltaDone = true;
        _firstDone = true;
        _secondDone = true;
    }

    public override LatentHeat Third
    {
        get
        {
            if (!_thirdDone)
            {
                base.Third = _thirdCalc();
                _thirdDone = true;
            }
            return base.Third;
        }
        protected set { base.Third = value; }
    }

    public override LatentHeat Delta
    {
        get
        {
            if (!_deltaDone)
            {
                // The difference is taken as an absolute value in kJ/kg whatever the inputs'
                // units, so the order of First and Second does not change the result.
                base.Delta = new LatentHeat(LatentHeatType.KJ_KG, Math.Abs(Second.Convert(LatentHeatType.KJ_KG) - First.Convert(LatentHeatType.KJ_KG)));
                _deltaDone = true;
            }
            return base.Delta;
        }
        protected set { base.Delta = value; }
    }

    public override LatentHeat First
    {
        get
        {
            if (!_firstDone)
            {
                base.First = _firstCalc();
                _firstDone = true;
            }
            return base.First;
        }
        protected set { base.First = value; }
    }

    public override LatentHeat Second
    {
        get
        {
            if (!_secondDone)
            {
                base.Second = _secondCalc();
                _secondDone = true;
            }
            return base.Second;
        }
        protected set { base.Second = value; }
    }
}
