/*
 * Holds one row of the main feed and wires every tap on it: comments, favorite, share, profile
 * links, delete, opening the post and opening a listed series. The constructor looks up all views
 * once. Each handler reads listFeed.data[Position] when it fires, so it acts on the post the
 * recycled holder shows at that moment. The Feed and the FeedAdapter come from the adapter, so
 * favorite changes and deletions edit the same list the adapter binds from. Opening a post goes
 * through a check that, for shared posts, asks the server about the poster before starting
 * SingleViewFeedActivity.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Android.Support.V7.Widget;
using Elmerel.Core;
using Square.Picasso;
using Android.Content;
using Android.Text.Method;
using Android.Support.V7.App;
using Android.Util;
using Android.Net;
using Android.Gms.Plus;
using Android.App;
using Android.Webkit;
using Android.Graphics;
using Android.Transitions;
using Android.OS;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Elmerel
{
    public class FeedViewHolder : RecyclerView.ViewHolder
    {
        public TextView Description { get;private set;}
        public ImageView Profile_image { get;private set;}
        public TextView Username { get;private set;}
        public TextView Time { get;private set;}
        public ImageView ImageFeed { get;private set;}
        public Button Share { get;private set;}
        public Button Favorite { get;private set;}
        public Button Comment { get;private set;}
        public TextView TotalShared { get;private set;}
        public TextView TotalComment { get;private set;}
        public LinearLayout Container { get;private set;}
        public Com.Google.Android.Youtube.Player.YouTubePlayerView youtube_view { get; private set; }
        public ImageView video { get; private set; }
        public ImageView Play { get; private set; }
        public LinearLayout container_share { get; private set; }
        public TextView txtshare { get; private set; }
        public ImageView delete { get; private set; }
        public WebView webview { get; private set; }
        public LinearLayout body { get; private set; }
        public LinearLayout SharedContainer { get; private set; }
        //Shared feed
        public TextView txtShared { get; private set; }
        public TextView usernameShared { get; private set; }
        public ImageView imageProfileShared { get; private set; }
        public TextView descriptionShared { get; private set; }
        public ImageView imageFeedShared { get; private set; }
        public ImageView videoShared { get; private set; }
        public ImageView btn_playShared { get; private set; }
        public WebView webviewShared { get; private set; }
        public ListView listview { get; private set; }
        public LinearLayout serieRelease { get; private set; }
        public LinearLayout top_layout { get; private set; }
        public ImageView imageRelease { get; private set; }
        public TextView titleRelease { get; private set; }
        public TextView countEpisodeRelease { get; private set; }
        public LinearLayout test { get; private set; }
        /// <summary>
        /// seccionId is passed as the session id to the API calls and to the comments and detail
        /// screens. section decides whether delete does anything.
        /// </summary>
        public FeedViewHolder(View itemView, Action<int> listener, string seccionId, Elmerel.Core.Feed listFeed, Context context, string section,FeedAdapter adapter,UserInfo userInfo,int widthScreen)
            : base(itemView)
        {
            // All of this row's handlers share this one APICall, except the detail check in
            // OpenDetailFeed, which makes its own.
            APICall api = new APICall();
            Description = itemView.FindViewById<TextView>(Resource.Id.description);
            Profile_image = itemView.FindViewById<ImageView>(Resource.Id.image_profile);
            Username = itemView.FindViewById<TextView>(Resource.Id.username);
            Time = itemView.FindViewById<TextView>(Resource.Id.time);
            ImageFeed = itemView.FindViewById<ImageView>(Resource.Id.image_feed);
            Share = itemView.FindViewById<Button>(Resource.Id.btn_share);
            Favorite = itemView.FindViewById<Button>(Resource.Id.btn_favorite);
            Comment = itemView.FindViewById<Button>(Resource.Id.btn_comment);
            TotalShared = itemView.FindViewById<TextView>(Resource.Id.total_share);
            TotalComment = itemView.FindViewById<TextView>(Resource.Id.total_comment);
            Container = itemView.FindViewById<LinearLayout>(Resource.Id.container);
            youtube_view = itemView.FindViewById<Com.Google.Android.Youtube.Player.YouTubePlayerView>(Resource.Id.youtube_view);
            video = itemView.FindViewById<ImageView>(Resource.Id.image_video);
            Play = itemView.FindViewById<ImageView>(Resource.Id.btn_play);
            container_share = itemView.FindViewById<LinearLayout>(Resource.Id.container_shared);
            txtshare = itemView.FindViewById<TextView>(Resource.Id.txt_shared);
            delete = itemView.FindViewById<ImageView>(Resource.Id.delete);
            webview = itemView.FindViewById<WebView>(Resource.Id.webview);
            body = itemView.FindViewById<LinearLayout>(Resource.Id.body);
            SharedContainer = itemView.FindViewById<LinearLayout>(Resource.Id.SharedContainer);
            txtShared = itemView.FindViewById<TextView>(Resource.Id.txtShared);
            usernameShared = itemView.FindViewById<TextView>(Resource.Id.url_shared);
            imageProfileShared = itemView.FindViewById<ImageView>(Resource.Id.image_profile_shared);
            descriptionShared = itemView.FindViewById<TextView>(Resource.Id.description_shared);
            imageFeedShared = itemView.FindViewById<ImageView>(Resource.Id.image_feed_shared);
            videoShared = itemView.FindViewById<ImageView>(Resource.Id.image_video_shared);
            btn_playShared = itemView.FindViewById<ImageView>(Resource.Id.btn_play_shared);
            webviewShared = itemView.FindViewById<WebView>(Resource.Id.webview_shared);
            listview = itemView.FindViewById<ListView>(Resource.Id.listview);
            serieRelease = itemView.FindViewById<LinearLayout>(Resource.Id.serieRelease);
            top_layout = itemView.FindViewById<LinearLayout>(Resource.Id.top_layout);
            imageRelease = itemView.FindViewById<ImageView>(Resource.Id.imageRelease);
            titleRelease = itemView.FindViewById<TextView>(Resource.Id.titleRelease);
            countEpisodeRelease = itemView.FindViewById<TextView>(Resource.Id.countEpisodeRelease);
            test = itemView.FindViewById<LinearLayout>(Resource.Id.test);

            Comment.Click += (s, e) =>
            {
                // Without a connection only a toast appears. Otherwise FeedCommentsActivity opens
                // with the post id, its can-comment flag as a string, and the session id.
                if (Utilities.CheckForInternetConnection())
                {
                    Intent intent = new Intent(context, typeof(FeedCommentsActivity));
                    intent.PutExtra("feed_id", listFeed.data[Position].Message_id);
                    intent.PutExtra("can_comment", listFeed.data[Position].Can_comment.ToString());
                    intent.PutExtra("session_id", seccionId);
                    context.StartActivity(intent);
                }
                else
                    Toast.MakeText(context, context.GetString(Resource.String.NoInternet), ToastLength.Short).Show();
            };

            // Body taps and series-release taps both pass Position at tap time, so the post is
            // fixed before OpenDetailFeed awaits.
            body.Click += async (s, e) =>
            {
                OpenDetailFeed(listFeed, seccionId, Position,context);
            };

            serieRelease.Click += async (sender, e) =>
            {
                OpenDetailFeed(listFeed, seccionId, Position, context);
            };

            Favorite.Click += (s, e) =>
            {
                if (Utilities.CheckForInternetConnection())
                {
                    // The negated flag is sent before the local value changes, so the server is
                    // asked for the state the row is about to show.
                    api.FavoriteFeed(listFeed.data[Position].Message_id, seccionId, !listFeed.data[Position].Favorite);
                    // Branching on the old value flips both the star icon and the stored flag. A
                    // gray, non-favorite post turns gold and true, and a second tap turns it back.
                    if (!listFeed.data[Position].Favorite)
                    {
                        Favorite.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.star_gold_24, 0, 0, 0);
                        listFeed.data[Position].Favorite = true;
                    }
                    else
                    {
                        Favorite.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.star_gray_24, 0, 0, 0);
                        listFeed.data[Position].Favorite = false;
                    }
                }
                else
                    Toast.MakeText(context, context.GetString(Resource.String.NoInternet), ToastLength.Short).Show();
            };

            // The share icon turns active at once, without waiting for the server's answer.
            Share.Click += delegate
            {
                // Offline, the server is not called and the icon stays as it was; only a toast is
                // shown.
                if (Utilities.CheckForInternetConnection())
                {
                    api.ShareFeed(listFeed.data[Position].Message_id, seccionId);
                    Share.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.icone_compartilhar_ativo, 0, 0, 0);
                }
                else
                    Toast.MakeText(context, "No internet conexion", ToastLength.Short).Show();
            };

            // Taps on the name and on the picture both open the poster's profile, using the
            // current post's User_id.
            Username.Click += (s, e) =>
            {
                Utilities.ViewUserProfile(Username.Context, listFeed.data[Position].User_id);
            };

            Profile_image.Click += (s, e) =>
            {
                Utilities.ViewUserProfile(Username.Context, listFeed.data[Position].User_id);
            };

            delete.Click += (s, e) =>
            {
                // Delete is ignored entirely when the section is "profile". In any other section
                // it opens a confirmation dialog at the bottom, using the share alert layout.
                if (section != "profile")
                {
                    
                    LayoutInflater layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                    View view = layoutInflater.Inflate(Resource.Layout.ShareAlert, null);
                    AlertDialog.Builder dialogLogin = new AlertDialog.Builder(context);
                    dialogLogin.SetView(view);
                    AlertDialog dialog = dialogLogin.Create();
                    dialog.Window.SetGravity(GravityFlags.Bottom);
                    dialog.Show();
                    TextView txtShareNow = view.FindViewById<TextView>(Resource.Id.txtShareNow);
                    // Tapping txtShareNow is the confirmation. Closing the dialog any other way
                    // deletes nothing.
                    txtShareNow.Click += (senderV, eV) =>
                    {

                        // On confirm, the server delete goes first. The post then leaves the
                        // shared list and the adapter is notified, so its count and rows match.
                        api.DeleteFeed(listFeed.data[Position].Message_id, seccionId);
                        listFeed.data.RemoveAt(Position);
                        adapter.NotifyItemRemoved(this.Position);
                        adapter.NotifyDataSetChanged();
                        dialog.Dismiss();
                    };
                }
            };

            // Tapping the time also opens the post. It runs the same check as OpenDetailFeed, but
            // inline and with this row's api instance.
            Time.Click += async (s, e) =>
            {
                // The row may be bound to another post by the time the lookup returns, so the
                // tapped position is kept.
                int position = Position;
                bool canPass = true;
                // Only shared posts need the lookup. The detail screen opens unless the poster's
                // friend_id is empty and profile_privacy is "1".
                if (listFeed.data[position].share.Status)
                {
                    UserInfo share = await api.GetUserInfo(seccionId, listFeed.data[position].User_id);
                    if (String.IsNullOrEmpty(share.data.is_friend.friend_id) && share.data.profile_privacy== "1" )
                        canPass = false;
                }
               
                // When the check fails the tap is dropped and no message is shown.
                if(canPass)
                { 
                    Intent intent = new Intent(context, typeof(SingleViewFeedActivity));
                    intent.PutExtra("session_id", seccionId);
                    intent.PutExtra("feed_id", listFeed.data[position].Message_id);
                    context.StartActivity(intent);
                }
            };

            listview.ItemClick += (s, e) =>
            {
                // Ids and types are copied into parallel lists so that the tapped index picks
                // both. For example, with series types 1 and 2, tapping the second entry opens its
                // id as "manga".
                List<string> list_id = new List<string>();
                List<string> type = new List<string>();
                for (int i = 0; i < listFeed.data[Position].series.Count; i++)
                {
                    list_id.Add(listFeed.data[Position].series[i].id.ToString());
                    type.Add(listFeed.data[Position].series[i].type.ToString());
                }
                // Type "1" maps to "anime"; any other value maps to "manga".
                string sectionName = type[e.Position] == "1" ? "anime" : "manga";
                Intent intent = new Intent(context, typeof(MangaAnimeDetail));
                intent.PutExtra("serie_id", list_id[e.Position]);
                intent.PutExtra("section_name", sectionName);
                // The activity is started from the list view's own context, not from the context
                // given to the constructor.
                listview.Context.StartActivity(intent);
            };
        }

        /// <summary>
        /// Same gate as the time tap. For a shared post it fetches the poster's UserInfo and stops
        /// if the poster is not a friend and profile_privacy is "1". Otherwise it opens
        /// SingleViewFeedActivity with the session and post ids. Because it is async void, callers
        /// carry on without waiting for the lookup.
        /// </summary>
        async void OpenDetailFeed(Elmerel.Core.Feed listFeed,string seccionId,int position,Context context)
        {
            bool canPass = true;
            APICall api = new APICall();
            if (listFeed.data[position].share.Status)
            {

                UserInfo share = await api.GetUserInfo(seccionId, listFeed.data[position].User_id);
                if (String.IsNullOrEmpty(share.data.is_friend.friend_id) && share.data.profile_privacy == "1")
                    canPass = false;
            }

            if (canPass)
            {
                Intent intent = new Intent(context, typeof(SingleViewFeedActivity));
                intent.PutExtra("session_id", seccionId);
                intent.PutExtra("feed_id", listFeed.data[position].Message_id);
                context.StartActivity(intent);
            }
        }
    }
}
