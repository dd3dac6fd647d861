/*
 * Extension methods on AreaCategory: a usability check, and a text note for several of its
 * members.
 */
using Measurements;

public static class StateExtensions
{
	public static bool IsUsable( this AreaCategory category )
	{
		// Both none and none1 count as unusable, although GetLabel still returns a note for none1.
		return category != AreaCategory.none && category != AreaCategory.none1;
	}

	public static string GetLabel( this AreaCategory category )
	{
		switch( category )
		{
			case AreaCategory.none1 : return "Only tube begins to freeze";
			case AreaCategory.none2 : return "Take blockage factor = 0.5";
			case AreaCategory.none3 : return "Add 25% to answer";
			case AreaCategory.none4 : return "Take htc = 1.224 * htc Churchill (UTF 1999 v43 n10 p340)";
			case AreaCategory.none5 : return "Take htc = 0.931 * htc Churchill (UTF 1999 v43 n10 p340)";
			case AreaCategory.none6 : return "Take htc = 1.205 * htc Churchill (UTF 1999 v43 n10 p340)";
			default : return string.Empty;
		}
	}
}
