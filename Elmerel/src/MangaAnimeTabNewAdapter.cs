/*
 * Fills a single RecyclerView card with four sections of series: new this week, currently out,
 * upcoming and popular. Each section reads its own list state. OnCreateViewHolder inflates the
 * card and hands those four states and the section name to the holder. OnBindViewHolder records a
 * page view on every bind, then fills each section only when its list has enough items for all of
 * its slots. Small helpers shorten titles, load images with Picasso and color the type labels by
 * type name.
 */
using System;

using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using Elmerel.Core;
using Square.Picasso;

namespace Elmerel
{
	public class MangaAnimeTabNewAdapter : RecyclerView.Adapter
	{
		private APICall api = new APICall();
		MangaAnimeState newThisWeek;
		MangaAnimeState currentlyoOut;
		MangaAnimeState upcoming;
		MangaAnimeState popular;
		/// <summary>
		/// Used both in the tracked page name (for example "Anime - New") and as the section passed
		/// on to each holder.
		/// </summary>
		public string sectionName;

		public MangaAnimeTabNewAdapter(MangaAnimeState _newThisWeek, MangaAnimeState _currentlyoOut, MangaAnimeState _upcoming, MangaAnimeState _popular, string _sectionName)
		{
			newThisWeek = _newThisWeek;
			currentlyoOut = _currentlyoOut;
			upcoming = _upcoming;
			popular = _popular;
			sectionName = _sectionName;
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View itemView = null;
			// Passing false leaves attaching the view to the RecyclerView, which adds it to the
			// parent itself.
			itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.AnimeMangaTabNewCards, parent, false);

			// The states go in a different order here than in this adapter's constructor, with
			// currently out before new this week, so any change must be checked against the
			// holder's parameter order.
			MangaAnimeTabNewViewHolder_ vh = new MangaAnimeTabNewViewHolder_(itemView, OnClick, sectionName, currentlyoOut, newThisWeek, upcoming, popular);
			return vh;
		}
	
		// Replace the contents of a view (invoked by the layout manager)
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			// Replace the contents of the view with that element
			MangaAnimeTabNewViewHolder_ vh = holder as MangaAnimeTabNewViewHolder_;

			//Track page
			GAService.GetGASInstance().Track_App_Page(sectionName + " - New");

			// New this week has two slots. With one item only the first slot is filled and shown,
			// and the second is not touched. With zero items the section container is not made
			// visible here.
			if (newThisWeek.data.Count > 0)
			{
				//this week
				vh.ContainerNewThisWeek.Visibility = ViewStates.Visible;
				SetImage(vh.imageMangaAnimeNew1, newThisWeek.data[0].profile_image);
				setColorText(vh.txtMangaAnimeNameNewType1, newThisWeek.data[0].type);
				setColorBackground(vh.AnimeNameNewBgTransparent1, newThisWeek.data[0].type);
				// Titles here are cut at 15 characters and genres at 9, so a 20-character title
				// shows as its first 15 characters followed by "...".
				vh.txtMangaAnimeNameNewTitle1.Text = CutText(newThisWeek.data[0].series_title, 15);
				vh.txtMangaAnimeNameNewDate1.Text = newThisWeek.data[0].formated_date;
				vh.txtMangaAnimeNameNewGender1.Text = CutText(newThisWeek.data[0].genres, 9);
				vh.lblTypeColorAnimeNameNew1.Text = newThisWeek.data[0].type;
				vh.ContainerAnimeMangaNew1.Visibility = ViewStates.Visible;
				if (newThisWeek.data.Count > 1)
				{
					SetImage(vh.imageMangaAnimeNew2, newThisWeek.data[1].profile_image);
					setColorText(vh.txtMangaAnimeNameNewType2, newThisWeek.data[1].type);
					setColorBackground(vh.AnimeNameNewBgTransparent2, newThisWeek.data[1].type);
					vh.txtMangaAnimeNameNewTitle2.Text = CutText(newThisWeek.data[1].series_title, 15);
					vh.txtMangaAnimeNameNewDate2.Text = newThisWeek.data[1].formated_date;
					vh.txtMangaAnimeNameNewGender2.Text = CutText(newThisWeek.data[1].genres, 9);
					vh.lblTypeColorAnimeNameNew2.Text = newThisWeek.data[1].type;
					vh.ContainerAnimeMangaNew2.Visibility = ViewStates.Visible;
				}
			}

			// Slots 0 to 2 are read, so this section is filled only when it has three or more
			// items.
			if (currentlyoOut.data.Count > 2)
			{
				//currently out
				SetImage(vh.imageAnimeMangaCurrentlyOut1, currentlyoOut.data[0].profile_image);
				SetImage(vh.imageAnimeMangaCurrentlyOut2, currentlyoOut.data[1].profile_image);
				SetImage(vh.imageAnimeMangaCurrentlyOut3, currentlyoOut.data[2].profile_image);
				vh.txtMangaAnimeCurrentlyOutTitle1.Text = CutText(currentlyoOut.data[0].series_title, 9);
				vh.txtMangaAnimeCurrentlyOutTitle2.Text = CutText(currentlyoOut.data[1].series_title, 9);
				vh.txtMangaAnimeCurrentlyOutTitle3.Text = CutText(currentlyoOut.data[2].series_title, 9);
				vh.txtMangaAnimeCurrentlyOutTime1.Text = currentlyoOut.data[0].formated_date;
				vh.txtMangaAnimeCurrentlyOutTime2.Text = currentlyoOut.data[1].formated_date;
				vh.txtMangaAnimeCurrentlyOutTime3.Text = currentlyoOut.data[2].formated_date;
				setColorText(vh.txtMangaAnimeCurrentlyOutType1, currentlyoOut.data[0].type);
				setColorText(vh.txtMangaAnimeCurrentlyOutType2, currentlyoOut.data[1].type);
				setColorText(vh.txtMangaAnimeCurrentlyOutType3, currentlyoOut.data[2].type);
			}

			// As with currently out, three items are read, so fewer leave the section unfilled.
			if (upcoming.data.Count > 2)
			{
				//upcoming
				SetImage(vh.imageAnimeMangaUpcomming1, upcoming.data[0].profile_image);
				SetImage(vh.imageAnimeMangaUpcomming2, upcoming.data[1].profile_image);
				SetImage(vh.imageAnimeMangaUpcomming3, upcoming.data[2].profile_image);
				vh.txtMangaAnimeUpcommingTitle1.Text = CutText(upcoming.data[0].series_title, 9);
				vh.txtMangaAnimeUpcommingTitle2.Text = CutText(upcoming.data[1].series_title, 9);
				vh.txtMangaAnimeUpcommingTitle3.Text = CutText(upcoming.data[2].series_title, 9);
				vh.txtMangaAnimeUpcommingTime1.Text = upcoming.data[0].formated_date;
				vh.txtMangaAnimeUpcommingTime2.Text = upcoming.data[1].formated_date;
				vh.txtMangaAnimeUpcommingTime3.Text = upcoming.data[2].formated_date;
				setColorText(vh.txtMangaAnimeUpcommingType1, upcoming.data[0].type);
				setColorText(vh.txtMangaAnimeUpcommingType2, upcoming.data[1].type);
				setColorText(vh.txtMangaAnimeUpcommingType3, upcoming.data[2].type);
			}

			// Five items are read here, so fewer leave the section unfilled.
			if (popular.data.Count > 4)
			{
				//TOP
				SetImage(vh.imageTopMangaAnime1, popular.data[0].profile_image);
				SetImage(vh.imageTopMangaAnime2, popular.data[1].profile_image);
				SetImage(vh.imageTopMangaAnime3, popular.data[2].profile_image);
				SetImage(vh.imageTopMangaAnime4, popular.data[3].profile_image);
				SetImage(vh.imageTopMangaAnime5, popular.data[4].profile_image);
				vh.txtTopMangaAnime1.Text = CutText(popular.data[0].series_title, 15);
				vh.txtTopMangaAnime2.Text = CutText(popular.data[1].series_title, 15);
				vh.txtTopMangaAnime3.Text = CutText(popular.data[2].series_title, 15);
				vh.txtTopMangaAnime4.Text = CutText(popular.data[3].series_title, 15);
				vh.txtTopMangaAnime5.Text = CutText(popular.data[4].series_title, 15);
				setColorText(vh.txtTopMangaAnimeType1, popular.data[0].type);
				setColorText(vh.txtTopMangaAnimeType2, popular.data[1].type);
				setColorText(vh.txtTopMangaAnimeType3, popular.data[2].type);
				setColorText(vh.txtTopMangaAnimeType4, popular.data[3].type);
				setColorText(vh.txtTopMangaAnimeType5, popular.data[4].type);
			}
		}

		/// <summary>
		/// Returns text unchanged when it is no longer than size. Otherwise it keeps the first size
		/// characters and appends "...". For example, "ABCDEFGHIJ" with size 4 gives "ABCD...",
		/// which is 7 characters.
		/// </summary>
		public string CutText(string text, int size)
		{
			if (text.Length > size)
			{
				return text.Substring(0, size) + "...";
			}
			return text;
		}

		/// <summary>
		/// A null or empty URL leaves the image view as it is. Any other URL is loaded
		/// asynchronously into the view by Picasso.
		/// </summary>
		public void SetImage(ImageView imageView, string urlImage)
		{
			if (!String.IsNullOrEmpty(urlImage))
			{
				Picasso.With(imageView.Context).Load(urlImage).Into(imageView);
			}
		}

		/// <summary>
		/// Sets the label text, then colors it by type. Each anime type shares a color with a manga
		/// type, for example OVA and Manhua are red. Web, Mandwa and any unlisted value keep the
		/// label's current text color.
		/// </summary>
		public void setColorText(TextView txt, string option)
		{
			txt.Text = option;
			switch (option)
			{
				case "OVA":
				case "Manhua":
					txt.SetTextColor(Color.Red);
					break;
				case "Movie":
				case "One-shot":
					txt.SetTextColor(Color.Blue);
					break;
				case "Serie":
				case "Manga":
					txt.SetTextColor(Color.Orange);
					break;
				case "Especial":
				case "Donjon":
					txt.SetTextColor(Color.Green);
					break;
				case "Web":
				case "Mandwa":
					break;
			}
		}

		/// <summary>
		/// Uses the same type-to-color pairs as setColorText, but for the image background. Both
		/// switches need the same changes to keep label and background colors matching.
		/// </summary>
		public void setColorBackground(ImageView img, string option)
		{
			switch (option)
			{
				case "OVA":
				case "Manhua":
					img.SetBackgroundColor(Color.Red);
					break;
				case "Movie":
				case "One-shot":
					img.SetBackgroundColor(Color.Blue);
					break;
				case "Serie":
				case "Manga":
					img.SetBackgroundColor(Color.Orange);
					break;
				case "Especial":
				case "Donjon":
					img.SetBackgroundColor(Color.Green);
					break;
				case "Web":
				case "Mandwa":
					break;
			}
		}

		/// <summary>
		/// The whole tab is one card that holds every section, so only one holder is bound, at
		/// position 0.
		/// </summary>
		public override int ItemCount
		{
			get { return 1; }
		}

		void OnClick(int position)
		{
		}
	}
}
