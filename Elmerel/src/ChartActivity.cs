/*
 * Shows the anime release chart: after checking for a stored login, it fetches the chart with the
 * session id and hands it to chartListAdapter in a vertical list.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Elmerel.Core;

namespace Elmerel
{
	/// <summary>
	/// The release chart: the coming episodes by day, each with a count-down to its release.
	/// </summary>
	[Activity(Label = "", Theme = "@style/Theme.AppCompat.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
	public class ChartActivity : Activity
	{
		APICall api = new APICall();

		protected async override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.Chart);
			List<string> login = new Configuration().GetUserLogin();
			// An empty login list means no one is signed in, so the login screen opens and this
			// activity finishes before any request.
			if (login.Count == 0)
			{
				StartActivity(typeof(LoginActivity));
				Finish();
				return;
			}
			Chart chart = await api.GetChartMangaAnime(login[2], "anime");
			var recyclerView = FindViewById<RecyclerView>(Resource.Id.chartList);
			recyclerView.SetLayoutManager(new LinearLayoutManager(this));
			recyclerView.SetAdapter(new chartListAdapter(this, chart, "anime"));
		}
	}
}
