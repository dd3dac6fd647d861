/*
 * Defines the exceptions for hash failures: an abstract base that has the three standard
 * constructors, and two concrete kinds, format and verification, that callers can catch together
 * through the base.
 */
using System;

/// <summary>
/// Abstract, so only the derived kinds can be created, and catching this type covers both.
/// </summary>
public abstract class HashAlgorithmException : Exception {
	public HashAlgorithmException() {
	}

	public HashAlgorithmException(string message) : base(message) {
	}

	public HashAlgorithmException(string message, Exception inner) : base(message, inner) {
	}
}

public class HashFormatException : HashAlgorithmException {
	public HashFormatException() {
	}

	public HashFormatException(string message) : base(message) {
	}

	public HashFormatException(string message, Exception inner) : base(message, inner) {
	}
}

public class HashVerificationException : HashAlgorithmException {
	public HashVerificationException() {
	}

	public HashVerificationException(string message) : base(message) {
	}

	public HashVerificationException(string message, Exception inner) : base(message, inner) {
	}
}
