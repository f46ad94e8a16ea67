using System;
using Android.Support.V7.Widget;

namespace Elmerel
{
	/// <summary>
	/// Raises LoadMoreEvent when a scroll down brings the list's last item into view.
	/// </summary>
	public class XamarinRecyclerViewOnScrollListener : RecyclerView.OnScrollListener
	{
		public event EventHandler LoadMoreEvent;

		LinearLayoutManager layoutManager;

		public XamarinRecyclerViewOnScrollListener(LinearLayoutManager layoutManager)
		{
			this.layoutManager = layoutManager;
		}

		public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
		{
			base.OnScrolled(recyclerView, dx, dy);
			if (dy > 0 && layoutManager.FindLastVisibleItemPosition() >= layoutManager.ItemCount - 1)
			{
				LoadMoreEvent?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}
