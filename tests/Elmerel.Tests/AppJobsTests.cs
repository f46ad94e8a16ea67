/*
 * These tests check the app's jobs after log in. Each test creates fresh accounts and data through
 * the API client, then logs a Phone in and drives it with text commands. Each command returns the
 * rendered screen as text, and the test checks that text and then the server state through the API
 * again. Count and Row read that screen text, and Post and UserId look up ids that later commands
 * and API calls need. Some tests briefly point ELMEREL_API_URL at an unreachable address to check
 * that the app survives failed requests, then restore it from the shared fixture.
 */
using Elmerel.Core;
using Xunit;

namespace Elmerel.Tests
{
    /// <summary>The app's jobs after log in, driven through the host against the replacement server.</summary>
    [Collection("server")]
    public class AppJobsTests
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so each test gets its own client. It
        /// only talks to the server directly; it never goes through the app.
        /// </summary>
        readonly APICall api = new APICall();
        /// <summary>
        /// Kept only for its Url, which is written back into ELMEREL_API_URL after a test has
        /// pointed the app at a dead address.
        /// </summary>
        readonly ServerFixture server;

        public AppJobsTests(ServerFixture server) { this.server = server; }

        /// <summary>
        /// Splitting on part gives one more piece than there are non-overlapping occurrences. For
        /// example, "x#a#b" split on "#" gives three pieces, so the count is 2.
        /// </summary>
        static int Count(string screen, string part) => screen.Split(part).Length - 1;

        /// <summary>The first post in the feed that the text is found in, counted from 1.</summary>
        static int Row(string screen, string text)
        {
            // Each feed row shows one line with a "#description " view, in screen order. The
            // trailing space keeps out longer ids that start with the same word.
            var descriptions = screen.Split('\n').Where(l => l.Contains("#description ")).ToList();
            // FindIndex gives -1 when no row matches, so Row returns 0 for "not on screen", and
            // tests use that to assert a post is gone. A match on the third description line gives
            // index 2, which becomes row 3.
            return descriptions.FindIndex(l => l.Contains(text)) + 1;
        }

        /// <summary>
        /// Creates the post, then takes its id from the first entry of the author's own feed. This
        /// treats the newest post as the one listed first.
        /// </summary>
        async Task<string> Post(Data author, string text)
        {
            await api.AddPost(author.User_id, text, author.Session_id);
            return (await api.GetListFeedByUser(author.Session_id, author.User_id)).data[0].Message_id;
        }

        /// <summary>
        /// Single throws unless exactly one user in the karma list has that display name, so the
        /// name must be unique on the server.
        /// </summary>
        async Task<string> UserId(Data viewer, string displayname) =>
            (await api.GetUsersByKarma(viewer.Session_id)).data.Single(u => u.Displayname == displayname).User_id;

        [Fact]
        public async Task MainFeed()
        {
            var author = await Phone.Account();
            // Eleven posts fill more than one feed page: "old 2" to "old 11" show at once, and
            // "old 1" appears only after scrolling loads the next page.
            for (int i = 1; i <= 11; i++)
                await Post(author, "old " + i);
            var me = await Phone.Account();
            await api.AddFollow(me.Session_id, author.User_id);
            var phone = new Phone();
            var screen = phone.LogIn(me);
            Assert.Contains("\"old 2\"", screen);
            Assert.DoesNotContain("\"old 1\"", screen);
            Assert.Contains("\"old 1\"", phone.Do("scroll feedList"));

            // Submitting with an empty text box goes back to the main activity, and the next check
            // proves nothing was saved.
            Assert.Contains("started MainUserActivity", phone.Do("tap btnNewPost", "tap btnSubmitFeed"));
            Assert.Empty((await api.GetListFeedByUser(me.Session_id, me.User_id)).data);
            screen = phone.Do("tap btnNewPost", "type txtNewFeed fresh post", "tap btnSubmitFeed");
            // The new post must be the top row of the refreshed feed.
            Assert.Equal(1, Row(screen, "fresh post"));
        }

        [Fact]
        public async Task PostActions()
        {
            var author = await Phone.Account();
            var me = await Phone.Account();
            await api.AddFollow(me.Session_id, author.User_id);
            // Following account "1" also brings in its posts, which carry the series link tapped
            // further down.
            await api.AddFollow(me.Session_id, "1");
            await Post(author, "look at this");
            await Post(me, "mine");
            var phone = new Phone();
            phone.LogIn(me);
            // The row number is worked out once and reused for the favorite, share, description
            // and username taps on the same post.
            int theirs = Row(phone.Screen, "look at this");

            // Favorite toggles: the icon in brackets changes, and the server's favorite list is
            // checked after each tap.
            Assert.Contains("[star_gold_24]", phone.Do($"tap btn_favorite {theirs}"));
            Assert.Single((await api.GetFavoriteFeed(me.Session_id, me.User_id)).data);
            Assert.Contains("[star_gray_24]", phone.Do($"tap btn_favorite {theirs}"));
            Assert.Empty((await api.GetFavoriteFeed(me.Session_id, me.User_id)).data);
            Assert.Contains("[icone_compartilhar_ativo]", phone.Do($"tap btn_share {theirs}"));
            // Sharing adds an entry to my own feed whose share.Status is true.
            Assert.Contains((await api.GetListFeedByUser(me.Session_id, me.User_id)).data, d => d.share.Status);

            Assert.Contains("started SingleViewFeedActivity", phone.Do($"tap description {theirs}"));
            // "back" leaves the single-post screen first, so the username tap lands on the feed
            // again.
            Assert.Contains($"started UserProfileActivity user_id={author.User_id}", phone.Do("back", $"tap username {theirs}"));
            Assert.Contains("started MangaAnimeDetail serie_id=1 section_name=anime", phone.Do("back", "tap link_title"));

            var screen = phone.Do("back", $"tap delete {Row(phone.Screen, "mine")}");
            // Delete asks for confirmation first, and the confirming button is the txtShareNow
            // view labelled "Delete".
            Assert.Contains("TextView #txtShareNow \"Delete\"", screen);
            // A Row of 0 means no feed row holds "mine" after the deletion is confirmed.
            Assert.Equal(0, Row(phone.Do("tap txtShareNow"), "mine"));
            Assert.DoesNotContain((await api.GetListFeedByUser(me.Session_id, me.User_id)).data, d => d.Text == "mine");
        }

        [Fact]
        public async Task OnePost()
        {
            var me = await Phone.Account();
            // Following account "1" brings its "Star Harbor" post into the feed, which is opened
            // by its description.
            await api.AddFollow(me.Session_id, "1");
            var phone = new Phone();
            phone.LogIn(me);
            var screen = phone.Do($"tap description {Row(phone.Screen, "Star Harbor")}");
            Assert.Contains("TextView #fragment_feed_all_content \"Star Harbor season two", screen);
            Assert.Contains("#link_title \"Star Harbor\"", screen);

            // A comment typed in the single-post view must appear at once in that view's comment
            // list.
            screen = phone.Do("type comment_input what a news", "tap fragment_feed_comments_btn");
            Assert.Contains("TextView #comment \"what a news\"", screen);
            Assert.Contains("[ic_favorite_star_full]", phone.Do("tap btn_favorite"));
            Assert.Contains("[shared_done]", phone.Do("tap btn_shared"));
            Assert.Contains("started MangaAnimeDetail serie_id=1 section_name=anime", phone.Do("tap link_title"));
            // Leaving the series detail and then the post's own back button must land on the main
            // screen, recognised by the sidebar showing my name.
            Assert.Contains($"TextView #sidebar_username \"{me.Displayname}\"", phone.Do("back", "tap fragment_feed_back_btn"));
        }

        [Fact]
        public async Task Comments()
        {
            var me = await Phone.Account();
            // The id is kept so the post can be deleted on the server later while its comment
            // screen is still open.
            string discuss = await Post(me, "discuss");
            await api.AddFollow(me.Session_id, await UserId(me, "Hana"));
            var phone = new Phone();
            phone.LogIn(me);
            // Hana's row is found before any navigation, while the feed is still on screen.
            int hana = Row(phone.Screen, "Only my friends");
            var screen = phone.Do($"tap btn_comment {Row(phone.Screen, "discuss")}");
            Assert.Contains("EditText #edtComment", screen);
            // An empty comment is refused with a toast and not sent.
            Assert.Contains("toast: Please write a comment", phone.Do("tap btnAddComment"));
            Assert.Contains("TextView #comment \"first!\"", phone.Do("type edtComment first!", "tap btnAddComment"));
            Assert.Contains("\"Delete this comment?\"", phone.Do("tap delete"));
            Assert.DoesNotContain("first!", phone.Do("tap txtShareNow"));
            // Over all my posts, no comment may remain. GetFeedComments is awaited through .Result
            // inside the lambda, one post at a time.
            Assert.Empty((await api.GetListFeedByUser(me.Session_id, me.User_id)).data.SelectMany(d => api.GetFeedComments(me.Session_id, d.Message_id).Result.data));

            // Comments on Hana's post open with can_comment=False and no input box.
            Assert.Contains("can_comment=False", phone.Do("back", $"tap btn_comment {hana}"));
            Assert.DoesNotContain("edtComment", phone.Screen);

            phone.Do("back");
            phone.Do($"tap btn_comment {Row(phone.Screen, "discuss")}");
            // The post is deleted behind the app's back, so the next comment attempt fails. The
            // typed text must stay in the input box.
            await api.DeleteFeed(discuss, me.Session_id);
            phone.Do("type edtComment too late");
            Assert.Contains("EditText #edtComment \"too late\"", phone.Do("tap btnAddComment"));
            phone.Do("back");
            // Port 1 on the local host refuses connections, so the comment screen loads with a
            // failed request. The URL is restored right after so the later steps reach the fixture
            // again.
            Environment.SetEnvironmentVariable("ELMEREL_API_URL", "http://127.0.0.1:1/v1/");
            screen = phone.Do($"tap btn_comment {Row(phone.Screen, "Only my friends")}");
            Environment.SetEnvironmentVariable("ELMEREL_API_URL", server.Url);
            Assert.Contains("== FeedCommentsActivity", screen);
            Assert.DoesNotContain("crash:", screen);
        }

        [Fact]
        public async Task Profile()
        {
            var author = await Phone.Account();
            for (int i = 1; i <= 11; i++)
                await Post(author, "story " + i);
            // These list entries fill the anime and manga pages of the profile. The two anime
            // entries fall into different groups, which the fabAnime filter tells apart.
            await api.AddToList(author.Session_id, "anime", "2", "1", "3");
            await api.AddToList(author.Session_id, "anime", "3", "2", "1");
            await api.AddToList(author.Session_id, "manga", "17", "1", "4");
            var friend = await Phone.Account();
            // Both sides add each other, which makes the friend show on page 5 of the author's
            // profile.
            await api.AddFriend(author.Session_id, friend.User_id);
            await api.AddFriend(friend.Session_id, author.User_id);
            var stories = (await api.GetListFeedByUser(author.Session_id, author.User_id)).data;
            // The first call returns ten posts. The tenth post's timestamp is passed as the cursor
            // for the next page, so all eleven are collected.
            stories.AddRange((await api.GetMoreListFeedByUser(author.Session_id, author.User_id, stories[9].Added_date_timestamp.ToString())).data);
            foreach (var story in stories)
                await api.FavoriteFeed(story.Message_id, author.Session_id, true);
            var me = await Phone.Account();
            await api.AddFollow(me.Session_id, author.User_id);

            var phone = new Phone();
            phone.LogIn(me);
            // The author is the only account followed, so row 1 is one of the author's posts.
            var screen = phone.Do("tap username 1");
            Assert.Contains($"TextView #textTitle \"{author.Displayname}\"", screen);
            // The avatar address is built from the user id.
            Assert.Contains($"ImageView #imageUser <https://img.elmerel.test/avatar/{author.User_id}.png>", screen);
            Assert.DoesNotContain("\"story 1\"", screen);
            Assert.Contains("\"story 1\"", phone.Do("scroll tabList"));

            screen = phone.Do("page 2");
            Assert.Contains("\"Moonlit Garden\"", screen);
            Assert.DoesNotContain("\"Crimson Relay\"", screen);
            Assert.Contains("FloatingActionButton #fabAnime", screen);
            Assert.Contains("RadioButton #progress [ ] \"Completed\"", phone.Do("tap fabAnime"));
            phone.Do("tap progress");
            Assert.Contains("\"Crimson Relay\"", phone.Screen);
            Assert.Contains("TextView #valueStatus \"Completed\"", phone.Screen);
            Assert.DoesNotContain("\"Moonlit Garden\"", phone.Screen);
            Assert.Contains("\"Iron Lotus\"", phone.Do("page 3"));
            screen = phone.Do("page 4");
            Assert.Contains("\"story 8\"", screen);
            Assert.DoesNotContain("\"story 11\"", screen);
            Assert.Contains("\"story 11\"", phone.Do("scroll tabList"));
            Assert.Contains($"TextView #FriendName \"{friend.Displayname}\"", phone.Do("page 5"));
            // Page 6 lists me, the account that follows the author.
            Assert.Contains($"TextView #FriendName \"{me.Displayname}\"", phone.Do("page 6"));

            var viewer = await Phone.Account();
            // A brand-new account following Hana sees her posts in the feed but must find her
            // profile private.
            await api.AddFollow(viewer.Session_id, await UserId(viewer, "Hana"));
            phone = new Phone();
            phone.LogIn(viewer);
            phone.Do($"tap username {Row(phone.Screen, "Only my friends")}");
            Assert.Contains("TextView #textTitle \"Hana\"", phone.Screen);
            Assert.Contains("TextView #content \"This profile is private\"", phone.Screen);
            Assert.DoesNotContain("Only my friends", phone.Screen);
        }

        [Fact]
        public async Task People()
        {
            var other = await Phone.Account();
            await Post(other, "hello people");
            var me = await Phone.Account();
            await api.AddFollow(me.Session_id, other.User_id);
            var phone = new Phone();
            phone.LogIn(me);

            var screen = phone.Do("tap username 1");
            Assert.Contains("Button #btnFollow \"Following\"", screen);
            Assert.Contains("Button #btnFollow \"Follow\"", phone.Do("tap btnFollow"));
            // After unfollowing, the server reports an empty user_id for is_following; following
            // again puts my own id back.
            Assert.Equal("", (await api.GetUserInfo(me.Session_id, other.User_id)).data.is_following.user_id);
            phone.Do("tap btnFollow");
            Assert.Equal(me.User_id, (await api.GetUserInfo(me.Session_id, other.User_id)).data.is_following.user_id);

            phone.Do("menu Friends");
            // The Friends menu on another user's profile sends a request, which the server marks
            // with status "U".
            Assert.Equal("U", (await api.GetUserInfo(me.Session_id, other.User_id)).data.is_friend.status);

            var otherPhone = new Phone();
            otherPhone.LogIn(other);
            screen = otherPhone.Do("menu home", "menu Profile", "page 5");
            Assert.Contains($"TextView #FriendName \"{me.Displayname}\"", screen);
            // The other account sees me on its page 5 and accepts. friend_id then names me.
            otherPhone.Do("tap BtnFriend");
            Assert.Equal(me.User_id, (await api.GetUserInfo(other.Session_id, me.User_id)).data.is_friend.friend_id);
            Assert.Contains("Remove this friend?", otherPhone.Do("back", "menu home", "menu Profile", "page 5", "tap BtnFriendRemove"));
            // Confirming the removal empties the friend list. Tapping BtnFriend again leaves
            // status "U" between the two.
            otherPhone.Do("dialog OK");
            Assert.Empty((await api.GetUserFriends(other.Session_id, other.User_id)).Data);
            otherPhone.Do("tap BtnFriend");
            Assert.Equal("U", (await api.GetUserInfo(other.Session_id, me.User_id)).data.is_friend.status);

            // Both sides add each other directly, so my Friends menu now offers removal. Answering
            // "Yes" clears the status to an empty string.
            await api.AddFriend(me.Session_id, other.User_id);
            await api.AddFriend(other.Session_id, me.User_id);
            var mePhone = new Phone();
            mePhone.LogIn(me);
            screen = mePhone.Do("tap username 1", "menu Friends");
            Assert.Contains("Remove this friend or request?", screen);
            mePhone.Do("dialog Yes");
            Assert.Equal("", (await api.GetUserInfo(me.Session_id, other.User_id)).data.is_friend.status);
        }

        [Fact]
        public async Task Catalogue()
        {
            var me = await Phone.Account();
            var phone = new Phone();
            phone.LogIn(me);
            var screen = phone.Do("menu home", "menu Anime");
            Assert.Contains("TabLayout #tabLayout *New | Season | A-Z", screen);
            Assert.Contains("TextView #txtSlideTitle", screen);
            // The slide's title line is kept so the detail screen opened from that slide can be
            // matched against it later.
            string slide = screen.Split('\n').First(l => l.Contains("#txtSlideTitle"));

            Assert.Contains("-- popup: Add to my list | Subscribe", phone.Do("tap btnPopupNew1"));
            Assert.Contains("toast: You are now subscribed to this series", phone.Do("menu Subscribe"));
            Assert.Contains("toast: You are no longer subscribed to this series", phone.Do("tap btnPopupNew1", "menu Unsubscribe"));
            // The "Add to my list" dialog needs a status and an episode count before OK. The list
            // query that follows must then hold exactly one entry.
            screen = phone.Do("tap btnPopupNew1", "menu Add to my list", "tap progress", "type edtEpisodes 1", "dialog OK");
            Assert.Contains("toast: Added to your list", screen);
            Assert.Single((await api.GetListAnime(me.Session_id, me.User_id, "2")).data);

            screen = phone.Do("tap btnViewAllTopMangaAnime");
            Assert.Contains("started MangaAnimeListAllActivity option=order type=popular", screen);
            Assert.Contains("ImageView #imgSerie <https://", screen);
            // The top list shows ten series per page, and one scroll adds ten more.
            Assert.Equal(10, Count(screen, "TextView #txtType"));
            Assert.Equal(20, Count(phone.Do("scroll seriesList"), "TextView #txtType"));
            Assert.Contains("started MangaAnimeDetail", phone.Do("tap txtTitle 2"));

            // Two backs leave the detail and the full list, and page 2 is the season tab.
            screen = phone.Do("back", "back", "page 2");
            Assert.Contains("ImageView #imageSeasonSummer <https://", screen);
            Assert.Contains("started SeasonsDetailsActivity section=ANIME season=summer year=2026", phone.Do("tap linearSummer"));
            Assert.Contains("TextView #title \"Moonlit Garden\"", phone.Screen);

            phone.Do("back", "page 3");
            // The A-Z tab starts with 25 titles. A scroll while the server is unreachable must add
            // none and not crash, and the scroll after the restore adds one, giving 26.
            Assert.Equal(25, Count(phone.Screen, "TextView #title "));
            Environment.SetEnvironmentVariable("ELMEREL_API_URL", "http://127.0.0.1:1/v1/");
            Assert.DoesNotContain("crash:", phone.Do("scroll slideList"));
            Environment.SetEnvironmentVariable("ELMEREL_API_URL", server.Url);
            Assert.Equal(26, Count(phone.Do("scroll slideList"), "TextView #title "));

            screen = phone.Do("tap imgSlide");
            Assert.Contains("started MangaAnimeDetail", screen);
            // Turns the saved slide line into the detail screen's title line; Trim drops
            // surrounding whitespace so the text can match.
            Assert.Contains(slide.Replace("txtSlideTitle", "txtTitle").Trim(), screen);
            Assert.Contains("TextView #reviewText", screen);
            Assert.Contains("Button #btnSubscribe \"Unsubscribe\"", phone.Do("tap btnSubscribe"));
        }

        [Fact]
        public async Task ReleaseChart()
        {
            var me = await Phone.Account();
            var phone = new Phone();
            phone.LogIn(me);
            var screen = phone.Do("menu home", "menu Chart");
            var time = screen.Split('\n').First(l => l.Contains("#timeChart"));
            // The countdown shows four two-digit fields, and it must not already be at zero.
            Assert.Matches("\"[0-9]{2}:[0-9]{2}:[0-9]{2}:[0-9]{2}\"", time);
            Assert.DoesNotContain("\"00:00:00:00\"", time);
            // Waiting well over a second guarantees at least one tick, so re-rendering with "show"
            // must give a different value.
            Thread.Sleep(2500);
            Assert.NotEqual(time, phone.Do("show").Split('\n').First(l => l.Contains("#timeChart")));
            Assert.Contains("started MangaAnimeDetail", phone.Do("tap titleChart"));
        }

        [Fact]
        public async Task Notifications()
        {
            var me = await Phone.Account();
            var fan = await Phone.Account();
            string post = await Post(me, "notice me");
            await api.AddComment(fan.Session_id, post, "noticed");
            await api.AddFollow(fan.Session_id, me.User_id);
            var phone = new Phone();
            var screen = phone.LogIn(me);
            // The counter is 2: one comment on my post and one new follower.
            Assert.Contains("TextView #notification_counter \"2\"", screen);
            screen = phone.Do("tap notification_counter");
            Assert.Contains("started NotificationsActivity", screen);
            Assert.Contains($"{fan.Displayname} commented on your post", screen);
            Assert.Contains("ImageView #ImageProfile <https://", screen);
            // The second notification opens the commented post by its id. Viewing the list resets
            // the server's count to zero.
            Assert.Contains($"feed_id={post}", phone.Do("tap CommentBody 2"));
            Assert.Equal(0, (await api.GetCountNotification(me.Session_id)).Data.Total);
            await api.DeleteFeed(post, me.Session_id);
            // Once the post is deleted, the same notification falls back to the main activity
            // instead of crashing.
            screen = phone.Do("back", "tap CommentBody 2");
            Assert.Contains("started MainUserActivity", screen);
            Assert.DoesNotContain("crash:", screen);
        }

        [Fact]
        public async Task AboutUs()
        {
            var me = await Phone.Account();
            var phone = new Phone();
            phone.LogIn(me);
            var screen = phone.Do("menu home", "menu About us");
            Assert.Contains("TextView #title \"1.0\"", screen);
            Assert.Contains("TextView #txtCompany \"Elmerel Community\"", screen);
            Assert.Contains("TextView #txtMessage \"Elmerel is a community", screen);
            // The back button returns to the main activity.
            Assert.Contains("== MainUserActivity", phone.Do("tap btnBack"));
        }

        [Fact]
        public async Task DrawerAndLogOut()
        {
            var me = await Phone.Account();
            var phone = new Phone();
            phone.LogIn(me);
            var screen = phone.Do("menu home", "menu Profile");
            Assert.Contains($"started UserProfileActivity user_id={me.User_id}", screen);
            // My own profile has no follow button.
            Assert.DoesNotContain("#btnFollow", screen);
            Assert.Contains("started MainUserActivity", phone.Do("menu home", "menu Feed"));
            Assert.Contains("started NotificationsActivity", phone.Do("menu home", "menu Notifications"));
            // The stored session is read before logging out so it can be checked against the
            // server afterwards.
            string session = new Configuration().GetUserLogin()[2];
            screen = phone.Do("back", "menu home", "menu Log out");
            Assert.Contains("started LoginActivity", screen);
            Assert.Contains("== LoginActivity", screen);
            // Log out empties the stored login, and the server then answers the old session with
            // status type "error". Starting the app again therefore shows the splash screen.
            Assert.Empty(new Configuration().GetUserLogin());
            Assert.Equal("error", (await api.GetUserInfo(session, me.User_id)).status.Type);
            Assert.Contains("== Splash", phone.Start());
        }
    }
}
