/*
 * Builds a portrait screen of anime listings. The activity reads the stored login, or opens
 * LoginActivity and ends if there is none. It then awaits several APICall requests to fill three
 * tabs and a trending slideshow before wiring up the navigation drawer and sidebar. Each tab is a
 * MangaAnimeTabFragment whose type string ("NEW", "SEASON" or "ALPHABETHICAL") decides which data
 * its constructor keeps and which RecyclerView adapter OnCreateView attaches. The alphabetical tab
 * loads further pages as the list scrolls and appends each one to its adapter, with isbusy letting
 * only one load run at a time.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views.Animations;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.Threading.Tasks;
using Android.Support.V7.Widget;
using Java.Lang;
using Elmerel.Core;
using Android.Graphics;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Gms.Auth.Api.SignIn;
using Square.Picasso;
using Android.Views.InputMethods;
using Android.Gms.Plus;
using Android.Gms.Common.Apis;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using static Android.Support.V4.View.ViewPager;

namespace Elmerel
{
	[Activity(Label = "", Theme = "@style/Theme.AppCompat.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
	public class AnimeActivity : AppCompatActivity
	{
		/// <summary>
		/// Filled from the stored login in OnCreate and passed to every APICall request and to the
		/// drawer setup.
		/// </summary>
		string session_id;

		string user_id;

		string username,email,profile_img,header_img,my_user_id,myusername;

		DrawerLayout drawerLayout;

		APICall api = new APICall();

		Adapter adapter;

		UserInfo userInfo;

		/// <summary>
		/// Because this is async void, everything after the first await runs only once those API
		/// calls return, so the tabs, slideshow and drawer appear after the data has arrived.
		/// </summary>
		protected override async void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Create your application here
			SetContentView(Resource.Layout.AnimePage);

			GAService.GetGASInstance().Track_App_Page("Anime");

			string user_id = this.Intent.GetStringExtra("user_id");

			drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);

			var configuration = new Configuration();

			var userlogin = configuration.GetUserLogin();

			var searchbtn = FindViewById<Button>(Resource.Id.searchBtn);

			var viewPager = FindViewById<Android.Support.V4.View.ViewPager>(Resource.Id.viewpager);

			TabLayout tabLayout = FindViewById<TabLayout>(Resource.Id.tabLayout);

			var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			toolbar.SetNavigationIcon(Resource.Drawable.icon_menu);

			adapter = new Adapter(this.SupportFragmentManager);

			var nav_view = FindViewById<Android.Support.Design.Widget.NavigationView>(Resource.Id.nav_view);

			// The login list is read by position, so it needs at least seven entries (indices 0,
			// 2, 3, 4, 5 and 6 are used; index 1 is not).
			if (userlogin.Count > 0)
			{
				session_id = userlogin[2];

				myusername = userlogin[0];

				email = userlogin[4];

				profile_img = userlogin[5];

				header_img = userlogin[6];

				my_user_id = userlogin[3];
			}
			else
			{
				// The return stops the rest of the setup, so no request is made with an unset
				// session_id.
				this.StartActivity(typeof(LoginActivity));
				Finish();
				return;
			}

			SetSupportActionBar(toolbar);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			if (viewPager != null)
			{
				await setupViewPager(viewPager);
			}

			var include_promo = FindViewById<LinearLayout>(Resource.Id.include_promo);

			include_promo.Visibility = ViewStates.Gone;

			tabLayout.SetupWithViewPager(viewPager);

			//Trending

			var lists = await api.GetMangaAnimeByState(session_id, "5", "trending", "anime");

			var adapterTrending = new SlideShowAdapter(this.FragmentManager, lists, "anime");

			// The slideshow goes into a second pager, viewpager_main, and the viewPager variable
			// is reused to hold it once the tabbed pager is wired to the TabLayout.
			viewPager = FindViewById<Android.Support.V4.View.ViewPager>(Resource.Id.viewpager_main);

			viewPager.Adapter = adapterTrending;

			if (nav_view != null)
			{
				Utilities.SetupDrawerContent(nav_view, session_id, drawerLayout, this, "Anime");
			}

			Utilities.Sidebar(this, profile_img, my_user_id, myusername, email, header_img);
		}

		/// <summary>
		/// The six requests are awaited one after another, and together they supply all the data
		/// for the three tabs. The order of the AddFragment calls sets the tab order: new, season,
		/// then alphabetical. The method always returns true.
		/// </summary>
		private async Task<bool> setupViewPager(ViewPager viewPager)
		{
			var newWeek = await api.GetMangaAnimeByState(session_id, "2", "newthisweek", "anime");

			var CurrentlyOut = await api.GetMangaAnimeByState(session_id, "3", "currentlyout", "anime");

			var upcoming = await api.GetMangaAnimeByState(session_id, "3", "upcoming", "anime");

			var popular = await api.GetMangaAnimeByOrder(session_id, "5", "popular", "anime");

			var alphabet = await api.GetmangaAnimeByAlphabet(session_id, "25", "anime");

			var seasonsList = await api.GetSeasonsIndex(session_id,"anime");

			adapter.AddFragment(new MangaAnimeTabFragment("NEW", "ANIME", newWeek, CurrentlyOut, upcoming, popular), GetString(Resource.String.newtext));

			adapter.AddFragment(new MangaAnimeTabFragment("SEASON", "ANIME", seasonsList), GetString(Resource.String.seasontext));

			adapter.AddFragment(new MangaAnimeTabFragment("ALPHABETHICAL", "ANIME", alphabet, session_id), GetString(Resource.String.alphabetext));
			
			viewPager.Adapter = adapter;

			return true;
		}

		/// <summary>
		/// The toolbar's navigation icon, set in OnCreate, reports the Home id, and tapping it
		/// opens the drawer from the start edge.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item) {
			switch (item.ItemId) {
			case Android.Resource.Id.Home:
				drawerLayout.OpenDrawer (Android.Support.V4.View.GravityCompat.Start);
				return true;
			}
			return base.OnOptionsItemSelected (item);
		}
	}
		
	/// <summary>
	/// Holds the data for one tab. Only the fields that match its type are set; the rest stay null.
	/// </summary>
	public class MangaAnimeTabFragment : Android.Support.V4.App.Fragment
	{
		private string type;
		private string section;

		private string session_id;

		private MangaAnimeState newThisWeek;

		private MangaAnimeState currentlyoOut;

		private MangaAnimeState upcoming;

		private MangaAnimeState popular;

		private MangaAnimeAlphabet alphabet;

		private Seasons seasonsList;

		/// <summary>
		/// Kept so that Pagination can append later pages to the same list the RecyclerView is
		/// showing.
		/// </summary>
		private TabMangaAnimeAlphabeticalAdapter mangaAdapter;

		/// <summary>
		/// The first alphabetical page comes in through the constructor, so scroll loading starts
		/// at page 2.
		/// </summary>
		private int page = 2;

		/// <summary>
		/// Set to true by Pagination while a request is in flight and set back to false on both
		/// success and failure.
		/// </summary>
		private bool isbusy;

		public MangaAnimeTabFragment(string _type, string _section)
		{
			type = _type;

			section = _section;
		}

		public MangaAnimeTabFragment(string _type, string _section, MangaAnimeState _newThisWeek, 
			MangaAnimeState _currentlyoOut, MangaAnimeState _upcoming, MangaAnimeState _popular)
		{
			type = _type;

			section = _section;

			newThisWeek = _newThisWeek;

			currentlyoOut = _currentlyoOut;

			upcoming = _upcoming;

			popular = _popular;
		}

		public MangaAnimeTabFragment(string _type, string _section, MangaAnimeAlphabet _alphabet, string _session_id)
		{
			type = _type;

			section = _section;

			alphabet = _alphabet;

			session_id = _session_id;
		}

		public MangaAnimeTabFragment(string _type, string _section, Seasons _seasonsList)
		{
			type = _type;

			seasonsList = _seasonsList;

			section = _section;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.SlideShowRecyclerView, container, false);

			// The root of the inflated layout is itself cast to a RecyclerView, and that same view
			// is returned as the fragment's view.
			RecyclerView currentRecyclerView = view.JavaCast<RecyclerView>();

			// If type matches none of these cases, the RecyclerView is returned with no adapter or
			// layout manager.
			switch (type)
			{
				case "NEW":

					RecyclerViewNewMangaAnime(currentRecyclerView, newThisWeek, currentlyoOut, upcoming, popular, section);

					break;

				case "SEASON":

					RecyclerViewSeasonMangaAnime(currentRecyclerView, seasonsList, section);

					break;

				case "ALPHABETHICAL":

					RecyclerViewAlphabethicalMangaAnime(currentRecyclerView, section, alphabet, session_id, view);

					break;

				default:
					break;
			}

			return currentRecyclerView;
		}

		async void RecyclerViewNewMangaAnime(RecyclerView recyclerView, MangaAnimeState newThisWeek, 
			MangaAnimeState currentlyoOut, MangaAnimeState upcoming, MangaAnimeState popular, string section)
		{
			var layoutManager = new LinearLayoutManager(recyclerView.Context);

			recyclerView.SetLayoutManager(layoutManager);

			var Adapter = new MangaAnimeTabNewAdapter(newThisWeek, currentlyoOut, upcoming, popular, section);

			recyclerView.SetAdapter(Adapter);
		}

		async void RecyclerViewSeasonMangaAnime(RecyclerView recyclerView, Seasons seasonsList, string section)
		{
			var layoutManager = new LinearLayoutManager(recyclerView.Context);

			recyclerView.SetLayoutManager(layoutManager);

			var Adapter = new MangaAnimeTabSeasonAdapter(seasonsList, section);

			recyclerView.SetAdapter(Adapter);
		}

		async void RecyclerViewAlphabethicalMangaAnime(RecyclerView recyclerView, string section, 
			MangaAnimeAlphabet _alphabet, string session_id, View v)
		{
			var layoutManager = new LinearLayoutManager(recyclerView.Context);

			recyclerView.SetLayoutManager(layoutManager);

			// Kept in a field because the scroll handler and Pagination add items to this
			// adapter's data later.
			mangaAdapter = new TabMangaAnimeAlphabeticalAdapter(_alphabet, section);

			var scrollListener = new XamarinRecyclerViewOnScrollListener(layoutManager);

			recyclerView.SetAdapter(mangaAdapter);

			scrollListener.LoadMoreEvent += async (object sender, EventArgs e) =>
			{
				// Events that arrive while a load is running, or while offline, are dropped. page
				// only advances after a load that did not fail, so the next scroll event tries the
				// same page again.
				if (isbusy == false)
				{
					if (Utilities.CheckForInternetConnection())
					{
						if (await Pagination(session_id, section, page.ToString(), v) != null)
							this.page = this.page + 1;
					}
				}
			};

			recyclerView.AddOnScrollListener(scrollListener);
		}

		void OnClick(int position)
		{
			
		}

		/// <summary>
		/// Fetches one page of 25 entries, lower-casing the section (for example "ANIME" becomes
		/// "anime"), and adds each entry to the adapter's list before redrawing it. The alphabet
		/// field is replaced by the latest page, so the value returned is that single page, not the
		/// whole list.
		/// </summary>
		public async Task<MangaAnimeAlphabet> Pagination(string session_id, string section, string page, View v)
		{
			isbusy = true;

			var api = new APICall();

			try
			{
				alphabet = await api.GetMangaAnimeAlphabetPagination(session_id, "25", section.ToLower(), page);
				
				// A page with no entries leaves the list unchanged but is still returned as
				// non-null. For example, if page 2 comes back empty, the caller still moves page
				// on to 3.
				if (alphabet.data.Count > 0)
				{
					foreach (MangaAnimeAlphabetDetail var in alphabet.data)
					{
						mangaAdapter.alphabet.data.Add(var);
					}

					mangaAdapter.NotifyDataSetChanged();
				}
			}
			catch (System.Exception ex)
			{
				// A failed page, such as one with no data after a network error, is logged and
				// reported as null, so the next scroll can load again.
				Console.WriteLine(ex.ToString());
				isbusy = false;
				return null;
			}

			// Cleared only after the adapter has been updated, so a scroll event that arrives
			// during the append is ignored.
			isbusy = false;

			return alphabet;
		}
	}
}
