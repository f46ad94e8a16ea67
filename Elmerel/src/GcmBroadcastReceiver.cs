namespace Elmerel
{
	/// <summary>
	/// The push service's sender ids that the app registers with.
	/// </summary>
	public class GcmBroadcastReceiver
	{
		public static string[] SENDER_IDS = new string[] { "YOUR_SENDER_ID" };
	}
}
