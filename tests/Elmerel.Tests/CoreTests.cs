/*
 * Runs the core client, APICall, against the test server shared through the "server" collection,
 * one fact per area: accounts, posts and feed paging, comments, favourites, following and
 * friendship, notifications, private profiles, series lists, catalogue queries, wizard calls and
 * failure handling. Each fact makes its own accounts through NewUser, with names made by
 * ServerFixture.Unique, so facts on the same server don't collide. The session id and user id from
 * login are passed into every later call. Results are judged by their status Type, "SUCCESS" or
 * "error", and by their data.
 */
using Elmerel.Core;
using Xunit;

namespace Elmerel.Tests
{
    /// <summary>The core's jobs, through APICall against the replacement server.</summary>
    [Collection("server")]
    public class CoreTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for every fact, so each fact gets its own
        /// client.
        /// </summary>
        readonly APICall api = new APICall();
        /// <summary>
        /// Used only to put ELMEREL_API_URL back to the fixture's address after a fact points it at
        /// an unreachable one.
        /// </summary>
        readonly ServerFixture server;

        public CoreTests(ServerFixture server) { this.server = server; }

        /// <summary>Signs a new account up and logs it in: its session id and user id.</summary>
        async Task<Data> NewUser(string name = "user")
        {
            // The unique name is both the email's local part and the username, and the password is
            // always "secret". The login data is returned so callers have Session_id and User_id.
            name = ServerFixture.Unique(name);
            await api.SignUp(name + "@example.com", name, "secret");
            return (await api.login(name, "secret")).data;
        }

        [Fact]
        public async Task SignUpThenLogIn()
        {
            string name = ServerFixture.Unique("ana");
            var signUp = await api.SignUp(name + "@example.com", name, "secret");
            Assert.Equal("user created successfully", signUp.status.Message);
            // The username is reused with a new email, so the failure comes from username
            // uniqueness alone.
            Assert.Equal("error", (await api.SignUp("other@example.com", name, "x")).status.Type);

            var login = await api.login(name, "secret");
            Assert.Equal("SUCCESS", login.status.Type);
            // A fresh account reports Welcome as "0" until UpdateWelcome runs; after that
            // GetUserInfo reports "1".
            Assert.Equal("0", login.data.Welcome);
            var wrong = await api.login(name, "wrong");
            Assert.Equal("error", wrong.status.Type);
            Assert.False(string.IsNullOrEmpty(wrong.status.Message));

            await api.UpdateWelcome(login.data.User_id, login.data.Session_id);
            Assert.Equal("1", (await api.GetUserInfo(login.data.Session_id, login.data.User_id)).data.welcome);
            await api.LogOut(login.data.Session_id);
            // Once logged out, the session id is refused, but data is still non-null, so callers
            // can read it without a null check.
            var after = await api.GetUserInfo(login.data.Session_id, login.data.User_id);
            Assert.Equal("error", after.status.Type);
            Assert.NotNull(after.data);
        }

        [Fact]
        public async Task PostFeedAndPaging()
        {
            var me = await NewUser();
            var friend = await NewUser();
            await api.AddFollow(me.Session_id, friend.User_id);
            // There are 11 own posts and one from the followed friend, 12 in all. The first page
            // holds 10, leaving 2 for GetMoreFeeds.
            for (int i = 1; i <= 11; i++)
                await api.AddPost(me.User_id, "post " + i, me.Session_id);
            await api.AddPost(friend.User_id, "from a friend", friend.Session_id);
            // A text of a single space counts as empty and is refused.
            Assert.Equal("error", (await api.AddPost(me.User_id, " ", me.Session_id)).status.Type);

            var first = await api.getFeed(me.Session_id);
            Assert.Equal(10, first.data.Count);
            // Newest comes first. The friend posted last, so index 0 is the friend's post, index 1
            // is "post 11" and index 9 is "post 3". Paging from index 9's timestamp leaves only
            // "post 2" and "post 1", both strictly older.
            Assert.Equal("from a friend", first.data[0].Text);
            Assert.Equal("post 11", first.data[1].Text);
            var more = await api.GetMoreFeeds(first.data[9].Added_date_timestamp.ToString(), me.Session_id);
            Assert.Equal(new[] { "post 2", "post 1" }, more.data.Select(d => d.Text));
            Assert.All(more.data, d => Assert.True(d.Added_date_timestamp < first.data[9].Added_date_timestamp));

            // Sharing the friend's post puts it at the top of me's own list. It keeps the friend's
            // User_id, with share.Status and Has_shared set.
            await api.ShareFeed(first.data[0].Message_id, me.Session_id);
            var shared = (await api.GetListFeedByUser(me.Session_id, me.User_id)).data[0];
            Assert.True(shared.share.Status);
            Assert.True(shared.Has_shared);
            Assert.Equal(friend.User_id, shared.User_id);

            // DeleteFeed returns the status itself, not a wrapper. Deleting the friend's post from
            // me's session fails, while me's own "post 11" is removed from the feed.
            Assert.Equal("error", (await api.DeleteFeed(first.data[0].Message_id, me.Session_id)).Type);
            await api.DeleteFeed(first.data[1].Message_id, me.Session_id);
            Assert.DoesNotContain((await api.getFeed(me.Session_id)).data, d => d.Text == "post 11");
        }

        [Fact]
        public async Task CommentAndDelete()
        {
            var me = await NewUser();
            var other = await NewUser();
            await api.AddPost(me.User_id, "comment me", me.Session_id);
            // The new user follows no one, so the only feed item is the post just made.
            string post = (await api.getFeed(me.Session_id)).data[0].Message_id;

            await api.AddComment(other.Session_id, post, "nice");
            // AddComment also returns a bare status, and an empty text is refused.
            Assert.Equal("error", (await api.AddComment(other.Session_id, post, "")).Type);
            var comments = await api.GetFeedComments(me.Session_id, post);
            Assert.Single(comments.data);
            // Can_delete depends on the viewer: the post's author sees false on another user's
            // comment, while the commenter sees true. GetSingleFeed gives the comment count as a
            // string.
            Assert.False(comments.data[0].Can_delete);
            Assert.Equal("1", (await api.GetSingleFeed(me.Session_id, post)).data.comments);

            var comment = comments.data[0].Comment;
            // The post's author can't delete someone else's comment, so only the commenter's call
            // succeeds.
            Assert.Equal("error", (await api.DeleteFeedComment(comment.Comment_id, post, me.Session_id)).Type);
            Assert.True((await api.GetFeedComments(other.Session_id, post)).data[0].Can_delete);
            Assert.Equal("SUCCESS", (await api.DeleteFeedComment(comment.Comment_id, post, other.Session_id)).Type);
            Assert.Empty((await api.GetFeedComments(me.Session_id, post)).data);
        }

        [Fact]
        public async Task FavouriteOnAndOff()
        {
            var me = await NewUser();
            var author = await NewUser();
            await api.AddPost(author.User_id, "favourite me", author.Session_id);
            string post = (await api.getFeed(author.Session_id)).data[0].Message_id;

            // The flag sets or clears the favourite, and false fully undoes true, both on the post
            // and in the favourite list.
            await api.FavoriteFeed(post, me.Session_id, true);
            Assert.True((await api.GetSingleFeed(me.Session_id, post)).data.Favorite);
            Assert.Equal(post, (await api.GetFavoriteFeed(me.Session_id, me.User_id)).data.Single().Message_id);

            await api.FavoriteFeed(post, me.Session_id, false);
            Assert.False((await api.GetSingleFeed(me.Session_id, post)).data.Favorite);
            Assert.Empty((await api.GetFavoriteFeed(me.Session_id, me.User_id)).data);
        }

        [Fact]
        public async Task FollowAndFriend()
        {
            var me = await NewUser();
            var other = await NewUser();
            // While following, is_following.user_id holds the follower's id; after UnFollowUser it
            // is the empty string.
            await api.FollowUser(me.Session_id, other.User_id);
            Assert.Equal(me.User_id, (await api.GetUserInfo(me.Session_id, other.User_id)).data.is_following.user_id);
            Assert.Equal(me.User_id, (await api.GetUserFollowers(other.Session_id, other.User_id)).Data.Single().User_id);
            await api.UnFollowUser(me.Session_id, other.User_id);
            Assert.Equal("", (await api.GetUserInfo(me.Session_id, other.User_id)).data.is_following.user_id);

            // One side's AddFriend leaves status "U" and an empty friend_id, and a repeated
            // request is refused. Only the other side's AddFriend fills friend_id and makes the
            // friend list report Is_friend "1".
            await api.AddFriend(me.Session_id, other.User_id);
            Assert.Equal("U", (await api.GetUserInfo(me.Session_id, other.User_id)).data.is_friend.status);
            Assert.Equal("", (await api.GetUserInfo(me.Session_id, other.User_id)).data.is_friend.friend_id);
            Assert.Equal("error", (await api.AddFriend(me.Session_id, other.User_id)).status.Type);
            await api.AddFriend(other.Session_id, me.User_id);
            Assert.Equal(other.User_id, (await api.GetUserInfo(me.Session_id, other.User_id)).data.is_friend.friend_id);
            Assert.Equal("1", (await api.GetUserFriends(me.Session_id, me.User_id)).Data.Single().Is_friend);

            await api.RemoveFriend(me.Session_id, other.User_id);
            // One RemoveFriend call from either side empties the friend list.
            Assert.Empty((await api.GetUserFriends(me.Session_id, me.User_id)).Data);
        }

        [Fact]
        public async Task NotificationsForTheAuthor()
        {
            var author = await NewUser();
            var fan = await NewUser();
            await api.AddPost(author.User_id, "notify me", author.Session_id);
            string post = (await api.getFeed(author.Session_id)).data[0].Message_id;
            await api.AddComment(fan.Session_id, post, "hello");
            await api.FavoriteFeed(post, fan.Session_id, true);
            await api.ShareFeed(post, fan.Session_id);
            // The fan causes four notifications: comment, favourite, share and follow. The
            // author's own comment adds none. Three refer to the post; the follow does not.
            await api.AddFollow(fan.Session_id, author.User_id);
            await api.AddComment(author.Session_id, post, "my own comment notifies nobody");

            Assert.Equal(4, (await api.GetCountNotification(author.Session_id)).Data.Total);
            var list = await api.GetListNotifications(author.Session_id);
            Assert.Equal(4, list.Data.Count);
            Assert.Equal(3, list.Data.Count(n => n.Message_id == post));
            // The count falls to 0 after the list is fetched, so fetching the list marks the
            // notifications as read.
            Assert.Equal(0, (await api.GetCountNotification(author.Session_id)).Data.Total);
        }

        [Fact]
        public async Task PrivateProfile()
        {
            var me = await NewUser();
            // Relies on a seeded user named "Hana" whose profile_privacy is "1".
            var hana = (await api.GetUsersByKarma(me.Session_id)).data.Single(u => u.Displayname == "Hana");
            var info = await api.GetUserInfo(me.Session_id, hana.User_id);
            Assert.Equal("1", info.data.profile_privacy);
            Assert.Equal("error", (await api.GetListFeedByUser(me.Session_id, hana.User_id)).status.Type);

            await api.AddFollow(me.Session_id, hana.User_id);
            // After following, Hana's post appears in the feed, yet commenting on it stays closed,
            // both in Can_comment and on the server.
            var post = (await api.getFeed(me.Session_id)).data.First(d => d.User_id == hana.User_id);
            Assert.False(post.Can_comment);
            Assert.Equal("error", (await api.AddComment(me.Session_id, post.Message_id, "hi")).Type);
        }

        [Fact]
        public async Task ListsAndSubscriptions()
        {
            var me = await NewUser();
            Assert.Equal("You are now subscribed to this series", (await api.SerieSuscribe(me.Session_id, "anime", "2")).status.Message);
            // A second subscribe to the same series is refused, and the detail call reports the
            // subscription.
            Assert.Equal("error", (await api.SerieSuscribe(me.Session_id, "anime", "2")).status.Type);
            Assert.True((await api.GetMangaAnimeDetailInfo(me.Session_id, "2", "anime")).mangaAnimeInfoDetail.subscribed);
            Assert.Equal("You are no longer subscribed to this series.", (await api.SerieUnsuscribe(me.Session_id, "anime", "2")).status.Message);

            // Arguments are type, series id, list status and episodes watched. An unknown status
            // "7" and an episode count of "99" are both refused.
            Assert.Equal("error", (await api.AddToList(me.Session_id, "anime", "2", "7", "1")).status.Type);
            Assert.Equal("error", (await api.AddToList(me.Session_id, "anime", "2", "1", "99")).status.Type);
            await api.AddToList(me.Session_id, "anime", "2", "1", "3");
            // The second call for the same series moves it from list 1 to list 2 instead of adding
            // a second entry, so list 1 ends empty.
            await api.AddToList(me.Session_id, "anime", "2", "2", "24");
            Assert.Empty((await api.GetListAnime(me.Session_id, me.User_id, "1")).data);
            var done = (await api.GetListAnime(me.Session_id, me.User_id, "2")).data.Single();
            Assert.Equal(("24", "Completed"), (done.Episodes_watched, done.status_string));
            // The entry is anime, so the manga list with the same status stays empty.
            Assert.Empty((await api.GetListManga(me.Session_id, me.User_id, "2")).data);
            Assert.Equal("2", (await api.GetMangaAnimeDetailInfo(me.Session_id, "2", "anime")).mangaAnimeInfoDetail.user_list_info.status);
        }

        [Fact]
        public async Task CatalogueQueries()
        {
            var me = await NewUser();
            // The limit "5" yields exactly five items, and an unknown state such as "someday" is
            // refused.
            var trending = await api.GetMangaAnimeByState(me.Session_id, "5", "trending", "anime");
            Assert.Equal(5, trending.data.Count);
            Assert.Equal("error", (await api.GetMangaAnimeByState(me.Session_id, "5", "someday", "anime")).status.Type);
            var upcoming = await api.GetMangaAnimeByState(me.Session_id, "3", "upcoming", "anime");
            // Every "upcoming" title has a release date after today's UTC date.
            Assert.All(upcoming.data, s => Assert.True(DateTime.Parse(s.release_date) > DateTime.UtcNow.Date));

            var page1 = await api.GetmangaAnimeByAlphabet(me.Session_id, "4", "anime");
            var page2 = await api.GetMangaAnimeAlphabetPagination(me.Session_id, "4", "anime", "2");
            var titles = page1.data.Concat(page2.data).Select(s => s.name).ToList();
            // Two pages of 4 give 8 distinct titles already in case-insensitive order, so page 2
            // continues page 1 with no overlap.
            Assert.Equal(8, titles.Distinct().Count());
            Assert.Equal(titles.OrderBy(t => t, StringComparer.OrdinalIgnoreCase), titles);

            var popular = await api.GetMangaAnimeOrderPagination(me.Session_id, "5", "popular", "anime", "1");
            // Page "1" of the paged order call returns the same series, in the same order, as the
            // unpaged call.
            Assert.Equal(popular.data.Select(s => s.series_id), (await api.GetMangaAnimeByOrder(me.Session_id, "5", "popular", "anime")).data.Select(s => s.series_id));

            var seasons = await api.GetSeasonsIndex(me.Session_id, "ANIME".ToLower());
            var winter = seasons.data.seasons.winter;
            // The index gives winter's year and title, and the detail list for that season and
            // year must contain that title.
            var detail = await api.GetSeasonsDetail(me.Session_id, "anime", "winter", winter.year);
            Assert.Contains(detail.data, s => s.series_title == winter.title);
            Assert.NotNull(seasons.data.seasons.Autumn.title);

            var chart = await api.GetChartMangaAnime(me.Session_id, "anime");
            var media = chart.data.days.SelectMany(d => d.media_list).ToList();
            Assert.NotEmpty(media);
            // Each chart item not yet released ("0") must have a positive count_down.
            Assert.All(media.Where(m => m.released == "0"), m => Assert.True(m.count_down > 0));
            Assert.NotEmpty((await api.GetReviews(me.Session_id, "anime", "1")).data);
            // Series "1" has no manga detail, so asking for it by type "manga" is refused.
            Assert.Equal("error", (await api.GetMangaAnimeDetailInfo(me.Session_id, "1", "manga")).status.Type);
        }

        [Fact]
        public async Task WizardCalls()
        {
            var me = await NewUser();
            var bots = await api.GetBots(me.Session_id);
            Assert.True(bots.data.Count >= 1);
            // Following the first bot brings its posts into the user's feed.
            await api.AddFollow(me.Session_id, bots.data[0].user_id);
            Assert.Contains((await api.getFeed(me.Session_id)).data, d => d.User_id == bots.data[0].user_id);

            var users = await api.GetUsersByKarma(me.Session_id);
            // The karma list leaves out the caller and ranks the seeded "Sakura" above "Taro".
            Assert.DoesNotContain(users.data, u => u.User_id == me.User_id);
            var names = users.data.Select(u => u.Displayname).ToList();
            Assert.True(names.IndexOf("Sakura") < names.IndexOf("Taro"));
            Assert.Equal("SUCCESS", (await api.ImportList(me.Session_id, me.User_id, "someone", "MyAnimeList")).status.Type);
            // Importing needs a non-empty external username; the list source name is passed as it
            // stands.
            Assert.Equal("error", (await api.ImportList(me.Session_id, me.User_id, "", "MyAnimeList")).status.Type);
            Assert.False(string.IsNullOrEmpty((await api.GetAboutUsInfo(me.Session_id)).data.message));
        }

        [Fact]
        public async Task FailedCallsAreMarkedError()
        {
            var invalid = await api.getFeed("no such session");
            Assert.Equal("error", invalid.status.Type);
            // An unknown session gives an error with empty but non-null data.
            Assert.Empty(invalid.data);

            // Port 1 on loopback is unreachable. The variable is restored right after
            // construction, so only offline keeps the dead address, and later clients use the
            // fixture's Url.
            Environment.SetEnvironmentVariable("ELMEREL_API_URL", "http://127.0.0.1:1/v1/");
            var offline = new APICall();
            Environment.SetEnvironmentVariable("ELMEREL_API_URL", server.Url);
            // Unreachable calls come back as error statuses with empty data instead of throwing,
            // for lists, login, bare statuses and notification counts alike.
            var feed = await offline.GetMoreFeeds("1", "x");
            Assert.Equal("error", feed.status.Type);
            Assert.Empty(feed.data);
            Assert.Equal("error", (await offline.login("a", "b")).status.Type);
            Assert.Equal("error", (await offline.ShareFeed("1", "x")).Type);
            Assert.Equal("error", (await offline.AddPost("1", "x", "x")).status.Type);
            Assert.Equal("error", (await offline.GetCountNotification("x")).Status.Type);
        }
    }
}
