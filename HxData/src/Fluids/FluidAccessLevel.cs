namespace Fluids
{
    /// <summary>
    /// Represents different access levels for global, user defined, and run based fluids.
    /// </summary>
    public enum FluidAccessLevel
    {
        /// <summary>
        /// Internal fluids available to all users.
        /// </summary>
        Global = 1,
        /// <summary>
        /// User defined fluids.
        /// </summary>
        User = 2,
        /// <summary>
        /// Runtime type fluid which is not persisted but used for the duration of the program run only.
        /// </summary>
        Run = 3
    }
}
