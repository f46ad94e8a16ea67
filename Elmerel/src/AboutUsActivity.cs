/*
 * Shows the app's version name, a company string and a message fetched from the server, then
 * refreshes the notification counter. It requires a stored login. Without one, the user is sent to
 * LoginActivity and this screen closes before any network call runs.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Elmerel;
using Elmerel.Core;

namespace Elmerel
{
	[Activity (Label = "AboutUsActivity",Theme="@style/Theme.AppCompat.Light.NoActionBar",ScreenOrientation=Android.Content.PM.ScreenOrientation.Portrait)]			
	public class AboutUsActivity : Activity
	{
		string session_id;
		APICall api = new APICall();

		protected async override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView(Resource.Layout.AboutUs);
			GAService.GetGASInstance ().Track_App_Page ("About Us");

			TextView title = FindViewById<TextView>(Resource.Id.title);
			TextView companyTitle = FindViewById<TextView>(Resource.Id.txtCompany);
			Button back = FindViewById<Button>(Resource.Id.btnBack);
			TextView msg = FindViewById<TextView>(Resource.Id.txtMessage);
			back.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.btn_back,0,0,0);

			companyTitle.Text = GetString(Resource.String.company);
			String version = PackageManager.GetPackageInfo(this.PackageName, 0).VersionName;
			title.Text = version.ToString();

			back.Click += delegate {
				OnBackPressed();
			};
			// The stored login list doubles as the signed-in check. Its entry 2 is used as the
			// session id for both awaited API calls below.
			Configuration config = new Configuration();
			var getUserInfo = config.GetUserLogin();

			if(getUserInfo.Count >0){
				session_id = getUserInfo[2];
			}else{
				StartActivity(typeof(LoginActivity));
				Finish();
				// Returning here stops the awaited calls from running with a null session id after
				// Finish.
				return;
			}
			var AboutUsInfo = await api.GetAboutUsInfo(session_id);
			msg.Text = AboutUsInfo.data.message;
			var NotificationCount = await api.GetCountNotification(session_id);
			Utilities.NotificationCounter(this,NotificationCount, session_id);
		}
	}
}
