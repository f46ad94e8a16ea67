/*
 * A GridLayoutManager that sizes the RecyclerView from its items in OnMeasure. It measures every
 * item in turn through MeasureScrapChild, which fetches, binds, measures and recycles one view.
 * OnMeasure sums item sizes along the scroll axis and takes the cross-axis size from item 0. An
 * Exactly spec from the parent replaces the computed size, while AtMost and Unspecified keep it.
 * The column count decides how each item's height is scaled.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using System;

namespace Elmerel
{
    public class MyLinearLayoutManager : GridLayoutManager
    {
        /// <summary>
        /// Column count from the constructor; more than one switches MeasureScrapChild to divided
        /// heights.
        /// </summary>
        private int col = 0;
        /// <summary>
        /// Scratch buffer reused across calls: index 0 holds the width and index 1 the height of
        /// the item measured last.
        /// </summary>
        private int[] mMeasuredDimension = new int[2];

        public MyLinearLayoutManager(Context context, int columns, int orientation, bool reverseLayout)
            : base(context, columns, orientation, reverseLayout)
        {
            col = columns;
        }

        public override void OnMeasure(RecyclerView.Recycler recycler, RecyclerView.State state, int widthSpec = 0, int heightSpec = 0)
        {
            var widthMode = View.MeasureSpec.GetMode(widthSpec);
            var heightMode = View.MeasureSpec.GetMode(heightSpec);
            var widthSize = View.MeasureSpec.GetSize(widthSpec);
            var heightSize = View.MeasureSpec.GetSize(heightSpec);

            var width = 0;
            var height = 0;
            // Every item is bound and measured on each measure pass, so the cost grows with
            // ItemCount. When there are no items, the loop is skipped and both sizes stay 0 unless
            // the spec is Exactly.
            for (int i = 0; i < ItemCount; i++)
            {
                // Horizontal layouts add up widths and take the height from item 0; vertical
                // layouts do the mirror.
                if (Orientation == Horizontal)
                {
                    MeasureScrapChild(recycler, i, View.MeasureSpec.MakeMeasureSpec(i, MeasureSpecMode.Unspecified), heightSpec, mMeasuredDimension, col);
                    width = width + mMeasuredDimension[0];
                    if (i == 0)
                    {
                        height = mMeasuredDimension[1];
                    }
                }
                else
                {
                    MeasureScrapChild(recycler, i, widthSpec, View.MeasureSpec.MakeMeasureSpec(i, MeasureSpecMode.Unspecified), mMeasuredDimension, col);
                    height = height + mMeasuredDimension[1];
                    if (i == 0)
                    {
                        width = mMeasuredDimension[0];
                    }
                }
            }

            // Only Exactly replaces the computed width; AtMost does not cap it at widthSize.
            switch (widthMode)
            {
                case MeasureSpecMode.Exactly:
                    width = widthSize;
                    break;
                case MeasureSpecMode.AtMost:
                case MeasureSpecMode.Unspecified:
                    break;
            }

            switch (heightMode)
            {
                case MeasureSpecMode.Exactly:
                    height = heightSize;
                    break;
                case MeasureSpecMode.AtMost:
                case MeasureSpecMode.Unspecified:
                    break;
            }


            SetMeasuredDimension(width, height);
        }


        private void MeasureScrapChild(RecyclerView.Recycler recycler, int position, int widthSpec, int heightSpec, int[] measuredDimension, int columns)
        {
            // The view is borrowed from the recycler and handed back with RecycleView once it has
            // been measured.
            var view = recycler.GetViewForPosition(position);
            recycler.BindViewToPosition(view, position);
            if (view != null)
            {
                RecyclerView.LayoutParams p = (RecyclerView.LayoutParams)view.LayoutParameters;
                // Child specs subtract this manager's padding and follow the item's own
                // LayoutParams width and height.
                var childWidthSpec = ViewGroup.GetChildMeasureSpec(widthSpec, PaddingLeft + PaddingRight, p.Width);
                var childHeightSpec = ViewGroup.GetChildMeasureSpec(heightSpec, PaddingTop + PaddingBottom, p.Height);
                view.Measure(childWidthSpec, childHeightSpec);
                // Margins are added so the reported size covers all the space the item takes.
                measuredDimension[0] = view.MeasuredWidth + p.LeftMargin + p.RightMargin;
                // With several columns, each item reports a fraction of its height, so the sum
                // along a vertical list stays near one item height per row. For example, 7 items
                // 300 px tall with no margins: 7 % 3 is 1, so each gives 300/3 + 35 = 135,
                // totalling 945.
                if (columns > 1)
                {
                    if (ItemCount > 3)
                    {
                        if (ItemCount % 3 == 1 || ItemCount % 3 == 2)
                        {
                            measuredDimension[1] = (view.MeasuredHeight / 3) + 35 + p.BottomMargin + p.TopMargin;
                        }
                        else if (ItemCount == 1)
                        {
                            measuredDimension[1] = view.MeasuredHeight + p.BottomMargin + p.TopMargin;
                        }
                        else{
                            // More than three items and a multiple of three. For example, 6 items
                            // 300 px tall give 100 each, totalling 600.
                            measuredDimension[1] = (view.MeasuredHeight / 3) + p.BottomMargin + p.TopMargin;
                        }
                    }
                    else if (ItemCount == 2)
                    {
                        // Each of two items reports half its height, so the two together add up to
                        // one item height.
                        measuredDimension[1] = (view.MeasuredHeight / 2) + p.BottomMargin + p.TopMargin;
                    }
                    else if (ItemCount == 1)
                    {
                        measuredDimension[1] = view.MeasuredHeight + p.BottomMargin + p.TopMargin;
                    }
                    else{
                        // Reached with exactly three items, because a count of 0 never enters the
                        // loop. Each reports a third, so the sum is one item height.
                        measuredDimension[1] = (view.MeasuredHeight / 3) + p.BottomMargin + p.TopMargin;
                    }
                }
                else
                {
                    // With a single column, every item's height gets an extra 100 px.
                    measuredDimension[1] = view.MeasuredHeight + 100 + p.BottomMargin + p.TopMargin;
                }
                recycler.RecycleView(view);
            }
        }
    }

}
