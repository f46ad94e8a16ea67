/*
 * Turns checkbox taps on a news-feed row into follow or unfollow calls. It keeps the registration
 * state in RegisterSequenceFragment in step: chsNews records the row's choice and validNews counts
 * the ticked feeds.
 */
using System;

using Android.Support.V7.Widget;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Widget;

using Newtonsoft.Json;
using Square.Picasso;
using Elmerel.Core;

namespace Elmerel
{
	public class RegisterFeedNewsViewHolder_ : RecyclerView.ViewHolder
	{
		public ImageView image { get; private set; }
		public TextView title { get; private set; }
		public CheckBox checkbox { get; private set; }
		APICall api = new APICall();

		public RegisterFeedNewsViewHolder_ (View itemView, Action<int> listener, FeedNews feedNews, string session_id, RegisterFeedNewsAdapter adapter) : base (itemView)
		{
			image = itemView.FindViewById<ImageView> (Resource.Id.imageFeedNews);
			checkbox = itemView.FindViewById<CheckBox>(Resource.Id.chkNews);
			checkbox.Click += (o, e) => {
				if(checkbox.Checked){
					RegisterSequenceFragment.chsNews[ this.Position]=1;
					// validNews rises by one per tick and falls by one per untick. For example,
					// from 0, ticking rows 0 and 2 and then unticking row 0 leaves it at 1.
					RegisterSequenceFragment.validNews++;

					api.AddFollow(session_id, feedNews.data[ this.Position].user_id);
				}
				else{
					RegisterSequenceFragment.chsNews[ this.Position]=0;
					RegisterSequenceFragment.validNews--;	
					api.RemoveFollow(session_id, feedNews.data[ this.Position].user_id);
				}      
			};
		}
	}
}
