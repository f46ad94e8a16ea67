/*
 * Shows the user's feed under a toolbar with a navigation drawer, a new-post button and a
 * notification counter. OnCreate first checks for a stored login, then sets up the toolbar and
 * drawer, loads the first page of the feed and attaches a scroll listener that extends it. The
 * feed and its adapter are kept in fields so that later loads add to the same list the adapter
 * shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Elmerel.Core;

namespace Elmerel
{
	/// <summary>
	/// The main feed: the user's posts and those of the people they follow, newest first; older
	/// posts load when the list is scrolled to its end.
	/// </summary>
	[Activity(Label = "Elmerel", Theme = "@style/Theme.AppCompat.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
	public class MainUserActivity : AppCompatActivity
	{
		APICall api = new APICall();
		DrawerLayout drawerLayout;
		Feed feed;
		FeedAdapter feedAdapter;
		bool isbusy;

		protected async override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.MainUser);
			GAService.GetGASInstance().Track_App_Page("Feed");

			List<string> login = new Configuration().GetUserLogin();
			if (login.Count == 0)
			{
				StartActivity(typeof(LoginActivity));
				Finish();
				return;
			}
			string session_id = login[2];

			drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
			var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			toolbar.SetNavigationIcon(Resource.Drawable.icon_menu);
			SetSupportActionBar(toolbar);
			// Makes the toolbar's navigation icon send the Home item, which OnOptionsItemSelected
			// turns into opening the drawer.
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			Utilities.SetupDrawerContent(FindViewById<NavigationView>(Resource.Id.nav_view), session_id, drawerLayout, this, "MainUserActivity");
			Utilities.Sidebar(this, login[5], login[3], login[0], login[4], login[6]);

			FindViewById<FloatingActionButton>(Resource.Id.btnNewPost).Click += delegate
			{
				StartActivity(typeof(NewFeedActivity));
			};

			var recyclerView = FindViewById<RecyclerView>(Resource.Id.feedList);
			LinearLayoutManager layoutManager = new LinearLayoutManager(this);
			recyclerView.SetLayoutManager(layoutManager);
			// Screen width in density-independent pixels, handed to FeedAdapter; 1080 pixels at
			// density 3 give 360.
			int width = (int)(Resources.DisplayMetrics.WidthPixels / Resources.DisplayMetrics.Density);

			feed = await api.getFeed(session_id);
			feedAdapter = new FeedAdapter(feed, session_id, "feed", null, width);
			recyclerView.SetAdapter(feedAdapter);

			var scrollListener = new XamarinRecyclerViewOnScrollListener(layoutManager);
			scrollListener.LoadMoreEvent += async (sender, e) =>
			{
				// An empty feed has no last timestamp to page from, and isbusy drops scroll events
				// while a load is still in flight.
				if (isbusy || feed.data.Count == 0)
				{
					return;
				}
				isbusy = true;
				// Older posts are requested by the timestamp of the last loaded one, so each page
				// continues where the list ends.
				Feed more = await api.GetMoreFeeds(feed.data.Last().Added_date_timestamp.ToString(), session_id);
				feed.data.AddRange(more.data);
				feedAdapter.NotifyDataSetChanged();
				isbusy = false;
			};
			recyclerView.AddOnScrollListener(scrollListener);

			Utilities.NotificationCounter(this, await api.GetCountNotification(session_id), session_id);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == Android.Resource.Id.Home)
			{
				drawerLayout.OpenDrawer(GravityCompat.Start);
				return true;
			}
			return base.OnOptionsItemSelected(item);
		}
	}
}
