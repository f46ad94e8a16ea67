/*
 * Holds one review row's views and opens the author's profile from both the avatar and the user
 * name. Each handler reads review.data at the holder's position when tapped and passes that
 * user_id, with the avatar's context, to Utilities.ViewUserProfile.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Elmerel.Core;

namespace Elmerel
{
	public class ReviewViewHolder_ : RecyclerView.ViewHolder
	{
		public ReviewViewHolder_(View itemView, Action<int> listener , Review review)
                     : base(itemView)
		{
			title = itemView.FindViewById<TextView>(Resource.Id.reviewText);
			image_profile = itemView.FindViewById<ImageView>(Resource.Id.ImageProfile);
			username = itemView.FindViewById<TextView>(Resource.Id.Username);
			time = itemView.FindViewById<TextView>(Resource.Id.Time);


			image_profile.Click += (object sender, EventArgs e) => {
				

				// The position is read at tap time, so the user_id matches the entry the holder
				// currently shows.
				Utilities.ViewUserProfile(image_profile.Context , (review.data[base.Position].user_id));
			};


			username.Click += (object sender, EventArgs e) => {


				// Uses the avatar's context as well; both views sit in the same row.
				Utilities.ViewUserProfile(image_profile.Context , (review.data[base.Position].user_id));
			};


		}

		public TextView title { get; private set; }

		public ImageView image_profile { get; private set; }

		public TextView username{ get; private set; }
		public TextView time { get; private set; }

	}
}
