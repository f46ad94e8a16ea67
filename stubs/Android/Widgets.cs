// Stand-in for Android.Widget (Mono.Android): text, edit, button, image and list widgets in memory.
// Text typed into an EditText fires its watchers; lists create and keep a view for every item.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text)
        {
            this.text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.GetString(resId));

        /// <summary>
        /// Nothing is drawn and the duration is ignored: the text goes to Application.Message with
        /// a "toast: " prefix.
        /// </summary>
        public void Show() => Application.Message("toast: " + text);
    }

    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context) { }

        public virtual string Text
        {
            get => text;
            set => text = value ?? "";
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get => new Java.Lang.String(Text);
            set => Text = value?.ToString();
        }

        public string Hint { get; set; }
        public Color TextColor { get; private set; }
        public float TextSize { get; set; } = 14;
        public GravityFlags Gravity { get; set; }
        public IMovementMethod MovementMethod { get; set; }
        public ImeAction ImeOptions { get; set; }

        /// <summary>The drawable resources at start, top, end and bottom.</summary>
        public int[] CompoundDrawables { get; private set; } = new int[4];

        public event EventHandler<EditorActionEventArgs> EditorAction;

        public void SetTextColor(Color color) => TextColor = color;

        /// <summary>
        /// The unit is ignored and the size is stored as given, where Android converts it by the
        /// unit.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;

        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(int start, int top, int end, int bottom) =>
            CompoundDrawables = new[] { start, top, end, bottom };

        /// <summary>The keyboard's action key, as pressed in this field.</summary>
        public bool OnEditorAction(ImeAction action)
        {
            // Only the event runs. Android's own default handling when no listener handles the
            // action, such as moving focus on Next or hiding the keyboard on Done, does not happen
            // here.
            var args = new EditorActionEventArgs(action);
            EditorAction?.Invoke(this, args);
            return EditorAction != null && args.Handled;
        }

        public override string Describe()
        {
            var drawables = CompoundDrawables.Where(d => d != 0).Select(d => Android.Content.Res.Resources.NameOf("Drawable", d));
            return $"\"{Text}\"" + string.Concat(drawables.Select(d => " [" + d + "]"));
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(ImeAction actionId)
            {
                ActionId = actionId;
            }

            public ImeAction ActionId { get; }
            public bool Handled { get; set; } = true;
        }
    }

    public class EditText : TextView
    {
        readonly List<ITextWatcher> watchers = new();

        public EditText(Context context) : base(context) { }

        /// <summary>Setting the text replaces it, telling each watcher before, during and after, as typing does.</summary>
        public override string Text
        {
            get => base.Text;
            set
            {
                string old = base.Text;
                value ??= "";
                using var before = new Java.Lang.String(old);
                foreach (var w in watchers.ToList()) w.BeforeTextChanged(before, 0, old.Length, value.Length);
                base.Text = value;
                using var now = new Java.Lang.String(value);
                foreach (var w in watchers.ToList()) w.OnTextChanged(now, 0, old.Length, value.Length);
                var editable = new Editable(value);
                foreach (var w in watchers.ToList()) w.AfterTextChanged(editable);
                TextChanged?.Invoke(this, new TextChangedEventArgs(value));
            }
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public void AddTextChangedListener(ITextWatcher watcher) => watchers.Add(watcher);

        public void RemoveTextChangedListener(ITextWatcher watcher) => watchers.Remove(watcher);

        /// <summary>Typing into the field: it takes the focus and the text.</summary>
        public void Type(string value)
        {
            RequestFocus();
            InputMethodManager.KeyboardShown = true;
            Text = value;
        }

        public class TextChangedEventArgs : EventArgs
        {
            public TextChangedEventArgs(string text)
            {
                Text = text;
            }

            public string Text { get; }
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class CompoundButton : Button
    {
        bool isChecked;

        public CompoundButton(Context context) : base(context) { }

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>A tap toggles the check, then runs the click handlers.</summary>
        public override bool PerformClick()
        {
            Checked = !Checked;
            RunClick();
            // Always returns true, where Android returns whether a click listener handled the
            // click.
            return true;
        }

        public override string Describe() => (Checked ? "[x] " : "[ ] ") + base.Describe();

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }

        /// <summary>A tap on a radio button checks it and unchecks the others of its group.</summary>
        public override bool PerformClick()
        {
            if (Parent is RadioGroup group) group.Check(Id);
            else Checked = true;
            return RunClick();
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        public int ImageResource { get; private set; }

        /// <summary>The address of the image loaded into this view (Picasso records it).</summary>
        public string ImageUrl { get; set; }

        public void SetImageResource(int resId)
        {
            ImageResource = resId;
            ImageUrl = null;
        }

        public void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable) => SetImageResource(drawable?.ResourceId ?? 0);

        public override string Describe() => ImageUrl != null ? "<" + ImageUrl + ">"
            : ImageResource != 0 ? "<" + Android.Content.Res.Resources.NameOf("Drawable", ImageResource) + ">" : null;
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
    }

    public class LinearLayout : ViewGroup
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayout(Context context) : base(context) { }

        public Orientation Orientation { get; set; }
        public GravityFlags Gravity { get; private set; }

        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
                Weight = weight;
            }

            public float Weight { get; set; }
        }
    }

    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context) { }

        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int w, int h, float initWeight) : base(w, h, initWeight) { }
        }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }

        public int CheckedRadioButtonId => Children.OfType<RadioButton>().FirstOrDefault(b => b.Checked)?.Id ?? -1;

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>
        /// Setting Checked on a RadioButton directly leaves its siblings checked here, while
        /// Android's group unchecks them. Unlike Android, which returns early when the id is
        /// already checked, Check always raises CheckedChange.
        /// </summary>
        public void Check(int id)
        {
            foreach (var button in Children.OfType<RadioButton>())
                button.Checked = button.Id == id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId)
            {
                CheckedId = checkedId;
            }

            public int CheckedId { get; }
        }
    }

    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter { }

    public interface ISpinnerAdapter : IAdapter { }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);

        internal event EventHandler Changed;

        public void NotifyDataSetChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    public class ArrayAdapter : BaseAdapter
    {
        readonly Context context;
        readonly int resource;
        int dropDownResource;
        readonly List<string> items;

        public ArrayAdapter(Context context, int resource, IList<string> objects)
        {
            this.context = context;
            this.resource = resource;
            items = objects.ToList();
        }

        /// <summary>An adapter over a string-array resource.</summary>
        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId) =>
            new ArrayAdapter(context, textViewResId, context.Resources.GetStringArray(textArrayResId));

        /// <summary>
        /// The drop-down resource is stored but never used.
        /// </summary>
        public void SetDropDownViewResource(int resource) => dropDownResource = resource;

        public override int Count => items.Count;

        public override Java.Lang.Object GetItem(int position) => new Java.Lang.String(items[position]);

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // convertView is ignored and a new view is inflated on every call, where Android
            // reuses it. The inflated view must be a TextView or the cast throws.
            var view = (TextView)LayoutInflater.From(context).Inflate(resource, parent, false);
            view.Text = items[position];
            return view;
        }
    }

    /// <summary>A list widget: it asks its adapter for a view of every item and keeps them as its children.</summary>
    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public int SelectedItemPosition { get; private set; }

        public Java.Lang.Object SelectedItem => AdapterOf != null && AdapterOf.Count > SelectedItemPosition ? AdapterOf.GetItem(SelectedItemPosition) : null;

        internal abstract IAdapter AdapterOf { get; }

        /// <summary>
        /// Every item gets a view at once, and each refill throws the old ones away; Android
        /// creates and recycles views only for the visible rows.
        /// </summary>
        protected void Fill()
        {
            RemoveAllViews();
            if (AdapterOf == null) return;
            for (int i = 0; i < AdapterOf.Count; i++)
                AddView(AdapterOf.GetView(i, null, this));
        }

        public void SetSelection(int position)
        {
            SelectedItemPosition = position;
            // Raises ItemSelected at once, even for the current position; Android reports a
            // selection later, on layout, and only when it changes.
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, position));
        }

        /// <summary>A tap on the item at that position.</summary>
        public bool PerformItemClick(int position)
        {
            SetSelection(position);
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, GetChildAt(position), position, position));
            return ItemClick != null;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, int position)
            {
                Parent = parent;
                Position = position;
            }

            public AdapterView Parent { get; }
            public int Position { get; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : IAdapter
    {
        T adapter;

        protected AdapterView(Context context) : base(context) { }

        public T Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                if (value is BaseAdapter b) b.Changed += (s, e) => Fill();
                Fill();
            }
        }

        internal override IAdapter AdapterOf => adapter;
    }

    public class AbsListView : AdapterView<IListAdapter>
    {
        public AbsListView(Context context) : base(context) { }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }

        public int DividerHeight { get; set; }
    }

    public class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        public AbsSpinner(Context context) : base(context) { }
    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }

        public override string Describe() => SelectedItem == null ? null : $"\"{SelectedItem}\"";
    }
}
