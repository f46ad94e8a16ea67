/*
 * Looks up one notification row's views and opens SingleViewFeedActivity when the row's container
 * is tapped. It sends the session id and the Message_id of the entry at the holder's position,
 * read at tap time from the same Notification object the adapter binds from.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Elmerel.Core;
using Notification = Elmerel.Core.Notification;
using Newtonsoft.Json;

namespace Elmerel
{
    public class NotificationViewHolder : RecyclerView.ViewHolder
    {
        public NotificationViewHolder (View itemView, Action<int> listener , string session_id , Notification notifications, Context context)
                     : base (itemView)
            {
            CommentBody = itemView.FindViewById<TextView>(Resource.Id.CommentBody);
            ImageProfile = itemView.FindViewById<ImageView>(Resource.Id.ImageProfile);
            Username = itemView.FindViewById<TextView>(Resource.Id.Username);
            Time = itemView.FindViewById<TextView>(Resource.Id.Time);
            container = itemView.FindViewById<LinearLayout>(Resource.Id.container);

            // base.Position is read when the tap happens, so the listener gets the row's current
            // position.
            itemView.Click += (sender, e) => listener(base.Position);
            container.Click += (object sender, EventArgs e) =>
            {
                Intent i = new Intent(context, typeof(SingleViewFeedActivity));
                i.PutExtra("session_id", session_id);
                // The index comes from Position at tap time, so it points into Data at the entry
                // the adapter placed in this row.
                i.PutExtra("feed_id", notifications.Data[base.Position].Message_id);
                context.StartActivity(i);
                
            };
        }

        public TextView CommentBody { get; private set; }
        public ImageView ImageProfile { get; set; }
        public TextView Username { get; set; }
        public TextView Time { get; set; }
        public LinearLayout container { get; set; }

    }
}
