/*
 * Binds one Seasons result into a single row of four season cards, each with an image, a
 * season-and-year label and a shortened series title. OnCreateViewHolder inflates the row and
 * gives the view holder the section string and the same Seasons object, which the holder's tap
 * handlers read later. OnBindViewHolder fills the views and records a page view named from the
 * section. ItemCount is fixed at one, so the whole layout is one item.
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

using LearnXamarin;

using Square.Picasso;

namespace Elmerel
{
    public class MangaAnimeTabSeasonAdapter : RecyclerView.Adapter
    {
        public Seasons seasonsList;
        string section;

        public MangaAnimeTabSeasonAdapter(Seasons _seasonsList, string _section)
        {
            seasonsList = _seasonsList;
            section = _section;
        }

       

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.MangaAnimeTabSeasonItemView, parent, false);
           

            // The holder keeps this Seasons reference, so its click handlers read the same object
            // this adapter binds from.
            MangaAnimeTabSeasonViewHolder_ vh = new MangaAnimeTabSeasonViewHolder_(itemView, OnClick, section, seasonsList);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            MangaAnimeTabSeasonViewHolder_ vh = holder as MangaAnimeTabSeasonViewHolder_;

			// The call sits in OnBindViewHolder, so every bind of the row records another page
			// hit, not only the first display.
			GAService GASInstance = GAService.GetGASInstance ();
			GASInstance.Track_App_Page (section + " - Seasons");

            // Any season block being null throws here.
            Picasso.With(vh.imageSeasonSummer.Context).Load(seasonsList.data.seasons.summer.image).Into(vh.imageSeasonSummer);
            Picasso.With(vh.imageSeasonWinter.Context).Load(seasonsList.data.seasons.winter.image).Into(vh.imageSeasonWinter);
            Picasso.With(vh.imageSeasonSpring.Context).Load(seasonsList.data.seasons.spring.image).Into(vh.imageSeasonSpring);
            Picasso.With(vh.imageSeasonFall.Context).Load(seasonsList.data.seasons.Autumn.image).Into(vh.imageSeasonFall);
            // Each label is the localized season name, one space, then that season's year value.
            vh.titleSeasonSummer.Text = vh.titleSeasonSummer.Context.GetString(Resource.String.highlight_category_season_title_summer) + " " + seasonsList.data.seasons.summer.year;
            vh.titleSeasonWinter.Text = vh.titleSeasonWinter.Context.GetString(Resource.String.highlight_category_season_title_winter) + " " + seasonsList.data.seasons.winter.year;
            vh.titleSeasonSpring.Text = vh.titleSeasonSpring.Context.GetString(Resource.String.highlight_category_season_title_spring) + " " + seasonsList.data.seasons.spring.year;
            vh.titleSeasonFall.Text = vh.titleSeasonFall.Context.GetString(Resource.String.highlight_category_season_title_fall) + " " + seasonsList.data.seasons.Autumn.year;
            // Series titles are limited to 25 characters plus "..." by CutText.
            vh.titleSerieSummer.Text = CutText(seasonsList.data.seasons.summer.title, 25);
            vh.titleSerieWinter.Text = CutText(seasonsList.data.seasons.winter.title, 25);
            vh.titleSerieSpring.Text = CutText(seasonsList.data.seasons.spring.title, 25);
            vh.titleSerieFall.Text = CutText(seasonsList.data.seasons.Autumn.title, 25);
        }

        /// <summary>
        /// Returns text unchanged when its length is at most size; otherwise it keeps the first
        /// size characters and appends "...". For example, a 30-character title with size 25
        /// becomes 28 characters. A null text throws.
        /// </summary>
        public string CutText(string text, int size){
            if(text.Length > size){
                return text.Substring(0, size) + "...";
            }
            return text;
        }

        public override int ItemCount
        {
            // Always one item, because all four seasons are laid out inside that single row.
            get { return 1; }
        }

        /// <summary>
        /// Handed to each holder as its listener; it does nothing.
        /// </summary>
        void OnClick(int position)
        {
        }
    }
}
