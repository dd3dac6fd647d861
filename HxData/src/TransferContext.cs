/// <summary>
/// Holds a BaseExchanger origin and a HeatExchangerModel destination, both set once by the
/// constructor and read-only from outside the class.
/// </summary>
internal sealed class TransferContext
{
	#region Instance Variables

	private BaseExchanger origin;

	private HeatExchangerModel destination;
	#endregion

	#region Constructors

	/// <summary>
	/// Arguments are stored as given without null checks.
	/// </summary>
	public TransferContext(BaseExchanger origin, HeatExchangerModel destination)
	{
		Origin = origin;
		Destination = destination;
	}
	#endregion

	public BaseExchanger Origin { get { return origin; } private set { origin = value; } }
	public HeatExchangerModel Destination { get { return destination; } private set { destination = value; } }
}
