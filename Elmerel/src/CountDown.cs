using Android.OS;

namespace Elmerel
{
	/// <summary>
	/// Counts down to a release: each tick reports the days, hours, minutes and seconds left.
	/// </summary>
	public class CountDown : CountDownTimer
	{
		public delegate void TickHandler(string days, string hours, string minutes, string seconds);

		public event TickHandler OnTickHandler;

		public CountDown(long millisInFuture, long countDownInterval) : base(millisInFuture, countDownInterval)
		{
		}

		public override void OnTick(long millisUntilFinished)
		{
			long seconds = millisUntilFinished / 1000;
			OnTickHandler?.Invoke((seconds / 86400).ToString("00"), (seconds / 3600 % 24).ToString("00"), (seconds / 60 % 60).ToString("00"), (seconds % 60).ToString("00"));
		}

		public override void OnFinish()
		{
			OnTickHandler?.Invoke("00", "00", "00", "00");
		}
	}
}
