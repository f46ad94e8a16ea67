/*
 * Holds one friend card and connects its profile, friendship and follow buttons to APICall
 * requests. Every handler looks up listFriends.Data[this.Position] when it fires, so it acts on
 * the row the holder shows at that moment. Button swaps happen locally and do not look at anything
 * the request returns. Only the confirmed unfriend path also rewrites a cached flag, Is_friend.
 * The remove-friend and cancel-request buttons ask for confirmation in an AlertDialog first.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System;
using Elmerel.Core;
using Square.Picasso;
using Android.Views.Animations;
using Android.Content;
using Android.Support.V7.App;

namespace Elmerel
{
    public class FriendsViewHolder : RecyclerView.ViewHolder
    {


        public FriendsViewHolder(View itemView, Action<int> listener, string session_id, Friends listFriends, Context context, string type, UserInfo userInfo) : base(itemView)
        {

            // One APICall instance per holder, shared by all the handlers below.
            APICall api = new APICall();
            FriendName = itemView.FindViewById<TextView>(Resource.Id.FriendName);
            ImageProfile = itemView.FindViewById<ImageView>(Resource.Id.ImageProfile);
            BtnFollow = itemView.FindViewById<Button>(Resource.Id.BtnFollow);
            BtnFriend = itemView.FindViewById<Button>(Resource.Id.BtnFriend);
            BtnFriendRemove = itemView.FindViewById<Button>(Resource.Id.BtnFriendRemove);
            BtnFollowRemove = itemView.FindViewById<Button>(Resource.Id.BtnFollowRemove);
            BtnCancelRequest = itemView.FindViewById<Button>(Resource.Id.BtnCancelRequest);

             
            // Tapping the picture or the name opens the same profile, for the row's User_id.
            ImageProfile.Click += (object sender, EventArgs e) =>
            {
                // Ver perfil de la persona
                Utilities.ViewUserProfile(ImageProfile.Context, listFriends.Data[this.Position].User_id);
            };

            FriendName.Click += (object sender, EventArgs e) => 
            {
                // Ver perfil de la persona
                Utilities.ViewUserProfile(ImageProfile.Context, listFriends.Data[this.Position].User_id);
            };


            // Acts only when the cached Is_friend is "0". The card switches to the cancel-request
            // button and the request is sent, while Is_friend itself stays "0".
            BtnFriend.Click += async (object sender, EventArgs e) => {
                if (listFriends.Data[this.Position].Is_friend == "0")
                {
                    BtnFriend.Visibility = ViewStates.Gone;
                    BtnCancelRequest.Visibility = ViewStates.Visible;
                    api.AddFriend(session_id, listFriends.Data[this.Position].User_id);
                }
            };

            BtnFriendRemove.Click += async (object sender, EventArgs e) => {
                Boolean flag = false;
                if(flag==false)
                {
                    flag = true;
                    AlertDialog confirm;
                    AlertDialog.Builder builder = new AlertDialog.Builder(context);
                    confirm = builder.Create();
                    builder.SetMessage(context.GetString(Resource.String.remove_friend_message));
                    // Confirming removes the friend on the server and then switches this card back
                    // to the add-friend button.
                    builder.SetPositiveButton(context.GetString(Resource.String.ok), async (s, v) =>
                    {
                        api.RemoveFriend(session_id, listFriends.Data[this.Position].User_id);
                        // After removal the row offers add-friend again, and its cached flag says so.
                        listFriends.Data[this.Position].Is_friend = "0";
                        BtnFriendRemove.Visibility = ViewStates.Gone;
                        BtnFriend.Visibility = ViewStates.Visible;
                        confirm.Dismiss();

                    });
                    builder.SetNegativeButton("No", (s, v) =>
                    {
                        confirm.Dismiss();
                    });
                    builder.Show();
                }
            };

            // Both branches swap this button back to BtnFollow. Which API call runs depends on the
            // cached Is_following, and this handler leaves that flag unchanged.
            BtnFollowRemove.Click += async (object sender, EventArgs e) => {
                if (listFriends.Data[this.Position].Is_following == "1")
                {
                    BtnFollowRemove.Visibility = ViewStates.Gone;
                    BtnFollow.Visibility = ViewStates.Visible;
                    api.AddFollow(session_id, listFriends.Data[this.Position].User_id);
                }
                else
                {
                    BtnFollowRemove.Visibility = ViewStates.Gone;
                    BtnFollow.Visibility = ViewStates.Visible;
                    api.RemoveFollow(session_id, listFriends.Data[this.Position].User_id);
                }
            };

            // Acts only when Is_following is "0". It swaps to BtnFollowRemove and sends the follow
            // request without updating Is_following.
            BtnFollow.Click += async (object sender, EventArgs e) => {
                if (listFriends.Data[this.Position].Is_following == "0")
                {
                    BtnFollow.Visibility = ViewStates.Gone;
                    BtnFollowRemove.Visibility = ViewStates.Visible;
                    api.AddFollow(session_id, listFriends.Data[this.Position].User_id);
                }
            };

            BtnCancelRequest.Click += (object sender, EventArgs e) =>
            {
                Boolean flag = false;
                if (flag == false)
                {
                    flag = true;
                    AlertDialog confirm;
                    AlertDialog.Builder builder = new AlertDialog.Builder(context);
                    confirm = builder.Create();
                    builder.SetMessage(context.GetString(Resource.String.Cancel_Friend_Request));
                    builder.SetPositiveButton(context.GetString(Resource.String.ok), async (s, v) =>
                    {
                        // Cancelling a pending request uses the same RemoveFriend call as
                        // unfriending, then shows the add-friend button again. Is_friend is left
                        // as it was.
                        api.RemoveFriend(session_id, listFriends.Data[this.Position].User_id);
                        BtnCancelRequest.Visibility = ViewStates.Gone;
                        BtnFriend.Visibility = ViewStates.Visible;
                        confirm.Dismiss();

                    });
                    builder.SetNegativeButton("No", (s, v) =>
                    {
                        confirm.Dismiss();
                    });
                    builder.Show();
                }
            };

        }

        public TextView FriendName { get; private set; }
        public ImageView ImageProfile { get; set; }
        public Button BtnFollow { get; set; }
        public Button BtnFriend { get; set; }
        public Button BtnFriendRemove { get; set; }
        public Button BtnFollowRemove { get; set; }
        public Button BtnCancelRequest { get; set; }

    }

}
