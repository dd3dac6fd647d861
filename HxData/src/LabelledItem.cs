/// <summary>
/// Pairs a display label with an EntryKind, and both are fixed at construction. ToString returns
/// the label unchanged, null included.
/// </summary>
public class LabelledItem
{
	private EntryKind parent;

	private string label;

	private int position;

	public EntryKind Parent
	{
		get
		{
			return parent;
		}
		private set
		{
			parent = value;
		}
	}

	public string Label
	{
		get
		{
			return label;
		}
		private set
		{
			label = value;
		}
	}

	public int Position
	{
		get
		{
			return position;
		}
		private set
		{
			position = value;
		}
	}

	public LabelledItem(EntryKind parent, string label)
	{
		Parent = parent;
		Label = label;
		// Position is the kind's underlying integer value.
		Position = (int)parent;
	}

	public override string ToString()
	{
		return Label;
	}
}
