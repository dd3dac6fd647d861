using System;

/// <summary>
/// Raised when a segment solve ends with the streams' temperatures crossed: the colder outlet above
/// the hotter inlet, or the hotter outlet below the colder inlet.
/// </summary>
public class ConvergenceException : Exception
{
    public ConvergenceException()
    {
    }

    public ConvergenceException(string message)
        : base(message)
    {
    }
}

/// <summary>
/// Raised when a stream's outlet moves the wrong way for its side (a hot stream warming or a cold
/// one cooling). It is a CalculationException, as the plate rating's catch (CalcException) expects.
/// </summary>
public class InvalidStateException : CalculationException
{
}

/// <summary>
/// Raised when a calculation of the thermal solvers fails; the callers then fall back to another
/// solve or give up. It is a CalcException (fatal), as the runs that catch those expect.
/// </summary>
public class CalculationException : CalcException
{
    public CalculationException()
        : base(null)
    {
    }

    public CalculationException(string message)
        : base(message)
    {
    }
}

/// <summary>
/// Raised when a design cannot work, or when the user stops a sizing run.
/// </summary>
public class InvalidDesignException : CalculationException
{
    public InvalidDesignException()
    {
    }

    public InvalidDesignException(string message)
        : base(message)
    {
    }
}

/// <summary>
/// Raised when the cell-by-cell rating does not settle within its passes.
/// </summary>
public class ConvergenceException2 : CalculationException
{
}

/// <summary>
/// Raised when a fluid gives a negative viscosity.
/// </summary>
public class NegativeViscosityException : CalculationException
{
}

/// <summary>
/// Raised when a solve ends without a solution.
/// </summary>
public class NoSolutionException : Exception
{
}

/// <summary>
/// Raised when a fluid's properties cannot be had at the requested state.
/// </summary>
public class FluidPropertyException : Exception
{
    public FluidPropertyException(string message)
        : base(message)
    {
    }
}

/// <summary>
/// Raised when a fluid property falls below zero at a temperature: the fluid is then used below
/// the minimum of its range.
/// </summary>
public class PropertyRangeException : FluidPropertyException
{
    public PropertyRangeException(string fluidName, bool swapped, Measurements.Temperature temperature, string unit, string message)
        : base(message)
    {
        FluidName = fluidName;
        IsSwapped = swapped;
        Temperature = temperature;
        Unit = unit;
        IsMinimum = true;
    }

    public string FluidName { get; private set; }

    public bool IsSwapped { get; private set; }

    public Measurements.Temperature Temperature { get; private set; }

    public string Unit { get; private set; }

    public bool IsMinimum { get; private set; }
}

/// <summary>
/// Raised when a sizing run with free pass counts finds no candidate.
/// </summary>
public class NoCandidateException : CalcException
{
    public NoCandidateException(string message)
        : base(message)
    {
    }
}

/// <summary>
/// Raised when a sizing run with a fixed pass count finds no candidate.
/// </summary>
public class NoFixedPassCandidateException : CalcException
{
    public NoFixedPassCandidateException(string message)
        : base(message)
    {
    }
}
