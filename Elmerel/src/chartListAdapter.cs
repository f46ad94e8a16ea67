/*
 * Builds the chart screen as a list of days. Each outer row shows the day's dates text and holds
 * an inner RecyclerView, whose chartListDetailAdapter lists that day's entries. The context and
 * section given to the constructor are passed down to every inner adapter, which uses them to load
 * images, report page views and open the detail screen.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using YoutubeApiLibrary;

using Newtonsoft.Json;
using Square.Picasso;
using Elmerel.Core;

namespace Elmerel
{
	public class chartListAdapter : RecyclerView.Adapter 
	{
		Android.Content.Context context;
		public MangaAnimeState mangaAnimeList;
		Chart mangaAnimeChart;
		string section;

		public chartListAdapter (Android.Content.Context c, Chart _mangaAnimeChart, string _section)
		{
			context = c;
			mangaAnimeChart = _mangaAnimeChart;
			section = _section;
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder (ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From (parent.Context).Inflate (Resource.Layout.ChartListItem, parent, false);

			chartListViewHolder_ vh = new chartListViewHolder_ (itemView, OnClick);
			return vh;
		}


		public override void OnBindViewHolder (RecyclerView.ViewHolder holder, int position)
		{
			chartListViewHolder_ vh = holder as chartListViewHolder_;

			// A new layout manager and a new inner adapter are made on every bind, so a recycled
			// outer row is rebuilt for the day at position and does not keep the previous day's
			// entries.
			vh.recyclerViewContainer.SetLayoutManager( new MyLinearLayoutManager(context, 3, LinearLayoutManager.Vertical, false)); 
			vh.recyclerViewContainer.HasFixedSize = true;

			chartListDetailAdapter adapter = new chartListDetailAdapter (context, mangaAnimeChart.data.days[position], section);
			vh.recyclerViewContainer.SetAdapter (adapter);

			vh.title.Text = mangaAnimeChart.data.days [position].dates;

		}


		public override int ItemCount {
			// One outer row per day in the chart; an empty days list gives an empty screen.
			get { return mangaAnimeChart.data.days.Count; }
		}

		void OnClick (int position)
		{
		}

	}

}
