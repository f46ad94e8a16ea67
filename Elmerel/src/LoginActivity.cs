/*
 * Entry screen that either sends a returning user straight to MainUserActivity or sets up the
 * sign-in form. OnCreate registers for push messages, then checks the stored login with the
 * server. Only a known user whose welcome flag is "1" skips the form; everyone else goes through
 * Login, which wires the password, sign-up, Twitter, Google and Facebook handlers. Google and
 * Facebook results come in through OnActivityResult and return through Update, which hands them to
 * SocialLoginBehavior.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common.Apis;
using Android.OS;
using Android.Views;
using Android.Widget;
using Auth.SocialLogin;
using Gcm.Client;
using Elmerel;
using Elmerel.Core;
using Newtonsoft.Json;
using Android.Gms.Common;
using Xamarin;
using Xamarin.Auth;
using Xamarin.Facebook;
using Xamarin.Facebook.Login.Widget;
using Uri = Android.Net.Uri;

namespace Elmerel
{
	//Login activity
	//Login to accounts
	//Redirect to MainActivity AKA feeds if successful
	[Activity(Label = "Elmerel", Icon = "@drawable/icon", Theme="@style/MyTheme", ScreenOrientation=ScreenOrientation.Portrait, WindowSoftInputMode=SoftInput.StateHidden,NoHistory=false)]
	public class LoginActivity : Activity, IObserver
	{
		GoogleLoginBehavior gLoginBehavior;
		FacebookLoginBehavior fbLoginBehavior;
		APICall api = new APICall ();

		protected async override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetTheme (Resource.Style.Theme_AppCompat_Light_NoActionBar);

			// Created before the layout is set; its button and observer are attached later, in
			// Login.
			fbLoginBehavior = new FacebookLoginBehavior (ApplicationContext);

			SetContentView(Resource.Layout.LoginMainSequence);

			Insights.Initialize ("YOUR_INSIGHTS_API_KEY",this);
			GAService.GetGASInstance ().Initialize (this);
			GAService.GetGASInstance ().Track_App_Page ("Login");

			Configuration config = new Configuration ();
			var getUserInfo = config.GetUserLogin ();
			Intent i = new Intent(this, typeof(MainUserActivity));

			GcmClient.Register(this, GcmBroadcastReceiver.SENDER_IDS);

			// Entries 2 and 3 of the stored login go to GetUserInfo. A user_id in the reply
			// together with welcome "1" skips the form; a missing id or any other welcome value
			// falls back to Login.
			if (getUserInfo.Count > 0) {
				var userData = await api.GetUserInfo (getUserInfo [2], getUserInfo [3]);
				if (userData.data.user_id != null && userData.data.welcome=="1") {
					StartActivity (i);
				} else {
					Login ();
				}
			} else {
				Login ();
			}
		}
			//	Login page related
		public void Login(){
			Configuration config = new Configuration ();
			var getUserInfo = config.GetUserLogin ();
			Intent i = new Intent(this, typeof(MainUserActivity));

			Button btnLogin = FindViewById<Button> (Resource.Id.btnLogin);
			EditText txtUsername = FindViewById<EditText> (Resource.Id.txtUsername);
			EditText txtpass = FindViewById<EditText> (Resource.Id.txtPasswordLogin);
			Button btnSignUp = FindViewById<Button> (Resource.Id.btnSignUp);
			Button btnTwitter = FindViewById<Button> (Resource.Id.btnTwitter); 
			btnTwitter.Click += delegate {
				Twitter twlogin = new Twitter(this);
				twlogin.LoginTwitter();
			};

			gLoginBehavior = new GoogleLoginBehavior (this, FindViewById<SignInButton>(Resource.Id.gLogin));
			gLoginBehavior.AddObserver (this);

			fbLoginBehavior.SetFacebookButton(FindViewById<LoginButton>(Resource.Id.loginfb));
			fbLoginBehavior.AddObserver (this);


			// Checks connectivity first, then that both fields are non-empty, each failure with
			// its own toast. Only after both pass is the non-cancelable progress dialog shown and
			// the credentials sent.
			btnLogin.Click += async (a, c) => {
				if(Utilities.CheckForInternetConnection ()){
					if(!string.IsNullOrEmpty(txtUsername.Text)&& !string.IsNullOrEmpty(txtpass.Text)){
						var progressDialog = ProgressDialog.Show(this, string.Empty, GetString(Resource.String.login_alert_dialog), true, false);
						progressDialog.SetCanceledOnTouchOutside(false);
						var type = await api.login(txtUsername.Text,txtpass.Text);
						var gcmMessageId = GcmClient.GetRegistrationId(this);
						if(string.IsNullOrEmpty(gcmMessageId))
						{
							gcmMessageId = GcmClient.GetRegistrationId(this);
						}
						if(type.status.Type =="SUCCESS"){
							progressDialog.Dismiss();
							// Device association is skipped when no push registration id is
							// available yet, and the call is not awaited.
							if (!string.IsNullOrEmpty (gcmMessageId)) {
								api.DeviceAssociate ("androidapp", gcmMessageId, type.data.Session_id);
							}

							// Welcome "0" sends a newly signed-in user to RegisterSequence instead
							// of the main screen.
							config.SaveLogin (txtUsername.Text, txtpass.Text, type.data.Session_id, type.data.User_id, type.data.Email, type.data.Profile_image, type.data.Profile_header);
							if (type.data.Welcome == "0") {
								StartActivity (new Intent (this, typeof(RegisterSequence)));
							} else {
								StartActivity (i);
							}
						}else{
							progressDialog.Dismiss();
							// On failure, the server's own status message is shown.
							RunOnUiThread(delegate
							{
								Toast.MakeText(this, type.status.Message, ToastLength.Long).Show();
							});
						}
					}else {
						Toast.MakeText(this, GetString (Resource.String.login_error_msg2), ToastLength.Short).Show();
					}
				}else{
					Toast.MakeText (this,GetString (Resource.String.login_error_msg3),ToastLength.Short).Show ();
				}
			};

			btnSignUp.Click += (a, c) => {
				StartActivity (typeof(RegisterActivity));
			};

		}

		public override bool OnKeyDown(Keycode keyCode, KeyEvent e) {
			// Back is intercepted and launches the home screen instead of finishing this activity,
			// so the app moves to the background.
			if(e.KeyCode== Keycode.Back){
				minimizeApp();
				return false;
			}
			return base.OnKeyDown(keyCode, e);
		}

		public void minimizeApp()
		{
			Intent i = new Intent(Intent.ActionMain);
			i.AddCategory(Intent.CategoryHome);
			i.SetFlags(ActivityFlags.NewTask);
			StartActivity(i);
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			// Every activity result goes to both the Facebook callback manager and the Google
			// behavior, with the same request code.
			fbLoginBehavior.mCallBackManager.OnActivityResult(requestCode, (int)resultCode, data);
			gLoginBehavior.OnActivityResult (requestCode, resultCode);
		}

		public async void Update(IObservable Observable, object data = null)
		{
			// Only notifications from the two social login behaviors are handled, and data carries
			// their result into SocialLoginBehavior.Login.
			if (Observable.GetType () == typeof(FacebookLoginBehavior) || Observable.GetType () == typeof(GoogleLoginBehavior)) {
				SocialLoginBehavior sb = new SocialLoginBehavior ();
				sb.Login (this, data);
			}
		}
	}
}
