// Stand-in for Android.Content, Android.Content.PM and Android.Content.Res (Mono.Android): contexts,
// intents with extras, and the app's resources read at run time from its own Resources/ folder
// (layouts, menus, strings, string-arrays), found through the app's generated Resource class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { NewTask = 268435456, ClearTop = 67108864, ClearTask = 32768, NoHistory = 1073741824 }

    public class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        static readonly InputMethodManager inputMethods = new();

        public virtual Context ApplicationContext => Application.Context;
        public Resources Resources => Resources.Instance;
        public PackageManager PackageManager { get; } = new PackageManager();
        public string PackageName => Resources.PackageName;
        public int Theme { get; private set; }

        public string GetString(int resId) => Resources.GetString(resId);

        public const string LayoutInflaterService = "layout_inflater";

        /// <summary>
        /// Only the input method and layout inflater names give a service here; any other name
        /// gives null, unlike Android, which returns its system service for names such as "window".
        /// </summary>
        public Java.Lang.Object GetSystemService(string name) =>
            name == InputMethodService ? inputMethods : name == LayoutInflaterService ? LayoutInflater.From(this) : null;

        public virtual void SetTheme(int resid) => Theme = resid;

        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));

        public virtual void StartActivity(Intent intent) => Application.Start(this, intent, -1);
    }

    public class ContextWrapper : Context { }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string CategoryHome = "android.intent.category.HOME";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";

        readonly Dictionary<string, string> extras = new();
        readonly List<string> categories = new();

        public Intent() { }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(Context packageContext, Type type)
        {
            // The package context is ignored and the type itself is kept as the component, where
            // Android builds a ComponentName from the context's package and the class.
            Component = type;
        }

        public string Action { get; }
        public Type Component { get; }
        public ActivityFlags Flags { get; private set; }
        public IReadOnlyList<string> Categories => categories;
        public IReadOnlyDictionary<string, string> Extras => extras;

        public Intent AddCategory(string category)
        {
            categories.Add(category);
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        /// <summary>
        /// Every extra is kept as a string, so a bool or int extra also comes back from
        /// GetStringExtra, and GetIntExtra parses a string extra such as "5" to 5; Android keeps
        /// each type apart and returns null or the default for an extra of another type.
        /// </summary>
        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, bool value) => PutExtra(name, value.ToString());

        public Intent PutExtra(string name, int value) => PutExtra(name, value.ToString());

        public string GetStringExtra(string name) => extras.TryGetValue(name, out var v) ? v : null;

        public bool GetBooleanExtra(string name, bool defaultValue) => bool.TryParse(GetStringExtra(name), out var b) ? b : defaultValue;

        public int GetIntExtra(string name, int defaultValue) => int.TryParse(GetStringExtra(name), out var n) ? n : defaultValue;

        public bool HasExtra(string name) => extras.ContainsKey(name);
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    public interface IDialogInterface : Android.Runtime.IJavaObject
    {
        void Dismiss();
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

    [Flags]
    public enum PackageInfoFlags { Activities = 1 }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>The app's package, read from its AndroidManifest.xml beside the app's assembly.</summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo
        {
            VersionName = Resources.Manifest?.Root?.Attribute(Resources.Android + "versionName")?.Value ?? "1.0",
            VersionCode = int.TryParse(Resources.Manifest?.Root?.Attribute(Resources.Android + "versionCode")?.Value, out var code) ? code : 1
        };
    }
}

namespace Android.Content.Res
{
    /// <summary>
    /// The app's resources: ids come from its generated Resource class, files from the Resources
    /// folder copied beside its assembly. A view a layout lacks is not there, as on a phone.
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        public static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";
        public static readonly XNamespace App = "http://schemas.android.com/apk/res-auto";
        internal static readonly Resources Instance = new();

        static Type resourceClass;
        static string folder;
        static readonly Dictionary<(string Kind, int Id), string> names = new();
        static readonly Dictionary<(string Kind, string Name), int> ids = new(), lowerIds = new();

        /// <summary>
        /// Fixed metrics of 1080 by 1920 pixels at density 3, so a width in density-independent
        /// pixels is always 360; Android reports the device's own.
        /// </summary>
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics { WidthPixels = 1080, HeightPixels = 1920, Density = 3f };

        /// <summary>The app's Resource class: the one whose assembly is not this stand-in and which has an Id class.</summary>
        public static Type ResourceClass
        {
            get
            {
                if (resourceClass == null)
                    Use(AppDomain.CurrentDomain.GetAssemblies().Where(a => a != typeof(Resources).Assembly)
                        .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                        .First(t => t.Name == "Resource" && t.GetNestedType("Id") != null));
                return resourceClass;
            }
        }

        /// <summary>Uses this Resource class and the Resources folder beside its assembly.</summary>
        public static void Use(Type resource)
        {
            resourceClass = resource;
            folder = Path.Combine(Path.GetDirectoryName(resource.Assembly.Location), "Resources");
            names.Clear();
            ids.Clear();
            lowerIds.Clear();
            foreach (var kind in new[] { resource, typeof(global::Android.Resource) })
                foreach (var nested in kind.GetNestedTypes())
                    foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                    {
                        int id = (int)field.GetValue(null);
                        names.TryAdd((nested.Name, id), field.Name);
                        ids.TryAdd((nested.Name, field.Name), id);
                        lowerIds.TryAdd((nested.Name, field.Name.ToLowerInvariant()), id);
                    }
        }

        public static string Folder => ResourceClass == null ? null : folder;

        public static XDocument Manifest
        {
            get
            {
                var file = Path.Combine(Path.GetDirectoryName(Folder), "AndroidManifest.xml");
                return File.Exists(file) ? XDocument.Load(file) : null;
            }
        }

        public static string PackageName => Manifest?.Root?.Attribute("package")?.Value ?? "";

        /// <summary>The name of a resource id of the given kind (Id, Layout, String, Drawable, Menu, ...), or null.</summary>
        public static string NameOf(string kind, int id) => ResourceClass != null && names.TryGetValue((kind, id), out var n) ? n : null;

        /// <summary>The id of a resource by its name: as written, else ignoring case (file names are lower-case for aapt).</summary>
        public static int IdOf(string kind, string name) =>
            ResourceClass != null && (ids.TryGetValue((kind, name.Replace('.', '_')), out var id) || lowerIds.TryGetValue((kind, name.Replace('.', '_').ToLowerInvariant()), out id)) ? id : 0;

        static XDocument Load(string dir, string name)
        {
            var path = Directory.Exists(Path.Combine(Folder, dir))
                ? Directory.GetFiles(Path.Combine(Folder, dir), "*.xml").FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase))
                : null;
            return path == null ? throw new InflateException($"Resources/{dir}/{name}.xml not found") : XDocument.Load(path);
        }

        static IEnumerable<XElement> Values(string element) => Directory.Exists(Path.Combine(Folder, "values"))
            ? Directory.GetFiles(Path.Combine(Folder, "values"), "*.xml").SelectMany(f => XDocument.Load(f).Root.Elements(element))
            : Enumerable.Empty<XElement>();

        public string GetString(int id)
        {
            string name = NameOf("String", id) ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
            return Unescape(Values("string").First(e => e.Attribute("name")?.Value == name).Value);
        }

        public string[] GetStringArray(int id)
        {
            string name = NameOf("Array", id) ?? throw new NotFoundException("Array resource ID #0x" + id.ToString("x"));
            return Values("string-array").First(e => e.Attribute("name")?.Value == name).Elements("item").Select(i => Resolve(i.Value)).ToArray();
        }

        /// <summary>
        /// Any id gives a drawable, where Android throws Resources.NotFoundException for an id that
        /// does not exist.
        /// </summary>
        public Drawable GetDrawable(int id) => new Drawable(id);

        static string Unescape(string text) => text.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n");

        /// <summary>A value as written in XML: "@string/x" is looked up, anything else is literal text.</summary>
        internal static string Resolve(string value) =>
            value != null && value.StartsWith("@string/") ? Instance.GetString(IdOf("String", value.Substring(8))) : value == null ? null : Unescape(value);

        static int ResourceId(string value)
        {
            if (value == null || !value.StartsWith("@")) return 0;
            var parts = value.TrimStart('@', '+').Replace("android:", "").Split('/');
            return IdOf(char.ToUpperInvariant(parts[0][0]) + parts[0].Substring(1), parts[1]);
        }

        /// <summary>Builds the view tree of a layout resource.</summary>
        public static View InflateLayout(Context context, int layoutId)
        {
            // An unknown layout id throws InflateException, where Android throws
            // Resources.NotFoundException.
            string name = NameOf("Layout", layoutId) ?? throw new InflateException("Layout resource ID #0x" + layoutId.ToString("x"));
            return name switch
            {
                "SimpleSpinnerItem" or "SimpleSpinnerDropDownItem" or "SimpleListItem1" => new global::Android.Widget.TextView(context) { Id = global::Android.Resource.Id.Text1 },
                _ => Inflate(context, Load("layout", name).Root)
            };
        }

        static View Inflate(Context context, XElement element)
        {
            if (element.Name.LocalName == "include")
                return InflateLayout(context, ResourceId(element.Attribute("layout")?.Value)) is var included && element.Attribute(Android + "id") is { } id
                    ? Apply(included, id.Value) : included;
            // A merge becomes a FrameLayout holding its children, where Android adds them straight
            // to the parent; a fragment tag likewise creates no Fragment.
            if (element.Name.LocalName == "merge" || element.Name.LocalName == "fragment")
                element = new XElement("FrameLayout", element.Attributes(), element.Elements());
            var type = ViewType(element.Name.LocalName) ?? throw new InflateException("Unknown view " + element.Name.LocalName);
            var view = (View)Activator.CreateInstance(type, context);
            // Only id, visibility, text, hint, checked, src, orientation and the navigation menu
            // are read; sizes, margins, text styles and all other attributes are ignored, unlike
            // on Android.
            Apply(view, element.Attribute(Android + "id")?.Value);
            switch (element.Attribute(Android + "visibility")?.Value)
            {
                case "gone": view.Visibility = ViewStates.Gone; break;
                case "invisible": view.Visibility = ViewStates.Invisible; break;
            }
            if (view is global::Android.Widget.TextView text)
            {
                text.Text = Resolve(element.Attribute(Android + "text")?.Value) ?? "";
                text.Hint = Resolve(element.Attribute(Android + "hint")?.Value);
            }
            if (view is global::Android.Widget.CompoundButton button)
                button.Checked = element.Attribute(Android + "checked")?.Value == "true";
            if (view is global::Android.Widget.ImageView image && ResourceId(element.Attribute(Android + "src")?.Value) is int src and not 0)
                image.SetImageResource(src);
            if (view is global::Android.Widget.LinearLayout linear)
                linear.Orientation = element.Attribute(Android + "orientation")?.Value == "vertical" ? global::Android.Widget.Orientation.Vertical : global::Android.Widget.Orientation.Horizontal;
            if (view is global::Android.Support.Design.Widget.NavigationView navigation && ResourceId(element.Attribute(App + "menu")?.Value) is int menu and not 0)
                InflateMenu(context, menu, (Menu)navigation.Menu);
            if (view is ViewGroup group)
                foreach (var child in element.Elements().Where(e => e.Name.LocalName != "requestFocus"))
                    group.AddView(Inflate(context, child));
            return view;
        }

        static View Apply(View view, string id)
        {
            if (id != null)
                view.Id = ResourceId(id);
            return view;
        }

        /// <summary>"TextView" is found among the framework's widgets; a dotted name such as
        /// "android.support.v7.widget.RecyclerView" is matched to a class of the same full name or Java name.</summary>
        static Type ViewType(string name)
        {
            var assemblies = new[] { typeof(View).Assembly, ResourceClass.Assembly };
            if (name.Contains('.'))
                return assemblies.SelectMany(a => a.GetTypes()).FirstOrDefault(t => typeof(View).IsAssignableFrom(t)
                    && (string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase) || t.GetCustomAttribute<Android.Runtime.RegisterAttribute>()?.Name == name.Replace('.', '/')));
            return new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }.Select(ns => typeof(View).Assembly.GetType(ns + name)).FirstOrDefault(t => t != null);
        }

        /// <summary>Fills a menu from a menu resource: its items (groups flattened) with ids, titles, icons and visibility.</summary>
        public static void InflateMenu(Context context, int menuId, Menu menu)
        {
            string name = NameOf("Menu", menuId) ?? throw new InflateException("Menu resource ID #0x" + menuId.ToString("x"));
            foreach (var item in Load("menu", name).Root.Descendants("item"))
            {
                var added = menu.Add(ResourceId(item.Attribute(Android + "id")?.Value), Resolve(item.Attribute(Android + "title")?.Value));
                added.SetIcon(ResourceId(item.Attribute(Android + "icon")?.Value));
                added.SetVisible(item.Attribute(Android + "visible")?.Value != "false");
                added.SetChecked(item.Attribute(Android + "checked")?.Value == "true");
            }
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }
    }
}

namespace Android.Views
{
    public class InflateException : Exception
    {
        public InflateException(string message) : base(message) { }
    }
}
