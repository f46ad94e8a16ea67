/*
 * Lists the user's notifications: after the login check it fetches them with the session id and
 * hands them, with that id, to NotificationAdapter.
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
	/// The user's notifications, newest first; a tap opens the post one is about.
	/// </summary>
	[Activity(Label = "", Theme = "@style/Theme.AppCompat.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
	public class NotificationsActivity : Activity
	{
		APICall api = new APICall();

		protected async override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.Notifications);
			List<string> login = new Configuration().GetUserLogin();
			// No stored login opens the login screen and finishes this one before any request is
			// made.
			if (login.Count == 0)
			{
				StartActivity(typeof(LoginActivity));
				Finish();
				return;
			}
			// Index 2 of the stored login is the session id, as the other screens name it.
			Notification notifications = await api.GetListNotifications(login[2]);
			var recyclerView = FindViewById<RecyclerView>(Resource.Id.notificationList);
			recyclerView.SetLayoutManager(new LinearLayoutManager(this));
			recyclerView.SetAdapter(new NotificationAdapter(notifications, login[2]));
		}
	}
}
