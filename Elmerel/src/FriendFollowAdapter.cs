/*
 * Feeds a friends or follow list into FriendsViewHolder cards, with one card for each entry in
 * friends.Data. The type string given at construction picks the mode: "friend" shows friendship
 * buttons, and any other value shows the follow button. OnCreateViewHolder hands each holder the
 * shared friends list, session id, mode and user info so that its own handlers can act on them. It
 * also stores the parent's Context, which OnBindViewHolder later uses for Picasso.
 */
using System;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.Support.V7.Widget;
using Elmerel.Core;
using Square.Picasso;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Elmerel
{
    public class FriendFollowAdapter : RecyclerView.Adapter
    {
        public Friends friends;
        public APICall api;
        public string session_id;
        public Context context;
        /// <summary>
        /// Mode selector. It is only ever compared against "friend".
        /// </summary>
        string type;
        UserInfo userInfo;

        public event EventHandler<int> ItemClick;

        public FriendFollowAdapter(Friends _f, string _session_id, string type_session, UserInfo userInfo)
        {
            friends = _f;
            api = new APICall();
            session_id = _session_id;
            type = type_session;
            this.userInfo = userInfo;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.friends_list_single_cardview, parent, false);
            // Captured here because OnBindViewHolder needs it for Picasso. RecyclerView creates a
            // holder before it binds one, so this field is set by the time of the first bind.
            context = parent.Context;
            var vh = new FriendsViewHolder(itemView, OnClick, session_id, friends, parent.Context,type,userInfo);
            return vh;
        }
        
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var myHolder = holder as FriendsViewHolder;
            myHolder.FriendName.Text = friends.Data[position].Displayname;
            // Picasso loads a square-cropped image.
            Picasso.With(context).Load(friends.Data[position].Profile_image).Transform(new CropSquareTransformation()).Into(myHolder.ImageProfile);

            // Friend mode hides all five buttons first and then shows exactly one of them. Holders
            // are recycled, so without this reset a card would keep the buttons left by an earlier
            // row.
            if (type == "friend")
            {
                myHolder.BtnFollow.Visibility = ViewStates.Gone;
                myHolder.BtnFriendRemove.Visibility = ViewStates.Gone;
                myHolder.BtnFollowRemove.Visibility = ViewStates.Gone;
                myHolder.BtnFriend.Visibility = ViewStates.Gone;
                myHolder.BtnCancelRequest.Visibility = ViewStates.Gone ;
                
                // Is_friend and friend_status.status are both strings. "1" wins over a pending
                // status "U", and any other combination offers the add-friend button. Example:
                // Is_friend "0" with status "U" shows only BtnCancelRequest.
                if (friends.Data[position].Is_friend == "1")
                {
                    //Is friend
                    myHolder.BtnFriendRemove.Visibility = ViewStates.Visible;
                }else   if (friends.Data[position].friend_status.status == "U")
                {
                    myHolder.BtnCancelRequest.Visibility = ViewStates.Visible;
                }
                else
                {
                    myHolder.BtnFriend.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                // In follow mode BtnFollow is the only button shown.
                myHolder.BtnFollow.Visibility = ViewStates.Visible;
                myHolder.BtnFriend.Visibility = ViewStates.Gone;
                myHolder.BtnFriendRemove.Visibility = ViewStates.Gone;
                myHolder.BtnFollowRemove.Visibility = ViewStates.Gone;
                myHolder.BtnCancelRequest.Visibility = ViewStates.Gone;

                // Rows the user already follows get a gray follow button, the others the
                // profile's own follow button look.
                if (friends.Data[position].Is_following == "1")
                {
                    myHolder.BtnFollow.SetBackgroundColor(Color.Gray);
                }
                else
                    myHolder.BtnFollow.SetBackgroundResource(Resource.Drawable.round_button);
            }
            
           
        }

        public override int ItemCount
        {
            // The count comes straight from friends.Data, so the list has to be in place before
            // the RecyclerView asks for it.
            get { return friends.Data.Count; }
        }

        void OnClick(int position) {

        }

    }
}
