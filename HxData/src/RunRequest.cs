/// <summary>
/// Pairs a Common.RunType with an arbitrary payload object; the constructor writes both fields
/// directly, and outside code can only read them.
/// </summary>
internal sealed class RunRequest
{
    Common.RunType MyRunType;
    object MyRunObject;

    public RunRequest(Common.RunType t, object o)
    {
        this.MyRunType = t;
        this.MyRunObject = o;
    }

    public Common.RunType Mode
    {
        get
        {
            return MyRunType;
        }
        private set
        {
            MyRunType = value;
        }
    }

    public object Payload
    {
        get
        {
            return MyRunObject;
        }
        private set
        {
            MyRunObject = value;
        }
    }
}
