/// <summary>
/// 評価結果で用いられるデータ
/// </summary>

internal sealed class SessionState
{
	private HeatExchangerModel preferences;
	private HeatExchangerModel3 historyLog;
	private Calculation chatHistory;
	private Common.AnswerType answerMode;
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
			return preferences;
		}
		set
		{
			preferences = value;
		}
	}
	public HeatExchangerModel3 HistoryLog
	{
		get
		{
			return historyLog;
		}
		set
		{
			historyLog = value;
		}
	}
	public Calculation ChatHistory
	{
		get
		{
			return chatHistory;
		}
		set
		{
			chatHistory = value;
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
