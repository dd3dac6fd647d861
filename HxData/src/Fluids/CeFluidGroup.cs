namespace Fluids
{
    /// <summary>
    /// Used for EU regional compliance
    /// </summary>
    public enum CeFluidGroup
    {
        /// <summary>
        /// Represents an unset state.
        /// </summary>
        NotSet,
        /// <summary>
        /// Used for CE compliance. Fluids which are categorized as dangerous.
        /// </summary>
        DangerousMedia,
        /// <summary>
        /// Used for CE compliance. Fluids which are categorized as not dangerous.
        /// </summary>
        NonDangerousMedia
    }
}
