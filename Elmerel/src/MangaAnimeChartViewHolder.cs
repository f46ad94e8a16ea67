/*
 * Holds the top-list card's TextView and reports taps on the whole card to the listener, passing
 * the holder's position at the time of the tap.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Square.Picasso;

namespace Elmerel
{
    public class MangaAnimeChartViewHolder : RecyclerView.ViewHolder
    {

        public MangaAnimeChartViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            Content = itemView.FindViewById<TextView>(Resource.Id.toplistChart);
            
            itemView.Click += (sender, e) => {
                listener(base.Position);
            };
        }
        
        public TextView Content { get; private set; }

    }
}
