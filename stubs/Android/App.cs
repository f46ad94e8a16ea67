// Stand-in for Android.App (Mono.Android): the UI thread, activities with their lifecycle and back
// stack, fragments, dialogs and toasts. Application keeps what a launcher shows (the activities,
// open dialogs, toasts) for the host program (stubs/AndroidHost) to print and answer.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    /// <summary>
    /// Application holds the back stack, dialogs, toasts and crashes in static lists, each read or
    /// changed under its own lock, and posts activity starts to UiThread. UiThread runs posted work
    /// in order on one thread. Its busy count rises for each post and for each running async void
    /// handler, so Run and WaitIdle can wait for the app to settle. Start creates the new activity,
    /// pauses the previous one, and applies ClearTask and NoHistory. Finished removes an activity
    /// and its dialogs, hands its result to a caller that passed a request code, and resumes the
    /// activity beneath. AlertDialog.Builder turns each button into a tap that runs its handler and
    /// then dismisses the dialog.
    /// </summary>
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
    }

    /// <summary>The UI thread: one thread that runs posted work in order, as Android's main looper does.</summary>
    public sealed class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback Work, object State)> queue = new();
        readonly Thread thread;
        int busy;

        public UiThread()
        {
            thread = new Thread(() =>
            {
                SetSynchronizationContext(this);
                foreach (var (work, state) in queue.GetConsumingEnumerable())
                {
                    // An exception from posted work is recorded and the loop goes on, whereas on a
                    // phone an uncaught exception on the main thread ends the app's process.
                    try { work(state); }
                    catch (Exception e) { Application.Crash(e); }
                    finally { Interlocked.Decrement(ref busy); }
                }
            }) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        public override void Post(SendOrPostCallback d, object state)
        {
            Interlocked.Increment(ref busy);
            queue.Add((d, state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent) { d(state); return; }
            using var done = new ManualResetEventSlim();
            Exception error = null;
            Post(_ => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } }, null);
            done.Wait();
            if (error != null) throw error;
        }

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Async void methods on this thread count as pending work until they end.</summary>
        public override void OperationStarted() => Interlocked.Increment(ref busy);

        public override void OperationCompleted() => Interlocked.Decrement(ref busy);

        /// <summary>True when nothing is queued and no async handler is still running.</summary>
        public bool Idle => Volatile.Read(ref busy) == 0;
    }

    /// <summary>The running app as the phone sees it: its UI thread, activities, dialogs and toasts.</summary>
    public class Application : Context
    {
        static readonly List<Activity> stack = new();
        static readonly List<string> toasts = new();
        static readonly List<Dialog> dialogs = new();
        static readonly List<string> log = new();

        public static Context Context { get; } = new Application();
        public static UiThread UiThread { get; private set; } = new UiThread();

        /// <summary>The activities from the bottom of the back stack to the one shown.</summary>
        public static IReadOnlyList<Activity> Activities { get { lock (stack) return stack.ToList(); } }

        public static Activity Current { get { lock (stack) return stack.LastOrDefault(); } }

        /// <summary>The open dialogs of the activity shown.</summary>
        public static IReadOnlyList<Dialog> Dialogs { get { lock (dialogs) return dialogs.Where(d => d.IsShowing && d.Context == Current).ToList(); } }

        /// <summary>True after the app sent the user to the home screen.</summary>
        public static bool AtHome { get; private set; }

        /// <summary>Errors the app's code threw on the UI thread: the crashes a phone would show.</summary>
        public static readonly List<Exception> Crashes = new();

        /// <summary>Takes the toasts and the started-activity lines shown since the last call.</summary>
        public static List<string> TakeMessages()
        {
            lock (toasts)
            {
                var taken = toasts.ToList();
                toasts.Clear();
                return taken;
            }
        }

        internal static void Message(string text)
        {
            lock (toasts) toasts.Add(text);
        }

        internal static void Crash(Exception e)
        {
            lock (Crashes) Crashes.Add(e);
            Message("crash: " + e);
        }

        internal static void Shown(Dialog dialog)
        {
            lock (dialogs)
            {
                dialogs.Remove(dialog);
                dialogs.Add(dialog);
            }
        }

        /// <summary>Starts the app afresh at the given activity, as the launcher does.</summary>
        public static void Launch(Type activity)
        {
            UiThread.Send(_ => Activities.ToList().ForEach(a => a.Finish()), null);
            TakeMessages();
            // The app's own files folder, as a phone has it.
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
            AtHome = false;
            Start(Context, new Intent(Context, activity).AddCategory(Intent.CategoryLauncher), -1);
        }

        /// <summary>Runs work on the UI thread and waits until it and all it started have ended.</summary>
        public static void Run(Action work)
        {
            UiThread.Send(_ => work(), null);
            WaitIdle();
        }

        /// <summary>
        /// Waits until the UI thread has nothing queued or pending and no work waits for the thread
        /// pool: a task queued there (one continued on the UI thread) may still post to it.
        /// </summary>
        public static void WaitIdle(int timeoutMs = 30000)
        {
            var until = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            int quiet = 0;
            while (quiet < 5 && DateTime.UtcNow < until)
            {
                Thread.Sleep(20);
                quiet = UiThread.Idle && ThreadPool.PendingWorkItemCount == 0 ? quiet + 1 : 0;
            }
        }

        internal static void Start(Context from, Intent intent, int requestCode)
        {
            if (intent.Categories.Contains(Intent.CategoryHome))
            {
                UiThread.Post(_ => { AtHome = true; Current?.Pause(); }, null);
                return;
            }
            // An intent with no component class is dropped without notice here, whereas Android
            // resolves it against installed apps and throws ActivityNotFoundException when nothing
            // matches.
            if (intent.Component == null) return;
            UiThread.Post(_ =>
            {
                var caller = from as Activity;
                var previous = Current;
                var activity = (Activity)Activator.CreateInstance(intent.Component);
                activity.Intent = intent;
                activity.Caller = requestCode >= 0 ? caller : null;
                activity.RequestCode = requestCode;
                Message("started " + intent.Component.Name + string.Concat(intent.Extras.Select(e => $" {e.Key}={e.Value}")));
                previous?.Pause();
                if (intent.Flags.HasFlag(ActivityFlags.ClearTask))
                    foreach (var old in Activities)
                        old.Finish();
                lock (stack) stack.Add(activity);
                activity.Create();
                if (Current == activity)
                    activity.Resume();
                if (previous != null && previous.NoHistory && !previous.IsFinishing)
                    previous.Finish();
            }, null);
        }

        internal static void Finished(Activity activity)
        {
            bool top = Current == activity;
            lock (stack) stack.Remove(activity);
            lock (dialogs) dialogs.RemoveAll(d => d.Context == activity);
            if (top) activity.Pause();
            activity.Destroy();
            if (activity.Caller != null && !activity.Caller.IsFinishing)
                activity.Caller.ActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            if (top && Current is Activity next && !AtHome)
                next.Resume();
        }
    }

    public class ActionBar : Java.Lang.Object
    {
        public bool IsShowing { get; private set; } = true;
        public void Hide() => IsShowing = false;
        public void Show() => IsShowing = true;
    }

    public class Activity : ContextWrapper
    {
        View content;
        Menu optionsMenu;
        bool resumed;

        public Intent Intent { get; set; }
        /// <summary>
        /// Every activity gets an action bar here, unlike Android, where ActionBar is null when the
        /// theme has none.
        /// </summary>
        public ActionBar ActionBar { get; } = new ActionBar();
        public FragmentManager FragmentManager { get; }
        public MenuInflater MenuInflater => new MenuInflater(this);
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public Window Window { get; } = new Window();
        public bool IsFinishing { get; private set; }
        public View CurrentFocus { get; set; }
        public string Title { get; set; }
        public override Context ApplicationContext => Application.Context;
        internal Activity Caller;
        internal int RequestCode;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;

        /// <summary>The view tree set by SetContentView; null before.</summary>
        public View ContentView => content;

        /// <summary>The options menu, created when the activity is first shown.</summary>
        public Menu OptionsMenu => optionsMenu;

        internal ActivityAttribute Attribute => GetType().GetCustomAttribute<ActivityAttribute>();

        internal bool NoHistory => Attribute?.NoHistory == true;

        public void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));

        public void SetContentView(View view)
        {
            content = view;
            view.attached = true;
            Title ??= Attribute?.Label;
        }

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public View FindViewById(int id) => content?.FindViewById(id);

        public void RunOnUiThread(Action action)
        {
            if (Application.UiThread.IsCurrent) action();
            else Application.UiThread.Post(_ => action(), null);
        }

        public void StartActivityForResult(Intent intent, int requestCode) => Application.Start(this, intent, requestCode);

        public void SetResult(Result resultCode, Intent data = null)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Application.Finished(this);
        }

        public virtual void OnBackPressed() => Finish();

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode != Keycode.Back) return false;
            OnBackPressed();
            return true;
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        public virtual void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState) => OnCreate(savedInstanceState);

        protected virtual void OnResume() { }

        protected virtual void OnPause() { }

        protected virtual void OnDestroy() { }

        protected virtual void OnSaveInstanceState(Bundle outState) { }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        /// <summary>
        /// Only OnCreate runs here, always with a null bundle. Android also calls OnStart and
        /// OnStop, which this stub does not have, and passes saved state when it recreates an
        /// activity.
        /// </summary>
        internal void Create() => OnCreate(null);

        internal void Resume()
        {
            resumed = true;
            OnResume();
            if (optionsMenu == null && !IsFinishing && Application.Current == this)
            {
                optionsMenu = new Menu();
                OnCreateOptionsMenu(optionsMenu);
            }
        }

        internal void Pause()
        {
            if (!resumed) return;
            resumed = false;
            OnPause();
        }

        internal void Destroy() => OnDestroy();

        internal void ActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        /// <summary>The back key, as the phone delivers it.</summary>
        public void PressBack() => OnKeyDown(Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back));

        /// <summary>Picks an options-menu item, as a tap on the action bar does.</summary>
        public bool SelectOptionsItem(IMenuItem item) => OnOptionsItemSelected(item);

        public Activity()
        {
            FragmentManager = new FragmentManager(this);
        }
    }

    /// <summary>
    /// This stub has no transactions or fragment lookup, unlike Android's FragmentManager.
    /// </summary>
    public class FragmentManager : Java.Lang.Object
    {
        internal FragmentManager(Activity activity)
        {
            Activity = activity;
        }

        public Activity Activity { get; }
    }

    public class Fragment : Java.Lang.Object
    {
        public Activity Activity { get; internal set; }
        public View View { get; private set; }
        public Android.Content.Res.Resources Resources => Activity.Resources;
        public bool IsAdded => Activity != null;

        public string GetString(int resId) => Activity.GetString(resId);

        public void StartActivity(Intent intent) => Activity.StartActivity(intent);

        public void StartActivity(Type type) => Activity.StartActivity(type);

        public virtual void OnCreate(Bundle savedInstanceState) { }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnSaveInstanceState(Bundle outState) { }

        internal View CreateView(Activity activity, ViewGroup container)
        {
            if (View != null) return View;
            Activity = activity;
            OnCreate(null);
            return View = OnCreateView(LayoutInflater.From(activity), container, null);
        }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public Window Window { get; } = new Window();
        public bool IsShowing { get; private set; }
        public bool CanceledOnTouchOutside { get; private set; } = true;
        public string Title { get; set; }
        public string Message { get; set; }
        public View ContentView { get; protected set; }

        /// <summary>The dialog's buttons by their text, each with what a tap does.</summary>
        public readonly List<(string Text, Action Tap)> Buttons = new();

        public void SetCanceledOnTouchOutside(bool cancel) => CanceledOnTouchOutside = cancel;

        public void SetContentView(View view) => ContentView = view;

        public virtual void Show()
        {
            IsShowing = true;
            Application.Shown(this);
        }

        public void Dismiss() => IsShowing = false;

        public void Hide() => IsShowing = false;
    }

    public class AlertDialog : Dialog
    {
        protected AlertDialog(Context context) : base(context) { }

        /// <summary>Builds an alert with its message and buttons; a tap on a button runs its handler and closes the alert.</summary>
        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            string title, message;
            View view;
            bool cancelable = true;
            readonly List<(string Text, int Which, EventHandler<DialogClickEventArgs> Handler)> buttons = new();

            public Builder(Context context)
            {
                this.context = context;
            }

            public Builder SetTitle(string title)
            {
                this.title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                this.message = message;
                return this;
            }

            public Builder SetView(View view)
            {
                this.view = view;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                this.cancelable = cancelable;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, -1, handler);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, -2, handler);

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, -3, handler);

            Builder Button(string text, int which, EventHandler<DialogClickEventArgs> handler)
            {
                buttons.Add((text, which, handler));
                return this;
            }

            protected virtual AlertDialog NewDialog(Context context) => new AlertDialog(context);

            public AlertDialog Create()
            {
                var dialog = NewDialog(context);
                dialog.Title = title;
                dialog.Message = message;
                dialog.ContentView = view;
                // Cancelable only sets touch-outside cancelling here; in Android,
                // SetCancelable(false) also stops the back key from cancelling the dialog.
                dialog.SetCanceledOnTouchOutside(cancelable);
                foreach (var (text, which, handler) in buttons)
                    dialog.Buttons.Add((text, () => { handler?.Invoke(dialog, new DialogClickEventArgs(which)); dialog.Dismiss(); }));
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }

        /// <summary>
        /// The indeterminate and cancelable arguments are ignored here, while Android's
        /// ProgressDialog.Show applies both to the dialog.
        /// </summary>
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate, bool cancelable)
        {
            var dialog = new ProgressDialog(context) { Title = title, Message = message };
            dialog.Show();
            return dialog;
        }

        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate) => Show(context, title, message, indeterminate, false);

        public static ProgressDialog Show(Context context, string title, string message) => Show(context, title, message, true, false);
    }
}
