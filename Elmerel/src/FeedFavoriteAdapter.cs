/*
 * Binds each favorited feed post into a RecyclerView row: its text, share and comment counts,
 * state icons, the first image or a video thumbnail, and a "shared by" line. The Feed passed in is
 * handed to each FeedFavoriteViewHolder together with the session id and section, so holder and
 * adapter read the same posts. OnBindViewHolder resets the media views before showing only those
 * the post has, because holders are reused across rows.
 */
using System;
using Android.Support.V7.Widget;
using Android.Widget;
using Square.Picasso;
using Android.Content;
using static Android.Resource;
using Android.Views;
using Android.Support.V7.App;
using Android.App;
using Com.Google.Android.Youtube.Player;
using Android.Webkit;
using Elmerel.Core;

namespace Elmerel
{
    public class FeedFavoriteAdapter : RecyclerView.Adapter
    {
        public Elmerel.Core.Feed mFeed;
        public string session_id;
        /// <summary>
        /// Not read here; it is only passed on to each holder.
        /// </summary>
        public string section;
        /// <summary>
        /// Captured in OnCreateViewHolder for the Picasso calls in OnBindViewHolder.
        /// </summary>
        public Context context;

        public FeedFavoriteAdapter(Elmerel.Core.Feed feed, string id,string _section)
        {
            
                mFeed = feed;
                session_id = id;
                section = _section;
            
        }
        
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.FeedFavoriteList, parent, false);
            context = parent.Context;
            FeedFavoriteViewHolder vh = new FeedFavoriteViewHolder(itemView, OnClick, session_id, mFeed, parent.Context, section);
            return vh;
        }

        void OnClick(int position)
        {
        }



        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            FeedFavoriteViewHolder vh = holder as FeedFavoriteViewHolder;
            if (mFeed.data[position].Medias.Videos.Count > 0)
            {
                mFeed.data[position].Text = mFeed.data[position].Text;
            }
            vh.Description.TextFormatted = global::Android.Text.Html.FromHtml(mFeed.data[position].Text);

            // Hiding all three media views first keeps a recycled row from showing a previous
            // post's image or video.
            vh.ImageFeed.Visibility = ViewStates.Gone;
            vh.video.Visibility = ViewStates.Gone;
            vh.Play.Visibility = ViewStates.Gone;
           
            // Counts are wrapped in parentheses, so a post with 3 shares reads "(3)".
            vh.TotalShared.Text = string.Format("({0})", mFeed.data[position].Shares);
            vh.TotalComment.Text = string.Format("({0})", mFeed.data[position].comments);

            if (mFeed.data[position].Medias.Images.Count > 0)
            {
                // Only the first image is shown. It is center-cropped to 900 by 400, with a
                // placeholder while it loads.
                Picasso.With(context).Load(mFeed.data[position].Medias.Images[0]).Placeholder(Elmerel.Resource.Drawable.placeholder).Resize(900, 400).CenterCrop().Into(vh.ImageFeed);
                vh.ImageFeed.Visibility = ViewStates.Visible;
                
            }

            if (mFeed.data[position].Has_shared)
            {
                vh.Share.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.reply_green_24, 0, 0, 0);
            }
            else
                vh.Share.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.reply_gray_24, 0, 0, 0);

            if (mFeed.data[position].Favorite)
                vh.Favorite.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.star_gold_24, 0, 0, 0);
            else
                vh.Favorite.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.star_gray_24, 0, 0, 0);

            // A post with zero comments gets the gray-white icon. Any positive count gets the gray
            // one.
            if (Convert.ToInt32(mFeed.data[position].comments) > 0)
                vh.Comment.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.comment_gray_24, 0, 0, 0);
            else
                vh.Comment.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.comment_gray_white_24, 0, 0, 0);

            // The first video's id is put into a YouTube thumbnail address, and the play overlay
            // is shown over it. A post with both an image and a video shows both.
            if (mFeed.data[position].Medias.Videos.Count > 0)
            {
                Picasso.With(context).Load(string.Format("https://img.youtube.com/vi/{0}/0.jpg", mFeed.data[position].Medias.Videos[0])).Placeholder(Elmerel.Resource.Drawable.placeholder).Resize(900, 400).CenterCrop().Into(vh.video);
                vh.video.Visibility = ViewStates.Visible;
                vh.Play.Visibility = ViewStates.Visible;
            }

            // Each branch sets the share strip's visibility, so a recycled row does not keep
            // another post's strip.
            if (mFeed.data[position].share.Status)
            {
                vh.container_share.Visibility = ViewStates.Visible;
                // The sharer's display name follows the layout's own label, separated by a space.
                vh.txtshare.Text = vh.txtshareLabel + " " + mFeed.data[position].share.DisplayName;
            }
            else
                vh.container_share.Visibility = ViewStates.Gone;

        }
        public override int ItemCount
        {
            get { return mFeed.data.Count; }
        }
    }
}
