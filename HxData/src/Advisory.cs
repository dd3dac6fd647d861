/*
 * Holds one sizing advisory, made of a kind, two sizes and a forced flag, and turns it into
 * display text. It also converts to and from LimitCondition using the fixed order of limitKinds.
 * SolveArea builds these from the measurement height and depth in whole inches and sets them as
 * SizingResult.Notice. Only the constructor assigns the fields, so an instance does not change
 * once built.
 */
using System;

public class Advisory
{
	/// <summary>
	/// The numeric values are not used for LimitCondition; that mapping goes only through each
	/// kind's position in limitKinds.
	/// </summary>
	public enum AdvisoryKind
	{
		Nominal = 0,
		BelowMinimum = 1,
		AboveMaximum = 2,
		Empty = 3,
		Warning = 4,
		Critical = 5,
		Failure = 6
	}

	private double primarySize;

	private double secondarySize;

	private AdvisoryKind kind;

	private bool isForced;

	private double PrimarySize
	{
		get
		{
			return primarySize;
		}
		set
		{
			primarySize = value;
		}
	}

	private double SecondarySize
	{
		get
		{
			return secondarySize;
		}
		set
		{
			secondarySize = value;
		}
	}

	private AdvisoryKind Kind
	{
		get
		{
			return kind;
		}
		set
		{
			kind = value;
		}
	}

	private bool IsForced
	{
		get
		{
			return isForced;
		}
		set
		{
			isForced = value;
		}
	}

	public string Description => ToString();

	public Advisory(AdvisoryKind kind, double primarySize, double secondarySize, bool isForced)
	{
		PrimarySize = primarySize;
		SecondarySize = secondarySize;
		Kind = kind;
		IsForced = isForced;
	}

	/// <summary>
	/// Each kind picks its own format text, and the forced flag picks one of two further texts
	/// passed as the last argument. AboveMaximum passes only PrimarySize and Empty only
	/// SecondarySize, so those format texts get two arguments instead of three. A value outside the
	/// enum, for example a cast int, gives an empty string.
	/// </summary>
	public override string ToString()
	{
		switch (Kind)
		{
		case AdvisoryKind.Nominal:
			return string.Format(StringTable.GetText2(92102), PrimarySize, SecondarySize, (!IsForced) ? StringTable.GetText2(92171) : StringTable.GetText2(47691));
		case AdvisoryKind.BelowMinimum:
			return string.Format(StringTable.GetText2(92186), PrimarySize, SecondarySize, (!IsForced) ? StringTable.GetText2(92171) : StringTable.GetText2(47691));
		case AdvisoryKind.AboveMaximum:
			return string.Format(StringTable.GetText2(92268), PrimarySize, (!IsForced) ? StringTable.GetText2(92171) : StringTable.GetText2(47691));
		case AdvisoryKind.Empty:
			return string.Format(StringTable.GetText2(92341), SecondarySize, IsForced ? StringTable.GetText2(47691) : StringTable.GetText2(92171));
		case AdvisoryKind.Warning:
			return string.Format(StringTable.GetText2(92413), PrimarySize, SecondarySize, IsForced ? StringTable.GetText2(47691) : StringTable.GetText2(92171));
		case AdvisoryKind.Critical:
			return string.Format(StringTable.GetText2(92476), PrimarySize, SecondarySize, IsForced ? StringTable.GetText2(47691) : StringTable.GetText2(92171));
		case AdvisoryKind.Failure:
			return string.Format(StringTable.GetText2(92538), PrimarySize, SecondarySize, IsForced ? StringTable.GetText2(47691) : StringTable.GetText2(92171));
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// The platecoil sizing keeps its advisories as LimitConditions: a search's area, coefficient,
	/// pressure-drop and other failures (status 0, 1, 2 and 3, as SolveArea maps them) and a plate
	/// too high (primary size only) or too wide (both sizes) for the tank.
	/// </summary>
	private static readonly AdvisoryKind[] limitKinds = { AdvisoryKind.Nominal, AdvisoryKind.Warning, AdvisoryKind.Critical, AdvisoryKind.Failure, AdvisoryKind.AboveMaximum, AdvisoryKind.BelowMinimum };

	/// <summary>
	/// kind minus LimitKind.Area indexes limitKinds, so a kind below Area or more than five above
	/// it throws IndexOutOfRangeException.
	/// </summary>
	internal static Advisory FromLimit(LimitCondition.LimitKind kind, double primarySize, double secondarySize, bool isForced)
	{
		return new Advisory(limitKinds[kind - LimitCondition.LimitKind.Area], primarySize, secondarySize, isForced);
	}

	/// <summary>
	/// This reverses FromLimit by adding the kind's position in limitKinds back to Area. Empty is
	/// the one kind missing from the array, so IndexOf returns -1 and Empty maps to
	/// LimitKind.Other.
	/// </summary>
	internal LimitCondition ToLimit()
	{
		int index = Array.IndexOf(limitKinds, Kind);
		return new LimitCondition(index < 0 ? LimitCondition.LimitKind.Other : LimitCondition.LimitKind.Area + index, PrimarySize, SecondarySize, IsForced);
	}
}
