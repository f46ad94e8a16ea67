/*
 * Shows the series of one season in a two-column grid. Section, season and year come from the
 * intent, the title reads season then year, and the list is fetched with the session id.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Widget;
using Elmerel.Core;

namespace Elmerel
{
	/// <summary>
	/// The series of one season of one year.
	/// </summary>
	[Activity(Label = "", Theme = "@style/Theme.AppCompat.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
	public class SeasonsDetailsActivity : Activity
	{
		APICall api = new APICall();

		protected async override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.SeasonsDetails);
			List<string> login = new Configuration().GetUserLogin();
			if (login.Count == 0)
			{
				StartActivity(typeof(LoginActivity));
				Finish();
				return;
			}
			string section = Intent.GetStringExtra("section");
			string season = Intent.GetStringExtra("season");
			string year = Intent.GetStringExtra("year");
			FindViewById<TextView>(Resource.Id.txtTitle).Text = season + " " + year;

			// The section is lower-cased for the request but passed to the adapter as received.
			MangaAnimeState series = await api.GetSeasonsDetail(login[2], section.ToLower(), season, year);
			var recyclerView = FindViewById<RecyclerView>(Resource.Id.seasonList);
			recyclerView.SetLayoutManager(new GridLayoutManager(this, 2));
			// Width in density-independent pixels, passed to SeasonsDetailsAdapter; 1080 pixels at
			// density 3 give 360.
			int width = (int)(Resources.DisplayMetrics.WidthPixels / Resources.DisplayMetrics.Density);
			recyclerView.SetAdapter(new SeasonsDetailsAdapter(this, series, width, section));
		}
	}
}
