/*
 * A checked list box that builds its own right-click menu when constructed, with one entry that
 * checks every item and one that unchecks every item, and offers a typed list of the checked
 * items.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

public class ContextCheckedListBox : CheckedListBox
{
    private ContextMenuStrip contextMenu;

    public ContextCheckedListBox()
    {
        InitializeContextMenu();
    }

    private void InitializeContextMenu()
    {
        contextMenu = new ContextMenuStrip();
        contextMenu.Items.Add(StringTable.tne(37105));
        contextMenu.Items.Add(StringTable.tne(37115));
        // Items are looked up by position, so index 0 is the first string added and index 1 the
        // second.
        contextMenu.Items[0].Click += CheckAll;
        contextMenu.Items[1].Click += UncheckAll;
        ContextMenuStrip = contextMenu;
    }

    private void UncheckAll(object sender, EventArgs e)
    {
        for (int index = 0, count = Items.Count; index < count; index++)
        {
            SetItemChecked(index, false);
        }
    }

    private void CheckAll(object sender, EventArgs e)
    {
        for (int index = 0, count = Items.Count; index < count; index++)
        {
            SetItemChecked(index, true);
        }
    }

    public List<T> GetCheckedItems<T>() where T : class
    {
        List<T> checkedItems = new List<T>();
        foreach (object item in CheckedItems)
        {
            // The `as` cast gives null for items that are not a T, so a null takes their place in
            // the list.
            checkedItems.Add(item as T);
        }
        return checkedItems;
    }
}
