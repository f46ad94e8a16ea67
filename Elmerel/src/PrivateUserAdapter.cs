/*
 * Adapter for a list with one fixed row inflated from PrivateUserListItemView. Binding only casts
 * the holder and sets no views, so the row shows what the layout itself holds. Of the public
 * fields, only context gets a value, set when a holder is created.
 */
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
using Notification = Elmerel.Core.Notification;

namespace Elmerel
{
    public class PrivateUserAdapter : RecyclerView.Adapter
    {
        public APICall api;
        public string session_id;
        public Context context;
        public Notification notifications;
        public PrivateUserAdapter()
        {
        }

       

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.PrivateUserListItemView, parent, false);
            context = parent.Context;

            // The holder receives OnClick, which is empty, so row taps have no effect.
            PrivateUserViewHolder vh = new PrivateUserViewHolder(itemView, OnClick);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            PrivateUserViewHolder vh = holder as PrivateUserViewHolder;
        }

        public override int ItemCount
        {
            // Always one row, independent of any data.
            get { return 1; }
        }

        void OnClick(int position)
        {
        }
    }
}
