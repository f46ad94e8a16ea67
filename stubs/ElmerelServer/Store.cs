// Stand-in for the community API server, which can't be had on these machines: the in-memory
// store that Program.cs answers from. Accounts, sessions, posts, shares, favourites, comments,
// follows, friends, notifications, lists, subscriptions and the catalogue (seeded from seed.json)
// live here; every reply is computed from them and from the request.
using System.Text.Json;

namespace ElmerelServer;

/// <summary>A request that the rules refuse: answered with status type "error" and this message.</summary>
public class Refused : Exception
{
    public Refused(string message) : base(message) { }
}

public class User
{
    public int Id { get; set; }
    public string Username { get; set; }
    public string Displayname { get; set; }
    public string Email { get; set; }
    public string Password { get; set; }
    public bool Bot { get; set; }
    public bool Private { get; set; }
    public string Url { get; set; }
    public List<string> Follows { get; set; } = new();
    public string Welcome { get; set; } = "1";
    public int Registered { get; set; }
}

public class Post
{
    public int Id { get; set; }
    public string User { get; set; }
    public int UserId { get; set; }
    public string Type { get; set; } = "2";
    public int Style { get; set; }
    public string Text { get; set; }
    public List<int> Series { get; set; } = new();
    public string Episode { get; set; }
    public int Hours { get; set; }
}

public class Series
{
    public int Id { get; set; }
    public string Section { get; set; }
    public string Kind { get; set; }
    public string Title { get; set; }
    public string Genres { get; set; }
    public string Episodes { get; set; }
    public string Volumes { get; set; } = "0";
    public string Season { get; set; }
    public string Year { get; set; }
    public int Release { get; set; }
    public int? Finish { get; set; }
    public int Popularity { get; set; }
    public int? Next { get; set; }
    public string Summary { get; set; }
}

public class ReviewSeed
{
    public int Series { get; set; }
    public string User { get; set; }
    public string Text { get; set; }
    public string Score { get; set; }
}

public class Seed
{
    public string About { get; set; }
    public List<User> Users { get; set; }
    public List<Post> Posts { get; set; }
    public List<Series> Series { get; set; }
    public List<ReviewSeed> Reviews { get; set; }
}

public record Activity(int PostId, int UserId, bool Share, int Time);
public record Favourite(int UserId, int PostId, int Time);
public record Comment(int Id, int PostId, int UserId, string Text, int Time);
public record Friendship(int From, int To, bool Confirmed);
public class Note
{
    public int To, From, PostId, Time;
    public string Text;
    public bool Viewed;
}
public class Entry
{
    public int UserId, SeriesId, Time;
    public string State, Episodes;
}

public class Store
{
    const int PageSize = 10;
    const string Images = "https://img.elmerel.test/";
    static readonly string[] SeasonNames = { "winter", "spring", "summer", "autumn" };

    public readonly string About;
    readonly int start;
    int clock, nextId = 1;
    readonly List<User> users = new();
    readonly Dictionary<string, int> sessions = new();
    readonly Dictionary<int, Post> posts = new();
    readonly List<Activity> activities = new();
    readonly List<Favourite> favourites = new();
    readonly List<Comment> comments = new();
    readonly List<(int Follower, int Followed)> follows = new();
    readonly List<Friendship> friendships = new();
    readonly List<Note> notes = new();
    readonly List<Series> series;
    readonly HashSet<(int User, int Series)> subscriptions = new();
    readonly List<Entry> entries = new();
    readonly List<(int Series, int User, string Text, string Score)> reviews = new();
    public readonly List<(int User, string App, string Device)> Devices = new();
    public readonly List<(int User, string Username, string Site)> Imports = new();

    public Store(string seedFile)
    {
        var seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedFile), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
        start = clock = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        About = seed.About;
        series = seed.Series;
        foreach (var u in seed.Users)
        {
            u.Id = nextId++;
            u.Registered = start;
            users.Add(u);
        }
        foreach (var u in seed.Users)
            foreach (var name in u.Follows)
                follows.Add((u.Id, ByName(name).Id));
        foreach (var p in seed.Posts)
        {
            p.Id = nextId++;
            p.UserId = ByName(p.User).Id;
            posts[p.Id] = p;
            activities.Add(new Activity(p.Id, p.UserId, false, start + p.Hours * 3600));
        }
        foreach (var r in seed.Reviews)
            reviews.Add((r.Series, ByName(r.User).Id, r.Text, r.Score));
    }

    /// <summary>Seconds since 1970, strictly increasing, so that paging by timestamp never skips an item.</summary>
    int Now() => clock = Math.Max((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), clock + 1);

    User ByName(string name) => users.First(u => u.Username == name);

    public User UserById(string id) => users.FirstOrDefault(u => u.Id.ToString() == id) ?? throw new Refused("User not found");

    public User BySession(string session) => session != null && sessions.TryGetValue(session, out var id) ? users.First(u => u.Id == id) : null;

    static string Date(int time) => DateTimeOffset.FromUnixTimeSeconds(time).UtcDateTime.ToString("yyyy-MM-dd HH:mm:ss");

    static string Ago(int seconds)
    {
        if (seconds < 60) return "just now";
        if (seconds < 3600) return seconds / 60 + " minutes ago";
        if (seconds < 86400) return seconds / 3600 + " hours ago";
        return seconds / 86400 + " days ago";
    }

    static string Avatar(User u) => Images + "avatar/" + u.Id + ".png";

    static string Header(User u) => Images + "header/" + u.Id + ".jpg";

    /// <summary>The series type code the client reads: "1" for anime, "2" for manga.</summary>
    static string TypeCode(string section) => section == "anime" ? "1" : "2";

    // ---------------------------------------------------------------- accounts

    public void SignUp(string email, string username, string password)
    {
        if (string.IsNullOrWhiteSpace(email) || string.IsNullOrWhiteSpace(username) || string.IsNullOrEmpty(password))
            throw new Refused("Email, username and password are required");
        if (!email.Contains('@'))
            throw new Refused("The email is not valid");
        if (users.Any(u => string.Equals(u.Username, username, StringComparison.OrdinalIgnoreCase)))
            throw new Refused("The username is already taken");
        if (users.Any(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase)))
            throw new Refused("The email is already registered");
        users.Add(new User { Id = nextId++, Email = email, Username = username, Displayname = username, Password = password, Welcome = "0", Registered = Now() });
    }

    public object Login(string username, string password)
    {
        var user = users.FirstOrDefault(u => u.Password != null && u.Password == password
            && string.Equals(u.Username, username, StringComparison.OrdinalIgnoreCase))
            ?? throw new Refused("Wrong username or password");
        var session = Guid.NewGuid().ToString("N");
        sessions[session] = user.Id;
        return UserData(user, session);
    }

    public void LogOut(string session) => sessions.Remove(session);

    public object UserData(User u, string session = null) => new
    {
        user_id = u.Id.ToString(), email = u.Email, displayname = u.Displayname, firstname = u.Displayname, lastname = "",
        registered = Date(u.Registered), profile_privacy = u.Private ? "1" : "0", profile_image = Avatar(u),
        profile_header = Header(u), welcome = u.Welcome, session_id = session
    };

    public void UpdateWelcome(User me, string userId)
    {
        if (me.Id.ToString() != userId) throw new Refused("Only your own account can be updated");
        me.Welcome = "1";
    }

    public string ImportList(User me, string userId, string username, string site)
    {
        if (me.Id.ToString() != userId) throw new Refused("Only your own list can be imported");
        if (string.IsNullOrWhiteSpace(username) || string.IsNullOrWhiteSpace(site)) throw new Refused("Username and site are required");
        Imports.Add((me.Id, username, site));
        return "Your list from " + site + " will be imported";
    }

    public void Associate(User me, string app, string device)
    {
        if (string.IsNullOrEmpty(device)) throw new Refused("No device id");
        Devices.RemoveAll(d => d.Device == device);
        Devices.Add((me.Id, app, device));
    }

    // ---------------------------------------------------------------- people

    bool Follows(User a, User b) => follows.Contains((a.Id, b.Id));

    Friendship Friendship(User a, User b) => friendships.FirstOrDefault(f => (f.From == a.Id && f.To == b.Id) || (f.From == b.Id && f.To == a.Id));

    bool Friends(User a, User b) => Friendship(a, b)?.Confirmed == true;

    public bool CanSee(User viewer, User u) => !u.Private || viewer.Id == u.Id || Friends(viewer, u);

    object FriendState(User me, User u)
    {
        var f = Friendship(me, u);
        return new
        {
            user_id = me.Id.ToString(),
            friend_id = f?.Confirmed == true ? u.Id.ToString() : "",
            status = f == null ? "" : f.Confirmed ? "A" : f.From == me.Id ? "U" : "R",
            requested = f == null ? "" : f.From.ToString(),
            added_date = ""
        };
    }

    public object UserInfo(User me, User u) => new
    {
        user_id = u.Id.ToString(), email = u.Email, displayname = u.Displayname,
        profile_header = Header(u), profile_header_mobile = Header(u),
        profile_image = Avatar(u), my_profile = me.Id == u.Id, profile_privacy = u.Private ? "1" : "0",
        welcome = u.Welcome, sex = "",
        is_friend = FriendState(me, u),
        is_following = Follows(me, u)
            ? new { user_id = me.Id.ToString(), follower_id = u.Id.ToString(), confirmed = "1", added_date = "" }
            : new { user_id = "", follower_id = "", confirmed = "", added_date = "" }
    };

    public object FriendRow(User me, User u) => new
    {
        user_id = u.Id.ToString(), displayname = u.Displayname, profile_image = Avatar(u), profile_header = Header(u),
        is_friend = Friends(me, u) ? "1" : "0", is_following = Follows(me, u) ? "1" : "0", friend_status = FriendState(me, u)
    };

    public List<object> FriendsOf(User me, User u) => users.Where(o => o.Id != u.Id && Friendship(u, o) is { } f && (f.Confirmed || u.Id == me.Id))
        .Select(o => FriendRow(me, o)).ToList();

    public List<object> FollowersOf(User me, User u) => follows.Where(f => f.Followed == u.Id)
        .Select(f => FriendRow(me, users.First(o => o.Id == f.Follower))).ToList();

    void Notify(User to, User from, string text, int postId = 0)
    {
        if (to.Id != from.Id) notes.Add(new Note { To = to.Id, From = from.Id, Text = text, PostId = postId, Time = Now() });
    }

    public object Follow(User me, User u, bool on)
    {
        if (me.Id == u.Id) throw new Refused("You can't follow yourself");
        if (on && !Follows(me, u))
        {
            follows.Add((me.Id, u.Id));
            Notify(u, me, me.Displayname + " is now following you");
        }
        if (!on) follows.Remove((me.Id, u.Id));
        return new
        {
            status = on ? "1" : "0", url = "", title = u.Displayname,
            message = (on ? "You are now following " : "You are no longer following ") + u.Displayname,
            is_friend = Friends(me, u) ? "1" : "0", is_following = on ? "1" : "0"
        };
    }

    /// <summary>Asks u to be a friend, or confirms u's own request to me.</summary>
    public string AddFriend(User me, User u)
    {
        if (me.Id == u.Id) throw new Refused("You can't befriend yourself");
        var f = Friendship(me, u);
        if (f == null)
        {
            friendships.Add(new Friendship(me.Id, u.Id, false));
            Notify(u, me, me.Displayname + " wants to be your friend");
            return "Friend request sent";
        }
        if (f.Confirmed || f.From == me.Id) throw new Refused(f.Confirmed ? "You are already friends" : "Friend request already sent");
        friendships[friendships.IndexOf(f)] = f with { Confirmed = true };
        Notify(u, me, me.Displayname + " accepted your friend request");
        return "You are now friends";
    }

    public void RemoveFriend(User me, User u)
    {
        if (friendships.RemoveAll(f => (f.From == me.Id && f.To == u.Id) || (f.From == u.Id && f.To == me.Id)) == 0)
            throw new Refused("You are not friends");
    }

    public List<object> Bots() => users.Where(u => u.Bot).Select(u => (object)new
    {
        source_id = u.Id.ToString(), user_id = u.Id.ToString(), url = u.Url,
        last_id = activities.Where(a => a.UserId == u.Id).Select(a => a.PostId.ToString()).LastOrDefault() ?? "",
        last_etag = "", created_date = Date(u.Registered), updated_date = Date(u.Registered), is_public = "1",
        logo = Images + "logo/" + u.Id + ".png"
    }).ToList();

    /// <summary>Karma: followers count twice, then every favourite, share and comment that a user's posts got from others.</summary>
    public List<object> UsersByKarma(User me) => users.Where(u => !u.Bot && u.Id != me.Id)
        .OrderByDescending(u => 2 * follows.Count(f => f.Followed == u.Id)
            + favourites.Count(f => posts[f.PostId].UserId == u.Id && f.UserId != u.Id)
            + activities.Count(a => a.Share && posts[a.PostId].UserId == u.Id && a.UserId != u.Id)
            + comments.Count(c => posts[c.PostId].UserId == u.Id && c.UserId != u.Id))
        .Select(u => UserData(u)).ToList();

    // ---------------------------------------------------------------- posts

    Post PostById(string id) => int.TryParse(id, out var n) && posts.TryGetValue(n, out var p) ? p : throw new Refused("Post not found");

    public void AddPost(User me, string text)
    {
        if (string.IsNullOrWhiteSpace(text)) throw new Refused("The post is empty");
        var p = new Post { Id = nextId++, UserId = me.Id, Text = System.Net.WebUtility.HtmlEncode(text) };
        posts[p.Id] = p;
        activities.Add(new Activity(p.Id, me.Id, false, Now()));
    }

    public void DeletePost(User me, string id)
    {
        var p = PostById(id);
        if (p.UserId != me.Id) throw new Refused("Only the author can delete a post");
        posts.Remove(p.Id);
        activities.RemoveAll(a => a.PostId == p.Id);
        favourites.RemoveAll(f => f.PostId == p.Id);
        comments.RemoveAll(c => c.PostId == p.Id);
        notes.RemoveAll(n => n.PostId == p.Id);
    }

    public void Share(User me, string id)
    {
        var p = PostById(id);
        if (activities.Any(a => a.Share && a.PostId == p.Id && a.UserId == me.Id)) throw new Refused("You already shared this post");
        activities.Add(new Activity(p.Id, me.Id, true, Now()));
        Notify(users.First(u => u.Id == p.UserId), me, me.Displayname + " shared your post", p.Id);
    }

    public void Favourite(User me, string id, bool on)
    {
        var p = PostById(id);
        bool had = favourites.RemoveAll(f => f.UserId == me.Id && f.PostId == p.Id) > 0;
        if (!on) return;
        favourites.Add(new Favourite(me.Id, p.Id, Now()));
        if (!had) Notify(users.First(u => u.Id == p.UserId), me, me.Displayname + " added your post to favorites", p.Id);
    }

    object SeriesLink(Series s, string episode = null) => new
    {
        id = s.Id.ToString(), title = s.Title, image = SeriesImage(s), type = TypeCode(s.Section), episode
    };

    object FeedItem(User me, Activity a)
    {
        var p = posts[a.PostId];
        var author = users.First(u => u.Id == p.UserId);
        var sharer = users.First(u => u.Id == a.UserId);
        var links = p.Series.Select(id => series.First(s => s.Id == id)).ToList();
        var release = p.Style == 2 ? links[0] : null;
        return new
        {
            message_id = p.Id.ToString(), user_id = author.Id.ToString(), message_type_id = p.Type, media_type = "0",
            added_date = Date(a.Time), text = p.Text, rss = "", likes = favourites.Count(f => f.PostId == p.Id).ToString(),
            shares = activities.Count(x => x.Share && x.PostId == p.Id).ToString(), comments = comments.Count(c => c.PostId == p.Id).ToString(),
            locale = "en",
            user = new { displayname = author.Displayname, profile_image = Avatar(author), profile_header = Header(author) },
            medias = new { images = new string[0], links = new string[0], videos = new string[0] },
            time = Ago(Now() - a.Time),
            favorite = favourites.Any(f => f.UserId == me.Id && f.PostId == p.Id),
            can_comment = CanSee(me, author),
            has_liked = false,
            has_shared = activities.Any(x => x.Share && x.PostId == p.Id && x.UserId == me.Id),
            added_date_timestamp = a.Time,
            share = a.Share
                ? new { status = true, displayname = sharer.Displayname, profile_image = Avatar(sharer) }
                : new { status = false, displayname = "", profile_image = "" },
            series = links.Count > 0 ? links.Select(s => SeriesLink(s)).ToList() : new List<object> { new { id = (string)null, title = (string)null, image = (string)null, type = (string)null } },
            style = p.Style,
            release = release == null ? null : new
            {
                id = p.Id.ToString(), text = p.Text, image_url = SeriesImage(release), type = "1", style = "2", feed_id = p.Id.ToString(),
                media = SeriesLink(release, p.Episode)
            }
        };
    }

    /// <summary>One page of items, newest first, strictly older than the timestamp when one is given.</summary>
    List<object> Page(User me, IEnumerable<Activity> items, string timestamp)
    {
        int before = int.TryParse(timestamp, out var t) ? t : int.MaxValue;
        return items.Where(a => a.Time < before).OrderByDescending(a => a.Time).Take(PageSize).Select(a => FeedItem(me, a)).ToList();
    }

    public List<object> Feed(User me, string timestamp) =>
        Page(me, activities.Where(a => a.UserId == me.Id || follows.Contains((me.Id, a.UserId))), timestamp);

    public List<object> UserFeed(User me, User u, string timestamp) => Page(me, activities.Where(a => a.UserId == u.Id), timestamp);

    public List<object> Favourites(User me, User u, string timestamp) =>
        Page(me, favourites.Where(f => f.UserId == u.Id).Select(f => new Activity(f.PostId, posts[f.PostId].UserId, false, f.Time)), timestamp);

    public object SinglePost(User me, string id)
    {
        var p = PostById(id);
        return FeedItem(me, activities.First(a => a.PostId == p.Id && !a.Share));
    }

    public void AddComment(User me, string id, string text)
    {
        var p = PostById(id);
        var author = users.First(u => u.Id == p.UserId);
        if (!CanSee(me, author)) throw new Refused("This post can't be commented on");
        if (string.IsNullOrWhiteSpace(text)) throw new Refused("The comment is empty");
        comments.Add(new Comment(nextId++, p.Id, me.Id, System.Net.WebUtility.HtmlEncode(text), Now()));
        Notify(author, me, me.Displayname + " commented on your post", p.Id);
    }

    public List<object> Comments(User me, string id)
    {
        var p = PostById(id);
        return comments.Where(c => c.PostId == p.Id).Select(c =>
        {
            var u = users.First(x => x.Id == c.UserId);
            return (object)new
            {
                comment = new
                {
                    comment_id = c.Id.ToString(), message_id = p.Id.ToString(), user_id = u.Id.ToString(), text = c.Text,
                    created_date = Ago(Now() - c.Time), votes_up = "0", votes_down = "0", flagged = "0", key = "",
                    user = new { displayname = u.Displayname, profile_image = Avatar(u), profile_header = Header(u) }
                },
                vote = "0",
                can_delete = c.UserId == me.Id
            };
        }).ToList();
    }

    public void DeleteComment(User me, string commentId, string postId)
    {
        var c = comments.FirstOrDefault(x => x.Id.ToString() == commentId && x.PostId.ToString() == postId) ?? throw new Refused("Comment not found");
        if (c.UserId != me.Id) throw new Refused("Only the author can delete a comment");
        comments.Remove(c);
    }

    // ---------------------------------------------------------------- notifications

    public int UnviewedCount(User me) => notes.Count(n => n.To == me.Id && !n.Viewed);

    public List<object> Notifications(User me)
    {
        var mine = notes.Where(n => n.To == me.Id).OrderByDescending(n => n.Time).ToList();
        var list = mine.Select(n =>
        {
            var from = users.First(u => u.Id == n.From);
            return (object)new
            {
                user_name = from.Displayname, profile_image = Avatar(from), text = n.Text,
                created_at = Ago(Now() - n.Time), message_id = n.PostId == 0 ? "" : n.PostId.ToString()
            };
        }).ToList();
        mine.ForEach(n => n.Viewed = true);
        return list;
    }

    // ---------------------------------------------------------------- catalogue

    static string SeriesImage(Series s) => Images + "series/" + s.Id + ".jpg";

    int At(int days) => start + days * 86400;

    public Series SeriesById(string section, string id) =>
        series.FirstOrDefault(s => s.Section == section && s.Id.ToString() == id) ?? throw new Refused("Series not found");

    IEnumerable<Series> Section(string section) => series.Where(s => s.Section == section);

    int Rank(Series s) => s.Popularity + 10 * subscriptions.Count(x => x.Series == s.Id) + 5 * entries.Count(e => e.SeriesId == s.Id);

    string Score(Series s)
    {
        var scores = reviews.Where(r => r.Series == s.Id).Select(r => double.Parse(r.Score)).ToList();
        return scores.Count == 0 ? "0" : scores.Average().ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);
    }

    string Formatted(Series s) =>
        DateTimeOffset.FromUnixTimeSeconds(At(s.Release)).UtcDateTime.ToString("MMM d, yyyy", System.Globalization.CultureInfo.InvariantCulture);

    public object StateDetail(Series s)
    {
        var release = DateTimeOffset.FromUnixTimeSeconds(At(s.Release)).UtcDateTime;
        string score = Score(s);
        return new
        {
            series_id = s.Id.ToString(), series_title = s.Title, release_date = release.ToString("yyyy-MM-dd"),
            finish_date = s.Finish == null ? "" : DateTimeOffset.FromUnixTimeSeconds(At(s.Finish.Value)).UtcDateTime.ToString("yyyy-MM-dd"),
            episode_count = s.Episodes, volume_count = s.Volumes, profile_image = SeriesImage(s),
            story_score = score, art_score = score, characters_score = score, sound_score = score, enjoyment_score = score, overall_score = score,
            total_scores = reviews.Count(r => r.Series == s.Id).ToString(), added_date = Date(start), updated_date = Date(start), mc_id = "",
            genres = s.Genres, type = s.Kind, formated_date = Formatted(s)
        };
    }

    static IEnumerable<T> Paged<T>(IEnumerable<T> items, string limit, int page)
    {
        int n = int.TryParse(limit, out var l) && l > 0 ? l : PageSize;
        return items.Skip((page - 1) * n).Take(n);
    }

    public List<object> ByState(string section, string state, string limit, int page)
    {
        int now = Now();
        var all = Section(section);
        all = state switch
        {
            "trending" => all.Where(s => At(s.Release) <= now).OrderByDescending(Rank),
            "newthisweek" => all.Where(s => At(s.Release) <= now && At(s.Release) > now - 7 * 86400).OrderByDescending(s => s.Release),
            "currentlyout" => all.Where(s => At(s.Release) <= now && (s.Finish == null || At(s.Finish.Value) > now)).OrderByDescending(s => s.Release),
            "upcoming" => all.Where(s => At(s.Release) > now).OrderBy(s => s.Release),
            _ => throw new Refused("Unknown state " + state)
        };
        return Paged(all, limit, page).Select(StateDetail).ToList();
    }

    public List<object> ByOrder(string section, string order, string limit, int page)
    {
        var all = Section(section);
        all = order switch
        {
            "popular" => all.OrderByDescending(Rank),
            "newest" => all.OrderByDescending(s => s.Release),
            "title" => all.OrderBy(s => s.Title, StringComparer.OrdinalIgnoreCase),
            _ => throw new Refused("Unknown order " + order)
        };
        return Paged(all, limit, page).Select(StateDetail).ToList();
    }

    public List<object> ByTitle(string section, string limit, int page) =>
        Paged(Section(section).OrderBy(s => s.Title, StringComparer.OrdinalIgnoreCase), limit, page).Select(s => (object)new
        {
            title_id = s.Id.ToString(), series_id = s.Id.ToString(), series_type_id = TypeCode(section), language_id = "1",
            name = s.Title, initial = s.Title.Substring(0, 1).ToUpperInvariant(), priority = "0", added_date = Date(start), updated_date = Date(start),
            profile_image = SeriesImage(s), genres = s.Genres, type = s.Kind
        }).ToList();

    public List<object> BySeason(string section, string season, string year, string limit) =>
        Paged(Section(section).Where(s => s.Season == season?.ToLowerInvariant() && s.Year == year).OrderByDescending(Rank), limit, 1)
            .Select(StateDetail).ToList();

    /// <summary>For each season, its latest year in the catalogue and that season's most popular title.</summary>
    public object SeasonsIndex(string section) => SeasonNames.ToDictionary(n => n, n =>
    {
        var top = Section(section).Where(s => s.Season == n).OrderByDescending(s => s.Year).ThenByDescending(Rank).FirstOrDefault();
        return (object)new { title = top?.Title ?? "", image = top == null ? "" : SeriesImage(top), year = top?.Year ?? "" };
    });

    /// <summary>Weekly episodes of running series: the last one out within a day and those due in the next week, by day.</summary>
    public object Chart(string section)
    {
        int now = Now();
        var items = new List<(int Time, Series S, int Number)>();
        foreach (var s in Section(section).Where(s => s.Next != null))
        {
            int t = start + s.Next.Value * 3600;
            while (t > now - 86400) t -= 7 * 86400;
            for (t += 7 * 86400; t < now + 7 * 86400; t += 7 * 86400)
            {
                int number = Math.Max(1, (t - At(s.Release)) / (7 * 86400) + 1);
                if (!int.TryParse(s.Episodes, out var count) || count == 0 || number <= count)
                    items.Add((t, s, number));
            }
        }
        var culture = System.Globalization.CultureInfo.InvariantCulture;
        return new
        {
            days = items.OrderBy(i => i.Time).GroupBy(i => DateTimeOffset.FromUnixTimeSeconds(i.Time).UtcDateTime.Date).Select(day => new
            {
                dates = day.Key.ToString("dddd, MMM d", culture),
                media_list = day.Select(i =>
                {
                    var when = DateTimeOffset.FromUnixTimeSeconds(i.Time).UtcDateTime;
                    return new
                    {
                        media_id = (i.S.Id * 1000 + i.Number).ToString(), media_number = i.Number.ToString(), series_id = i.S.Id.ToString(),
                        media_type_id = "1", release_date = Date(i.Time), released = i.Time <= now ? "1" : "0", released_social = "0",
                        added_date = Date(start), updated_date = Date(start), release_day = when.ToString("dddd", culture),
                        release_time = when.ToString("HH:mm"), release_frequency = "weekly",
                        media_text = (section == "anime" ? "Episode " : "Chapter ") + i.Number, image = SeriesImage(i.S),
                        date = new { date = Date(i.Time), timezone_type = 3, timezone = "UTC" },
                        date_formated = when.ToString("MMM d, HH:mm", culture),
                        series = new { series_id = i.S.Id.ToString(), series_title = i.S.Title, episode_count = i.S.Episodes, seasons = "1" },
                        count_down = Math.Max(0L, (i.Time - now) * 1000L)
                    };
                }).ToList()
            }).ToList()
        };
    }

    public object Detail(User me, Series s)
    {
        var e = entries.FirstOrDefault(x => x.UserId == me.Id && x.SeriesId == s.Id);
        string score = Score(s);
        return new
        {
            series_id = s.Id.ToString(), series_title = s.Title,
            release_date = DateTimeOffset.FromUnixTimeSeconds(At(s.Release)).UtcDateTime.ToString("yyyy-MM-dd"),
            episode_count = s.Episodes, volume_count = s.Volumes, profile_image = SeriesImage(s), series_type_id = TypeCode(s.Section),
            overall_score = score, total_scores = reviews.Count(r => r.Series == s.Id).ToString(), summary_text = s.Summary, genres = s.Genres,
            alt_titles = "", formated_date = Formatted(s),
            subscribed = subscriptions.Contains((me.Id, s.Id)),
            user_list_info = e == null ? null : new
            {
                series_id = s.Id.ToString(), user_id = me.Id.ToString(), series_type_id = TypeCode(s.Section), status = e.State,
                is_favorite = "0", episodes_watched = e.Episodes, chapters_read = e.Episodes, volumes_read = "0", added_date = Date(e.Time)
            },
            series_type_name = s.Section == "anime" ? "Anime" : "Manga"
        };
    }

    public void Subscribe(User me, Series s, bool on)
    {
        if (on && !subscriptions.Add((me.Id, s.Id))) throw new Refused("You are already subscribed to this series");
        if (!on && !subscriptions.Remove((me.Id, s.Id))) throw new Refused("You are not subscribed to this series");
    }

    /// <summary>Adds the series to the user's list, or updates its entry: state 1 to 5, episodes up to the series' count.</summary>
    public string SetListEntry(User me, Series s, string state, string episodes)
    {
        if (!int.TryParse(state, out var st) || st < 1 || st > 5) throw new Refused("Unknown list state");
        int total = int.TryParse(s.Section == "anime" ? s.Episodes : s.Volumes, out var c) ? c : 0;
        if (!int.TryParse(string.IsNullOrEmpty(episodes) ? "0" : episodes, out var ep) || ep < 0 || (total > 0 && ep > total))
            throw new Refused("The number of episodes is not valid");
        var e = entries.FirstOrDefault(x => x.UserId == me.Id && x.SeriesId == s.Id);
        if (e != null)
        {
            e.State = state;
            e.Episodes = ep.ToString();
            return "Your list was updated";
        }
        entries.Add(new Entry { UserId = me.Id, SeriesId = s.Id, State = state, Episodes = ep.ToString(), Time = Now() });
        return "Added to your list";
    }

    public List<object> List(User u, string section, string state)
    {
        string[] names = { "", "Watching", "Completed", "Plan to watch", "On hold", "Dropped" };
        return entries.Where(e => e.UserId == u.Id && e.State == state).Select(e => (Entry: e, S: series.First(s => s.Id == e.SeriesId)))
            .Where(x => x.S.Section == section).Select(x => (object)new
            {
                series_id = x.S.Id.ToString(), score = reviews.Where(r => r.Series == x.S.Id && r.User == u.Id).Select(r => r.Score).FirstOrDefault() ?? "",
                main_title = x.S.Title, episode_count = x.S.Episodes, volume_count = x.S.Volumes, is_favorite = "0",
                episodes_watched = x.Entry.Episodes, chapters_read = x.Entry.Episodes, image = SeriesImage(x.S),
                status_string = names[int.Parse(x.Entry.State)]
            }).ToList();
    }

    public List<object> Reviews(Series s) => reviews.Where(r => r.Series == s.Id).Select((r, i) =>
    {
        var u = users.First(x => x.Id == r.User);
        return (object)new
        {
            review_id = (s.Id * 100 + i).ToString(), series_id = s.Id.ToString(), user_id = u.Id.ToString(), review_text = r.Text,
            language_id = "1", source = "elmerel", votes_up = "0", votes_down = "0", votes_total = "0", votes_diff = "0", flagged = "0",
            added_date = Date(start), updated_date = Date(start), displayname = u.Displayname, avatar = Avatar(u),
            formated_date = DateTimeOffset.FromUnixTimeSeconds(start).UtcDateTime.ToString("MMM d, yyyy", System.Globalization.CultureInfo.InvariantCulture)
        };
    }).ToList();
}
