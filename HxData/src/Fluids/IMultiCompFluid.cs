using System.Collections.Generic;
using Measurements;
using HxRemoting.Input;

namespace Fluids
{
    /// <summary>
    /// Fluids with more than one component.
    /// </summary>
    public interface IMultiCompFluid :IVaporFractionConverter, IFluid
    {
        #region Properties
        /// <summary>
        /// Gets the total weight composition of the fluid.
        /// </summary>
        double TotalComposition
        {
            // Get-only here, so code holding only this interface can read but never assign the
            // value.
            get;
        }
        /// <summary>
        /// Gets a collection of type Component.
        /// The collection is used by a fluid to prep, hold, and retaining component related data.
        /// </summary>
        List<Component> Components
        {
            // The type is List, so the contract itself does not stop a caller from adding or
            // removing components.
            get;
        }

        /// <summary>
        /// Gets a read-only collection of type ComponentSpecs,
        /// a class which pertains to those component properties, 
        /// which are not unique between a liquid or vapor phase of existence for given component. 
        /// </summary>
        List<ComponentSpecs> ComponentSpecs
        {
            // Also typed as List, so nothing in this signature enforces read-only access to the
            // specs.
            get;
        }

        ///<summary>
        /// Gets true to represent the validity of liquid properties. False indicates that adjustment
        /// of liquid properties may benefit overall thermal related calculations and results.
        /// </summary>
        bool IsLiquidPropsValid
        {
            get;
        }
        /// <summary>
        /// Gets a true to represent the validity of vapor properties. False indicates that adjustment
        /// of vapor properties will benefit overall thermal related calculations and results.
        /// </summary>
        bool IsVaporPropsValid
        {
            get;
        }

        /// <summary>
        /// Gets true if the vapor quality decision between liquid and vapor phases is determined by 
        /// molar base compositional data, false if mass base compositional data in use.
        /// </summary>
        bool IsMolarVaporQuality
        {
            get;
        }

        /// <summary>
        /// Gets the name of the package which has been the source and drive for  property adjustment.
        /// </summary>
        string LiquidPackageName
        {
            get;
        }

        /// <summary>
        /// Gets the name of the package which has been the source and drive for  property adjustment.
        /// </summary>
        string VaporPackageName
        {
            get;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Retrieves a MultiComponentFluid2, for serialization purposes.
        /// </summary>
        /// <returns></returns>
        MultiComponentFluid2 GetSerializableFluid();
        #endregion
    }
}
