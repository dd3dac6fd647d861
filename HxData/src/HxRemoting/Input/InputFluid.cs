/*
 * Describes a fluid by its name and flags, its concentration range, and an array of property rows.
 * A numeric state field is exposed again as a CustomFluidState value.
 */
using System;

namespace HxRemoting.Input 
{
    [Serializable]
	public class InputFluid
    {
		public InputFluid()
		{
            // Only isCustomFluid gets an explicit default. The nullable fields and properties
            // start null, and fluidState starts at 0.
            isCustomFluid = false;
        }

        public bool isCustomFluid;
        public int? isSinglePhaseFluid;
        public double? minConcentration;
        public double? maxConcentration;
		public string fluidName;
		public int? isGas;
		public int? fluidAccessLevel;
		public string comment;
		public string userName;
        public int? fluidId;
        public InputFluidProperty[] properties;

        public int fluidState;

        /// <summary>
        /// This is a plain cast with no range check. Any stored int comes through, including values
        /// the enum does not define.
        /// </summary>
        public CustomFluidState FluidState { get { return (CustomFluidState)fluidState; } }
	}
}
