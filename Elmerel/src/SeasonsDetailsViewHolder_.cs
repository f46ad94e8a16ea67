using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Elmerel.Core;

namespace Elmerel
{
    /// <summary>
    /// A tap on the image opens MangaAnimeDetail for that series within the current section.
    /// </summary>
    public class SeasonsDetailsViewHolder_ : RecyclerView.ViewHolder
    {
        public SeasonsDetailsViewHolder_(View itemView, Action<int> listener , MangaAnimeState mangaAnimeList, string section)
                     : base(itemView)
            {
            imgSerie = itemView.FindViewById<ImageView>(Resource.Id.imgSerie);
            title = itemView.FindViewById<TextView>(Resource.Id.title);
            imgSerie.Click += (object sender, EventArgs e) =>
            {
                Intent intent = new Intent(imgSerie.Context, typeof(MangaAnimeDetail));
                // The series id is read at tap time through AdapterPosition, so it follows the
                // row's current item; a row that is being removed has none.
                if (AdapterPosition < 0)
                    return;
                intent.PutExtra("serie_id", mangaAnimeList.data[AdapterPosition].series_id);
                intent.PutExtra("section_name", section);
                imgSerie.Context.StartActivity(intent);
            };
        }

        public ImageView imgSerie {get; private set;}
        public TextView title {get; private set;}
    }

}
