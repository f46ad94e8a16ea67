// Stand-in for the community API server, which can't be had on these machines: answers under /v1/
// every path that Elmerel.Core.APICall posts to, from the form fields it sends, always with 200 and
// JSON in the shapes the models read. Start: dotnet run --project stubs/ElmerelServer -- --urls http://127.0.0.1:5080
using System.Text.Json;
using System.Text.RegularExpressions;
using ElmerelServer;

var app = WebApplication.CreateBuilder(args).Build();
var api = new Api(new Store(Path.Combine(AppContext.BaseDirectory, "seed.json")));

app.MapPost("/v1/{**path}", async (HttpContext http, string path) =>
{
    var form = (await http.Request.ReadFormAsync()).ToDictionary(f => f.Key, f => f.Value.ToString());
    return Results.Text(JsonSerializer.Serialize(api.Answer(path, form)), "application/json");
});
app.Run();

namespace ElmerelServer
{
    public class Call
    {
        public Dictionary<string, string> Form;
        public User Me;
        public string Section;
        public int Page = 1;
        public string Message = "";
        public string this[string key] => Form.TryGetValue(key, out var v) ? v : null;
    }

    /// <summary>
    /// Flat routes answer a bare status ({"type","message"}); the others wrap their data as
    /// {"status":{...},"data":...}. Open routes need no session. Empty is the data shape sent with an error.
    /// </summary>
    public record Route(bool Flat, bool Open, Func<object> Empty, Func<Call, object> Handle);

    public class Api
    {
        readonly Store store;
        readonly Dictionary<string, Route> routes = new(StringComparer.OrdinalIgnoreCase);
        static readonly Regex SectionPath = new(@"^(anime|manga)/(.+?)(?:/page/(\d+))?$", RegexOptions.IgnoreCase);
        static readonly Func<object> List = () => new object[0], Object = () => new { };

        void Add(string path, Func<object> empty, Func<Call, object> handle, bool open = false) => routes[path] = new Route(false, open, empty, handle);

        void Flat(string path, Func<Call, string> handle) => routes[path] = new Route(true, false, null, handle);

        /// <summary>The user named by the form's user_id, whose profile the caller may see.</summary>
        User Profile(Call c)
        {
            var u = store.UserById(c["user_id"]);
            if (!store.CanSee(c.Me, u)) throw new Refused("This profile is private");
            return u;
        }

        Series SeriesOf(Call c) => store.SeriesById(c.Section, c["series_id"]);

        public Api(Store store)
        {
            this.store = store;
            Add("login", Object, c => { c.Message = "Welcome"; return store.Login(c["username"], c["password"]); }, open: true);
            Add("signup", Object, c => { store.SignUp(c["email"], c["username"], c["password"]); c.Message = "user created successfully"; return new { }; }, open: true);
            Flat("log_out", c => { store.LogOut(c["session_id"]); return "Bye"; });
            Flat("device_associate", c => { store.Associate(c.Me, c["app"], c["deviceId"]); return "Device associated"; });
            Add("update_welcome", Object, c => { store.UpdateWelcome(c.Me, c["user_id"]); return new { }; });
            Add("import_list", Object, c => { c.Message = store.ImportList(c.Me, c["user_id"], c["username"], c["site"]); return new { }; });
            Add("about_us", Object, c => new { message = store.About });

            Add("add_feed", Object, c => { store.AddPost(c.Me, c["message"]); c.Message = "Post added"; return new { }; });
            Add("get_feed", List, c => store.Feed(c.Me, null));
            Add("get_feed_limit", List, c => store.Feed(c.Me, c["timestamp"]));
            Add("get_feed_user", List, c => store.UserFeed(c.Me, Profile(c), null));
            Add("get_feed_user_limit", List, c => store.UserFeed(c.Me, Profile(c), c["timestamp"]));
            Add("get_favorite", List, c => store.Favourites(c.Me, Profile(c), null));
            Add("get_favorite_limit", List, c => store.Favourites(c.Me, Profile(c), c["timestamp"]));
            Add("get_single_feed", Object, c => store.SinglePost(c.Me, c["feed_id"]));
            Flat("delete_feed", c => { store.DeletePost(c.Me, c["feed_id"]); return "Post deleted"; });
            Flat("add_share", c => { store.Share(c.Me, c["feed_id"]); return "Post shared"; });
            Flat("add_favorites", c =>
            {
                bool on = bool.TryParse(c["status"], out var b) ? b : throw new Refused("Status must be True or False");
                store.Favourite(c.Me, c["feed_id"], on);
                return on ? "Added to favorites" : "Removed from favorites";
            });
            Add("list_comments", List, c => store.Comments(c.Me, c["feed_id"]));
            Flat("add_comment", c => { store.AddComment(c.Me, c["feed_id"], c["message_post"]); return "Comment added"; });
            Flat("delete_feed_comment", c => { store.DeleteComment(c.Me, c["comment_id"], c["feed_id"]); return "Comment deleted"; });
            Add("get_count_notifications", () => new { total = 0 }, c => new { total = store.UnviewedCount(c.Me) });
            Add("get_notifications", List, c => store.Notifications(c.Me));

            Add("get_user_info", Object, c => store.UserInfo(c.Me, store.UserById(c["user_id"])));
            Add("get_friends", List, c => store.FriendsOf(c.Me, Profile(c)));
            Add("get_followers", List, c => store.FollowersOf(c.Me, Profile(c)));
            foreach (var path in new[] { "follow", "add_follow" })
                Add(path, Object, c => store.Follow(c.Me, store.UserById(c["user_id"]), true));
            foreach (var path in new[] { "unfollow", "remove_follow" })
                Add(path, Object, c => store.Follow(c.Me, store.UserById(c["user_id"]), false));
            Add("add_friend", List, c =>
            {
                var u = store.UserById(c["user_id"]);
                c.Message = store.AddFriend(c.Me, u);
                return new[] { store.FriendRow(c.Me, u) };
            });
            Add("remove_friend", Object, c =>
            {
                var u = store.UserById(c["user_id"]);
                store.RemoveFriend(c.Me, u);
                return store.FriendRow(c.Me, u);
            });
            Add("get_bots", List, c => store.Bots());
            Add("get_users_karma", List, c => store.UsersByKarma(c.Me));
            Add("get_list_anime_anime", List, c => store.List(Profile(c), "anime", c["state"]));
            Add("get_list_manga_anime", List, c => store.List(Profile(c), "manga", c["state"]));

            Add("{section}/state", List, c => store.ByState(c.Section, c["state"], c["limit"], c.Page));
            Add("{section}/list", List, c => store.ByOrder(c.Section, c["order"], c["limit"], c.Page));
            Add("{section}/title", List, c => store.ByTitle(c.Section, c["limit"], c.Page));
            Add("{section}/season", Object, c => c["season"] != null && c["year"] != null
                ? store.BySeason(c.Section, c["season"], c["year"], c["limit"])
                : new { seasons = store.SeasonsIndex(c.Section) });
            Add("{section}/season/detail", List, c => store.BySeason(c.Section, c["season"], c["year"], c["limit"] ?? "50"));
            Add("{section}/chart", Object, c => store.Chart(c.Section));
            Add("{section}/detail", Object, c => store.Detail(c.Me, SeriesOf(c)));
            Add("{section}/reviews", List, c => store.Reviews(SeriesOf(c)));
            Add("{section}/subscribe", Object, c => { store.Subscribe(c.Me, SeriesOf(c), true); c.Message = "You are now subscribed to this series"; return new { }; });
            Add("{section}/unsubscribe", Object, c => { store.Subscribe(c.Me, SeriesOf(c), false); c.Message = "You are no longer subscribed to this series."; return new { }; });
            Add("{section}/user_list", Object, c => { c.Message = store.SetListEntry(c.Me, SeriesOf(c), c["state"], c["episodes"]); return new { }; });
        }

        public object Answer(string path, Dictionary<string, string> form)
        {
            var call = new Call { Form = form };
            var m = SectionPath.Match(path ?? "");
            if (!routes.TryGetValue(path ?? "", out var route) && m.Success && routes.TryGetValue("{section}/" + m.Groups[2].Value, out route))
            {
                call.Section = m.Groups[1].Value.ToLowerInvariant();
                call.Page = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 1;
            }
            if (route == null)
                return new { status = new { type = "error", message = "Unknown path " + path } };
            lock (store)
            {
                try
                {
                    call.Me = store.BySession(call["session_id"]);
                    if (!route.Open && call.Me == null) throw new Refused("Invalid session");
                    var result = route.Handle(call);
                    return route.Flat
                        ? (object)new { type = "SUCCESS", message = (string)result }
                        : new { status = new { type = "SUCCESS", message = call.Message }, data = result };
                }
                catch (Refused e)
                {
                    return route.Flat
                        ? (object)new { type = "error", message = e.Message }
                        : new { status = new { type = "error", message = e.Message }, data = route.Empty() };
                }
            }
        }
    }
}
