/*
 * Shows one feed post, fetched by the "feed_id" and "session_id" intent extras, with its comments,
 * share and favorite buttons, an optional YouTube video thumbnail, banner ads and the navigation
 * sidebar. OnCreate finds the views and awaits GetSingleFeed, then fills either a user post layout
 * or a release layout, depending on the post's style. It then awaits GetComments, which attaches
 * the comments adapter, and wires each click handler around the fetched feedData object.
 * AddCommnet posts a comment and replaces the adapter with a freshly fetched list. The activity
 * lifecycle overrides pause, resume and destroy the banner ad once OnCreate has created it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V4.Widget;
using Elmerel.Core;
using Android.Support.Design.Widget;
using Android.Views.InputMethods;
using Android.Content.PM;
using Android.Util;
using Square.Picasso;
using Android.Gms.Ads;
using Android.Text;
using Android.Text.Method;
using Com.Google.Android.Youtube.Player;

namespace Elmerel
{
    /// <summary>
    /// Portrait only; AdjustResize lets the soft keyboard shrink the layout, so the comment input
    /// stays visible while typing.
    /// </summary>
    [Activity(Label = "SingleViewFeed", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize, Theme = "@style/Theme.AppCompat.Light.NoActionBar")]
    public class SingleViewFeedActivity : YouTubeBaseActivity, IYouTubePlayerOnInitializedListener
    {
        private RecyclerView mRecyclerView;
        private RecyclerView.LayoutManager mLayoutManager;
        private FeedCommentsAdapter feedCommentsAdapter;
        /// <summary>
        /// Holds the most recently fetched comments. GetComments and AddCommnet both replace it.
        /// </summary>
        public ListComments commentsCollectios;

        private DrawerLayout drawerLayout;
        private string session_id;
        private string username;
        private string email;
        private string profile_img;
        private string header_img;
        private string user_id;

        protected AdView mAdView;
        protected InterstitialAd mInterstitialAd;
        /// <summary>
        /// One APICall instance serves every request this activity makes.
        /// </summary>
        private APICall api = new APICall();
        private UserLogin userLogin;

        protected async override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.SingleViewFeed);
            // The local session_id below is used for every call in OnCreate and its handlers. The
            // field of the same name is not assigned here.
            string feed_id = Intent.GetStringExtra("feed_id");
            string session_id = Intent.GetStringExtra("session_id");
            // The sidebar shows the saved login's user.
            userLogin = Configuration.GetUserLoginInfo();
            username = userLogin.User;
            user_id = userLogin.User_id;
            email = userLogin.Email;
            profile_img = userLogin.User_Img;
            header_img = userLogin.Header_Img;
            if (!string.IsNullOrEmpty(feed_id) && !string.IsNullOrEmpty(session_id))
            {
                var SideBarSecondLogo = FindViewById<LinearLayout>(Resource.Id.Sideber_second_logo);
                var refresh_images = FindViewById<ImageView>(Resource.Id.fragment_feed_refresh_image);
                var refreshImageView = FindViewById<ImageView>(Resource.Id.fragment_feed_image_refresh);
                var userProfileImage = FindViewById<ImageView>(Resource.Id.fragment_feed_user_profile);
                var tv_user_name = FindViewById<TextView>(Resource.Id.fragment_feed_user_Name);
                var BodyContent = FindViewById<TextView>(Resource.Id.fragment_feed_all_content);
                var feedImageContent = FindViewById<ImageView>(Resource.Id.fragment_feed_image_content);
                var tv_average = FindViewById<TextView>(Resource.Id.fragment_feed_shared);
                var btnComment = FindViewById<ImageButton>(Resource.Id.fragment_feed_comments_btn);
                var btnBack = FindViewById<Button>(Resource.Id.fragment_feed_back_btn);
                var tvTime = FindViewById<TextView>(Resource.Id.fragment_feed_time);
                var addComment = FindViewById<LinearLayout>(Resource.Id.AddComment);
               
                var btnFavorite = FindViewById<Button>(Resource.Id.btn_favorite);
                var youtube_view = FindViewById<YouTubePlayerView>(Resource.Id.youtube_view);
                var btnShared = FindViewById<Button>(Resource.Id.btn_shared);
                var imageRelease = FindViewById<ImageView>(Resource.Id.fragment_release_user_profile);
                var tvTitleRelese = FindViewById<TextView>(Resource.Id.fragment_release_title);
                var TvEpisodeReleased = FindViewById<TextView>(Resource.Id.fragment_release_episode);
                var imageSidebarUserBackground = FindViewById<LinearLayout>(Resource.Id.SidebarUserBackground);
                var release_container = FindViewById<LinearLayout>(Resource.Id.release_container);
                var userFragment = FindViewById<LinearLayout>(Resource.Id.fragment_feed_header);
                var postActionContainer = FindViewById<LinearLayout>(Resource.Id.optionsContainer);
                drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
                NavigationView navigationView = FindViewById<NavigationView>(Resource.Id.navigation_view);
                mRecyclerView = FindViewById<RecyclerView>(Resource.Id.fragment_feed_comments_recycler);
                mLayoutManager = new MyLinearLayoutManager(this, 1, LinearLayout.Vertical, false);
                mRecyclerView.SetLayoutManager(mLayoutManager);
                var listView = FindViewById<ListView>(Resource.Id.lstMenu);

                // Message type ids for which the series links are built near the end of OnCreate.
                // Any other type skips them.
                string[] messageTypes = new string[] { "1", "3", "4", "5", "6", "7", "8", "9", "10", "11" , "12" };
                // The release layout starts hidden, and is shown only for style 2 posts.
                // SideBarSecondLogo is visible only while GetSingleFeed is pending.
                release_container.Visibility = ViewStates.Gone;
                SideBarSecondLogo.Visibility = ViewStates.Visible;

                var feedData = await api.GetSingleFeed(session_id, feed_id);
                
                SideBarSecondLogo.Visibility = ViewStates.Gone;
                refreshImageView.Visibility = ViewStates.Gone;
                refresh_images.Visibility = ViewStates.Gone;

                // A post with no Message_id opens the main screen and finishes this activity. The
                // return keeps the later code, which reads feedData.data, from running.
                if (String.IsNullOrEmpty(feedData.data.Message_id))
                {
                    StartActivity(typeof(MainUserActivity));
                    Finish();
                    return;
                }
                // Style 2 posts replace the author header and share/favorite actions with a
                // release card (image, title, episode). Every other style shows author, HTML body,
                // share count and time.
                if (feedData.data.style != 2)
                {
                    if (!string.IsNullOrEmpty(feedData.data.User.Profile_image))
                        Picasso.With(this).Load(feedData.data.User.Profile_image).Transform(new CropSquareTransformation()).Into(userProfileImage);
                    // Count is checked before indexing, so a post without images leaves
                    // feedImageContent in its layout state.
                    if (feedData.data.Medias.Images.Count > 0 && !string.IsNullOrEmpty(feedData.data.Medias.Images[0]))
                    {
                        Picasso.With(this).Load(feedData.data.Medias.Images[0]).Placeholder(Resource.Drawable.logo).Into(feedImageContent);
                        feedImageContent.Visibility = ViewStates.Visible;
                    }
                    // Html.FromHtml renders the post text, and LinkMovementMethod makes its links
                    // tappable.
                    BodyContent.TextFormatted = Html.FromHtml(feedData.data.Text);
                    BodyContent.MovementMethod = LinkMovementMethod.Instance;
                    tv_user_name.Text = feedData.data.User.Displayname;
                    // Shares is wrapped in parentheses, e.g. "5" becomes "(5)".
                    tv_average.Text = string.Format("({0})", feedData.data.Shares.ToString());
                    tvTime.Text = feedData.data.Time;
                }
                else
                {
                    userFragment.Visibility = ViewStates.Gone;
                    postActionContainer.Visibility = ViewStates.Gone;
                    release_container.Visibility = ViewStates.Visible;
                    if (!string.IsNullOrEmpty(feedData.data.release.media.Image))
                    {
                        Picasso.With(this).Load(feedData.data.release.media.Image).Placeholder(Resource.Drawable.logo).Into(imageRelease);
                    }
                    tvTitleRelese.Text = feedData.data.release.media.title;
                    TvEpisodeReleased.Text = feedData.data.release.media.episode;
                }

                // Awaiting the first comments load attaches the adapter to mRecyclerView before
                // the comment handler can call AddCommnet and swap it.
                var feedCommentsData = await GetComments(session_id, feed_id);

                // Reads comment_input, posts it through AddCommnet, then clears the field and
                // hides the keyboard. Empty input does nothing. With no connection, only a toast
                // is shown.
                btnComment.Click += async delegate
                {
                    if (Utilities.CheckForInternetConnection())
                    {
                        // Get Edit Comment
                        TextView txtComment = FindViewById<TextView>(Resource.Id.comment_input);
                        if (!string.IsNullOrEmpty(txtComment.Text))
                        {
                            // AddCommnet is async void, so the field is cleared and the keyboard
                            // hidden before the post and reload finish.
                            AddCommnet(session_id, feed_id, txtComment.Text);
                            txtComment.Text = string.Empty;
                            // Hide Keyboard from user
                            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                            inputMethodManager.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.NotAlways);
                        }
                    }
                    else
                    {
                        Toast.MakeText(this, GetString(Resource.String.no_internet), ToastLength.Short).Show();
                    }
                };
                // The back button opens the navigation drawer from the start edge rather than
                // leaving the activity.
                btnBack.Click += delegate {
                    this.drawerLayout.OpenDrawer((int)GravityFlags.Start);
                };
                if (navigationView != null)
                {
                    Utilities.SetupDrawerContent(navigationView, session_id, this.drawerLayout, this, "SingleViewFeedActivity");
                }
                // Hides the whole add comment row when the post does not allow comments.
                if (feedData.data.Can_comment == false)
                {
                    addComment.Visibility = ViewStates.Gone;
                }
                // Sends a share request and switches the icon to shared_done. Nothing switches it
                // back, so repeated taps send repeated requests.
                btnShared.Click += async delegate {
                    if (Utilities.CheckForInternetConnection())
                    {
                        api.ShareFeed(feedData.data.Message_id, session_id);
                        btnShared.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.shared_done, 0, 0, 0);
                    }
                    else
                    {
                        Toast.MakeText(this, GetString(Resource.String.no_internet), ToastLength.Short).Show();
                    }
                };
                btnFavorite.Click += delegate {
                    if (Utilities.CheckForInternetConnection())
                    {
                        // Sends the opposite of the current favorite flag, then flips the local
                        // flag and icon so the next tap sends the other value. Example: Favorite
                        // false sends true, shows the full star and sets Favorite to true.
                        api.FavoriteFeed(feedData.data.Message_id, session_id, feedData.data.Favorite ? false : true);
                        if (!feedData.data.Favorite)
                        {
                            btnFavorite.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.ic_favorite_star_full, 0, 0, 0);
                            feedData.data.Favorite = true;
                        }
                        else
                        {
                            btnFavorite.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.ic_favorite_star, 0, 0, 0);
                            feedData.data.Favorite = false;
                        }
                    }
                    else
                    {
                        Toast.MakeText(this, GetString(Resource.String.no_internet), ToastLength.Short).Show();
                    }
                };
                // Shares is compared as a string, so any value other than exactly "0", such as
                // "12", shows the already shared icon.
                if (feedData.data.Shares != "0")
                {
                    btnShared.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.shared_done, 0, 0, 0);
                }
                else
                {
                    btnShared.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.shared, 0, 0, 0);
                }
                if (feedData.data.Favorite)
                {
                    btnFavorite.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.ic_favorite_star_full, 0, 0, 0);
                }
                else
                {
                    btnFavorite.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.ic_favorite_star, 0, 0, 0);
                }
                // The banner ad is loaded as soon as the post is shown. The OnPause, OnResume and
                // OnDestroy overrides manage it afterwards.
                mAdView = FindViewById<AdView>(Resource.Id.adView);
                AdRequest adRequest = new AdRequest.Builder().Build();
                mAdView.LoadAd(adRequest);

                // The interstitial gets its unit id and a listener that loads a new ad after each
                // one is closed.
                mInterstitialAd = new InterstitialAd(this);
                mInterstitialAd.AdUnitId = GetString(Resource.String.banner_ad_id);

                mInterstitialAd.AdListener = new _AdListener(this);

                // Tapping the video thumbnail opens the post's first video through a YouTube play
                // intent, in fullscreen and without finishing on end. This view was hidden above
                // and is made visible only when Videos has an entry, so Videos[0] exists whenever
                // it can be tapped.
                refresh_images.Click += delegate
                {
                    if (Utilities.CheckForInternetConnection())
                    {
                        youtube_view.Initialize("YOUR_YOUTUBE_API_KEY", this);
                        Intent videoIntent = YouTubeIntents.CreatePlayVideoIntentWithOptions(this, feedData.data.Medias.Videos[0], true, false);
                        StartActivity(videoIntent);
                    }
                    else
                    {
                        Toast.MakeText(this, GetString(Resource.String.no_internet), ToastLength.Short).Show();
                    }
                };
                // Check for youtube player in feed
                if (feedData.data.Medias.Videos.Count > 0)
                {
                    // The thumbnail URL is built from the first video id, then resized to 900×600
                    // and center-cropped.
                    Picasso.With(this).Load(string.Format("https://img.youtube.com/vi/{0}/0.jpg", feedData.data.Medias.Videos[0])).Placeholder(Resource.Drawable.logo).Resize(900, 600).CenterCrop().Into(refresh_images);
                    refresh_images.Visibility = ViewStates.Visible;
                    refreshImageView.Visibility = ViewStates.Visible;
                }
                // The notification count and sidebar user info are filled only after the post is
                // shown, because each await here runs in order.
                NotificationCount Notification = await api.GetCountNotification(session_id);

                Utilities.NotificationCounter(this, Notification, session_id);
                Utilities.Sidebar(this, profile_img, user_id, username, email, header_img);
                var userInfo = await api.GetUserInfo(session_id, feedData.data.User_id);
                // Tapping either the author's image or the author's name opens that author's
                // profile.
                userProfileImage.Click += delegate
                {
                    Utilities.ViewUserProfile(this, feedData.data.User_id);
                };
                tv_user_name.Click += delegate
                {
                    Utilities.ViewUserProfile(this, feedData.data.User_id);
                };
                // Reads series[0], so the post must carry at least one series entry. Links are
                // built only when that first id is set and the message type is listed in
                // messageTypes.
                if (feedData.data.series[0].id != null)
                {
                    if (messageTypes.Contains(feedData.data.Message_type_id))
                    {
                        // Each series entry is copied into a Series_feed with its fields converted
                        // by ToString. The list is then handed to Utilities.GetViewLinkSeries to
                        // fill lstMenu.
                        List<Series_feed> listSeries = new List<Series_feed>();
                        for (var i = 0; i < feedData.data.series.Count; i++)
                        {
                            Series_feed series = new Series_feed();
                            series.id = feedData.data.series[i].id.ToString();
                            series.title = feedData.data.series[i].title.ToString();
                            series.Image = feedData.data.series[i].Image.ToString();
                            series.type = feedData.data.series[i].type.ToString();

                            listSeries.Add(series);
                        }
                        Utilities.GetViewLinkSeries(listSeries, this, listView);
                    }
                }
            }
            else
            {
                // With either extra missing, the main screen is started, but this activity is not
                // finished, unlike the empty Message_id case.
                StartActivity(typeof(MainUserActivity));
            }
        }

        /// <summary>
        /// Required by IYouTubePlayerOnInitializedListener. Playback goes through the intent
        /// started in the thumbnail handler, so neither callback acts.
        /// </summary>
        public void OnInitializationFailure(IYouTubePlayerProvider provider, YouTubeInitializationResult errorReason)
        {
            // Empty
        }

        public void OnInitializationSuccess(IYouTubePlayerProvider p0, IYouTubePlayer yPlayer, bool p2)
        {
            // Empty
        }
        // Ads process
        protected void RequestNewInterstitial()
        {
            // Loads a fresh interstitial. _AdListener calls this after each ad closes, so the next
            // one is ready.
            AdRequest adRequest = new AdRequest.Builder().Build();
            mInterstitialAd.LoadAd(adRequest);
        }
        // Ads process
        protected override void OnPause()
        {
            // mAdView is set only after OnCreate's awaits finish on the valid post path, so the
            // lifecycle methods check it for null.
            if (this.mAdView != null)
            {
                // The banner is paused before base.OnPause, and OnResume resumes it only after
                // base.OnResume.
                this.mAdView.Pause();
                
            }

            base.OnPause();
        }
        // banner process
        protected override void OnResume()
        {
            base.OnResume();

            if (this.mAdView != null)
            {
                this.mAdView.Resume();
            }
        }
        // banner process
        protected override void OnDestroy()
        {
            if (this.mAdView != null)
            {
                // Destroys the banner before base.OnDestroy.
                this.mAdView.Destroy();
            }

            base.OnDestroy();
        }
        /// <summary>
        /// Keeps a reference to the activity so that closing an interstitial can call
        /// RequestNewInterstitial on it.
        /// </summary>
        private class _AdListener : AdListener
        {
            private SingleViewFeedActivity that;

            public _AdListener(SingleViewFeedActivity t)
            {
                that = t;
            }

            public override void OnAdClosed()
            {
                that.RequestNewInterstitial();
            }

        }

        /// <summary>
        /// Click listener that shows the interstitial only once IsLoaded is true. Otherwise a click
        /// does nothing.
        /// </summary>
        private class OnClickListener : Java.Lang.Object, View.IOnClickListener
        {
            private SingleViewFeedActivity that;

            public OnClickListener(SingleViewFeedActivity t)
            {
                that = t;
            }

            public void OnClick(View v)
            {
                if (that.mInterstitialAd.IsLoaded)
                {
                    that.mInterstitialAd.Show();
                }
            }
        }

        /// <summary>
        /// Fetches the comments, stores them in commentsCollectios, builds a new
        /// FeedCommentsAdapter with the session id and attaches it. Any exception from the fetch is
        /// rethrown to the awaiting OnCreate.
        /// </summary>
        public async Task<ListComments> GetComments(string session_id, string feed_id)
        {

            try
            {
                commentsCollectios = await api.GetFeedComments(session_id, feed_id);
                feedCommentsAdapter = new FeedCommentsAdapter(commentsCollectios, session_id);
                mRecyclerView.SetAdapter(feedCommentsAdapter);

            }
            catch (Exception e)
            {
                throw e;
            }
            return commentsCollectios;
        }
        /// <summary>
        /// Posts the comment, then reloads the full comment list rather than appending locally, so
        /// the list matches the server. SwapAdapter with false replaces the adapter without
        /// removing and recycling the existing views first.
        /// </summary>
        public async void AddCommnet(string session_id, string feed_id, string comment)
        {
            await api.AddComment(session_id, feed_id, comment);
            commentsCollectios = await api.GetFeedComments(session_id, feed_id);
            feedCommentsAdapter = new FeedCommentsAdapter(commentsCollectios, session_id);
            mRecyclerView.SwapAdapter(feedCommentsAdapter, false);
            feedCommentsAdapter.NotifyDataSetChanged();
        }
    }
}
