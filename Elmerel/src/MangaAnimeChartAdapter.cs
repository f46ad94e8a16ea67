/*
 * Supplies a RecyclerView with a single card, inflated from the top-list layout and held by
 * MangaAnimeChartViewHolder. ItemCount is fixed at 1 and binding writes nothing into the card, so
 * the card shows the layout's own contents.
 */
using Android.Widget;
using Android.Views;
using Android.Content;
using Android.Support.V7.Widget;
using Elmerel.Core;
using Square.Picasso;

namespace Elmerel
{
    public class MangaAnimeChartAdapter: RecyclerView.Adapter
    {
        public APICall api;
        public Context context;

        public MangaAnimeChartAdapter()
        {
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.manga_anime_toplist_cardview, parent, false);
            // The parent's Context is stored in the public context field each time a holder is
            // created.
            context = parent.Context;
            var vh = new MangaAnimeChartViewHolder(itemView, OnClick);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var myHolder = holder as MangaAnimeChartViewHolder;
        }

        public override int ItemCount
        {
            get { return 1; }
        }

        void OnClick(int position)
        {

        }

    }
}
