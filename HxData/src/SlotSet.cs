/// <summary>
/// Holds four FlangeSpec values in fixed, named positions, first through fourth. Each property
/// reads and writes its own backing field directly, with no checks, conversion or link between
/// positions, so a caller may leave any position at its default value or assign the same FlangeSpec
/// to several.
/// </summary>
public class SlotSet
{
    #region Fields

    private FlangeSpec _firstSlot;

    private FlangeSpec _secondSlot;

    private FlangeSpec _thirdSlot;

    private FlangeSpec _fourthSlot;

    #endregion Fields

    #region Properties

    public FlangeSpec FirstSlot
    {
        get
        {
            return _firstSlot;
        }
        set
        {
            _firstSlot = value;
        }
    }

    public FlangeSpec SecondSlot
    {
        get
        {
            return _secondSlot;
        }
        set
        {
            _secondSlot = value;
        }
    }

    public FlangeSpec ThirdSlot
    {
        get
        {
            return _thirdSlot;
        }
        set
        {
            _thirdSlot = value;
        }
    }

    public FlangeSpec FourthSlot
    {
        get
        {
            return _fourthSlot;
        }
        set
        {
            _fourthSlot = value;
        }
    }

    #endregion Properties
}
