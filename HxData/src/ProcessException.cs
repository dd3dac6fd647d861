using System;

/// <summary>
/// 	Represents a paticular type of error.
/// </summary>
public class ProcessException : Exception {
	/// <summary>
	/// 	Initializes a new instance of the <see cref="ProcessException"/> class.
	/// </summary>
	public ProcessException() {}

	/// <summary>
	/// 	Initializes a new instance of the <see cref="ProcessException"/> class.
	/// </summary>
	/// <param name="message"> The message value. </param>
	public ProcessException(string message) : base(message) {}

	/// <summary>
	/// Initializes a new instance of the <see cref="ProcessException"/> class.
	/// Defines an exception with an <paramref name="inner"/> exception.
	/// </summary>
	/// <param name="message"> The message of this <see cref="ProcessException"/>. </param>
	/// <param name="inner"> The inner exception. </param>
	public ProcessException(string message, Exception inner) : base(message, inner) {}
}

/// <summary>
/// 	Represents a paticular type of error.
/// </summary>
public class DefaultProcessException : ProcessException {
	/// <summary>
	/// 	Initializes a new instance of the <see cref="DefaultProcessException"/> class.
	/// </summary>
	public DefaultProcessException() : base(StringTable.tne(8242)) {}

	/// <summary>
	/// 	Initializes a new instance of the <see cref="DefaultProcessException"/> class.
	/// Defines a default exception.
	/// </summary>
	/// <param name="message"> The message value. </param>
	public DefaultProcessException(string message) : base(message) {}
}
