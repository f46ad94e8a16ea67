/*
 * Shows a user's profile screen. It reads the logged-in user's stored login data, fetches the
 * viewed user's info through APICall, and then fills in the title, the images, the follow button
 * and a six-tab pager. The userInfo field is set by the first GetUserInfo await in OnCreate. The
 * follow button, the friend menu item and the options menu all read it, and each follow or friend
 * change replaces it with a fresh fetch. setupViewPager loads the tab lists only when the viewer
 * may see the profile, and otherwise gives the tab fragments null data.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Xamarin.Facebook;

using Android.Content.PM;
using Android.Support.Design.Widget;

using static Android.Support.Design.Widget.NavigationView;

using static Android.Support.Design.Widget.TabLayout;
using Elmerel.Core;
using static Android.Support.V4.View.ViewPager;

using Newtonsoft.Json;
using Java.Net;

using Android.Content.Res;
using Square.Picasso;

namespace Elmerel
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/Theme.AppCompat.Light.NoActionBar")]
    public class UserProfileActivity : AppCompatActivity
    {
		private string session_id;
		/// <summary>
		/// Id of the profile being shown, taken from the "user_id" intent extra; my_user_id below
		/// is the logged-in user's own id.
		/// </summary>
		private string user_id;
		/// <summary>
		/// Display name of the viewed user; it becomes the toolbar title and the label of the first
		/// tab.
		/// </summary>
		private string username;

		private string email;
		private string profile_img;
		private string header_img;
		private string my_user_id;
		private string myusername;
		/// <summary>
		/// Created in OnCreate and filled by setupViewPager; the order in which fragments are added
		/// fixes the tab positions that the TabSelected handler checks.
		/// </summary>
		private Adapter adapter;
		private APICall api = new APICall();

		/// <summary>
		/// Latest fetched info for the viewed user; it is refetched after every follow or friend
		/// action so the next decision reads the new state.
		/// </summary>
		private UserInfo userInfo;

		private DrawerLayout drawerLayout;

		/// <summary>
		/// Because this is async void, Android does not wait for it; the views below are filled
		/// only after the user info and tab data arrive, and lnLoading is hidden last.
		/// </summary>
		protected async override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.UserProfile);

			var floatingActionButton = FindViewById<Android.Support.Design.Widget.FloatingActionButton>(Resource.Id.fab);
			var floatingActionButtonAnime = FindViewById<Android.Support.Design.Widget.FloatingActionButton>(Resource.Id.fabAnime);

			GAService.GetGASInstance().Track_App_Page("User profile");

			user_id = Intent.GetStringExtra("user_id");
			drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);

			Configuration Config = new Configuration();
			List<String> userinfo = Config.GetUserLogin();

			Button btnFollow = FindViewById<Button>(Resource.Id.btnFollow);
			var viewPager = FindViewById<Android.Support.V4.View.ViewPager>(Resource.Id.viewpager);
			var tabLayout = FindViewById<Android.Support.Design.Widget.TabLayout>(Resource.Id.tabs);
			var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			toolbar.SetNavigationIcon(Resource.Drawable.left_menu);

			adapter = new Adapter(SupportFragmentManager);
			var navigationView = FindViewById<NavigationView>(Resource.Id.nav_view);
			var drawerView = FindViewById<ListView>(Resource.Id.left_drawer);

			// The login list is read by index: 0 is the username, 2 the session, 3 the user id, 4
			// the email, 5 the profile image and 6 the header image. An empty list opens the login
			// screen instead.
			if(userinfo.Count > 0)
			{
				session_id = userinfo[2];
				myusername = userinfo[0];
				email = userinfo[4];
				profile_img = userinfo[5];
				header_img = userinfo[6];
				my_user_id = userinfo[3];
			}else{
				StartActivity(typeof(LoginActivity));
				Finish();
				return;
			}

			// This is awaited before any view that depends on userInfo is filled in.
			userInfo = await api.GetUserInfo(session_id, user_id);

			// username is the viewed user's display name, while myusername holds the logged-in
			// user's name from the login list.
			username = userInfo.data.displayname;

			// The follow button is made visible only on another user's profile.
			if (userInfo.data.my_profile == false)
			{
				btnFollow.Visibility = ViewStates.Visible;
			}

			// A non-empty is_following.user_id means the viewer already follows this user, so the
			// button starts in its grey "following" state.
			if (userInfo.data.my_profile == false && !String.IsNullOrEmpty(userInfo.data.is_following.user_id))
			{
				btnFollow.Text = GetString(Resource.String.following);
				btnFollow.SetBackgroundColor(Color.Gray);
			}

			SetSupportActionBar(toolbar);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			TextView txet_title = FindViewById<TextView>(Resource.Id.textTitle);
			txet_title.Text = username;

			// The header image is loaded only when a URL is present; the profile image below is
			// always requested and cropped square.
			if (!String.IsNullOrEmpty(userInfo.data.profile_header))
			{
				ImageView imgProfile = FindViewById<ImageView>(Resource.Id.main_image);
				Picasso.With(this)
				.Load(userInfo.data.profile_header)
				.Into(imgProfile);
			}

			var imgUser = FindViewById<ImageView>(Resource.Id.imageUser);
			Picasso.With(this)
			.Load(userInfo.data.profile_image)
			.Transform(new CropSquareTransformation())
			.Into(imgUser);


			if (viewPager != null)
			{
				await setupViewPager(viewPager, userInfo);
			}

			LinearLayout lnLoading = FindViewById<LinearLayout>(Resource.Id.lnLoading);
			lnLoading.Visibility = ViewStates.Gone;

			// Tab positions follow the adapter order: position 1 (Anime) shows fabAnime, position
			// 2 (Manga) shows fab, and every other tab hides both.
			tabLayout.SetupWithViewPager(viewPager);
			tabLayout.TabSelected += (sender, e) =>
			{
				viewPager.SetCurrentItem(e.Tab.Position, true);
				if (e.Tab.Position == 2)
				{
					floatingActionButton.Visibility = ViewStates.Visible;
				}
				else
				{
					floatingActionButton.Visibility = ViewStates.Gone;
				}

				if (e.Tab.Position == 1)
				{
					floatingActionButtonAnime.Visibility = ViewStates.Visible;
				}
				else
				{
					floatingActionButtonAnime.Visibility = ViewStates.Gone;
				}
			};
			// Follow user

			btnFollow.Click += async delegate
			{
				// The branch is chosen from the current userInfo: if the viewer is not following,
				// the button switches to "following" before the follow request is sent; otherwise
				// it switches back to "follow" and unfollows. Each path refetches so the next
				// click sees the new state.
				if (userInfo.data.my_profile == false && String.IsNullOrEmpty(userInfo.data.is_following.user_id))
				{
					btnFollow.Text = GetString(Resource.String.following);
					btnFollow.SetBackgroundColor(Color.Gray);
					await api.FollowUser(session_id, user_id);
					userInfo = await api.GetUserInfo(session_id, user_id);
				}

				else
				{
					btnFollow.Text = GetString(Resource.String.follow);
					btnFollow.SetBackgroundResource(Resource.Drawable.round_button);
					await api.UnFollowUser(session_id, user_id);
					userInfo = await api.GetUserInfo(session_id, user_id);
				}
			};

			// The drawer and sidebar use the logged-in user's session and details, not the viewed
			// user's.
			if (navigationView != null)
			{
				Utilities.SetupDrawerContent(navigationView, session_id, drawerLayout, this, "UserProfileActivity");
			}

			Utilities.Sidebar(this, profile_img, my_user_id, myusername, email, header_img);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{

			switch (item.ItemId)
			{
				// The home button, shown with the left_menu icon, opens the navigation drawer
				// instead of navigating up.
				case Android.Resource.Id.Home:
					drawerLayout.OpenDrawer(GravityCompat.Start);
					return true;
			case Resource.Id.menu_follow:

				// A friend request is sent only when there is no friend_id and no pending "U"
				// status; an existing friend or a pending request leads to the unfriend
				// confirmation instead.
				if(String.IsNullOrEmpty(userInfo.data.is_friend.friend_id) && userInfo.data.is_friend.status != "U")
				{
					// The request is started without awaiting it, so the icon changes to the
					// request icon at once.
					var adding = api.AddFriend(session_id, userInfo.data.user_id);
					item.SetIcon(Resource.Drawable.friends_request);
					RunOnUiThread(async () => {
						// The refetch waits for the request, so it sees the new friend status.
						await adding;
						userInfo = await api.GetUserInfo(session_id, userInfo.data.user_id);
					});
				}
				else
				{
					bool lockInProgress = false;
					if (!lockInProgress)
					{
						lockInProgress = true;

						var builder = new Android.Support.V7.App.AlertDialog.Builder(this);
						var confirm = builder.Create();

						builder.SetMessage(GetString(Resource.String.unfriend_request));

						// Choosing yes removes the friend, resets the icon to the add icon and
						// refetches the user info.
						builder.SetPositiveButton(GetString(Resource.String.yes), async (s, v) =>
						{
							await api.RemoveFriend(session_id, userInfo.data.user_id);
							item.SetIcon(Resource.Drawable.friends_add);
							userInfo = await api.GetUserInfo(session_id, userInfo.data.user_id);
							confirm.Dismiss();
						});

						builder.SetNegativeButton("No", delegate
						{
							confirm.Dismiss();
						});

						builder.Show();
					}
				}
				break;

			default:
				break;
		}

			// Every item except Home also goes through the base handler after the switch.
			return base.OnOptionsItemSelected(item);
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.top_menu, menu);

			// The friend item is hidden on the viewer's own profile.
			if(userInfo.data.my_profile == true)
			{
				menu.FindItem(Resource.Id.menu_follow).SetVisible(false);
			}

			// The icon shows the friend state: a pending "U" status shows the request icon, an
			// existing friend_id shows the remove icon, and anything else keeps the icon from the
			// menu resource.
			if(userInfo.data.is_friend.status == "U" )
			{
				menu.FindItem(Resource.Id.menu_follow).SetIcon(Resource.Drawable.friends_request);
			}
			else if(!String.IsNullOrEmpty(userInfo.data.is_friend.friend_id))
			{
				menu.FindItem(Resource.Id.menu_follow).SetIcon(Resource.Drawable.friends_remove);
			}

			return true;
		}

		async Task<bool> setupViewPager(ViewPager viewPager, UserInfo userInfo)
		{
			Manga animeList = null;
			Manga mangaList = null;
			Friends infoFriends = null;
			Friends infoFollower = null;
			Feed listStatus = null;
			Feed favoriteStatus = null;

			// Reads the same intent extra that OnCreate stores in user_id.
			string userid = Intent.GetStringExtra("user_id");
			bool pass = false;

			// The tab data is fetched if the profile is the viewer's own, if the two users are
			// friends, or if profile_privacy is "0"; otherwise every list stays null.
			if (userInfo.data.my_profile == true)
			{
				pass = true;
			}
			else if (userInfo.data.my_profile == false && !String.IsNullOrEmpty(userInfo.data.is_friend.friend_id))
			{
				pass = true;
			}
			else if(userInfo.data.profile_privacy == "0")
			{
				pass = true;
			}

			if (pass == true)
			{
				// The six requests are awaited one after another, so the tabs appear only after
				// all of them finish.
				mangaList = await api.GetListManga(session_id, userid, "1");
				animeList = await api.GetListAnime(session_id, userid, "1");
				infoFriends = await api.GetUserFriends(session_id, userid);
				infoFollower = await api.GetUserFollowers(session_id, userid);

				listStatus = await api.GetListFeedByUser(session_id, userid);
				favoriteStatus = await api.GetFavoriteFeed(session_id, userid);
			}

			// The tab order is status feed, Anime, Manga, favourite posts, friends, followers,
			// each with the type number given here; the first tab uses the display name as its
			// label.
			adapter.AddFragment(new ProfileTabFragment(session_id, userid, 1, listStatus, userInfo), username);
			adapter.AddFragment(new ProfileTabFragment(session_id, userid, 2, animeList, "anime", userInfo), "Anime");
			adapter.AddFragment(new ProfileTabFragment(session_id, userid, 3, mangaList, "manga", userInfo), "Manga");
			adapter.AddFragment(new ProfileTabFragment(session_id, userid, 6, favoriteStatus, userInfo), GetString(Resource.String.fav_posts));
			adapter.AddFragment(new ProfileTabFragment(session_id, userid, 4, infoFriends, userInfo), GetString(Resource.String.friends));
			adapter.AddFragment(new ProfileTabFragment(session_id, userid, 5, infoFollower, userInfo), GetString(Resource.String.followers));
			viewPager.Adapter = adapter;

			// Always returns true.
			return true;

		}
    }
}
