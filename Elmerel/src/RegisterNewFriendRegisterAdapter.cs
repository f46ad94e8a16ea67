/*
 * Shows candidate friends during registration, each with a picture, a display name and a checkbox.
 * The constructor sizes chs to the user list. The holder's tap handler fills chs and the static
 * RegisterSequenceFragment.chsFriends array, and OnBindViewHolder reads chsFriends back so the
 * tick follows the user rather than the recycled view.
 */
using System;

using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using Newtonsoft.Json;
using Square.Picasso;
using Elmerel.Core;


namespace Elmerel
{
	public class RegisterNewFriendRegisterAdapter : RecyclerView.Adapter 
	{
		public Users listFavoriteUsers;
		string session_id;
		public int[] chs;
		APICall api = new APICall ();

		public RegisterNewFriendRegisterAdapter (Users _listFavoriteUsers, string _session_id)
		{
			listFavoriteUsers = _listFavoriteUsers;
			session_id = _session_id;
			// One slot per user, all starting at 0; later changes to listFavoriteUsers.data do not
			// resize it.
			chs = new int[listFavoriteUsers.data.Count];

		}

		public override RecyclerView.ViewHolder OnCreateViewHolder (ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From (parent.Context).Inflate (Resource.Layout.RegisterNewFriendsRegisterItemList, parent, false);
			// The holder receives this adapter so its checkbox handler can write into chs.
			NewFriendRegisterViewHolder_ vh = new NewFriendRegisterViewHolder_ (itemView, OnClick, listFavoriteUsers, session_id, this);
			return vh;
		}

		public override void OnBindViewHolder (RecyclerView.ViewHolder holder, int position)
		{
			NewFriendRegisterViewHolder_ vh = holder as NewFriendRegisterViewHolder_;
			// With no profile image, Picasso is not called and the row shows the placeholder, not a
			// previous user's picture.
			if (!string.IsNullOrEmpty(listFavoriteUsers.data[position].Profile_image)) {
				Picasso.With (vh.image.Context).Load (listFavoriteUsers.data [position].Profile_image).Placeholder (Resource.Drawable.imageelmerel).Into (vh.image);
			} else
				vh.image.SetImageResource (Resource.Drawable.imageelmerel);
			vh.name.Text = listFavoriteUsers.data[position].Displayname;
			// chsFriends is indexed by the same position as listFavoriteUsers.data, so it needs at
			// least ItemCount entries.
			if(RegisterSequenceFragment.chsFriends[position] == 1)
			{
				vh.checkbox.Checked = true;				
			}else{
				vh.checkbox.Checked = false;
			}


		}

		public override int ItemCount {
			get { return listFavoriteUsers.data.Count; }
		}

		void OnClick (int position)
		{
		}
	}
}
