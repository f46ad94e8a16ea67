// Stand-in for the Android support libraries (v4, v7, v13, design): RecyclerView with its adapters,
// holders and layout managers, pagers of fragments, tabs, drawers, toolbars, popup menus and the
// AppCompat activity. Lists create and bind a holder for every item and keep its view as a child;
// a pager shows the fragment of its current page.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.Widget
{
    public class RecyclerView : ViewGroup
    {
        public const int Vertical = 1;

        Adapter adapter;
        LayoutManager layoutManager;
        readonly List<OnScrollListener> scrollListeners = new();
        readonly List<IOnItemTouchListener> touchListeners = new();
        readonly List<ViewHolder> holders = new();
        IOnItemTouchListener touchTarget;

        public RecyclerView(Context context) : base(context) { }

        public bool HasFixedSize { get; set; }

        public Adapter GetAdapter() => adapter;

        public LayoutManager GetLayoutManager() => layoutManager;

        public void SetLayoutManager(LayoutManager layout)
        {
            layoutManager = layout;
            layout.RecyclerView = this;
        }

        public void SetAdapter(Adapter adapter)
        {
            this.adapter = adapter;
            adapter.Attached.Add(this);
            Fill();
        }

        /// <summary>
        /// removeAndRecycleExistingViews is ignored: the list always rebuilds every holder for the
        /// new adapter.
        /// </summary>
        public void SwapAdapter(Adapter adapter, bool removeAndRecycleExistingViews)
        {
            this.adapter?.Attached.Remove(this);
            SetAdapter(adapter);
        }

        public void AddOnScrollListener(OnScrollListener listener) => scrollListeners.Add(listener);

        public void AddOnItemTouchListener(IOnItemTouchListener listener) => touchListeners.Add(listener);

        /// <summary>Creates and binds a holder for every item and keeps their views, in order.</summary>
        internal void Fill()
        {
            RemoveAllViews();
            holders.Clear();
            if (adapter == null) return;
            for (int i = 0; i < adapter.ItemCount; i++)
            {
                var holder = adapter.OnCreateViewHolder(this, adapter.GetItemViewType(i));
                holder.SetPosition(i);
                adapter.OnBindViewHolder(holder, i);
                var p = holder.ItemView.LayoutParameters;
                holder.ItemView.LayoutParameters = new LayoutParams(p.Width, p.Height);
                holders.Add(holder);
                AddView(holder.ItemView);
            }
            // The layout manager is always measured at exactly 1080 pixels wide with an
            // unspecified height, whatever size the list really has.
            layoutManager?.OnMeasure(new Recycler(this), new State(), View.MeasureSpec.MakeMeasureSpec(1080, MeasureSpecMode.Exactly), View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
        }

        internal ViewHolder HolderAt(int position) => position >= 0 && position < holders.Count ? holders[position] : null;

        /// <summary>Scrolls the list to its end: the last item comes into view and the scroll listeners hear of it.</summary>
        public void ScrollToEnd()
        {
            if (layoutManager != null) layoutManager.LastVisible = ChildCount - 1;
            foreach (var listener in scrollListeners.ToList())
            {
                listener.OnScrollStateChanged(this, 1);
                listener.OnScrolled(this, 0, 100);
                listener.OnScrollStateChanged(this, 0);
            }
        }

        /// <summary>A touch on the list: the item touch listeners may intercept it, as RecyclerView lets them.</summary>
        public bool DispatchTouchEvent(MotionEvent e)
        {
            if (touchTarget != null)
            {
                touchTarget.OnTouchEvent(this, e);
                if (e.Action == MotionEventActions.Up || e.Action == MotionEventActions.Cancel) touchTarget = null;
                return true;
            }
            foreach (var listener in touchListeners)
                if (listener.OnInterceptTouchEvent(this, e))
                {
                    if (e.Action != MotionEventActions.Up && e.Action != MotionEventActions.Cancel) touchTarget = listener;
                    return true;
                }
            // When no listener intercepts, the touch reaches no item view and false is returned,
            // unlike RecyclerView, which hands the event on to its children.
            return false;
        }

        public interface IOnItemTouchListener : IJavaObject
        {
            bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e);
            void OnRequestDisallowInterceptTouchEvent(bool disallowIntercept);
            void OnTouchEvent(RecyclerView rv, MotionEvent e);
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Attached = new();

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual int GetItemViewType(int position) => 0;
            public virtual long GetItemId(int position) => position;

            public void NotifyDataSetChanged() => Attached.ToList().ForEach(r => r.Fill());
            /// <summary>
            /// Each of these rebuilds and rebinds every holder in the list, unlike RecyclerView,
            /// which updates only the items at the given positions.
            /// </summary>
            public void NotifyItemRemoved(int position) => NotifyDataSetChanged();
            public void NotifyItemInserted(int position) => NotifyDataSetChanged();
            public void NotifyItemChanged(int position) => NotifyDataSetChanged();
            public void NotifyItemRangeInserted(int positionStart, int itemCount) => NotifyDataSetChanged();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView;
            }

            public View ItemView { get; }
            public int Position { get; private set; }
            public int AdapterPosition => Position;
            public int LayoutPosition => Position;

            internal void SetPosition(int position) => Position = position;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView RecyclerView;
            internal int LastVisible = -1;

            public int ItemCount => RecyclerView?.GetAdapter()?.ItemCount ?? 0;
            public int ChildCount => RecyclerView?.ChildCount ?? 0;
            public int PaddingLeft => RecyclerView?.PaddingLeft ?? 0;
            public int PaddingTop => RecyclerView?.PaddingTop ?? 0;
            public int PaddingRight => RecyclerView?.PaddingRight ?? 0;
            public int PaddingBottom => RecyclerView?.PaddingBottom ?? 0;

            public virtual void OnMeasure(Recycler recycler, State state, int widthSpec, int heightSpec) { }

            /// <summary>
            /// Does nothing, unlike RecyclerView, where this sets the list's measured size.
            /// </summary>
            public void SetMeasuredDimension(int widthSize, int heightSize) { }
        }

        public class LinearLayoutManager : LayoutManager
        {
            public const int Horizontal = 0;
            public const int Vertical = 1;

            public LinearLayoutManager(Context context) : this(context, Vertical, false) { }

            public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
            {
                // reverseLayout is ignored, so items are always laid out from the first.
                Orientation = orientation;
            }

            public int Orientation { get; set; }

            /// <summary>Ten items fit on the screen until the list is scrolled to its end.</summary>
            public int FindLastVisibleItemPosition() => LastVisible >= 0 ? LastVisible : Math.Min(ItemCount, 10) - 1;

            public int FindLastCompletelyVisibleItemPosition() => FindLastVisibleItemPosition();

            /// <summary>
            /// Always 0 for a list that has items, even after ScrollToEnd, unlike RecyclerView,
            /// which reports the first item on screen at the current scroll.
            /// </summary>
            public int FindFirstVisibleItemPosition() => ItemCount == 0 ? -1 : 0;
        }

        public class GridLayoutManager : LinearLayoutManager
        {
            public GridLayoutManager(Context context, int spanCount) : this(context, spanCount, Vertical, false) { }

            public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout)
            {
                SpanCount = spanCount;
            }

            public int SpanCount { get; set; }
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
        }

        /// <summary>Hands out the views the list already made for its items.</summary>
        public class Recycler : Java.Lang.Object
        {
            readonly RecyclerView recyclerView;

            internal Recycler(RecyclerView recyclerView)
            {
                this.recyclerView = recyclerView;
            }

            public View GetViewForPosition(int position) => recyclerView.HolderAt(position)?.ItemView;

            public void BindViewToPosition(View view, int position)
            {
                if (recyclerView.HolderAt(position) is ViewHolder holder)
                    recyclerView.GetAdapter().OnBindViewHolder(holder, position);
            }

            public void RecycleView(View view) { }
        }

        public class State : Java.Lang.Object { }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class LinearLayoutManager : RecyclerView.LinearLayoutManager
    {
        public LinearLayoutManager(Context context) : base(context) { }
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout) { }
    }

    public class GridLayoutManager : RecyclerView.GridLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context, spanCount) { }
        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, spanCount, orientation, reverseLayout) { }
    }

    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }

        public int NavigationIcon { get; private set; }
        public string Title { get; set; }

        public void SetNavigationIcon(int resId) => NavigationIcon = resId;
    }

    /// <summary>A popup of menu items anchored to a view; the host picks an item by its title.</summary>
    public class PopupMenu : Java.Lang.Object
    {
        readonly Context context;

        public PopupMenu(Context context, View anchor)
        {
            this.context = context;
            Anchor = anchor;
        }

        public View Anchor { get; }
        public IMenu Menu { get; } = new Android.Views.Menu();
        public static PopupMenu Shown { get; private set; }

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public void Inflate(int menuRes) => new MenuInflater(context).Inflate(menuRes, Menu);

        public void Show() => Shown = this;

        public void Dismiss()
        {
            if (Shown == this) Shown = null;
        }

        /// <summary>A tap on one of the popup's items: the popup closes and tells its listener.</summary>
        public void Pick(IMenuItem item)
        {
            Dismiss();
            MenuItemClick?.Invoke(this, new MenuItemClickEventArgs(item));
        }

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(IMenuItem item)
            {
                Item = item;
            }

            public IMenuItem Item { get; }
            public bool Handled { get; set; } = true;
        }
    }
}

namespace Android.Support.V7.Widget.Helper
{
    public class ItemTouchHelper : Java.Lang.Object { }
}

namespace Android.Support.V7.App
{
    public class ActionBar : Java.Lang.Object
    {
        public bool HomeAsUp { get; private set; }
        public string Title { get; set; }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => HomeAsUp = showHomeAsUp;

        /// <summary>
        /// Ignored: no indicator is kept.
        /// </summary>
        public void SetHomeAsUpIndicator(int resId) { }
    }

    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        public ActionBar SupportActionBar { get; private set; }

        /// <summary>
        /// The toolbar is ignored: the new action bar keeps its own Title and never writes to the
        /// toolbar, unlike AppCompat, which shows the action bar's title on that toolbar.
        /// </summary>
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) => SupportActionBar = new ActionBar();
    }

    public class AlertDialog : Android.App.AlertDialog
    {
        AlertDialog(Context context) : base(context) { }

        public new class Builder : Android.App.AlertDialog.Builder
        {
            public Builder(Context context) : base(context) { }

            protected override Android.App.AlertDialog NewDialog(Context context) => new AlertDialog(context);

            public new AlertDialog Create() => (AlertDialog)base.Create();

            public new AlertDialog Show() => (AlertDialog)base.Show();
        }
    }
}

namespace Android.Support.V4.App
{
    public class FragmentActivity : Activity
    {
        public FragmentManager SupportFragmentManager { get; }

        public FragmentActivity()
        {
            SupportFragmentManager = new FragmentManager(this);
        }
    }

    public class FragmentManager : Android.App.FragmentManager
    {
        internal FragmentManager(Activity activity) : base(activity) { }
    }

    /// <summary>The support library's fragment, shown the same way as the framework's.</summary>
    public class Fragment : Android.App.Fragment { }

    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        protected FragmentPagerAdapter(FragmentManager fm)
        {
            Manager = fm;
        }

        internal FragmentManager Manager { get; }

        public abstract Fragment GetItem(int position);

        /// <summary>
        /// GetItem is called, and a new view made, every time a page is shown, unlike the support
        /// library, which creates each position's fragment once and reuses it.
        /// </summary>
        internal override Android.Views.View PageView(Android.Support.V4.View.ViewPager pager, int position) =>
            GetItem(position).CreateView(Manager?.Activity ?? pager.Context as Activity, pager);
    }

    public abstract class FragmentStatePagerAdapter : FragmentPagerAdapter
    {
        protected FragmentStatePagerAdapter(FragmentManager fm) : base(fm) { }
    }
}

namespace Android.Support.V13.App
{
    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        protected FragmentPagerAdapter(Android.App.FragmentManager fm)
        {
            Manager = fm;
        }

        internal Android.App.FragmentManager Manager { get; }

        public abstract Android.App.Fragment GetItem(int position);

        internal override Android.Views.View PageView(Android.Support.V4.View.ViewPager pager, int position) =>
            GetItem(position).CreateView(Manager?.Activity ?? pager.Context as Activity, pager);
    }

    public abstract class FragmentStatePagerAdapter : FragmentPagerAdapter
    {
        protected FragmentStatePagerAdapter(Android.App.FragmentManager fm) : base(fm) { }
    }
}

namespace Android.Support.V4.View
{
    public static class GravityCompat
    {
        public const int Start = 8388611;
        public const int End = 8388613;
    }

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionNone = -2;
        public const int PositionUnchanged = -1;

        internal event EventHandler Changed;

        public abstract int Count { get; }

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;

        public void NotifyDataSetChanged() => Changed?.Invoke(this, EventArgs.Empty);

        internal abstract Android.Views.View PageView(ViewPager pager, int position);
    }

    /// <summary>Shows one page at a time: the current page's fragment view is its only child.</summary>
    public class ViewPager : ViewGroup
    {
        PagerAdapter adapter;
        readonly List<IOnPageChangeListener> listeners = new();

        public ViewPager(Context context) : base(context) { }

        public int CurrentItem { get; private set; }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                CurrentItem = 0;
                if (value != null) value.Changed += (s, e) => Show();
                Show();
            }
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);

        /// <summary>
        /// The listener is added next to the others, unlike ViewPager, where a second call replaces
        /// the listener set by the first.
        /// </summary>
        public void SetOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            // An out-of-range item is ignored, unlike ViewPager, which clamps it to the first or
            // last page.
            if (adapter == null || item < 0 || item >= adapter.Count) return;
            bool changed = item != CurrentItem;
            CurrentItem = item;
            Show();
            if (!changed) return;
            foreach (var listener in listeners.ToList())
            {
                listener.OnPageScrolled(item, 0, 0);
                listener.OnPageSelected(item);
                listener.OnPageScrollStateChanged(0);
            }
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        }

        void Show()
        {
            RemoveAllViews();
            if (adapter != null && CurrentItem < adapter.Count && adapter.PageView(this, CurrentItem) is Android.Views.View page)
                AddView(page);
        }

        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }
}

namespace Android.Support.V4.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context) : base(context) { }

        public bool IsOpen { get; private set; }

        /// <summary>
        /// The gravity is ignored: the layout has one open state for all its drawers.
        /// </summary>
        public void OpenDrawer(int gravity) => IsOpen = true;

        public void CloseDrawers() => IsOpen = false;

        public void CloseDrawer(int gravity) => IsOpen = false;
    }
}

namespace Android.Support.Design.Widget
{
    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }
    }

    /// <summary>The drawer's menu: picking an item tells the listener, as a tap does.</summary>
    public class NavigationView : FrameLayout
    {
        public NavigationView(Context context) : base(context) { }

        public IMenu Menu { get; } = new Android.Views.Menu();

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public bool Select(IMenuItem item)
        {
            var args = new NavigationItemSelectedEventArgs(true, item);
            NavigationItemSelected?.Invoke(this, args);
            return NavigationItemSelected != null;
        }

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem menuItem)
            {
                Handled = handled;
                MenuItem = menuItem;
            }

            public bool Handled { get; set; }
            public IMenuItem MenuItem { get; }
        }
    }

    /// <summary>Tabs named after a pager's page titles; selecting one turns the pager, and turning the pager selects it.</summary>
    public class TabLayout : LinearLayout
    {
        readonly List<Tab> tabs = new();
        Android.Support.V4.View.ViewPager pager;

        public TabLayout(Context context) : base(context) { }

        public int TabCount => tabs.Count;

        public Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;

        public event EventHandler<TabSelectedEventArgs> TabSelected;

        public void SetupWithViewPager(Android.Support.V4.View.ViewPager viewPager)
        {
            pager = viewPager;
            tabs.Clear();
            var adapter = viewPager.Adapter;
            // Titles are read once, here, so tabs do not follow later changes to the adapter,
            // unlike TabLayout, which watches the adapter and rebuilds its tabs.
            for (int i = 0; adapter != null && i < adapter.Count; i++)
                tabs.Add(new Tab(i, adapter.GetPageTitleFormatted(i)?.ToString()));
            viewPager.PageSelected += (s, e) => TabSelected?.Invoke(this, new TabSelectedEventArgs(tabs[e.Position]));
        }

        public void Select(int index) => pager?.SetCurrentItem(index, true);

        public override string Describe() => string.Join(" | ", tabs.Select(t => (pager?.CurrentItem == t.Position ? "*" : "") + t.Text));

        public class Tab : Java.Lang.Object
        {
            internal Tab(int position, string text)
            {
                Position = position;
                Text = text;
            }

            public int Position { get; }
            public string Text { get; }
        }

        public class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(Tab tab)
            {
                Tab = tab;
            }

            public Tab Tab { get; }
        }
    }
}
