/*
 * Lists the entries of one chart day; each row shows the series image, title, episode count and
 * seasons, plus a time field. Entries not yet released get a CountDown started from their
 * count_down value, and its tick handler writes days:hours:minutes:seconds into the row. The
 * holder keeps that countdown so the next bind can cancel it. Every bind also reports a page view
 * for the section through GAService.
 */
using System;

using Android.OS;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using YoutubeApiLibrary;

using Newtonsoft.Json;
using Square.Picasso;
using Android.Text;
using Elmerel.Core;

namespace Elmerel
{
	public class chartListDetailAdapter : RecyclerView.Adapter 
	{
		Android.Content.Context context;
		public MangaAnimeState mangaAnimeList;
		int screenWidth;
		Day mangaAnimeChartList;
		string section;


		public chartListDetailAdapter (Android.Content.Context c, Day _mangaAnimeChartList, string _section)
		{
			context = c;
			mangaAnimeChartList = _mangaAnimeChartList;
			section = _section;
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder (ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From (parent.Context).Inflate (Resource.Layout.ChartListDetailItem, parent, false);

			chartListDetailViewHolder_ vh = new chartListDetailViewHolder_ (itemView, OnClick, mangaAnimeChartList, section);
			return vh;
		}


		public override void OnBindViewHolder (RecyclerView.ViewHolder holder, int position)
		{
			chartListDetailViewHolder_ vh = holder as chartListDetailViewHolder_;
			// The page name is "Chart " followed by the section, so a section of "manga" is sent
			// as "Chart manga"; this runs each time a row is bound, not once per screen.
			GAService.GetGASInstance().Track_App_Page("Chart " + section);
			Picasso.With (context).Load (mangaAnimeChartList.media_list[position].image).Into (vh.imgSerie);
			vh.title.Text = mangaAnimeChartList.media_list[position].series.series_title;
			vh.chapterNumberChart.Text = mangaAnimeChartList.media_list[position].series.episode_count;
			vh.season.Text = mangaAnimeChartList.media_list[position].series.seasons;

			// Only unreleased entries, where released is "0", get a countdown with one tick every
			// 1000 ms; released entries show all zeros. The holder's countdown from an earlier
			// bind is stopped first, so a recycled row shows only its own entry's time.
			vh.countDown?.Cancel ();
			if (mangaAnimeChartList.media_list [position].released == "0") {
				// The new countdown is stored on the holder before it starts, which is what lets
				// the Cancel call on a later bind stop it.
				CountDown m_countDown = vh.countDown = new CountDown (mangaAnimeChartList.media_list [position].count_down, 1000);
				m_countDown.Start ();
				// Each tick passes the four parts as strings; "01", "02", "03" and "04" would show
				// as 01:02:03:04.
				m_countDown.OnTickHandler += (string days, string hours, string minutes, string seconds) => {
					vh.timeChart.Text = days + ":" + hours + ":" + minutes + ":" + seconds;
				};
				m_countDown.Start ();
			} else {
				vh.timeChart.Text = "00:00:00:00";
			}

		}


		public override int ItemCount {
			// Row count is the number of media entries in this day.
			get { return mangaAnimeChartList.media_list.Count; }
		}

		void OnClick (int position)
		{
			
		}

	}

}
