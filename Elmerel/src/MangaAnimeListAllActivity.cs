/*
 * Lists a catalogue section page by page. The intent's option chooses between the order and the
 * status endpoints, with type and section passed through unchanged. Pages count from 1 and each
 * request asks for PageSize items. The first page builds the adapter, and the scroll listener
 * appends later pages to that same list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Widget;
using Elmerel.Core;

namespace Elmerel
{
	/// <summary>
	/// Every series of one catalogue list (by state or by order), a page at a time: the next page
	/// loads when the list is scrolled to its end.
	/// </summary>
	[Activity(Label = "", Theme = "@style/Theme.AppCompat.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
	public class MangaAnimeListAllActivity : Activity
	{
		const string PageSize = "10";
		APICall api = new APICall();
		string session_id, option, type, section;
		/// <summary>
		/// The page the last request asked for; it is raised before each further request.
		/// </summary>
		int page = 1;
		bool isbusy;

		protected async override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.MangaAnimeListAll);
			List<string> login = new Configuration().GetUserLogin();
			if (login.Count == 0)
			{
				StartActivity(typeof(LoginActivity));
				Finish();
				return;
			}
			session_id = login[2];
			option = Intent.GetStringExtra("option");
			type = Intent.GetStringExtra("type");
			section = Intent.GetStringExtra("section");
			FindViewById<TextView>(Resource.Id.txtTitle).Text = Intent.GetStringExtra("title");

			MangaAnimeState list = await GetPage();
			var recyclerView = FindViewById<RecyclerView>(Resource.Id.seriesList);
			LinearLayoutManager layoutManager = new LinearLayoutManager(this);
			recyclerView.SetLayoutManager(layoutManager);
			var adapter = new MangaAnimeListAdapter(list, section);
			recyclerView.SetAdapter(adapter);

			var scrollListener = new XamarinRecyclerViewOnScrollListener(layoutManager);
			scrollListener.LoadMoreEvent += async (sender, e) =>
			{
				if (isbusy)
				{
					return;
				}
				isbusy = true;
				page++;
				MangaAnimeState more = await GetPage();
				list.data.AddRange(more.data);
				adapter.NotifyDataSetChanged();
				// isbusy stays true after an empty page, so once the end is reached no more
				// requests are made; if page 4 comes back empty, page 5 is never asked for.
				isbusy = more.data.Count == 0;
			};
			recyclerView.AddOnScrollListener(scrollListener);
		}

		Task<MangaAnimeState> GetPage()
		{
			// Any option other than "order" uses the status endpoint.
			return option == "order"
				? api.GetMangaAnimeOrderPagination(session_id, PageSize, type, section, page.ToString())
				: api.GetMangaAnimeStatusPagination(session_id, PageSize, type, section, page.ToString());
		}
	}
}
