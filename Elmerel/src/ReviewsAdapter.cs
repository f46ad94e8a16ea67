/*
 * Lists reviews with one row per entry in review.data, showing the text, display name, formatted
 * date and a square-cropped avatar. The same Review object goes to each view holder, whose profile
 * taps index into it, so binding and taps read the same entries.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Elmerel.Core;
using Square.Picasso;

namespace Elmerel
{
    public class ReviewsAdapter : RecyclerView.Adapter
    {
        private Context context;
        public Review review;
        public ReviewsAdapter(Review _reviews)
        {
            review = _reviews;
        }

        
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.ReviewItemView, parent, false);
            // Kept for the Picasso call in OnBindViewHolder and set from the parent on each holder
            // creation, so a holder must be created before any bind.
            context = parent.Context;

            ReviewViewHolder_ vh = new ReviewViewHolder_(itemView, OnClick , review);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ReviewViewHolder_ vh = holder as ReviewViewHolder_;
            vh.title.Text = review.data[position].review_text;
            vh.username.Text = review.data[position].displayname;
            vh.time.Text = review.data[position].formated_date;
            // The avatar is cropped square; a null avatar throws.
            Picasso.With(context).Load(review.data[position].avatar).Transform(new CropSquareTransformation()).Into(vh.image_profile);
        }

        public override int ItemCount
        {
            // The row count follows review.data, which must be non-null.
            get { return review.data.Count; }
        }

        void OnClick(int position)
        {
        }
    }
}
