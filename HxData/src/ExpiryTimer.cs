/*
 * Checks a trial expiry against a timestamp read once from the install source and then advanced by
 * a stopwatch, so later checks need no second read of that source.
 */
using System;
using System.Diagnostics;

internal sealed class ExpiryTimer
{
	private InstallKeyLicense _config;
	private DateTime? _storedDate;
	private Stopwatch _stopwatch;

	public ExpiryTimer(InstallKeyLicense a)
	{
		_config = a;
		_storedDate = null;
		_stopwatch = new Stopwatch();
		return;
	}

	public bool IsStillValid()
	{
		if (_storedDate.HasValue == false)
		{
			_storedDate = _config.InstallSource.GetTimestamp();

			if (_stopwatch.IsRunning == true)
			{
				_stopwatch.Stop();
			}

			_stopwatch.Reset();
			_stopwatch.Start();
		}

		var storedDate = _storedDate.Value;
		var currentDate = storedDate.Add(_stopwatch.Elapsed);

		var now = _config.TrialExpires;
		// Compares dates only, so the result stays true through the expiry day itself and turns
		// false once the computed day passes it.
		var target = DateTime.Compare(now.Date, currentDate.Date);

		if (target < 0)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// The next IsStillValid call then rereads the timestamp and restarts the stopwatch from zero.
	/// </summary>
	public void Reset()
	{
		_storedDate = null;
		return;
	}
}
