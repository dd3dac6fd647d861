/*
 * Reports a calculation-standard failure with kind ProcessCalcResponseFault, flagged fatal when
 * the failure may change results.
 */
using System;
using Measurements;

internal sealed class TemperatureException : MeasurementException
{
    /// <summary>
    /// Placeholders {3} and {4} take the arguments in swapped order, so the library file name comes
    /// before the stream ID in the message; a non-fatal error leaves {1} empty.
    /// </summary>
    public TemperatureException(string calcStandardName, bool mayChangeResults, Temperature calcTemp, string outputStreamID, string calcLibraryFileName) : base(String.Format("The calculation standard '{0}' reported an error {1} calculating input stream {2} in release {4}: {3}", calcStandardName, mayChangeResults ? "that may invalidate results" : "", calcTemp, outputStreamID, calcLibraryFileName), ErrorCode.ProcessCalcResponseFault)
    {
        IsFatal = mayChangeResults;
    }

    /// <summary>Indicates whether this error may invalidate or greatly affect the numerical results</summary>
    public bool IsFatal { get; private set; }
}
