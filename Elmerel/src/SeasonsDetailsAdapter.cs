/*
 * Lists series, each row with a cover image and a title taken from mangaAnimeList.data. The
 * context comes from the constructor, not from the parent view. The holder receives the list and
 * section so that tapping its image can open the series detail.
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

namespace Elmerel
{
    public class SeasonsDetailsAdapter : RecyclerView.Adapter
    {
        private Context context;
        public MangaAnimeState mangaAnimeList;
        private int screenWidth;
        string section;
        public SeasonsDetailsAdapter(Context c, MangaAnimeState _mangaAnimeList, int _screenWidth, string _section)
        {
            // Fixed at construction and used for every image load in OnBindViewHolder.
            context = c;
            mangaAnimeList = _mangaAnimeList;
            screenWidth = _screenWidth;
            section = _section;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.SeasonsDetailsItemView, parent, false);


            // The holder keeps the same list object, so its taps index the entries this adapter
            // binds.
            SeasonsDetailsViewHolder_ vh = new SeasonsDetailsViewHolder_(itemView, OnClick, mangaAnimeList, section);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            SeasonsDetailsViewHolder_ vh = holder as SeasonsDetailsViewHolder_;

			// Images are resized to 370 by 350 and center-cropped, with a placeholder shown while
			// loading.
			Square.Picasso.Picasso.With(context).Load(mangaAnimeList.data[position].profile_image).Resize(370, 350).CenterCrop().Placeholder(Resource.Mipmap.NoImage2).Into(vh.imgSerie);
            vh.title.Text = mangaAnimeList.data[position].series_title;
        }

        public override int ItemCount
        {
            // One row per data entry; data must be non-null.
            get { return mangaAnimeList.data.Count; }
        }

        void OnClick(int position)
        {
        }
    }
}
