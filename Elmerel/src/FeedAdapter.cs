/*
 * Binds a list of feed posts into a RecyclerView, one row per entry of mFeed.data.
 * OnCreateViewHolder inflates the FeedView layout and passes the adapter's session id, feed,
 * section, user info and width to a FeedViewHolder. OnBindViewHolder either fills a release card
 * (style 2) or a regular post. For a regular post it first hides every optional sub-view, then
 * shows only what the post's data calls for: an image, a shared-post block, a YouTube iframe or a
 * nested list of series links. Share, favorite and comment icons then switch to their active
 * variants by state.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Square.Picasso;
using System.Json;
using Newtonsoft.Json;
using System.Json;
using System.Linq;
using Android.Media;
using Android.Net;
using Android.Graphics;
using Android.Webkit;
using Android.Text;
using YoutubeApiLibrary;
using Android.Util;
using YoutubeApiLibrary.Models;
using System.Drawing;
using Elmerel.Core;
using Android.Text.Method;



namespace Elmerel
{
	public class FeedAdapter : RecyclerView.Adapter
	{
		public event EventHandler<int> ItemClick;

		public Feed mFeed;
		public string session_id;
		public string section;
		/// <summary>
		/// Set from the parent in OnCreateViewHolder, so it is null until the first holder is
		/// created; OnBindViewHolder relies on it for Picasso and LinksAdapter.
		/// </summary>
		public Context context;
		public string video;
		UserInfo userInfo;
		int widthScreen;
		public FeedAdapter(Feed feed, string id, string _section, UserInfo _userInfo, int widthScreen)
		{
			mFeed = feed;
			session_id = id;
			section = _section;
			userInfo = _userInfo;
			// Stored tripled: a width of 360 becomes 1080, and that value is handed to every
			// holder and written into the iframe's width attribute.
			this.widthScreen = (widthScreen * 3);
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From(parent.Context).
						   Inflate(Resource.Layout.FeedView, parent, false);
			context = parent.Context;
			// The holder also receives the adapter itself and OnClick.
			FeedViewHolder vh = new FeedViewHolder(itemView, OnClick, session_id, mFeed, parent.Context, section,this, userInfo, widthScreen);
			return vh;
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			FeedViewHolder vh = holder as FeedViewHolder;

			// Counts are shown in parentheses, so 5 shares display as "(5)".
			vh.TotalShared.Text = string.Format("({0})", mFeed.data [position].Shares);
			vh.TotalComment.Text = string.Format("({0})", mFeed.data [position].comments);
			// Style 2 rows use the release card and hide the regular post layout; every other
			// style uses the post layout.
			if(mFeed.data[position].style != 2)
			{
				vh.serieRelease.Visibility =  Android.Views.ViewStates.Gone;
				vh.top_layout.Visibility =  Android.Views.ViewStates.Visible;
				// In the profile section, links in the description become clickable; the formatted
				// text itself is set for every section just below.
				if(section == "profile")
				{
					vh.Description.TextFormatted = Html.FromHtml(mFeed.data[position].Text);
					vh.Description.MovementMethod =  Android.Text.Method.LinkMovementMethod.Instance;
				}
				vh.Description.TextFormatted = Html.FromHtml(mFeed.data[position].Text);
				vh.Username.Text = mFeed.data [position].User.Displayname;
				vh.Time.Text = mFeed.data [position].Time;
				// Holders are recycled, so each optional view is reset to Gone here and shown
				// again only if this post needs it.
				vh.ImageFeed.Visibility = Android.Views.ViewStates.Gone;
				vh.video.Visibility =  Android.Views.ViewStates.Gone;
				vh.Play.Visibility =  Android.Views.ViewStates.Gone;
				vh.webview.Visibility = Android.Views.ViewStates.Gone;
				// Loading empty data replaces whatever page a recycled holder's WebView still
				// shows.
				vh.webview.LoadDataWithBaseURL(null, null, "text/html", "UTF-8", null);
				vh.container_share.Visibility = Android.Views.ViewStates.Gone;
				 vh.SharedContainer.Visibility = Android.Views.ViewStates.Gone;
						vh.txtShared.Visibility = Android.Views.ViewStates.Gone;
						vh.imageFeedShared.Visibility = Android.Views.ViewStates.Gone;
						vh.body.Visibility = Android.Views.ViewStates.Visible;

	vh.webviewShared.Visibility = Android.Views.ViewStates.Gone;
					vh.webviewShared.LoadDataWithBaseURL(null, null, "text/html", "UTF-8", null);

				// The header avatar starts as the post author's image and is overwritten below
				// when the post is a share.
				Picasso.With(context).Load(mFeed.data [position].User.Profile_image).Transform (new CropSquareTransformation()).Into(vh.Profile_image);
				if(mFeed.data[position].Medias.Images.Count > 0)
				{
					Picasso.With(context).Load(mFeed.data[position].Medias.Images[0]).Placeholder(Resource.Drawable.default_images).Resize(900,600).CenterCrop().Into(vh.ImageFeed);
					vh.ImageFeed.Visibility = Android.Views.ViewStates.Visible;
				}

				// For a share, the header shows the sharer's name and avatar, while the author's
				// name, avatar, text and first image move into the shared block and the normal
				// body is hidden.
				if(mFeed.data[position].share.Status == true )
				{
					vh.SharedContainer.Visibility = Android.Views.ViewStates.Visible;
					vh.body.Visibility = Android.Views.ViewStates.Gone;
					vh.txtShared.Visibility = Android.Views.ViewStates.Visible;
					vh.Username.Text = mFeed.data [position].share.DisplayName;
					vh.usernameShared.Text = mFeed.data [position].User.Displayname;
					Picasso.With(context).Load(mFeed.data [position].User.Profile_image).Transform (new CropSquareTransformation()).Into(vh.imageProfileShared);
					Picasso.With(context).Load(mFeed.data [position].share.profile_image).Transform (new CropSquareTransformation()).Into(vh.Profile_image);
					vh.descriptionShared.TextFormatted = Html.FromHtml(mFeed.data[position].Text);
					if(mFeed.data[position].Medias.Images.Count > 0)
					{
						Picasso.With(context).Load(mFeed.data[position].Medias.Images[0]).Placeholder(Resource.Drawable.default_images).Resize(900,600).CenterCrop().Into(vh.imageFeedShared);
						vh.imageFeedShared.Visibility = Android.Views.ViewStates.Visible;
					}
				}

				// Delete is hidden in the profile section, and in any section when userInfo
				// reports the profile is not the user's own; with userInfo null only the section
				// rule applies.
				if(section == "profile")
				{
					vh.delete.Visibility =  Android.Views.ViewStates.Gone;
				}
				if(userInfo != null)
					if(!userInfo.data.my_profile)
					{
						vh.delete.Visibility =  Android.Views.ViewStates.Gone;
					}
				if(mFeed.data[position].Medias.Videos.Count > 0)
				{
					vh.webview.Visibility = Android.Views.ViewStates.Visible;
				}
				// In the profile section only the visibility step above runs, so no iframe is
				// loaded there.
				if(mFeed.data[position].Medias.Videos.Count > 0 && section != "profile")
				{
					vh.webview.Visibility = Android.Views.ViewStates.Visible;
					// The first video entry is used as the embed id, URL-escaped; a null entry
					// becomes an empty string.
					string videoId = System.Uri.EscapeDataString(Convert.ToString(mFeed.data [position].Medias.Videos [0]) ?? string.Empty);
					// {0} is the escaped id and {1} the tripled width; the height is fixed at 600.
					string frameVideo = string.Format("<iframe class=\"youtube-player\" type=\"text/html\" width=\"{1}\" height=\"600\" src=\"http://www.youtube.com/embed/{0}\" frameborder=\"0\">",videoId, widthScreen.ToString());

					// These settings are applied again on every bind that shows a video, since the
					// holder's WebView may be reused.
					WebSettings webSettings = vh.webview.Settings;
					webSettings.JavaScriptEnabled = true;
					webSettings.UseWideViewPort = true;
					webSettings.LoadWithOverviewMode = true;
					webSettings.JavaScriptCanOpenWindowsAutomatically = true;
					webSettings.DomStorageEnabled = true;
					webSettings.SetRenderPriority(WebSettings.RenderPriority.High);
					webSettings.BuiltInZoomControls = false;
					vh.webview.SetWebChromeClient(new WebChromeClient());
					webSettings.AllowFileAccess = true;
					webSettings.SetPluginState (WebSettings.PluginState.On);
					vh.webview.LoadDataWithBaseURL(null, frameVideo, "text/html", "UTF-8", null);
				}else
				{
					vh.webview.Visibility = Android.Views.ViewStates.Gone;
				}
				vh.listview.Visibility =  Android.Views.ViewStates.Gone;
				// Message type ids whose posts may carry a list of series links.
				string[] list = {"1","3","4","5","6","7","8","9","10","11","12" };
				// Reads series[0] before the loop, so the post must have at least one series entry
				// to reach the type check.
				if (mFeed.data [position].series[0].id != null && list.Contains(mFeed.data [position].Message_type_id))
				{

					List<Series_feed> links = new List<Series_feed>();;
					vh.listview.Visibility = Android.Views.ViewStates.Visible;
					// Each series entry is copied into a Series_feed with its id, title and image
					// turned into strings.
					for(int i = 0; i < mFeed.data[position].series.Count; i++)
					{
						Series_feed link = new Series_feed();
						link.id = mFeed.data[position].series[i].id.ToString();
						link.title = mFeed.data[position].series[i].title.ToString();
						link.Image = mFeed.data[position].series[i].Image.ToString();
						links.Add(link);
					}


					vh.listview.Visibility = Android.Views.ViewStates.Visible;
					LinksAdapter adapter = new LinksAdapter(context);
					adapter.links = links;
					adapter.context = context;
					vh.listview.Adapter = adapter;
					// Runs after the adapter is attached, so the list's height can be computed
					// from the items it now holds.
					Utilities.SetListViewHeightBasedOnChildren(vh.listview);
				}

			}else
			{
				vh.top_layout.Visibility =  Android.Views.ViewStates.Gone;
				vh.serieRelease.Visibility =  Android.Views.ViewStates.Visible;
				// The check is on release.image_url, while the image actually loaded is
				// release.media.Image.
				if(mFeed.data[position].release.image_url != string.Empty)
				{
					Picasso.With(context).Load(mFeed.data [position].release.media.Image).Placeholder(Resource.Drawable.default_images).Into(vh.imageRelease);
					vh.imageRelease.Visibility =  Android.Views.ViewStates.Visible;
				}else
				{
					vh.imageRelease.Visibility =  Android.Views.ViewStates.Gone;
				}
				vh.titleRelease.Text = mFeed.data [position].release.media.title;
				vh.countEpisodeRelease.Text =  mFeed.data [position].release.media.episode;
			}
			// Icons switch to their active variants by post state; the else branches restore the
			// plain icons on recycled holders.
			if(mFeed.data [position].Has_shared)
			{
				vh.Share.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.icone_compartilhar_ativo, 0, 0, 0);
			}else
				vh.Share.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.icone_compartilhar, 0, 0, 0);
			
			if(mFeed.data [position].Favorite)
			{
				vh.Favorite.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.icone_favorito_ativo, 0, 0, 0);
			}else
				vh.Favorite.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.icone_favorito, 0, 0, 0);
			
			// The comment count is parsed with Convert.ToInt32, so "3" selects the active icon and
			// "0" the plain one.
			if(Convert.ToInt32(mFeed.data[position].comments) > 0 )
			{
				vh.Comment.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.icone_comentarios_ativo, 0, 0, 0);
			}else
				vh.Comment.SetCompoundDrawablesRelativeWithIntrinsicBounds(Resource.Drawable.icone_comentarios, 0, 0, 0);
			

		}
		public override int ItemCount 
		{
			// The row count always follows mFeed.data, so positions index straight into that list.
			get { return mFeed.data.Count; }
		}
		private void OnClick(int position) 
		{

		}

	}
}
