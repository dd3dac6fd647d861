using System.Collections.Generic;
using Common;

/// <summary>
/// The sides offered in the batch drop-down's side box: each side with the text shown for it
/// (the box shows Value and returns Key).
/// </summary>
public class SideOptionList : List<KeyValuePair<HeatExchangerSide, string>>
{
}
