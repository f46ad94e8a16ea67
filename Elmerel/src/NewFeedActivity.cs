/*
 * Lets a logged-in user write and submit a new feed post, either typed in or prefilled from a
 * "content" intent extra. When the stored session id is empty, OnCreate opens LoginActivity. On
 * submit it posts through APICall.AddPost with the stored user and session ids. A prefilled post
 * then shows a toast and goes back, while a typed post opens MainUserActivity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Elmerel.Core;
using System;
using System.Collections.Generic;
using System.Dynamic;

namespace Elmerel
{
    [Activity(Label = "NewFeedActivity", WindowSoftInputMode = SoftInput.StateVisible, Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class NewFeedActivity : Activity
    {
        APICall api = new APICall();
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.NewFeed);
            bool isExternal = false;
            // Captured by the click handler and set once the first post starts. Nothing shown
            // resets it, so later taps skip the post.
            bool busy = false;
            GAService.GetGASInstance().Track_App_Page("New Feew");
            var txtNewFeed = FindViewById<TextView>(Resource.Id.txtNewFeed);
            var btnSubmitFeed = FindViewById<Button>(Resource.Id.btnSubmitFeed);

            UserLogin userLoginInfo = Configuration.GetUserLoginInfo();
            var cnfg = new Configuration();
            List<string> loginDetails = cnfg.GetUserLogin();
            if (string.IsNullOrEmpty(userLoginInfo.Session_id))
            {
                // Setup continues after this call and the activity is not finished, so it stays
                // beneath the login screen.
                StartActivity(typeof(LoginActivity));
            }

            if (!string.IsNullOrEmpty(Intent.GetStringExtra(("content"))))
            {
                string cnt = Intent.GetStringExtra("content");
                txtNewFeed.Text = cnt;
                // Marks the post as external, which changes where submit navigates.
                isExternal = true;
            }
            btnSubmitFeed.Click += async (sender, e) =>
            {
                if (Utilities.CheckForInternetConnection())
                {
                    // Both the empty-text case and a repeat tap skip the post, but the navigation
                    // below still runs.
                    if ((txtNewFeed.Text != string.Empty) && !busy)
                    {
                        busy = true;
                        // The result of AddPost is not inspected, so navigation follows even if
                        // the server rejects the post.
                        await api.AddPost(userLoginInfo.User_id, txtNewFeed.Text, userLoginInfo.Session_id);
                    }
                    if (isExternal)
                    {
                        Toast.MakeText(this, GetString(Resource.String.feed_added), ToastLength.Short).Show();
                        this.OnBackPressed();
                    }
                    else
                    {
                        var intent = new Intent(this, typeof(MainUserActivity));
                        this.StartActivity(intent);
                    }
                }
                else
                {
                    Toast.MakeText(this, GetString(Resource.String.No_Internet_Connection), ToastLength.Short).Show();
                }
            };
        }
    }
}
