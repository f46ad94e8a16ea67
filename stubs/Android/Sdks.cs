// Plain stand-ins for the SDKs the app calls that no registry here serves: Picasso (records the
// image address on the view), Google Play services (sign-in never signs anyone in, ads load
// nothing), the Facebook SDK and Auth.SocialLogin (nobody signs in, logout does nothing), the GCM
// client (hands out and keeps a registration id), Insights (nothing), the YouTube player (keeps the
// video), ViewPagerIndicator (follows a pager), and empty placeholders for namespaces only imported.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;

namespace Square.Picasso
{
    public interface ITransformation : global::Android.Runtime.IJavaObject
    {
        string Key { get; }
        Android.Graphics.Bitmap Transform(Android.Graphics.Bitmap source);
    }

    public class Picasso : Java.Lang.Object
    {
        static readonly Picasso instance = new();

        public static Picasso With(Context context) => instance;

        public RequestCreator Load(string path) => new RequestCreator(path);
    }

    /// <summary>Loads nothing: Into records the address on the image view, where the host shows it.</summary>
    public class RequestCreator : Java.Lang.Object
    {
        readonly string path;

        internal RequestCreator(string path)
        {
            this.path = path;
        }

        public RequestCreator Placeholder(int placeholderResId) => this;
        public RequestCreator Resize(int targetWidth, int targetHeight) => this;
        public RequestCreator CenterCrop() => this;
        public RequestCreator Transform(ITransformation transformation) => this;

        public void Into(ImageView target) => target.ImageUrl = path;
    }
}

namespace Android.Gms.Common
{
    [global::Android.Runtime.Register("com/google/android/gms/common/SignInButton")]
    public class SignInButton : FrameLayout
    {
        public SignInButton(Context context) : base(context) { }
    }
}

namespace Android.Gms.Common.Apis
{
    public interface IResult : global::Android.Runtime.IJavaObject { }
}

namespace Android.Gms.Plus
{
    public static class PlusClass { }
}

namespace Android.Gms.Auth.Api.SignIn
{
    public class GoogleSignInOptions : Java.Lang.Object { }
}

namespace Android.Gms.Ads
{
    public class AdRequest : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdListener : Java.Lang.Object
    {
        public virtual void OnAdClosed() { }
        public virtual void OnAdLoaded() { }
    }

    /// <summary>An ad banner that never loads an ad.</summary>
    [global::Android.Runtime.Register("com/google/android/gms/ads/AdView")]
    public class AdView : FrameLayout
    {
        public AdView(Context context) : base(context) { }

        public void LoadAd(AdRequest request) { }
        public void Pause() { }
        public void Resume() { }
        public void Destroy() { }
    }

    /// <summary>An interstitial that never loads, so it is never shown.</summary>
    public class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context) { }

        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }
        public bool IsLoaded => false;

        public void LoadAd(AdRequest request) { }
        public void Show() { }
    }
}

namespace Xamarin
{
    public static class Insights
    {
        public static void Initialize(string apiKey, Context context) { }
    }
}

namespace Xamarin.Auth
{
    public class Account { }
}

namespace Xamarin.Facebook
{
    public interface ICallbackManager : global::Android.Runtime.IJavaObject
    {
        bool OnActivityResult(int requestCode, int resultCode, Intent data);
    }
}

namespace Xamarin.Facebook.Login
{
    public class LoginManager : Java.Lang.Object { }
}

namespace Xamarin.Facebook.Login.Widget
{
    [global::Android.Runtime.Register("com/facebook/login/widget/LoginButton")]
    public class LoginButton : Button
    {
        public LoginButton(Context context) : base(context) { }
    }
}

namespace Auth.SocialLogin
{
    public interface IObservable
    {
        void AddObserver(IObserver observer);
    }

    public interface IObserver
    {
        void Update(IObservable observable, object data = null);
    }

    /// <summary>Facebook sign-in: no one ever signs in here, so observers are never told; logout does nothing.</summary>
    public class FacebookLoginBehavior : IObservable
    {
        sealed class CallbackManager : Java.Lang.Object, Xamarin.Facebook.ICallbackManager
        {
            public bool OnActivityResult(int requestCode, int resultCode, Intent data) => false;
        }

        public Xamarin.Facebook.ICallbackManager mCallBackManager = new CallbackManager();

        public FacebookLoginBehavior(Context context) { }

        public void SetFacebookButton(Xamarin.Facebook.Login.Widget.LoginButton button) { }

        public void AddObserver(IObserver observer) { }

        public static void Logout(Context context) { }
    }

    /// <summary>Google sign-in: no one ever signs in here, so observers are never told; logout does nothing.</summary>
    public class GoogleLoginBehavior : IObservable
    {
        public GoogleLoginBehavior(Activity activity, Android.Gms.Common.SignInButton button) { }

        public void AddObserver(IObserver observer) { }

        public void OnActivityResult(int requestCode, Result resultCode) { }

        public static void Logout() { }
    }

    /// <summary>Would log in with a social account; none ever signs in here.</summary>
    public class SocialLoginBehavior
    {
        public void Login(Context context, object data) { }
    }

    /// <summary>Twitter sign-in: it never completes here.</summary>
    public class Twitter
    {
        public Twitter(Context context) { }

        public void LoginTwitter() { }
    }
}

namespace Gcm.Client
{
    /// <summary>Registration with the push service: Register hands out an id and keeps it until UnRegister.</summary>
    public static class GcmClient
    {
        static string registrationId = "";

        public static void Register(Context context, params string[] senderIds) =>
            registrationId = "gcm-" + string.Join("-", senderIds) + "-" + Guid.NewGuid().ToString("N");

        public static string GetRegistrationId(Context context) => registrationId;

        public static void UnRegister(Context context) => registrationId = "";
    }

}

namespace Android.Gms.Analytics
{
    /// <summary>Analytics that report nothing anywhere.</summary>
    public class GoogleAnalytics : Java.Lang.Object
    {
        public static GoogleAnalytics GetInstance(Context context) => new GoogleAnalytics();

        public Tracker NewTracker(string trackingId) => new Tracker();
    }

    public class Tracker : Java.Lang.Object
    {
        public void SetScreenName(string screenName) { }

        public void Send(IDictionary<string, string> hit) { }
    }

    public static class HitBuilders
    {
        public class ScreenViewBuilder : Java.Lang.Object
        {
            public IDictionary<string, string> Build() => new Dictionary<string, string>();
        }
    }
}

namespace Com.Google.Android.Youtube.Player
{
    public interface IYouTubePlayer : global::Android.Runtime.IJavaObject
    {
        void LoadVideo(string videoId);
    }

    public interface IYouTubePlayerProvider : global::Android.Runtime.IJavaObject { }

    public interface IYouTubePlayerOnInitializedListener : global::Android.Runtime.IJavaObject
    {
        void OnInitializationFailure(IYouTubePlayerProvider provider, YouTubeInitializationResult errorReason);
        void OnInitializationSuccess(IYouTubePlayerProvider provider, IYouTubePlayer player, bool wasRestored);
    }

    public class YouTubeInitializationResult : Java.Lang.Object { }

    public class YouTubeBaseActivity : Activity { }

    /// <summary>The player view keeps the key it was initialized with; no video plays here.</summary>
    [global::Android.Runtime.Register("com/google/android/youtube/player/YouTubePlayerView")]
    public class YouTubePlayerView : ViewGroup, IYouTubePlayerProvider
    {
        public YouTubePlayerView(Context context) : base(context) { }

        public string ApiKey { get; private set; }

        public void Initialize(string developerKey, IYouTubePlayerOnInitializedListener listener) => ApiKey = developerKey;
    }

    public static class YouTubeIntents
    {
        public static Intent CreatePlayVideoIntentWithOptions(Context context, string videoId, bool forceFullscreen, bool finishOnEnd) =>
            new Intent("android.intent.action.VIEW").PutExtra("video_id", videoId);
    }
}

namespace ViewPagerIndicator
{
    public interface PageIndicator : ViewPager.IOnPageChangeListener
    {
        void SetViewPager(ViewPager view);
        void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener);
    }

    /// <summary>Dots under a pager: it follows the pager and passes its page changes on.</summary>
    [global::Android.Runtime.Register("com/viewpagerindicator/CirclePageIndicator")]
    public class CirclePageIndicator : View, PageIndicator
    {
        ViewPager.IOnPageChangeListener listener;

        public CirclePageIndicator(Context context) : base(context) { }

        public int CurrentPage { get; private set; }

        public void SetViewPager(ViewPager view) => view.AddOnPageChangeListener(this);

        public void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener) => this.listener = listener;

        public void OnPageScrollStateChanged(int state) => listener?.OnPageScrollStateChanged(state);

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) => listener?.OnPageScrolled(position, positionOffset, positionOffsetPixels);

        public void OnPageSelected(int position)
        {
            CurrentPage = position;
            listener?.OnPageSelected(position);
        }

        public override string Describe() => "page " + (CurrentPage + 1);
    }
}

// Namespaces the app only imports.
namespace System.Json { public static class Placeholder { } }
namespace LearnXamarin { public static class Placeholder { } }
namespace YoutubeApiLibrary { public static class Placeholder { } }
namespace YoutubeApiLibrary.Models { public static class Placeholder { } }
namespace Java.Net { public static class Placeholder { } }
namespace Android.Transitions { public static class Placeholder { } }
namespace Android.Media { public static class Placeholder { } }
namespace Android.App.Job { public static class Placeholder { } }
