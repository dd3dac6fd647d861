/*
 * Pairs a run type with an untyped payload, both fixed at construction.
 */
using Microsoft.VisualBasic;

internal sealed class RunInfo
{
    private Common.RunType _kind;
    private object _payload;

    public RunInfo(Common.RunType annKind, object aobjPayload)
    {
        this.Kind = annKind;
        this.Payload = aobjPayload;
    }

    public Common.RunType Kind
    {
        get
        {
            return this._kind;
        }
        private set
        {
            this._kind = value;
        }
    }

    /// <summary>
    /// Typed object, so readers must cast it. Nothing here checks that the payload matches Kind,
    /// and null is accepted.
    /// </summary>
    public object Payload
    {
        get
        {
            return this._payload;
        }
        private set
        {
            this._payload = value;
        }
    }
}
