/// <summary>
/// Holds five values of one type plus a phase Kind; the two-value constructor fills the remaining
/// slots from the first or second value depending on that Kind, while the five-value constructor
/// stores all slots as given.
/// </summary>
public class ValueSet<T>
{
    #region fields

    private T _first;
    private T _second;
    private T _third;
    private T _fourth;
    private T _fifth;
    private Phase2 _kind;

    #endregion

    #region constructors and destructor

    /// <summary>
    /// Leaves all five slots at default with Kind TwoPhase.
    /// </summary>
    protected ValueSet()
    {
        Kind = Phase2.TwoPhase;
    }

    public ValueSet( T first, T second, Phase2 kind )
    {
        _first = first;
        _second = second;
        Kind = kind;

        // For Vapor, a set (x, y) becomes (x, y, y, default, y); for Liquid it becomes (x, y, x,
        // x, default); any other kind leaves the last three slots at default.
        if( kind == Phase2.Vapor )
        {
            _third = second;
            _fifth = second;
            _fourth = default( T );
        }
        else if( kind == Phase2.Liquid )
        {
            _third = first;
            _fourth = first;
            _fifth = default( T );
        }
    }

    public ValueSet( T first, T second, T third, T fourth, T fifth )
    {
        _first = first;
        _second = second;
        _third = third;
        _fourth = fourth;
        _fifth = fifth;
        Kind = Phase2.TwoPhase;
    }

    #endregion

    #region properties

    public Phase2 Kind
    {
        get
        {
            return _kind;
        }
        protected set
        {
            _kind = value;
        }
    }

    public virtual T First
    {
        get
        {
            return _first;
        }
    }

    public virtual T Second
    {
        get
        {
            return _second;
        }
    }

    public virtual T Third
    {
        get
        {
            return _third;
        }
    }

    public virtual T Fourth
    {
        get
        {
            return _fourth;
        }
    }

    public virtual T Fifth
    {
        get
        {
            return _fifth;
        }
    }

    #endregion
}
