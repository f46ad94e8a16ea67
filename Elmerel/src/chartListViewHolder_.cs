/*
 * Holds the two views of one day row in the chart: the dates title and the inner RecyclerView that
 * chartListAdapter fills with that day's entries on each bind.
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
	public class chartListViewHolder_ : RecyclerView.ViewHolder
	{
		public TextView title { get; private set; }
		public RecyclerView recyclerViewContainer { get; private set; }

		public chartListViewHolder_ (View itemView, Action<int> listener) : base (itemView)
		{
			recyclerViewContainer = itemView.FindViewById<RecyclerView> (Resource.Id.recycleChart);
			title = itemView.FindViewById<TextView>(Resource.Id.textAnimeTitle);
		}
	}
}
