/// <summary>
/// 評価結果で用いられるデータ
/// </summary>

internal sealed class SessionState
{
	private HeatExchangerModel pgv;
	private HeatExchangerModel3 pgw;
	private Calculation pgx;
	private Common.AnswerType pgy;
	internal SessionState()
	{
		Preferences = new HeatExchangerModel();
		HistoryLog = new HeatExchangerModel3();
		ChatHistory = new Calculation();
		AnswerMode = Common.AnswerType.NoSet;
	}

	public HeatExchangerModel Preferences
	{
		get
		{
			return pgv;
		}
		set
		{
			pgv = value;
		}
	}
	public HeatExchangerModel3 HistoryLog
	{
		get
		{
			return pgw;
		}
		set
		{
			pgw = value;
		}
	}
	public Calculation ChatHistory
	{
		get
		{
			return pgx;
		}
		set
		{
			pgx = value;
		}
	}
	public Common.AnswerType AnswerMode
	{
		get
		{
			return pgy;
		}
		set
		{
			pgy = value;
		}
	}
	/// <summary>
	/// Throws if Preferences or HistoryLog has been set to null.
	/// </summary>
	internal SessionState CopySession()
	{
		SessionState a = new SessionState();
		a.Preferences = Preferences.Clone();
		// The calculation is shared, not cloned, so changes made to it through the copy also show
		// in this session.
		a.ChatHistory = ChatHistory;
		a.HistoryLog = HistoryLog.Clone();
		a.AnswerMode = AnswerMode;
		return a;
	}
}
