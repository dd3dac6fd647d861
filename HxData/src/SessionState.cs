/// <summary>
/// 評価結果で用いられるデータ
/// </summary>

internal sealed class SessionState
{
	private HeatExchangerModel exchanger;
	private HeatExchangerModel3 sizingModel;
	private Calculation calculation;
	private Common.AnswerType answerMode;
	/// <summary>
	/// Each member starts as a fresh instance and AnswerMode starts as NoSet, so a new session
	/// holds no null until a setter assigns one.
	/// </summary>
	internal SessionState()
	{
		Exchanger = new HeatExchangerModel();
		SizingModel = new HeatExchangerModel3();
		Calculation = new Calculation();
		AnswerMode = Common.AnswerType.NoSet;
	}

	public HeatExchangerModel Exchanger
	{
		get
		{
			return exchanger;
		}
		set
		{
			exchanger = value;
		}
	}
	public HeatExchangerModel3 SizingModel
	{
		get
		{
			return sizingModel;
		}
		set
		{
			sizingModel = value;
		}
	}
	public Calculation Calculation
	{
		get
		{
			return calculation;
		}
		set
		{
			calculation = value;
		}
	}
	public Common.AnswerType AnswerMode
	{
		get
		{
			return answerMode;
		}
		set
		{
			answerMode = value;
		}
	}
	/// <summary>
	/// Throws if Exchanger or SizingModel has been set to null.
	/// </summary>
	internal SessionState CopySession()
	{
		// Builds a new session, whose constructor objects are then replaced by the copied values.
		SessionState a = new SessionState();
		a.Exchanger = Exchanger.Clone();
		// Calculation is assigned rather than cloned, so unless it is a value type both sessions
		// refer to the same object.
		a.Calculation = Calculation;
		a.SizingModel = SizingModel.Clone();
		a.AnswerMode = AnswerMode;
		return a;
	}
}
