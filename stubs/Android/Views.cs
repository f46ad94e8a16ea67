// Stand-in for Android.Views (Mono.Android): a view tree in memory, with ids, visibility, clicks,
// focus, layout inflation from the app's own layout XML (Resources.cs) and menus.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum GravityFlags { NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, CenterVertical = 16, Center = 17, Top = 48, Bottom = 80, Start = 8388611, End = 8388613 }

    public enum Keycode { Back = 4, Menu = 82 }

    public enum KeyEventActions { Down = 0, Up = 1 }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    public enum MeasureSpecMode { Unspecified = 0, Exactly = 1073741824, AtMost = -2147483648 }

    public enum SoftInput { StateHidden = 2, StateVisible = 4, AdjustResize = 16 }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

    public sealed class MotionEvent : Java.Lang.Object
    {
        MotionEvent() : base(JNIEnv.NewHandle(), JniHandleOwnership.TransferLocalRef) { }

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y) =>
            new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, RawX = x, RawY = y };

        public long DownTime { get; private set; }
        public long EventTime { get; private set; }
        public MotionEventActions Action { get; private set; }
        public float RawX { get; private set; }
        public float RawY { get; private set; }
        /// <summary>
        /// GetX and GetY give the raw screen coordinates here, where Android gives them relative to
        /// the view that gets the event.
        /// </summary>
        public float GetX() => RawX;
        public float GetY() => RawY;
    }

    /// <summary>Turns a stream of touches into gestures, as Android's detector does for down, move and up.</summary>
    public class GestureDetector : Java.Lang.Object
    {
        public interface IOnGestureListener : IJavaObject
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }

        readonly IOnGestureListener listener;
        MotionEvent down, last;
        bool moved;

        public GestureDetector(Context context, IOnGestureListener listener)
        {
            this.listener = listener;
        }

        public bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    down = last = e;
                    moved = false;
                    return listener.OnDown(e);
                case MotionEventActions.Move:
                    moved = true;
                    bool handled = listener.OnScroll(down, e, last.RawX - e.RawX, last.RawY - e.RawY);
                    last = e;
                    return handled;
                // Android fires OnShowPress and OnLongPress from timers while the finger is still
                // down. This stub fires both only at Up, once the press has lasted 500 ms, and
                // then skips OnSingleTapUp. Any Move counts as a scroll, with no touch slop, and
                // every moved gesture ends in OnFling, where Android needs a minimum velocity.
                case MotionEventActions.Up:
                    if (!moved)
                        return e.EventTime - e.DownTime >= 500 ? Pressed(e) : listener.OnSingleTapUp(e);
                    float seconds = Math.Max(1, e.EventTime - down.EventTime) / 1000f;
                    return listener.OnFling(down, e, (e.RawX - down.RawX) / seconds, (e.RawY - down.RawY) / seconds);
            }
            return false;
        }

        bool Pressed(MotionEvent e)
        {
            listener.OnShowPress(down);
            listener.OnLongPress(down);
            return true;
        }
    }

    public interface IWindowToken : IBinder { }

    public class View : Java.Lang.Object
    {
        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        sealed class Token : Java.Lang.Object, IWindowToken { }

        IOnClickListener clickListener;
        ViewGroup.LayoutParams layoutParameters;

        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public int Id { get; set; } = -1;
        public virtual ViewStates Visibility { get; set; }
        public ViewGroup Parent { get; internal set; }
        public object Tag { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Focusable { get; set; } = true;
        public Color BackgroundColor { get; private set; }
        public int BackgroundResource { get; private set; }
        public Drawable Background { get; private set; }
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public Android.Content.Res.Resources Resources => Context.Resources;

        public ViewGroup.LayoutParams LayoutParameters
        {
            // When nothing has been set, this creates MatchParent by WrapContent params, where
            // Android returns null.
            get => layoutParameters ??= new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            set => layoutParameters = value;
        }

        /// <summary>The root's token: a view that is not attached to a window has none.</summary>
        public IBinder WindowToken => Root is var root && root.attached ? root.token ??= new Token() : null;

        internal bool attached;
        Token token;

        public View RootView => Root;

        View Root => Parent == null ? this : Parent.Root;

        /// <summary>Shown: this view and every parent are visible.</summary>
        public bool IsShown => Visibility == ViewStates.Visible && (Parent == null || Parent.IsShown);

        public event EventHandler Click;
        public event EventHandler<View.LongClickEventArgs> LongClick;

        public class LongClickEventArgs : EventArgs
        {
            public bool Handled { get; set; } = true;
        }

        public void SetOnClickListener(IOnClickListener listener) => clickListener = listener;

        public virtual bool PerformClick() => RunClick();

        protected bool RunClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            clickListener?.OnClick(this);
            return Click != null || clickListener != null;
        }

        public bool PerformLongClick()
        {
            LongClick?.Invoke(this, new LongClickEventArgs());
            // Returns whether a handler exists and ignores Handled, where Android returns what the
            // listener reports.
            return LongClick != null;
        }

        public bool HasClickHandler => Click != null || clickListener != null;

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public virtual View FindViewById(int id) => Id == id ? this : null;

        public bool RequestFocus()
        {
            // Always moves the activity's focus and returns true, ignoring Focusable and
            // visibility, which Android checks before focusing.
            if (Context is Android.App.Activity activity)
                activity.CurrentFocus = this;
            return true;
        }

        public void SetBackgroundColor(Color color) => BackgroundColor = color;

        public void SetBackgroundResource(int resid) => BackgroundResource = resid;

        public void SetBackgroundDrawable(Drawable d) => Background = d;

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // No OnMeasure runs. Width is the spec's size in any mode, and height is that size
            // only for Exactly, else 48, whatever the view holds.
            MeasuredWidth = MeasureSpec.GetSize(widthMeasureSpec);
            MeasuredHeight = MeasureSpec.GetMode(heightMeasureSpec) == MeasureSpecMode.Exactly ? MeasureSpec.GetSize(heightMeasureSpec) : 48;
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }

        /// <summary>
        /// Empty body: the animation never runs and no listener hears of it.
        /// </summary>
        public void StartAnimation(Animations.Animation animation) { }

        /// <summary>What the host shows of this view beside its type and id.</summary>
        public virtual string Describe() => null;

        public static class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;
            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & unchecked((int)0xC0000000));
            public static int GetSize(int measureSpec) => measureSpec & 0x3FFFFFFF;
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new();

        public ViewGroup(Context context) : base(context) { }

        public int ChildCount => children.Count;

        public IReadOnlyList<View> Children => children;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public virtual void AddView(View child)
        {
            // A child that already has a parent is moved here, where Android throws
            // IllegalStateException.
            child.Parent?.RemoveView(child);
            children.Add(child);
            child.Parent = this;
        }

        public void AddView(View child, LayoutParams layoutParams)
        {
            child.LayoutParameters = layoutParams;
            AddView(child);
        }

        public void RemoveView(View child)
        {
            if (children.Remove(child))
                child.Parent = null;
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in children)
                child.Parent = null;
            children.Clear();
        }

        public override View FindViewById(int id)
        {
            if (Id == id) return this;
            foreach (var child in children)
                if (child.FindViewById(id) is View found)
                    return found;
            return null;
        }

        /// <summary>
        /// Android gives a WrapContent child AtMost under an Exactly parent; this stub keeps the
        /// parent's mode for both MatchParent and WrapContent.
        /// </summary>
        public static int GetChildMeasureSpec(int spec, int padding, int childDimension) =>
            childDimension >= 0 ? MeasureSpec.MakeMeasureSpec(childDimension, MeasureSpecMode.Exactly)
            : MeasureSpec.MakeMeasureSpec(Math.Max(0, MeasureSpec.GetSize(spec) - padding), MeasureSpec.GetMode(spec));

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
        }
    }

    public class Window : Java.Lang.Object
    {
        public GravityFlags Gravity { get; private set; }

        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        /// <summary>
        /// Empty body: the soft input mode is not kept.
        /// </summary>
        public void SetSoftInputMode(SoftInput mode) { }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;

        LayoutInflater(Context context)
        {
            this.context = context;
        }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        /// <summary>Builds the layout's view tree; attached to root when asked, and then root is returned.</summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Android.Content.Res.Resources.InflateLayout(context, resource);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        string Title { get; }
        bool IsVisible { get; }
        bool IsChecked { get; }
        int Icon { get; }
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetTitle(int title);
        IMenuItem SetTitle(string title);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetChecked(bool @checked);
    }

    public interface IMenu : IJavaObject
    {
        IMenuItem FindItem(int id);
        IMenuItem Add(string title);
        int Size();
        IMenuItem GetItem(int index);
    }

    /// <summary>A menu as items in order; MenuInflater fills it from the app's menu XML.</summary>
    public class Menu : Java.Lang.Object, IMenu
    {
        readonly List<IMenuItem> items = new();

        public IReadOnlyList<IMenuItem> Items => items;

        public IMenuItem FindItem(int id) => items.FirstOrDefault(i => i.ItemId == id);

        public IMenuItem Add(string title) => Add(0, title);

        public IMenuItem Add(int id, string title)
        {
            var item = new MenuItem(id, title);
            items.Add(item);
            return item;
        }

        public int Size() => items.Count;

        public IMenuItem GetItem(int index) => items[index];

        public void Clear() => items.Clear();
    }

    public class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int id, string title)
        {
            ItemId = id;
            Title = title;
        }

        public int ItemId { get; }
        public string Title { get; private set; }
        public Java.Lang.ICharSequence TitleFormatted => new Java.Lang.String(Title);
        public bool IsVisible { get; private set; } = true;
        public bool IsChecked { get; private set; }
        public int Icon { get; private set; }

        public IMenuItem SetIcon(int iconRes)
        {
            Icon = iconRes;
            return this;
        }

        public IMenuItem SetTitle(int title) => SetTitle(Android.App.Application.Context.GetString(title));

        public IMenuItem SetTitle(string title)
        {
            Title = title;
            return this;
        }

        public IMenuItem SetVisible(bool visible)
        {
            IsVisible = visible;
            return this;
        }

        public IMenuItem SetChecked(bool @checked)
        {
            IsChecked = @checked;
            return this;
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        readonly Context context;

        public MenuInflater(Context context)
        {
            this.context = context;
        }

        public void Inflate(int menuRes, IMenu menu) => Android.Content.Res.Resources.InflateMenu(context, menuRes, (Menu)menu);
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object { }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6 }

    /// <summary>The soft keyboard: it is hidden for the window whose token is given.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            // The flags are ignored, so ImplicitOnly still hides a keyboard that was shown
            // explicitly, which Android would leave up.
            if (windowToken == null) return false;
            KeyboardShown = false;
            return true;
        }

        public static bool KeyboardShown { get; internal set; }
    }
}
