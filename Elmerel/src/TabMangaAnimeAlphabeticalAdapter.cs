/*
 * Shows one row per entry of a MangaAnimeAlphabet, each with a profile image loaded through
 * Picasso and the entry's name. The holder receives the same data object and the section so its
 * taps can use them. Each bind also records a page view named from the section.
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
using LearnXamarin;

namespace Elmerel
{
    public class TabMangaAnimeAlphabeticalAdapter : RecyclerView.Adapter
    {
        public MangaAnimeAlphabet alphabet;
        string section;

        public TabMangaAnimeAlphabeticalAdapter(MangaAnimeAlphabet _alphabet , string _section)
        {
            alphabet = _alphabet;
            section = _section;
        }

       

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.MangaAnimeTabAlphabeticalItemView, parent, false);
           

            // The holder gets the alphabet object and the section, so its handlers read the same
            // entries this adapter binds.
            MangaAnimeTabAlphabeticalViewHolder_ vh = new MangaAnimeTabAlphabeticalViewHolder_(itemView, OnClick, alphabet , section);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            MangaAnimeTabAlphabeticalViewHolder_ vh = holder as MangaAnimeTabAlphabeticalViewHolder_;

			GAService GASInstance = GAService.GetGASInstance ();
			// The call runs on every bind, so scrolling records one hit for each row bound, not
			// one per screen.
			GASInstance.Track_App_Page (section + " - Alphabethical");

            // A null profile_image throws.
            Picasso.With(vh.imgSerie.Context).Load(alphabet.data[position].profile_image).Into(vh.imgSerie);
            vh.title.Text = alphabet.data[position].name;
        }

        public override int ItemCount
        {
            // One row per data entry; data must be non-null.
            get { return alphabet.data.Count; }
        }

        /// <summary>
        /// Passed to each holder as its listener; it has an empty body.
        /// </summary>
        void OnClick(int position)
        {
        }
    }
}
