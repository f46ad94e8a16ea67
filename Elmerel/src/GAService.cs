using Android.Content;
using Android.Gms.Analytics;

namespace Elmerel
{
	/// <summary>
	/// The app's one analytics tracker: pages are reported by name.
	/// </summary>
	public class GAService
	{
		const string TrackingId = "YOUR_TRACKING_ID";
		static GAService instance;
		Tracker tracker;

		public static GAService GetGASInstance()
		{
			if (instance == null)
			{
				instance = new GAService();
			}
			return instance;
		}

		public void Initialize(Context context)
		{
			tracker = GoogleAnalytics.GetInstance(context).NewTracker(TrackingId);
		}

		/// <summary>
		/// Pages seen before Initialize are not reported.
		/// </summary>
		public void Track_App_Page(string page)
		{
			if (tracker == null)
			{
				return;
			}
			tracker.SetScreenName(page);
			tracker.Send(new HitBuilders.ScreenViewBuilder().Build());
		}
	}
}
