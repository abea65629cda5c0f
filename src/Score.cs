/*
 * Tracks a running score along with best and last results.
 */
using System;
using UniRx;

[Serializable]
public class Score
{
	public IntReactiveProperty Current;
	public IntReactiveProperty Best;
	public IntReactiveProperty Last;

	private IDisposable _scoreHandler;

	public Score()
	{
		Current = new IntReactiveProperty();
		Best = new IntReactiveProperty();
		Last = new IntReactiveProperty();
	}

	public void StartScore()
	{
		// Each change of Current, starting with the value emitted on subscribe, raises it again
		// after Mult seconds of unscaled time, so counting continues until StopScore. Mult is read
		// once, here.
		_scoreHandler = Current
			.Delay(TimeSpan.FromSeconds(SetScoreMultiple.Instance.Mult), Scheduler.MainThreadIgnoreTimeScale)
			.Subscribe(_ =>
			{
				Current.Value++;
			});
	}

	public void StopScore()
	{
		_scoreHandler.Dispose();
		if (Current.Value > Best.Value)
		{
			Best.Value = Current.Value;
		}

		Last.Value = Current.Value;
	}

	public void ResetScore()
	{
		// Stopping first records Best and Last before Current is zeroed.
		StopScore();
		Current.Value = 0;
	}
}
