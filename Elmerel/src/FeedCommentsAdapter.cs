/*
 * Shows a feed post's comments in a RecyclerView and lets the user delete the comments marked
 * deletable. FeedCommentsAdapter inflates one row per comment and fills it from a ListComments.
 * CommentViewHolder wires the row's taps once, when the row is created. Adapter and holders share
 * one ListComments instance, so a deletion made in a holder shrinks the same list that ItemCount
 * reads. The context captured in OnCreateViewHolder is used later by image loading in
 * OnBindViewHolder, so a row must be created before it is bound, which is the order RecyclerView
 * uses.
 */
using System;
using Android.Support.V7.Widget;
using Square.Picasso;
using Android.Content;
using Android.Widget;
using Android.Support.V7.App;
using Android.Views;
using Elmerel.Core;

namespace Elmerel
{
    public class FeedCommentsAdapter : RecyclerView.Adapter
    {
        public APICall api;
        /// <summary>
        /// Shared with every CommentViewHolder. Its data list is the only source of rows and is
        /// edited in place when a comment is deleted.
        /// </summary>
        public ListComments comments; 
        public string session_id;
        /// <summary>
        /// Set from the parent in OnCreateViewHolder and read by Picasso in OnBindViewHolder. It is
        /// null until the first row has been created.
        /// </summary>
        public Context context;

        public FeedCommentsAdapter(ListComments _comments,string id)
        {
            comments = _comments;
            api = new APICall();
            session_id = id;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.FeedCommentsList, parent, false);
            context = parent.Context;
            // The holder gets the list, the session id and this adapter, so it can delete a
            // comment and notify the adapter itself.
            CommentViewHolder vh = new CommentViewHolder(itemView, OnClick,context, comments,session_id, this);
            return vh;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            CommentViewHolder vh = holder as CommentViewHolder;
            // The comment text is parsed as HTML, and LinkMovementMethod makes any links in it
            // tappable.
            vh.CommentBody.TextFormatted = global::Android.Text.Html.FromHtml(comments.data[position].Comment.Text);
            vh.CommentBody.MovementMethod = global::Android.Text.Method.LinkMovementMethod.Instance;
            Picasso.With(context).Load(comments.data[position].Comment.user.Profile_image).Transform(new CropSquareTransformation()).Into(vh.ImageProfile);
            vh.Username.Text = comments.data[position].Comment.user.Displayname;
            vh.Time.Text = comments.data[position].Comment.created_date;
            // Visibility is set in both branches because a recycled holder keeps the previous
            // row's state. This also brings back the icon that the delete handler hid.
            if (comments.data[position].Can_delete)
                vh.Delete.Visibility = ViewStates.Visible;
            else
                vh.Delete.Visibility = ViewStates.Gone;

        }
        public override int ItemCount
        {
            get { return comments.data.Count; }
        }

        void OnClick(int position)
        {
        }
    }
      public class CommentViewHolder : RecyclerView.ViewHolder
    {
        public TextView CommentBody { get; private set; }
        public ImageView ImageProfile { get; set; }
        public TextView Username { get; set; }
        public TextView Time { get; set; }
        public ImageView Delete { get; set; }
        public LinearLayout Container { get; set; }
        public CommentViewHolder(View itemView, Action<int> listener,Context context,ListComments comments,string session_id,FeedCommentsAdapter adapter)
            : base(itemView)
        {
            CommentBody = itemView.FindViewById<TextView>(Resource.Id.comment);
            ImageProfile = itemView.FindViewById<ImageView>(Resource.Id.image_profile);
            Username = itemView.FindViewById<TextView>(Resource.Id.username);
            Time = itemView.FindViewById<TextView>(Resource.Id.time);
            Delete = itemView.FindViewById<ImageView>(Resource.Id.delete);
            Container = itemView.FindViewById<LinearLayout>(Resource.Id.container);
            APICall api = new APICall();
            // Handlers read Position at tap time rather than at creation, so they act on whichever
            // comment the recycled holder shows at that moment.
            itemView.Click += (s,e) => { listener(this.Position); };
            ImageProfile.Click += (s, e) => { Utilities.ViewUserProfile(ImageProfile.Context, comments.data[Position].Comment.User_id); };
            Username.Click += (s, e) => { Utilities.ViewUserProfile(Username.Context, comments.data[Position].Comment.User_id); };
            Delete.Click += (s, e) =>
            {
                // The icon is hidden before the dialog opens. If the dialog is closed without
                // confirming, the icon comes back only when the row is bound again.
                Delete.Visibility = ViewStates.Gone;
                LayoutInflater layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                View view = layoutInflater.Inflate(Resource.Layout.ShareAlert, null);
                AlertDialog.Builder dialogLogin = new AlertDialog.Builder(context);
                dialogLogin.SetView(view);
                AlertDialog dialog  = dialogLogin.Create();
                dialog.Window.SetGravity(GravityFlags.Bottom);
                dialog.Show();
                TextView txtShareNow = view.FindViewById<TextView>(Resource.Id.txtShareNow);
                // The bottom dialog reuses the share alert layout and relabels its action with the
                // delete text.
                txtShareNow.Text = context.GetString(Resource.String.delete_comment);
                txtShareNow.Click += (senderV, eV) =>
                {

                    // The server call goes first. The same item is then removed from the shared
                    // list and the adapter is notified, so ItemCount and the visible rows agree.
                    api.DeleteFeedComment(comments.data[Position].Comment.Comment_id, comments.data[Position].Comment.Message_id, session_id);
                    comments.data.RemoveAt(Position);
                    adapter.NotifyItemRemoved(this.Position);
                    adapter.NotifyDataSetChanged();
                    dialog.Dismiss();
                };
            };
        }
    }
}
