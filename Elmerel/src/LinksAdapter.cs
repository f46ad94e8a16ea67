/*
 * Adapts a list of Series_feed links to an AdapterView, showing each link's title and a
 * square-cropped image. The links list is assigned from outside and read directly by Count and
 * GetView. GetItem and GetItemId expose nothing useful: they return null and 0.
 */
using Square.Picasso;
using System.Collections.Generic;
using Android.Widget;
using Android.Views;
using Android.Content;
using System;

namespace Elmerel
{
    public class LinksAdapter : BaseAdapter
    {
        
        public List <Elmerel.Core.Series_feed> links { get; set; }

        public Context context;
        
        public LinksAdapter() : base()
        {            
        }

        public LinksAdapter(Context activity): base()
        {
            _activity = activity;
        }

        public override int Count
        {
            // links has to be assigned before the view asks for Count.
            get { return links.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var inflater = LayoutInflater.From(_activity);
            // A recycled convertView is reused as is, and a new row is inflated only when none is
            // given. Title and image are rewritten in either case.
            var view = convertView ?? inflater.Inflate(Resource.Layout.link_list_gridview, parent, false);
            var title = view.FindViewById<TextView>(Resource.Id.link_title);
            var image = view.FindViewById<ImageView>(Resource.Id.link_image);

            Picasso.With(context).Load(links[position].Image).Transform(new CropSquareTransformation()).Into(image);
            title.Text = links[position].title;

            return view;
        }

        private Context _activity;
    }
}
