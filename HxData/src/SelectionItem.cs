/*
 * Supplies a fixed two-choice list, with ids 0 and 1 and localized labels, optionally preceded by
 * a blank row with id -1, either as items or as label strings in the same order.
 */
using System.Collections.Generic;
using System.Windows.Forms;

public class SelectionItem
{
	int id;
	string label;

	public SelectionItem()
	{
	}

	public int Id
	{
		get { return id; }
		set { id = value; }
	}

	public string Label
	{
		get { return label; }
		set { label = value; }
	}

	/// <summary>
	/// Lets list controls display the label; the blank row shows as empty.
	/// </summary>
	public override string ToString()
	{
		return Label;
	}

	public static List<SelectionItem> BuildItemList(bool showBlankRow)
	{
		List<SelectionItem> items = new List<SelectionItem>();
		SelectionItem first = new SelectionItem();
		first.label = StringTable.getText(47124);
		first.id = 0;
		SelectionItem second = new SelectionItem();
		second.label = StringTable.getText(47120);
		second.id = 1;
		if (showBlankRow)
		{
			SelectionItem blank = new SelectionItem();
			blank.label = "";
			blank.id = -1;
			items.AddRange(new SelectionItem[] { blank, first, second });
		}
		else
		{
			items.AddRange(new SelectionItem[] { first, second });
		}
		return items;
	}

	public static List<string> GetLabelList(bool showBlankRow)
	{
		List<string> labels = new List<string>();
		if (showBlankRow)
		{
			labels.AddRange(new string[] { string.Empty, StringTable.getText(47124), StringTable.getText(47120) });
		}
		else
		{
			labels.AddRange(new string[] { StringTable.getText(47124), StringTable.getText(47120) });
		}
		return labels;
	}

	/// <summary>
	/// Only id 1 maps to the second label; any other id, including -1, gets the first label.
	/// </summary>
	public static string GetItemLabel(int itemId)
	{
		if (itemId == 1)
		{
			return StringTable.getText(47120);
		}
		return StringTable.getText(47124);
	}
}
