/// <summary>
/// Holds the working state of a single calculation.
/// </summary>
internal sealed class ComputationState
{
	public string Name;
	public short Code;
	public double MinValue;
	public double MaxValue;
	public bool IsValid;
	public bool IsConverged;
	public double Tolerance;
	public double StepSize;
	public int Iterations;
	public double Bound;

	public int[] Indices = new int[4];
	/// <summary>
	/// Only the outer arrays are allocated here; each of the four rows stays null until assigned.
	/// </summary>
	public double[][] Coefficients = new double[4][];
	public double[][] Derivatives = new double[4][];

	public ComputationState()
	{
		// Bound starts at -1 rather than the default 0.
		Bound = -1d;
	}
}
