/*
 * Lists notification entries, each row showing the text, a square-cropped profile image, the user
 * name and the creation time. The adapter keeps the Notification data and the session id and
 * passes both to each view holder, together with the parent's context, so a tap can open the
 * linked feed item. Rows are filled by index from notifications.Data.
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
using Notification = Elmerel.Core.Notification;
using Square.Picasso;
using LearnXamarin;

namespace Elmerel
{
    public class NotificationAdapter : RecyclerView.Adapter
    {
        public APICall api;
        public string session_id;
        public Context context;
        public Notification notifications;
        public NotificationAdapter(Notification _notifications , string id)
        {
            notifications = _notifications;
            api = new APICall();
            session_id = id;
        }



        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.NotificationListItemView, parent, false);
            // Overwritten with the parent's context on each holder creation. OnBindViewHolder uses
            // it for Picasso, which relies on a holder having been created before any bind.
            context = parent.Context;

            NotificationViewHolder vh = new NotificationViewHolder(itemView, OnClick, session_id , notifications , context);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            NotificationViewHolder vh = holder as NotificationViewHolder;

            // position indexes Data directly, so it must be below Data.Count.
            vh.CommentBody.Text = notifications.Data[position].Text;
            // The profile image is cropped square before it goes into the avatar view.
            Picasso.With(context).Load(notifications.Data[position].Profile_image).Transform(new CropSquareTransformation()).Into(vh.ImageProfile);
            vh.Username.Text = notifications.Data[position].User_name;
            vh.Time.Text = notifications.Data[position].Created_at;
        }

        public override int ItemCount
        {
            // The row count follows Data.Count, so Data must be non-null when the list asks.
            get { return notifications.Data.Count; }
        }

        void OnClick(int position)
        {
        }
    }
}
