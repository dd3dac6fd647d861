namespace HxRemoting
{
    /// <summary>
    /// Enumeration of File Update States 
    /// </summary>
    public enum FileState
    {
        /// <summary>
        /// Holder when not updating
        /// </summary>
        None,
        /// <summary>
        /// Copying the file to the local machine, used only for updates during startup
        /// </summary>
        Copy,
        /// <summary>
        /// Deleting the file from the local machine, used only for updates during startup
        /// </summary>
        Delete
    }
}
