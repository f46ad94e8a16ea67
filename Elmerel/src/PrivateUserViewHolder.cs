/*
 * Holds the private-user row: it finds the content text view and forwards row taps to the listener
 * with the holder's position at tap time.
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
using Newtonsoft.Json;

namespace Elmerel
{
    public class PrivateUserViewHolder : RecyclerView.ViewHolder
    {
        public PrivateUserViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            Content = itemView.FindViewById<TextView>(Resource.Id.content);
         
            itemView.Click += (sender, e) => listener(base.Position);
        }

        public TextView Content { get; private set; }
    }
}
