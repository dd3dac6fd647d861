// Moved from FluidRepository.cs, which stays out of the build as the other version of
// FluidRepository.2.cs.

public class FluidStateKey
{
	string _kedName;
	FluidPhase _kedState;

	public FluidStateKey(FluidPhase fluidState, string description)
	{
		_kedName = description;
		this.FluidState = fluidState;
	}

	public FluidPhase FluidState
	{
		get { return _kedState; }
		private set { _kedState = value; }
	}

	/// <summary>
	/// Only the state is compared and the description is ignored, so keys with different labels are
	/// equal. This matches GetHashCode.
	/// </summary>
	public override bool Equals(object obj)
	{
		var nafs = obj as FluidStateKey;
		if (nafs != null)
			return FluidState == (obj as FluidStateKey).FluidState;
		if (obj is FluidPhase)
			return FluidState == (FluidPhase)obj;
		return base.Equals(obj);
	}

	public override int GetHashCode()
	{
		return FluidState.GetHashCode();
	}

	public override string ToString()
	{
		return _kedName;
	}
}
