/*
 * Binds one row of the friend list shown during registration and turns checkbox taps into follow
 * or unfollow calls for the user at that row. Each tap writes 1 or 0 into both the adapter's chs
 * array and the shared RegisterSequenceFragment.chsFriends array at the row's position, and the
 * adapter reads chsFriends back when it rebinds the row.
 */
using System;

using Android.Support.V7.Widget;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Widget;

using Newtonsoft.Json;
using Square.Picasso;
using Elmerel.Core;

namespace Elmerel
{
	public class NewFriendRegisterViewHolder_ : RecyclerView.ViewHolder
	{
		public ImageView image { get; private set; }
		public TextView name { get; private set; }
		public CheckBox checkbox { get; private set; }

		APICall api;
		public NewFriendRegisterViewHolder_ (View itemView, Action<int> listener, Users listFavoriteUsers, string session_id, RegisterNewFriendRegisterAdapter adapter) : base (itemView)
		{
			api = new APICall();
			image = itemView.FindViewById<ImageView> (Resource.Id.imageListManage);
			name = itemView.FindViewById<TextView> (Resource.Id.nameFriend);
			checkbox = itemView.FindViewById<CheckBox>(Resource.Id.chkfavorite);
			// Position is read at tap time, not at construction, because the holder is reused for
			// different rows.
			checkbox.Click += async (o, e) => {
				if(checkbox.Checked){
					adapter.chs[this.Position] = 1;
					RegisterSequenceFragment.chsFriends[this.Position] = 1;
					api.AddFollow(session_id, listFavoriteUsers.data[this.Position].User_id);
				}
				else{
					adapter.chs[this.Position] = 0;
					RegisterSequenceFragment.chsFriends[this.Position] = 0;
					api.RemoveFollow(session_id, listFavoriteUsers.data[this.Position].User_id);
				}   
			};
		}
	}
}
