/*
 * Names a sealed List of ApplyEventArgs; each constructor only forwards to the base.
 */
using System.Collections.Generic;

internal sealed class ElementList : List<ApplyEventArgs>
{
    public ElementList()
    {
    }

    public ElementList(int capacity) : base(capacity)
    {
    }

    public ElementList(IEnumerable<ApplyEventArgs> items) : base(items)
    {
    }
}
