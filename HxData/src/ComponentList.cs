using System.Collections.Generic;

/// <summary>
/// The selectable items of one or more component groups.
/// </summary>
public class ComponentList : List<ISelectable>
{
    public ComponentList()
    {
    }

    public ComponentList(IEnumerable<ISelectable> items)
        : base(items)
    {
    }
}
