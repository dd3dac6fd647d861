/*
 * Holds three nullable ids and an option value for one model entry.
 */
using System;

namespace HxRemoting.Input {
    [Serializable]
	public class InputModel
	{
	    public int? modelCombId;
	    public int? inputModelId;
	    public int? optionBit;
	}
}
