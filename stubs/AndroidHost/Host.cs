// Stand-in for the phone's launcher and touch screen: starts the app's MainLauncher activity on the
// Android stand-in's UI thread, prints the screen (the view tree with ids, texts, image addresses and
// checked state, hidden views left out; the open dialog or popup; toasts and started activities as
// they come) and carries out typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Res = Android.Content.Res.Resources;

namespace AndroidHost
{
    public class Host
    {
        public const string Help = "commands: show | type <id> <text> | tap <id> [n] | tap <text> | menu <title> | dialog <button> | page <n> | scroll <id> | back | quit";

        /// <summary>Starts the app at the activity marked MainLauncher in the given app assembly.</summary>
        public string Launch(Assembly app)
        {
            Res.Use(app.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Id") != null));
            var main = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Application.Launch(main);
            Application.WaitIdle();
            return Output();
        }

        /// <summary>Carries out one command and returns what the phone shows after it.</summary>
        public string Execute(string line)
        {
            // At most three words are split off, so the last one keeps any spaces; the whole
            // trimmed line is also handed on for commands that read everything after the command
            // word.
            var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            string error = null;
            Application.Run(() =>
            {
                try { error = Do(words[0], words.Skip(1).ToArray(), line.Trim()); }
                catch (Exception e) { error = "error: " + e.Message; }
            });
            return (error == null ? "" : error + "\n") + Output();
        }

        string Do(string command, string[] args, string line)
        {
            string rest = line.Contains(' ') ? line.Substring(line.IndexOf(' ') + 1).Trim() : "";
            switch (command)
            {
                case "show":
                    return null;
                case "type":
                    var field = Find(args[0], 1) as TextView ?? throw new ArgumentException("no text field " + args[0]);
                    string text = args.Length > 1 ? line.Substring(line.IndexOf(args[0], StringComparison.Ordinal) + args[0].Length + 1) : "";
                    if (field is EditText edit) edit.Type(text);
                    else field.Text = text;
                    return null;
                case "tap":
                    // With "tap <id> n", n picks the n-th shown view with that id; when no id
                    // matches, the rest of the line is compared, ignoring case, with the text of
                    // each shown view.
                    Tap((args.Length > 1 && int.TryParse(args[1], out int n) ? Find(args[0], n) : Find(args[0], 1))
                        ?? Shown(Screen()).OfType<TextView>().FirstOrDefault(v => string.Equals(v.Text, rest, StringComparison.OrdinalIgnoreCase))
                        ?? throw new ArgumentException("no view " + rest));
                    return null;
                case "menu":
                    return Menu(rest);
                case "dialog":
                    var dialog = Application.Dialogs.LastOrDefault() ?? throw new ArgumentException("no dialog");
                    var button = dialog.Buttons.FirstOrDefault(b => string.Equals(b.Text, rest, StringComparison.OrdinalIgnoreCase));
                    if (button.Tap == null) throw new ArgumentException("no button " + rest);
                    button.Tap();
                    return null;
                case "page":
                    int page = int.Parse(args[0]) - 1;
                    var tabs = Shown(Screen()).OfType<TabLayout>().FirstOrDefault();
                    if (tabs != null) tabs.Select(page);
                    else (Shown(Screen()).OfType<ViewPager>().FirstOrDefault() ?? throw new ArgumentException("no pager")).SetCurrentItem(page, true);
                    return null;
                case "scroll":
                    (Find(args[0], 1) as RecyclerView ?? throw new ArgumentException("no list " + args[0])).ScrollToEnd();
                    return null;
                case "back":
                    if (PopupMenu.Shown != null) PopupMenu.Shown.Dismiss();
                    else if (Application.Dialogs.LastOrDefault() is Dialog open) open.Dismiss();
                    else (Application.Current ?? throw new ArgumentException("no activity")).PressBack();
                    return null;
                default:
                    return Help;
            }
        }

        /// <summary>A tap: the view's own click, else the nearest parent that takes clicks or the list row it is in.</summary>
        static void Tap(View view)
        {
            for (View v = view; v != null; v = v.Parent)
            {
                if (v.HasClickHandler || v is CompoundButton) { v.PerformClick(); return; }
                // When no view on the way up takes clicks, a child of a list reports an item click
                // with its index among the list's children.
                if (v.Parent is AdapterView list) { list.PerformItemClick(list.Children.ToList().IndexOf(v)); return; }
            }
        }

        string Menu(string title)
        {
            bool Match(IMenuItem i) => i.IsVisible && string.Equals(i.Title, title, StringComparison.OrdinalIgnoreCase);
            if (PopupMenu.Shown is PopupMenu popup)
            {
                popup.Pick(((Android.Views.Menu)popup.Menu).Items.FirstOrDefault(Match) ?? throw new ArgumentException("no item " + title));
                return null;
            }
            var activity = Application.Current ?? throw new ArgumentException("no activity");
            if (string.Equals(title, "home", StringComparison.OrdinalIgnoreCase))
            {
                activity.SelectOptionsItem(new MenuItem(Android.Resource.Id.Home, "home"));
                return null;
            }
            if (activity.OptionsMenu?.Items.FirstOrDefault(Match) is IMenuItem item)
            {
                activity.SelectOptionsItem(item);
                return null;
            }
            foreach (var nav in All(activity.ContentView).OfType<NavigationView>())
                if (((Android.Views.Menu)nav.Menu).Items.FirstOrDefault(Match) is IMenuItem navItem)
                {
                    nav.Select(navItem);
                    return null;
                }
            throw new ArgumentException("no menu item " + title);
        }

        /// <summary>What the user sees: the open dialog's view over the activity's.</summary>
        static IEnumerable<View> Screen()
        {
            var dialog = Application.Dialogs.LastOrDefault();
            if (dialog?.ContentView != null) yield return dialog.ContentView;
            if (Application.Current?.ContentView != null) yield return Application.Current.ContentView;
        }

        static IEnumerable<View> All(View view) =>
            view == null ? Enumerable.Empty<View>() : new[] { view }.Concat(view is ViewGroup g ? g.Children.SelectMany(All) : Enumerable.Empty<View>());

        static IEnumerable<View> Shown(IEnumerable<View> roots) =>
            roots.SelectMany(r => All(r)).Where(v => v.IsShown);

        /// <summary>The n-th shown view with that id name (1 = the first), dialogs first, list items included.</summary>
        static View Find(string idName, int n)
        {
            int id = Res.IdOf("Id", idName);
            // An id name that resolves to 0 matches no view.
            return Shown(Screen()).Where(v => v.Id == id && id != 0).Skip(n - 1).FirstOrDefault();
        }

        /// <summary>The messages since the last call, then the screen.</summary>
        public static string Output()
        {
            var text = new StringBuilder();
            foreach (var message in Application.TakeMessages())
                text.AppendLine(message);
            var activity = Application.Current;
            if (activity == null || Application.AtHome)
                return text.AppendLine(Application.AtHome ? "== home screen" : "== no activity").ToString();
            text.AppendLine("== " + activity.GetType().Name + (string.IsNullOrEmpty(activity.Title) ? "" : " \"" + activity.Title + "\""));
            Print(activity.ContentView, 1, text);
            var dialog = Application.Dialogs.LastOrDefault();
            if (dialog != null)
            {
                text.AppendLine("-- dialog" + (dialog.Title is { Length: > 0 } t ? " \"" + t + "\"" : "") + (dialog.Message is { Length: > 0 } m ? ": " + m : ""));
                Print(dialog.ContentView, 1, text);
                if (dialog.Buttons.Count > 0) text.AppendLine("  " + string.Join(" ", dialog.Buttons.Select(b => "[" + b.Text + "]")));
            }
            if (PopupMenu.Shown is PopupMenu popup)
                text.AppendLine("-- popup: " + string.Join(" | ", ((Android.Views.Menu)popup.Menu).Items.Where(i => i.IsVisible).Select(i => i.Title)));
            return text.ToString();
        }

        static void Print(View view, int depth, StringBuilder text)
        {
            if (view == null || view.Visibility != ViewStates.Visible) return;
            // A navigation view in a drawer that is not open is left out of the printout.
            if (view is NavigationView && view.Parent is Android.Support.V4.Widget.DrawerLayout drawer && !drawer.IsOpen) return;
            string id = view.Id > 0 ? Res.NameOf("Id", view.Id) : null;
            string describe = view.Describe();
            bool line = id != null || describe != null;
            if (line)
                text.Append(' ', depth * 2).AppendLine(view.GetType().Name + (id == null ? "" : " #" + id) + (describe == null ? "" : " " + describe));
            if (view is ViewGroup group && view is not Spinner)
                foreach (var child in group.Children)
                    Print(child, line ? depth + 1 : depth, text);
        }
    }
}
