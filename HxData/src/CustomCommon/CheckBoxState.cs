using System;

namespace CustomCommon
{
    /// <summary>
    /// Indeterminate (3) equals Unchecked | Checked and IndeterminateDisabled (24) equals
    /// UncheckedDisabled | CheckedDisabled, so HasFlag(Checked) is also true for Indeterminate;
    /// compare with == to tell them apart.
    /// </summary>
    [Flags]
    /// <summary>
    /// Used for TriStateCheckBox
    /// </summary>
    public enum CheckBoxState
    {
        /// <summary>
        /// Normal unchecked status for a TriStateCheckBox
        /// </summary>
        Unchecked = 1,
        /// <summary>
        /// Normal checked status for a TriStateCheckBox.
        /// </summary>
        Checked = 2,
        /// <summary>
        /// Used by TriStateCheckBox. It represents that fields within the group 
        /// controlled by a tri-state check box are neither all false nor all true.
        /// </summary>
        Indeterminate = 3,
        /// <summary>
        /// Used by TriStateCheckBox. It is an unchecked and disabled state.
        /// </summary>
        UncheckedDisabled = 8,
        /// <summary>
        /// Used by TriStateCheckBox. It is a checked and disabled state.
        /// </summary>
        CheckedDisabled = 16,
        /// <summary>
        /// Used by TriStateCheckBox. It is an Indeterminate and disabled state.
        /// </summary>
        IndeterminateDisabled = 24
    }
}
