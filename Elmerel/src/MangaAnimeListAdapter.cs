/*
 * Shows search-style cards for MangaAnimeState.data. Each bound card gets a title cut to 20
 * characters plus an ellipsis, the series image loaded by Picasso, and the type text colored by
 * setColorText. The section name is passed only to the view holder when it is created.
 */
using System;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.Support.V7.Widget;
using Elmerel.Core;
using Square.Picasso;
using Android.Util;
using Android.Content.Res;

namespace Elmerel
{
    public class MangaAnimeListAdapter : RecyclerView.Adapter
    {
        public MangaAnimeState mangaAnimeList;
        public string sectionName;

        public MangaAnimeListAdapter(MangaAnimeState _mangaAnimeList, string sectionName_)
        {
            mangaAnimeList = _mangaAnimeList;
            sectionName = sectionName_;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.search_result_cardview, parent, false);
            var vh = new MangaAnimeListAdapterViewHolder_(itemView, OnClick, mangaAnimeList, sectionName);
            return vh;
        }

       //Inyeccion de data despues de adapter
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var myHolder = holder as MangaAnimeListAdapterViewHolder_;
            if (mangaAnimeList.data.Count > 0)
            {
                myHolder.txtTitle.Text = CutText(mangaAnimeList.data[position].series_title, 20);
                Picasso.With(myHolder.imgSerie.Context).Load(mangaAnimeList.data[position].profile_image).Into(myHolder.imgSerie);
                myHolder.txtType.Text = mangaAnimeList.data[position].type;
                setColorText(myHolder.txtType, mangaAnimeList.data[position].type);
            }
        }

        public override int ItemCount
        {
            get { return mangaAnimeList.data.Count; }
        }

        void OnClick(int position)
        {

        }

        public void setColorText(TextView txt, string option)
        {
            txt.Text = option;
            // Types come in pairs that share a color: OVA and Manhua red, Movie and One-shot blue,
            // Serie and Manga orange, Especial and Donjon green. Web, Mandwa and any other value
            // set no color. The TextView then keeps whatever color it already had, which on a
            // recycled card can be the previous row's.
            switch (option)
            {
                case "OVA":
                case "Manhua":
                    txt.SetTextColor(Android.Graphics.Color.Red);
                    break;
                case "Movie":
                case "One-shot":
                    txt.SetTextColor(Android.Graphics.Color.Blue);
                    break;
                case "Serie":
                case "Manga":
                    txt.SetTextColor(Android.Graphics.Color.Orange);
                    break;
                case "Especial":
                case "Donjon":
                    txt.SetTextColor(Android.Graphics.Color.Green);
                    break;
                case "Web":
                case "Mandwa":
                    break;
                default:
                    break;
            }
        }

        public string CutText(string text, int size)
        {
            // Adds "..." only when text is longer than size. Example with size 20: a 25-character
            // title becomes its first 20 characters plus "...", 23 characters in all. A title of
            // exactly 20 characters comes back unchanged.
            return (text.Length > size) ? text.Substring(0, size)+ "...": text;
        }
    }
}
