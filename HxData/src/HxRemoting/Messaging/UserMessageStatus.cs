namespace HxRemoting.Messaging
{
	/// <summary>
	/// Enumeration of user message status states
	/// </summary>
	public enum UserMessageStatus
	{
		/// <summary>
		/// User message has been read
		/// </summary>
		Read,

		/// <summary>
		/// User message has not been read
		/// </summary>
		Unread
	}
}
