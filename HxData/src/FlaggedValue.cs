/// <summary>
/// Read-only pair of an integer and a boolean, both fixed by the constructor and exposed through
/// getters only.
/// </summary>
internal struct FlaggedValue
{
    int MyValue;
    bool MyFlag;

    public FlaggedValue(int value, bool flag)
    {
        MyValue = value;
        MyFlag = flag;
    }

    public int Value
    {
        get
        {
            return MyValue;
        }
    }

    public bool Flag
    {
        get
        {
            return MyFlag;
        }
    }
}
