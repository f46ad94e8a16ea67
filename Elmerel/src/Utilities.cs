using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using Android.App;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Elmerel.Core;
using Square.Picasso;

namespace Elmerel
{
	/// <summary>
	/// Helpers the screens share: the connection check, opening a profile, the navigation drawer
	/// and its header, the notification counter, the series links of a post and the dialog that
	/// adds a series to the user's list.
	/// </summary>
	public class Utilities
	{
		public static bool CheckForInternetConnection()
		{
			return NetworkInterface.GetIsNetworkAvailable();
		}

		public static void ViewUserProfile(Context context, string user_id)
		{
			Intent intent = new Intent(context, typeof(UserProfileActivity));
			intent.PutExtra("user_id", user_id);
			context.StartActivity(intent);
		}

		/// <summary>
		/// Fills the drawer's header with the logged-in user's picture, name, email and header image.
		/// </summary>
		public static void Sidebar(Activity activity, string profile_img, string user_id, string username, string email, string header_img)
		{
			Picasso.With(activity).Load(profile_img).Transform(new CropSquareTransformation()).Into(activity.FindViewById<ImageView>(Resource.Id.sidebar_image));
			Picasso.With(activity).Load(header_img).Into(activity.FindViewById<ImageView>(Resource.Id.sidebar_header));
			activity.FindViewById<TextView>(Resource.Id.sidebar_username).Text = username;
			activity.FindViewById<TextView>(Resource.Id.sidebar_email).Text = email;
		}

		/// <summary>
		/// The drawer's pages: home, profile, anime, chart, notifications, about us and log out.
		/// </summary>
		public static void SetupDrawerContent(NavigationView navigationView, string session_id, DrawerLayout drawerLayout, Activity activity, string section)
		{
			navigationView.NavigationItemSelected += (sender, e) =>
			{
				drawerLayout.CloseDrawers();
				switch (e.MenuItem.ItemId)
				{
					case Resource.Id.nav_home:
						activity.StartActivity(typeof(MainUserActivity));
						break;
					case Resource.Id.nav_profile:
						List<string> login = new Configuration().GetUserLogin();
						if (login.Count > 0)
						{
							ViewUserProfile(activity, login[3]);
						}
						break;
					case Resource.Id.nav_anime:
						activity.StartActivity(typeof(AnimeActivity));
						break;
					case Resource.Id.nav_chart:
						activity.StartActivity(typeof(ChartActivity));
						break;
					case Resource.Id.nav_notifications:
						activity.StartActivity(typeof(NotificationsActivity));
						break;
					case Resource.Id.nav_about:
						activity.StartActivity(typeof(AboutUsActivity));
						break;
					case Resource.Id.nav_logout:
						new Configuration().LogOut(activity, session_id);
						Intent intent = new Intent(activity, typeof(LoginActivity));
						intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
						activity.StartActivity(intent);
						activity.Finish();
						break;
				}
			};
		}

		/// <summary>
		/// Shows how many notifications are unviewed; a tap on the counter opens the list.
		/// </summary>
		public static void NotificationCounter(Activity activity, NotificationCount notificationCount, string session_id)
		{
			TextView counter = activity.FindViewById<TextView>(Resource.Id.notification_counter);
			int total = notificationCount.Data == null ? 0 : notificationCount.Data.Total;
			counter.Text = total.ToString();
			counter.Visibility = total > 0 ? ViewStates.Visible : ViewStates.Gone;
			counter.Click += delegate
			{
				activity.StartActivity(typeof(NotificationsActivity));
			};
		}

		/// <summary>
		/// Makes a list as tall as all its rows, so that it shows them all inside a scrolling parent.
		/// </summary>
		public static void SetListViewHeightBasedOnChildren(ListView listView)
		{
			IListAdapter adapter = listView.Adapter;
			if (adapter == null)
			{
				return;
			}
			int totalHeight = 0;
			int desiredWidth = View.MeasureSpec.MakeMeasureSpec(listView.MeasuredWidth, MeasureSpecMode.AtMost);
			for (int i = 0; i < adapter.Count; i++)
			{
				View listItem = adapter.GetView(i, null, listView);
				listItem.Measure(desiredWidth, View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
				totalHeight += listItem.MeasuredHeight;
			}
			ViewGroup.LayoutParams layoutParams = listView.LayoutParameters;
			layoutParams.Height = totalHeight + (listView.DividerHeight * (adapter.Count - 1));
			listView.LayoutParameters = layoutParams;
		}

		/// <summary>
		/// Lists the series a post links to; a tap opens the series.
		/// </summary>
		public static void GetViewLinkSeries(List<Series_feed> listSeries, Activity activity, ListView listView)
		{
			LinksAdapter adapter = new LinksAdapter(activity);
			adapter.links = listSeries;
			adapter.context = activity;
			listView.Adapter = adapter;
			listView.ItemClick += (sender, e) =>
			{
				Intent intent = new Intent(activity, typeof(MangaAnimeDetail));
				intent.PutExtra("serie_id", listSeries[e.Position].id);
				intent.PutExtra("section_name", listSeries[e.Position].type == "1" ? "anime" : "manga");
				activity.StartActivity(intent);
			};
			SetListViewHeightBasedOnChildren(listView);
		}

		/// <summary>
		/// Asks for the list state and the episodes seen, then adds the series to the user's list
		/// or updates its entry.
		/// </summary>
		public void PopUpAddToList(Context context, string episode_count, string user_id, string session_id, string series_id, UserListInfo user_list_info, string section)
		{
			List<int> radios = new List<int> { Resource.Id.write, Resource.Id.progress, Resource.Id.planned, Resource.Id.hold, Resource.Id.dropped };
			View view = LayoutInflater.From(context).Inflate(Resource.Layout.AddToList, null);
			RadioGroup radioGroup = view.FindViewById<RadioGroup>(Resource.Id.radioGroup);
			EditText episodes = view.FindViewById<EditText>(Resource.Id.edtEpisodes);
			view.FindViewById<TextView>(Resource.Id.txtEpisodeCount).Text = "/ " + episode_count;
			int state = user_list_info == null ? 1 : Convert.ToInt32(user_list_info.status);
			radioGroup.Check(radios[state - 1]);
			episodes.Text = user_list_info == null ? "0" : user_list_info.episodes_watched;

			var builder = new Android.Support.V7.App.AlertDialog.Builder(context);
			builder.SetView(view);
			builder.SetPositiveButton(context.GetString(Resource.String.ok), async (s, e) =>
			{
				string status = (radios.IndexOf(radioGroup.CheckedRadioButtonId) + 1).ToString();
				GeneralStatus result = await new APICall().AddToList(session_id, section.ToLower(), series_id, status, episodes.Text);
				Toast.MakeText(context, result.status.Message, ToastLength.Long).Show();
			});
			builder.Show();
		}
	}
}
