/*
 * Runs a sign-up screen that takes email, username and password, or hands off to Twitter, Google
 * or Facebook sign-in. OnCreate wires the buttons and registers the activity as an observer of the
 * Google and Facebook behaviors, whose notifications arrive in Update and are passed to a
 * SocialLoginBehavior login. OnActivityResult forwards results from launched screens to both
 * behaviors. The form path shows a progress dialog, awaits APICall.SignUp, checks the response on
 * a background task and returns to the UI thread to show a success alert or a toast.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.App.Job;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using Android.Support.V7.Widget;
using Android.Support.V4.Widget;
using Xamarin.Facebook.Login.Widget;

using Auth.SocialLogin;
using Elmerel.Core;

namespace Elmerel
{
    [Activity(Label = "RegisterActivity", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize, Theme = "@style/MyTheme")]
    public class RegisterActivity : Activity, IObserver
    {
        GoogleLoginBehavior gLoginBehavior;
        FacebookLoginBehavior fbLoginBehavior;

		/// <summary>
		/// One APICall instance per activity, used only by the register button handler.
		/// </summary>
		APICall api = new APICall();
        protected override void OnCreate(Bundle bundle)
        {
			base.OnCreate(bundle);
			// Set before SetContentView so the layout is inflated with the dark theme rather than
			// the one named in the Activity attribute.
			SetTheme(Resource.Style.DarkTheme);
            // Built with the application context before the layout exists; its button is attached
            // later, once FindViewById can find it.
            fbLoginBehavior = new FacebookLoginBehavior(ApplicationContext);

            SetContentView(Resource.Layout.Register_Layout);

            // GAS
            GAService GASInstance = GAService.GetGASInstance();
            GASInstance.Track_App_Page("Register");

            Button register_btn = FindViewById<Button>(Resource.Id.btn_register);
            TextView txt_email = FindViewById<TextView>(Resource.Id.txt_email);
            TextView txt_username = FindViewById<TextView>(Resource.Id.txt_username);
            TextView txt_password = FindViewById<TextView>(Resource.Id.txt_password);
            Button btn_register_twitter = FindViewById<Button>(Resource.Id.btn_register_twitter);
            btn_register_twitter.Click += (se, ev) =>
            {
                Twitter twitter = new Twitter(this);
                twitter.LoginTwitter();
            };

            gLoginBehavior = new GoogleLoginBehavior(this, FindViewById<SignInButton>(Resource.Id.btn_google_sign_in));
            gLoginBehavior.AddObserver(this);
            fbLoginBehavior.SetFacebookButton(FindViewById<LoginButton>(Resource.Id.login_button));
            fbLoginBehavior.AddObserver(this);

            register_btn.Click += async(se, ev) => {
				// The dialog appears before validation, so each outcome dismisses it: the
				// empty-form branch, both branches of the background task, and the catch block.
				Dialog progressDialog = ProgressDialog.Show(this, string.Empty, GetString(Resource.String.signup_loading), true);
				try{
					// Only emptiness is checked, so a field holding a single space passes and is
					// sent to the server.
					if (!string.IsNullOrEmpty(txt_username.Text) && !string.IsNullOrEmpty(txt_password.Text) && !string.IsNullOrEmpty(txt_email.Text))
					{
						InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
						// CurrentFocus is null when no view has focus, and then there is no keyboard
						// to hide.
						inputManager.HideSoftInputFromWindow(CurrentFocus?.WindowToken,HideSoftInputFlags.NotAlways);
                        // An exception thrown by SignUp lands in the catch below, which logs it
                        // and closes the dialog without telling the user.
                        var respons = await api.SignUp(txt_email.Text, txt_username.Text, txt_password.Text);
                        AlertDialog.Builder builder = new AlertDialog.Builder(this);
                        builder.SetMessage(GetString(Resource.String.signup_success));
                        // Pressing Ok starts LoginActivity without finishing this one, so it stays
                        // on the back stack.
                        builder.SetPositiveButton("Ok", (s, ev2) =>
                        {
                            this.StartActivity(typeof(LoginActivity));
                        });
                        // The response is examined off the UI thread, so the alert and the toast
                        // are shown through RunOnUiThread.
                        Task.Factory.StartNew(() => {
                            // The success check is an exact, case-sensitive match on the server's
                            // message text; any other message is shown to the user as a toast, and
                            // a failed request, which has no message, shows the no-connection one.
                            if("user created successfully".Equals(respons.status.Message))
                            {
                                progressDialog.Dismiss();
                                RunOnUiThread(() =>
                                {
                                    builder.Show();
                                });
                                
                            }
                            else
                            {
								progressDialog.Dismiss();
                                RunOnUiThread(() =>
                                {
                                    Toast.MakeText(this, respons.status.Message ?? GetString(Resource.String.NoInternet), ToastLength.Short).Show();
                                });
                            }
                        });
					}
					else
					{
						progressDialog.Dismiss();
						Toast.MakeText(this, GetString(Resource.String.fill_form), ToastLength.Short).Show();
					}
				}
				catch(Exception ex){
					Log.Error("REGISTER",ex.Message);
					progressDialog.Dismiss();
				}
            };
        }


        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
	        base.OnActivityResult(requestCode, resultCode, data);
	        // Facebook's callback manager takes the result code as a plain int, hence the cast.
	        fbLoginBehavior.mCallBackManager.OnActivityResult(requestCode, (int)resultCode, data);
            gLoginBehavior.OnActivityResult(requestCode, resultCode);
        }

        /// <summary>
        /// The type test is an exact match, so a subclass of either login behavior would not
        /// trigger a login.
        /// </summary>
        public async void Update(IObservable Observable, Object data = null)
        {
            if(Observable.GetType() == typeof(FacebookLoginBehavior) || Observable.GetType() == typeof(GoogleLoginBehavior))
            {
                SocialLoginBehavior socialLogin = new SocialLoginBehavior();
                socialLogin.Login(this, data);
            }
        }
    }
}
