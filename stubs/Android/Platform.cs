// Stand-in for the smaller namespaces of Mono.Android that the app and the binding library use:
// Android.OS, Android.Text, Android.Graphics, Android.Util, Android.Webkit, Android.Net,
// Android.Database, and the framework's own resource ids.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Runtime;

namespace Android
{
    /// <summary>The framework's resource ids, with their values on a phone.</summary>
    public partial class Resource
    {
        public partial class Id
        {
            public const int Home = 16908332;
            public const int Text1 = 16908308;
        }

        public partial class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
    }
}

namespace Android.OS
{
    public interface IBinder : IJavaObject { }

    public interface IParcelable : IJavaObject { }

    public interface IParcelableCreator : IJavaObject { }

    public class Bundle : Java.Lang.Object
    {
        /// <summary>
        /// Only strings can be stored, unlike Android's Bundle, which holds values of many types.
        /// </summary>
        readonly Dictionary<string, string> values = new();

        public bool ContainsKey(string key) => values.ContainsKey(key);
        public string GetString(string key) => values.TryGetValue(key, out var v) ? v : null;
        public void PutString(string key, string value) => values[key] = value;
    }

    public class PersistableBundle : Bundle { }

    /// <summary>Ticks on the UI thread every interval until the time is up, then finishes.</summary>
    public abstract class CountDownTimer : Java.Lang.Object
    {
        static readonly HashSet<CountDownTimer> running = new();
        readonly long millisInFuture, countDownInterval;
        System.Threading.Timer timer;
        DateTime end;

        protected CountDownTimer(long millisInFuture, long countDownInterval)
        {
            this.millisInFuture = millisInFuture;
            this.countDownInterval = countDownInterval;
        }

        public abstract void OnTick(long millisUntilFinished);

        public abstract void OnFinish();

        public CountDownTimer Start()
        {
            Cancel();
            end = DateTime.UtcNow.AddMilliseconds(millisInFuture);
            timer = new System.Threading.Timer(_ => Android.App.Application.UiThread.Post(__ => Tick(), null), null, 0, countDownInterval);
            lock (running) running.Add(this);
            return this;
        }

        /// <summary>Stops the ticks; a running timer is kept alive until then, as the looper keeps it.</summary>
        public void Cancel()
        {
            timer?.Dispose();
            timer = null;
            lock (running) running.Remove(this);
        }

        void Tick()
        {
            long left = (long)(end - DateTime.UtcNow).TotalMilliseconds;
            if (timer == null) return;
            if (left > 0) { OnTick(left); return; }
            Cancel();
            OnFinish();
        }
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at 23, unlike Android, which reports the API level of the device it runs on.
            /// </summary>
            public const int SdkInt = 23;
        }
    }
}

namespace Android.Text
{
    public interface INoCopySpan : IJavaObject { }

    public interface IEditable : Java.Lang.ICharSequence { }

    public interface ITextWatcher : INoCopySpan
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
    }

    internal sealed class Editable : Java.Lang.Object, IEditable
    {
        readonly string text;

        public Editable(string text) : base(JNIEnv.NewHandle(), JniHandleOwnership.TransferLocalRef)
        {
            this.text = text;
        }

        public override string ToString() => text;
    }

    public static class Html
    {
        /// <summary>The text without its markup: tags dropped, line breaks kept, entities decoded.</summary>
        public static Java.Lang.ICharSequence FromHtml(string source)
        {
            // The result is plain text with no spans, unlike Android, which keeps bold, italics
            // and links as spans on the text.
            string text = Regex.Replace(source ?? "", @"<br\s*/?>|</p>", "\n", RegexOptions.IgnoreCase);
            return new Java.Lang.String(WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", "")).Trim());
        }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod : IJavaObject { }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b, int a = 255)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = (byte)a;
        }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }

        public static Color Transparent => new(0, 0, 0, 0);
        public static Color White => new(255, 255, 255);
        public static Color Black => new(0, 0, 0);
        public static Color Gray => new(128, 128, 128);
        public static Color Red => new(255, 0, 0);
        public static Color Green => new(0, 128, 0);
        public static Color Blue => new(0, 0, 255);
        public static Color DarkBlue => new(0, 0, 139);
        public static Color Orange => new(255, 165, 0);

        public static Color ParseColor(string colorString)
        {
            // Only hex digits are read, so a colour name such as "red" throws a FormatException
            // here, unlike Android, which accepts a set of colour names.
            uint v = Convert.ToUInt32(colorString.TrimStart('#'), 16);
            return colorString.Length > 7 ? new Color((int)(v >> 16 & 255), (int)(v >> 8 & 255), (int)(v & 255), (int)(v >> 24))
                : new Color((int)(v >> 16 & 255), (int)(v >> 8 & 255), (int)(v & 255));
        }

        public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
    }

    public class Bitmap : Java.Lang.Object
    {
        public int Width { get; set; }
        public int Height { get; set; }

        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height) =>
            x == 0 && y == 0 && width == source.Width && height == source.Height ? source : new Bitmap { Width = width, Height = height };

        public void Recycle() { }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public Drawable(int resourceId)
        {
            ResourceId = resourceId;
        }

        public int ResourceId { get; }
    }
}

namespace Android.Util
{
    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; }
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
    }

    public interface IAttributeSet : IJavaObject { }

    public static class Log
    {
        /// <summary>
        /// Always returns 0, unlike Android, which returns the number of bytes written to the log.
        /// </summary>
        public static int Error(string tag, string msg)
        {
            Console.Error.WriteLine($"E/{tag}: {msg}");
            return 0;
        }

        /// <summary>
        /// Writes nothing and returns 0, unlike Android, which logs the message.
        /// </summary>
        public static int Debug(string tag, string msg) => 0;
    }
}

namespace Android.Webkit
{
    /// <summary>A web view keeps what it was asked to load; nothing renders it here.</summary>
    public class WebView : Android.Views.View
    {
        public WebView(Context context) : base(context) { }

        public WebSettings Settings { get; } = new WebSettings();
        public string Data { get; private set; }
        public string Url { get; private set; }

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) => Data = data;

        public void LoadUrl(string url) => Url = url;

        public void SetWebChromeClient(WebChromeClient client) { }

        public override string Describe() => Url ?? Data;
    }

    public class WebChromeClient : Java.Lang.Object { }

    public class WebSettings : Java.Lang.Object
    {
        public enum PluginState { On, OnDemand, Off }

        public enum RenderPriority { Normal, High, Low }

        public bool JavaScriptEnabled { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool AllowFileAccess { get; set; }

        public void SetPluginState(PluginState state) { }

        public void SetRenderPriority(RenderPriority priority) { }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string value;

        Uri(string value)
        {
            this.value = value;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => value;
    }
}

namespace Android.Database
{
    public class SQLException : Exception
    {
        public SQLException() { }
        public SQLException(string message) : base(message) { }
    }
}
