/*
 * Backs one feed card in a RecyclerView. The constructor looks up the card's views once and
 * attaches click handlers that act on the feed item at the holder's current position. Each handler
 * reads listFeed.data[base.Position] when it fires, not when it is attached, so a recycled holder
 * acts on the row it now shows. Comment, share and favorite first check the network and show a
 * toast when offline, while opening the single view and playing a video do not. The holder also
 * registers itself as the YouTube initialization listener, and both of those callbacks are empty.
 */
using System;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.Support.V7.Widget;
using Elmerel.Core;
using Square.Picasso;
using Elmerel;
using Android.Content.Res;
using Android.Graphics;
using Android.Views.Animations;
using Android.Util;
using Com.Google.Android.Youtube.Player;

namespace Elmerel
{
    public class FeedFavoriteViewHolder : RecyclerView.ViewHolder, IYouTubePlayerOnInitializedListener
    {
        public FeedFavoriteViewHolder(View itemView, Action<int> listener, string seccionId, Feed listFeed, Context context, string section) : base(itemView)
        {

            // One APICall instance is created per holder and shared by the share and favorite
            // handlers below.
            APICall api = new APICall();
            Description = itemView.FindViewById<TextView>(Resource.Id.message_feed);
            ImageFeed = itemView.FindViewById<ImageView>(Resource.Id.image_feed);
            Share = itemView.FindViewById<Button>(Resource.Id.ShareButton);
            Favorite = itemView.FindViewById<Button>(Resource.Id.FavoriteButton);
            Comment = itemView.FindViewById<Button>(Resource.Id.CommentButton);
            TotalShared = itemView.FindViewById<TextView>(Resource.Id.TotalSharedFrom);
            TotalComment = itemView.FindViewById<TextView>(Resource.Id.comments_amount);
            Container = itemView.FindViewById<LinearLayout>(Resource.Id.item_linear_layout_container);
            youtube_view = itemView.FindViewById<YouTubePlayerView>(Resource.Id.youtube_view);
            video = itemView.FindViewById<ImageView>(Resource.Id.video_feed);
            Play = itemView.FindViewById<ImageView>(Resource.Id.PlayVideo);
            container_share = itemView.FindViewById<LinearLayout>(Resource.Id.item_linear_layout_sharedfrom); //layout de shared from
            txtshare = itemView.FindViewById<TextView>(Resource.Id.DescriptionSharedFrom);  //texto de shared from descripcion
            txtshareLabel = txtshare.Text;

            // Opens the comments screen for the item. can_comment is sent as the string form of
            // the item's Can_comment, and session_id is the seccionId given to the constructor.
            Comment.Click += (sender, e) => {
                if (Utilities.CheckForInternetConnection() == true)
                {
                    Intent intent = new Intent(context, typeof(FeedCommentsActivity));
                    intent.PutExtra("feed_id", listFeed.data[base.Position].Message_id);
                    intent.PutExtra("can_comment", listFeed.data[base.Position].Can_comment.ToString());
                    intent.PutExtra("session_id", seccionId);
                    context.StartActivity(intent);
                }
                else
                    Android.Widget.Toast.MakeText(context, context.GetString(Resource.String.No_Network_Connection_Text), ToastLength.Short).Show();
            };

            // Only items whose share.Status is false open SingleViewFeedActivity. A tap on the
            // container of a shared item does nothing here.
            Container.Click += (sender, e) => {
                if (!listFeed.data[base.Position].share.Status)
                {
                    Intent intent = new Intent(context, typeof(SingleViewFeedActivity));
                    intent.PutExtra("session_id", seccionId);
                    intent.PutExtra("feed_id", listFeed.data[base.Position].Message_id);
                    context.StartActivity(intent);
                }
            };

            // Sends the share request and turns the share icon green. The feed item itself is not
            // changed, so the green icon comes from this click alone and not from the data.
            Share.Click += (sender, e) => {
                if (Utilities.CheckForInternetConnection())
                {
                    api.ShareFeed(listFeed.data[base.Position].Message_id, seccionId);
                    Share.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.reply_green_24, 0, 0, 0);
                }
                else
                    Android.Widget.Toast.MakeText(context, context.GetString(Resource.String.NoInternet), ToastLength.Short).Show();
            };

            Favorite.Click += (sender, e) =>
            {
                if (Utilities.CheckForInternetConnection() == true)
                {
                    // The request carries the negation of the cached flag, and then the cached
                    // flag and the icon are flipped to match. Example: if Favorite is false, the
                    // tap sends true, shows FavoriteIconActive and stores true. A second tap sends
                    // false and reverts both.
                    api.FavoriteFeed(listFeed.data[base.Position].Message_id, seccionId, !listFeed.data[base.Position].Favorite);

                    if (!listFeed.data[base.Position].Favorite)
                    {
                        this.Favorite.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.FavoriteIconActive, 0, 0, 0);
                        listFeed.data[base.Position].Favorite = true;
                    }
                    else
                    {
                        this.Favorite.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.FavoriteIconDesactive, 0, 0, 0);
                        listFeed.data[base.Position].Favorite = false;
                    }
                }
                else
                    Android.Widget.Toast.MakeText(context, context.GetString(Resource.String.No_Network_Connection_Text), ToastLength.Short).Show();
            };

            // Only items with at least one video, outside the "profile" section, react to a tap.
            // The first video id is handed to the YouTube app's player in full screen, and the
            // player is not closed when playback ends.
            video.Click += (sender, e) => {
                if (listFeed.data[base.Position].Medias.Videos.Count > 0 && section != "profile")
                {
                    // Initialization reports back to this holder's callbacks, which are empty, so
                    // the video is shown by the intent below and not inside youtube_view.
                    youtube_view.Initialize("YOUR_YOUTUBE_API_KEY", this);
                    Intent playIntent = YouTubeIntents.CreatePlayVideoIntentWithOptions(context, listFeed.data[base.Position].Medias.Videos[0], true, false);
                    context.StartActivity(playIntent);
                }
            };


        }

        public TextView Description { get; private set; }
        public ImageView ImageFeed { get; private set; }
        public Button Share { get; private set; }
        public Button Favorite { get; private set; }
        public Button Comment { get; private set; }
        public TextView TotalShared { get; private set; }
        public TextView TotalComment { get; private set; }
        public LinearLayout Container { get; private set; }
        public YouTubePlayerView youtube_view { get; private set; }
        public ImageView video { get; private set; }
        public ImageView Play { get; private set; }
        public LinearLayout container_share { get; private set; }
        public TextView txtshare { get; private set; }
        /// <summary>The shared-from label as the layout has it, before any sharer's name.</summary>
        public string txtshareLabel { get; private set; }

        public void OnInitializationFailure(IYouTubePlayerProvider provider, YouTubeInitializationResult errorReason)
        {
        }

        public void OnInitializationSuccess(IYouTubePlayerProvider p0, IYouTubePlayer yPlayer, bool p2)
        {
            
        }
    }
}
