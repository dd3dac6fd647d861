/*
 * Holds one row of fluid properties. Each double? value has its own EnumValue int companion, and a
 * numeric state field is also exposed as a CustomFluidState value.
 */
using System;

namespace HxRemoting.Input 
{
    [Serializable]
	public class InputFluidProperty
	{
        public InputFluidProperty()
        {
        }

        /// <summary>
        /// This casts propertyState directly, so an int outside the enum's defined values still
        /// converts without error.
        /// </summary>
        public CustomFluidState PropertyState { get { return (CustomFluidState)propertyState; } }

		#region Properties
        /// <summary>
        /// Temperature is stored alongside the other properties in the same row, with its own
        /// EnumValue.
        /// </summary>
        public double? density;
		public int?	densityEnumValue;
        public double? specificHeat;
		public int?	specificHeatEnumValue;
        public double? temperature;
		public int?	temperatureEnumValue;
        public double? thermalConductivity;
		public int?	thermalConductivityEnumValue;
        public double? viscosity;
		public int?	viscosityEnumValue;

		#endregion

        public int propertyState;
	}
}
