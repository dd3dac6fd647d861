namespace HxRemoting.Input
{
    /// <summary>
	/// Enumeration of types of user defined custom fluid states
	/// </summary>
	public enum CustomFluidState 
    {
		/// <summary>
		/// Added user-defined custom fluid
		/// </summary>
		Added, 
		/// <summary>
		/// Deleted user-defined custom fluid
		/// </summary>
		Deleted, 
		/// <summary>
		/// Modified user-defined custom fluid
		/// </summary>
		Modified, 
		/// <summary>
		/// Unchanged user-defined custom fluid (used for comparisons)
		/// </summary>
		Unchanged
	}
}
