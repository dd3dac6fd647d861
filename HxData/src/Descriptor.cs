using System;

/// <summary>
/// This holds the Dimension it was given, and Size returns that same value.
/// </summary>
public class ScaleHolder
{
	Dimension size;

	public ScaleHolder(Dimension size)
	{
		this.size = size;
	}

	public Dimension Size { get { return this.size; } }
}

public class Descriptor
{
	int index;
	ScaleHolder holder;

	/// <summary>The plate pack: its plate count and the plates' length.</summary>
	public Descriptor(int index, Dimension size)
	{
		this.index = index;
		this.holder = new ScaleHolder(size);
	}

	public int Index
	{
		get
		{
			return index;
		}
	}

	public ScaleHolder Holder { get { return holder; } }
}
