/*
 * Shows the comments on one feed item and lets the user post a new one. OnCreate reads the session
 * id, feed id and a can_comment flag from the intent, then awaits GetComments, which fetches the
 * list and binds a new FeedCommentsAdapter to the RecyclerView. The send button and the keyboard's
 * Done action both go through ClickAddComment, which checks the text and hands it to AddCommnet.
 * AddCommnet posts the comment and, on success, fetches the full list again and rebinds it. The
 * commentsCollectios field and the adapter are replaced on every fetch.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Elmerel.Core;
using System;
using System.Threading.Tasks;

namespace Elmerel
{
    [Activity(Label = "Elmerel", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/Theme.AppCompat.Light.NoActionBar")]
    public class FeedCommentsActivity : Activity
    {
        RecyclerView mRecyclerView;
        RecyclerView.LayoutManager mLayoutManager;
        FeedCommentsAdapter feedCommentsAdapter;
        /// <summary>
        /// Holds the most recent list returned by GetFeedComments. GetComments and AddCommnet both
        /// overwrite it, and OnCreate reads data.Count from it.
        /// </summary>
        public ListComments commentsCollectios;
        APICall api = new APICall();
        /// <summary>
        /// Because this is async void, Android gets control back at the first await, so the layout
        /// shows with the loader visible while comments load.
        /// </summary>
        protected async override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Feed_Comment);

            GAService.GetGASInstance().Track_App_Page("Feed Comments");

            mRecyclerView = FindViewById<RecyclerView>(Resource.Id.commentscrollView1);
            mLayoutManager = new LinearLayoutManager(this);
            mRecyclerView.SetLayoutManager(mLayoutManager);

            TextView txtAddComment = FindViewById<TextView>(Resource.Id.edtComment);
            ImageButton btnAddComment = FindViewById<ImageButton>(Resource.Id.btnAddComment);
            LinearLayout addCommentArea = FindViewById<LinearLayout>(Resource.Id.AddCommentContainer);
            LinearLayout llayout_mainComments = FindViewById<LinearLayout>(Resource.Id.llayout_mainComments);
            LinearLayout llayout_customLoader = FindViewById<LinearLayout>(Resource.Id.llayout_customLoader);

            string session_id = Intent.GetStringExtra("session_id");
            string feed_id = Intent.GetStringExtra("feed_id");
            string canComment = Intent.GetStringExtra("can_comment");
            // Exact string compare: a missing extra (null) or any other value, such as "false",
            // leaves the input area visible.
            if (canComment == "False")
            {
                addCommentArea.Visibility = ViewStates.Gone;
            }

            llayout_customLoader.Visibility = ViewStates.Visible;
            // Fills the list before the handlers below are attached; a failed fetch leaves it
            // empty.
            commentsCollectios = await GetComments(session_id, feed_id);

            // With three comments the container's background drawable is removed; with zero it
            // keeps its background.
            if (commentsCollectios.data.Count > 0)
            {
                llayout_mainComments.SetBackgroundDrawable(null);
            }
            llayout_customLoader.Visibility = ViewStates.Gone;

            // The box is cleared right away while the send runs in the background; a failed send
            // puts the text back.
            btnAddComment.Click += (sender, e) =>
            {
                ClickAddComment(session_id, feed_id, txtAddComment.Text);
                txtAddComment.Text = string.Empty;
            };

            txtAddComment.EditorAction += (sender, e) =>
            {
                // Only the Done action sends; any other IME action leaves the text in the box.
                if (e.ActionId.Equals(Android.Views.InputMethods.ImeAction.Done))
                {
                    ClickAddComment(session_id, feed_id, txtAddComment.Text);
                    txtAddComment.Text = string.Empty;
                }
            };
        }
        public void ClickAddComment(string session_id, string feed_id, string comment)
        {
            // Whitespace-only text such as "  " passes this check and is sent.
            if (string.IsNullOrEmpty(comment))
            {
                Toast.MakeText(this, GetString(Resource.String.Comment_Requried), ToastLength.Short).Show();
            }
            else
            {
                AddCommnet(session_id, feed_id, comment);
                // The keyboard is hidden as soon as the send starts. AddCommnet is async void, so
                // this line does not wait for the post to finish.
                InputMethodManager inputManager = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService); inputManager.HideSoftInputFromWindow(this.CurrentFocus.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.NotAlways);
            }
        }
        /// <summary>
        /// On a response of type "error", puts the text back and shows the message. On success, it
        /// refetches the whole list and replaces the adapter rather than appending the new comment.
        /// </summary>
        public async void AddCommnet(string session_id, string feed_id, string comment)
        {
            if (Utilities.CheckForInternetConnection())
            {
                var added = await api.AddComment(session_id, feed_id, comment);
                if (added.Type == "error")
                {
                    FindViewById<TextView>(Resource.Id.edtComment).Text = comment;
                    // When the error carries no message, the no-connection string is shown
                    // instead.
                    Toast.MakeText(this, added.Message ?? GetString(Resource.String.No_Internet_Connection), ToastLength.Short).Show();
                    return;
                }
                commentsCollectios = await api.GetFeedComments(session_id, feed_id);
                // A fresh adapter replaces the old one, so scroll position and any adapter state
                // from before the post are dropped.
                feedCommentsAdapter = new FeedCommentsAdapter(commentsCollectios, session_id);
                mRecyclerView.SetAdapter(feedCommentsAdapter);
                feedCommentsAdapter.NotifyDataSetChanged();
            }
            else
            {
                Toast.MakeText(this, GetString(Resource.String.No_Internet_Connection), ToastLength.Short).Show();
            }
        }
        /// <summary>
        /// Fetches the comments and binds them. It returns the same instance it stored in
        /// commentsCollectios, so OnCreate's assignment is the same object.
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
        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            // Back is routed to OnBackPressed and reported as not handled by returning false.
            // Every other key goes to the base handler.
            if (e.KeyCode == Keycode.Back)
            {
                this.OnBackPressed();
                return false;
            }

            return base.OnKeyDown(keyCode, e);
        }
    }
}
