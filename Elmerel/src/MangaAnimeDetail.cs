/*
 * Shows one series and lets the user subscribe, unsubscribe or add it to their list. serieDetail
 * holds the last detail fetched. ShowDetail refreshes both that field and the screen, and the
 * button handlers read the field, so they rely on ShowDetail having finished once. After a
 * subscription change the detail is fetched again, so the button label follows the server's state.
 * Reviews load only after the first detail has been shown.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Widget;
using Elmerel.Core;
using Square.Picasso;

namespace Elmerel
{
	/// <summary>
	/// One series: its details, subscribe or unsubscribe, add it to the user's list, and its reviews.
	/// </summary>
	[Activity(Label = "", Theme = "@style/Theme.AppCompat.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
	public class MangaAnimeDetail : Activity
	{
		APICall api = new APICall();
		string session_id, user_id, serie_id, section;
		MangaAnimeInfo serieDetail;

		protected async override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.MangaAnimeDetail);
			List<string> login = new Configuration().GetUserLogin();
			if (login.Count == 0)
			{
				StartActivity(typeof(LoginActivity));
				Finish();
				return;
			}
			session_id = login[2];
			user_id = login[3];
			serie_id = Intent.GetStringExtra("serie_id");
			// The section arrives as "ANIME" from the catalogue and as "anime" or "manga" elsewhere.
			section = Intent.GetStringExtra("section_name").ToLower();
			GAService.GetGASInstance().Track_App_Page(section + " - Detail");

			Button btnSubscribe = FindViewById<Button>(Resource.Id.btnSubscribe);
			btnSubscribe.Click += async delegate
			{
				// The current subscribed flag picks the call: a subscribed series is unsubscribed,
				// any other is subscribed, and the server's message is shown either way.
				GeneralStatus status = serieDetail.mangaAnimeInfoDetail.subscribed
					? await api.SerieUnsuscribe(session_id, section, serie_id)
					: await api.SerieSuscribe(session_id, section, serie_id);
				Toast.MakeText(this, status.status.Message, ToastLength.Long).Show();
				// Refetches so that subscribed and the button text match the server after the
				// change.
				await ShowDetail();
			};
			FindViewById<Button>(Resource.Id.btnAddToList).Click += delegate
			{
				// Passes the series' episode count and the user's list entry, which ShowDetail
				// treats as possibly null.
				new Utilities().PopUpAddToList(this, serieDetail.mangaAnimeInfoDetail.episode_count, user_id, session_id, serie_id, serieDetail.mangaAnimeInfoDetail.user_list_info, section);
			};

			await ShowDetail();
			var reviews = FindViewById<RecyclerView>(Resource.Id.reviewList);
			reviews.SetLayoutManager(new LinearLayoutManager(this));
			reviews.SetAdapter(new ReviewsAdapter(await api.GetReviews(session_id, section, serie_id)));
		}

		async System.Threading.Tasks.Task ShowDetail()
		{
			serieDetail = await api.GetMangaAnimeDetailInfo(session_id, serie_id, section);
			MangaAnimeInfoDetail detail = serieDetail.mangaAnimeInfoDetail;
			Picasso.With(this).Load(detail.profile_image).Into(FindViewById<ImageView>(Resource.Id.imgSerie));
			FindViewById<TextView>(Resource.Id.txtTitle).Text = detail.series_title;
			FindViewById<TextView>(Resource.Id.txtGenres).Text = detail.genres;
			FindViewById<TextView>(Resource.Id.txtDate).Text = detail.formated_date;
			FindViewById<TextView>(Resource.Id.txtEpisodes).Text = detail.episode_count;
			FindViewById<TextView>(Resource.Id.txtScore).Text = detail.overall_score;
			FindViewById<TextView>(Resource.Id.txtSummary).Text = detail.summary_text;
			// With no list entry the line is empty; otherwise it reads status, then episodes
			// watched out of the total, so a status X with 3 of 12 watched shows "X: 3/12".
			FindViewById<TextView>(Resource.Id.txtListStatus).Text = detail.user_list_info == null ? "" : detail.user_list_info.status + ": " + detail.user_list_info.episodes_watched + "/" + detail.episode_count;
			// The label offers the opposite of the current state.
			FindViewById<Button>(Resource.Id.btnSubscribe).Text = GetString(detail.subscribed ? Resource.String.popup_menu_option_unsubscribe : Resource.String.popup_menu_option_subscribe);
		}
	}
}
