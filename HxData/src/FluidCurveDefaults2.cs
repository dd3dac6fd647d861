/*
 * Holds five values of one fluid property tied to a phase. The two-value forms fill in the rest
 * from the liquid (primary) or vapour (secondary) value: Liquid copies the primary into tertiary
 * and quaternary, and Vapor copies the secondary into tertiary and quinary. ValueSet keeps fixed
 * fields. LazyValueSet overrides the five virtual getters so that each value is computed by its
 * delegate on first read and then cached. Liquid, Vapor and Bulk read through those virtual
 * getters, so in a LazyValueSet they trigger the lazy calculations too.
 */
using System;

public class ValueSet<T0>
{
    /// <summary>
    /// Backing fields for the fixed values. LazyValueSet goes through the protected constructor and
    /// never writes them, so in that subclass they stay default(T0).
    /// </summary>
    private T0 _primary, _secondary, _tertiary, _quaternary, _quinary;
    private FluidPhase _phase;

    /// <summary>
    /// This constructor is for inheriting classes only.
    /// </summary>
    protected ValueSet()
    {
        // TwoPhase is only a starting value; the subclass constructors assign their own phase
        // afterwards.
        Phase = FluidPhase.TwoPhase;
    }

    /// <summary>
    /// Constructs a ValueSet from two values and the phase
    /// </summary>
    /// <param name="primary">First value</param>
    /// <param name="secondary">Second value</param>
    /// <param name="phase">Phase deciding which values follow from the given ones</param>
    public ValueSet(T0 primary, T0 secondary, FluidPhase phase)
    {
        _primary = primary;
        _secondary = secondary;
        Phase = phase;
        // With TwoPhase no case matches, so tertiary, quaternary and quinary stay default(T0). For
        // example, ValueSet(1.0, 2.0, Vapor) gives tertiary 2.0, quaternary 0.0 and quinary 2.0.
        switch (phase)
        {
            case FluidPhase.Vapor:
                _tertiary = secondary;
                _quinary = secondary;
                _quaternary = default(T0);
                break;
            case FluidPhase.Liquid:
                _tertiary = primary;
                _quaternary = primary;
                _quinary = default(T0);
                break;
        }
    }

    /// <summary>
    /// Constructs a ValueSet of specified values
    /// </summary>
    public ValueSet(T0 primary, T0 secondary, T0 tertiary, T0 quaternary, T0 quinary)
    {
        _primary = primary;
        _secondary = secondary;
        _tertiary = tertiary;
        Phase = FluidPhase.TwoPhase;
        _quinary = quinary;
        _quaternary = quaternary;
    }

    /// <summary>Phase of the ValueSet.</summary>
    public FluidPhase Phase
    {
        get { return _phase; }
        protected set { _phase = value; }
    }
    public virtual T0 Primary { get { return _primary; } }
    public virtual T0 Secondary { get { return _secondary; } }
    public virtual T0 Tertiary { get { return _tertiary; } }
    public virtual T0 Quaternary { get { return _quaternary; } }
    public virtual T0 Quinary { get { return _quinary; } }

    // The fluid dialogs' names: the liquid, vapour and bulk (two-phase) values.
    public T0 Liquid { get { return Primary; } }
    public T0 Vapor { get { return Secondary; } }
    public T0 Bulk { get { return Tertiary; } }
}

/// <summary>
/// ValueSet whose values are calculated by delegates on first use.
/// </summary>
public class LazyValueSet<T0> : ValueSet<T0>
{
    private bool _tertiaryDone;
    private bool _quaternaryDone;
    private bool _quinaryDone;
    private bool _primaryDone;
    private bool _secondaryDone;
    private Func<T0> _primaryCalc;
    private Func<T0> _secondaryCalc;
    private Func<T0> _tertiaryCalc;
    private Func<T0> _quaternaryCalc;
    private Func<T0> _quinaryCalc;
    private T0 _primaryValue;
    private T0 _secondaryValue;
    private T0 _tertiaryValue;
    private T0 _quaternaryValue;
    private T0 _quinaryValue;

    /// <summary>
    /// Only the primary and secondary delegates are set here. With TwoPhase, reading Tertiary
    /// yields default(T0) because no tertiary delegate is set.
    /// </summary>
    public LazyValueSet(Func<T0> primaryCalc, Func<T0> secondaryCalc, FluidPhase phase)
        : base()
    {
        _primaryCalc = primaryCalc;
        _secondaryCalc = secondaryCalc;
        Phase = phase;
    }

    public LazyValueSet(Func<T0> primaryCalc, Func<T0> secondaryCalc, Func<T0> tertiaryCalc, Func<T0> quaternaryCalc, Func<T0> quinaryCalc)
        : base()
    {
        _primaryCalc = primaryCalc;
        _secondaryCalc = secondaryCalc;
        _tertiaryCalc = tertiaryCalc;
        _quaternaryCalc = quaternaryCalc;
        _quinaryCalc = quinaryCalc;
        Phase = FluidPhase.TwoPhase;
    }

    public override T0 Tertiary
    {
        get
        {
            // Liquid and Vapor follow the same rule as the base two-value constructor by returning
            // Primary or Secondary, which run their own delegates if needed. Only TwoPhase ever
            // reaches the tertiary delegate.
            if (Phase == FluidPhase.Liquid)
                return Primary;
            if (Phase == FluidPhase.Vapor)
                return Secondary;
            // The done flag caches whatever the delegate returns, default values included. With no
            // delegate nothing is cached, and default(T0) is returned on every read.
            if (!_tertiaryDone && _tertiaryCalc != null)
            {
                _tertiaryValue = _tertiaryCalc();
                _tertiaryDone = true;
            }
            return _tertiaryValue;
        }
    }

    public override T0 Quaternary
    {
        get
        {
            if (Phase == FluidPhase.Liquid)
                return Primary;
            // In Vapor phase the three-delegate constructor leaves this delegate null, so the
            // result is default(T0), matching the base constructor's Vapor case.
            if (!_quaternaryDone && _quaternaryCalc != null)
            {
                _quaternaryValue = _quaternaryCalc();
                _quaternaryDone = true;
            }
            return _quaternaryValue;
        }
    }

    public override T0 Quinary
    {
        get
        {
            if (Phase == FluidPhase.Vapor)
                return Secondary;
            // In Liquid phase the delegate is null when built with a phase, so this returns
            // default(T0), as the base constructor does.
            if (!_quinaryDone && _quinaryCalc != null)
            {
                _quinaryValue = _quinaryCalc();
                _quinaryDone = true;
            }
            return _quinaryValue;
        }
    }

    public override T0 Primary
    {
        get
        {
            // This getter has no null check, so a primary delegate must be supplied before reading
            // Primary, Liquid, or Tertiary and Quaternary in Liquid phase.
            if (!_primaryDone)
            {
                _primaryValue = _primaryCalc();
                _primaryDone = true;
            }
            return _primaryValue;
        }
    }

    public override T0 Secondary
    {
        get
        {
            if (!_secondaryDone)
            {
                _secondaryValue = _secondaryCalc();
                _secondaryDone = true;
            }
            return _secondaryValue;
        }
    }
}
