/*
 * Holds the views of one chart entry and the countdown currently driving its time field. Tapping
 * the entry's container opens MangaAnimeDetail for the series at the row's current position. It
 * passes serie_id and section_name as intent extras, so the detail screen knows which series and
 * section to show.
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
using Android.Content;

namespace Elmerel  
{
	public class chartListDetailViewHolder_ : RecyclerView.ViewHolder
	{
		public ImageView imgSerie { get; private set; }
		public TextView title { get; private set; }
		public TextView chapterNumberChart { get; private set; }
		public TextView timeChart { get; private set; }
		public TextView season { get; private set; }
		public LinearLayout chartContainer { get; private set; }
		/// <summary>
		/// Set and cancelled by chartListDetailAdapter on each bind; it stays null until the row
		/// first shows an unreleased entry.
		/// </summary>
		public CountDown countDown { get; set; }

		public chartListDetailViewHolder_ (View itemView, Action<int> listener, Day mangaAnimeChartList, string section) : base (itemView)
		{
			imgSerie = itemView.FindViewById<ImageView> (Resource.Id.imageSerie);
			title = itemView.FindViewById<TextView>(Resource.Id.titleChart);
			chapterNumberChart = itemView.FindViewById<TextView>(Resource.Id.chartChapter);
			timeChart = itemView.FindViewById<TextView>(Resource.Id.timeChart);
			season = itemView.FindViewById<TextView>(Resource.Id.season);
			chartContainer = itemView.FindViewById<LinearLayout>(Resource.Id.chartContainer);
			// The position is read at tap time and the image view's context starts the activity,
			// so a tap opens whichever entry the recycled view currently shows.
			chartContainer.Click += (object sender, EventArgs e) => {
				Intent intent = new Intent(imgSerie.Context, typeof(MangaAnimeDetail));
				intent.PutExtra("serie_id", mangaAnimeChartList.media_list[this.Position].series_id);
				intent.PutExtra("section_name", section);
				imgSerie.Context.StartActivity(intent);
			};
		}
	}
}
