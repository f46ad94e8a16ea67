/*
 * Feeds a RecyclerView with the news feeds offered during registration. Each row shows the feed's
 * logo and a checkbox, whose state is read from RegisterSequenceFragment.chsNews; the row holder
 * writes that array on each tap.
 */
using System;

using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using Newtonsoft.Json;
using Square.Picasso;
using Elmerel.Core;


namespace Elmerel
{
	public class RegisterFeedNewsAdapter : RecyclerView.Adapter 
	{
		
		public  FeedNews feedNews;
		string session_id;
		APICall api = new APICall ();

		public RegisterFeedNewsAdapter (FeedNews _feedNews, string _session_id)
		{
			feedNews = _feedNews;
			session_id = _session_id;

		}

		public override RecyclerView.ViewHolder OnCreateViewHolder (ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From (parent.Context).Inflate (Resource.Layout.RegisterFeedNewsItemList, parent, false);
			// The holder gets the feed list and the session id so its own checkbox handler can
			// follow or unfollow the feed; the OnClick passed here does nothing.
			RegisterFeedNewsViewHolder_ vh = new RegisterFeedNewsViewHolder_ (itemView, OnClick, feedNews, session_id, this);
			return vh;
		}

		public override void OnBindViewHolder (RecyclerView.ViewHolder holder, int position)
		{
			RegisterFeedNewsViewHolder_ vh = holder as RegisterFeedNewsViewHolder_;
			// The placeholder shows until the logo arrives.
			Picasso.With (vh.image.Context).Load (feedNews.data[position].logo).Placeholder(Resource.Drawable.imageelmerel).Into (vh.image);
			// Checked is set in both branches, so a recycled view never keeps the previous row's
			// tick; chsNews needs at least ItemCount entries.
			if(RegisterSequenceFragment.chsNews[position] == 1)
			{
				vh.checkbox.Checked = true;
			}else{
				vh.checkbox.Checked = false;
			}
		}

		public override int ItemCount {
			get { return feedNews.data.Count; }
		}

		void OnClick (int position)
		{
		}
	}
}
