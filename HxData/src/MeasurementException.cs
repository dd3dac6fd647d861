/*
 * Carries an ErrorCode alongside the usual message and inner exception, so callers can catch one
 * base type and branch on Kind to tell failures apart.
 */
using System;

/// <summary>Exception base class</summary>
public class MeasurementException : Exception
{
    /// <summary>The kind of the exception</summary>
    ErrorCode _Kind;

    public MeasurementException() : base() { }
    public MeasurementException(string message) : base(message) { }
    public MeasurementException(string message, Exception inner) : base(message, inner) { }

    /// <summary>
    /// Constructors that take no ErrorCode leave the kind at its default value.
    /// </summary>
    public MeasurementException(ErrorCode kind) { _Kind = kind; }
    public MeasurementException(string message, ErrorCode kind) : base(message) { _Kind = kind; }
    public MeasurementException(string message, Exception inner, ErrorCode kind) : base(message, inner) { _Kind = kind; }

    public ErrorCode Kind { get { return _Kind; } private set { _Kind = value; } }
}
