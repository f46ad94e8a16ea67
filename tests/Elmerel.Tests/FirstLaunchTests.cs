/*
 * Drives the app host through Phone against the shared server. Phone takes text commands such as
 * "tap", "type", "page", "back" and "dialog", and returns a text rendering of the screen. Covers
 * sign-up validation and offline sign-up, login and the stored credentials, the first-run wizard,
 * and a second start that skips the splash. Phone.Account creates an account directly on the
 * server for facts that don't go through sign-up.
 */
using Elmerel.Core;
using Xunit;

namespace Elmerel.Tests
{
    /// <summary>The jobs of a first launch, through the host against the replacement server.</summary>
    [Collection("server")]
    public class FirstLaunchTests
    {
        readonly ServerFixture server;

        public FirstLaunchTests(ServerFixture server) { this.server = server; }

        [Fact]
        public void SignUp()
        {
            var phone = new Phone();
            Assert.Contains("== Splash", phone.Start());
            Assert.Contains("== RegisterActivity", phone.Do("tap Sign Up"));
            // An empty form is caught by a toast on screen.
            Assert.Contains("toast: Please fill in every field", phone.Do("tap btn_register"));
            string name = ServerFixture.Unique("new");
            var screen = phone.Do($"type txt_email {name}@example.com", $"type txt_username {name}", "type txt_password secret", "tap btn_register");
            Assert.Contains("-- dialog: Your account was created.", screen);
            // "back" closes the success dialog and resubmits the same name, which is refused. New
            // email and username then succeed, and "dialog Ok" starts LoginActivity.
            Assert.Contains("toast: The username is already taken", phone.Do("back", "tap btn_register"));
            Assert.Contains("started LoginActivity", phone.Do($"type txt_email other{name}@example.com", $"type txt_username other{name}", "tap btn_register", "dialog Ok"));

            var offline = new Phone();
            offline.Start();
            // The dead address is set only while "tap Sign Up" opens the screen, so that screen's
            // client keeps it after the variable is restored. The failure shows a toast and no
            // dialog.
            Environment.SetEnvironmentVariable("ELMEREL_API_URL", "http://127.0.0.1:1/v1/");
            offline.Do("tap Sign Up");
            Environment.SetEnvironmentVariable("ELMEREL_API_URL", server.Url);
            screen = offline.Do($"type txt_email third{name}@example.com", $"type txt_username third{name}", "type txt_password secret", "tap btn_register");
            Assert.Contains("toast: No internet connection", screen);
            Assert.DoesNotContain("-- dialog", screen);
        }

        [Fact]
        public async Task LogIn()
        {
            // The account has not been welcomed, so a successful login leads to RegisterSequence
            // instead of the feed.
            string name = (await Phone.Account(welcomed: false)).Displayname;
            var phone = new Phone();
            phone.Start();
            phone.Do("tap Login");
            Assert.Contains("toast: Please enter your username and password", phone.Do("tap btnLogin"));
            Assert.Contains("toast: Wrong username or password", phone.Do($"type txtUsername {name}", "type txtPasswordLogin wrong", "tap btnLogin"));
            Assert.Contains("started RegisterSequence", phone.Do("type txtPasswordLogin secret", "tap btnLogin"));
            Assert.Equal(name, new Configuration().GetUserLogin()[0]);
            // The stored login keeps the username at index 0 and, at index 1, something other than
            // the plain password.
            Assert.NotEqual("secret", new Configuration().GetUserLogin()[1]);
            Assert.False(string.IsNullOrEmpty(Gcm.Client.GcmClient.GetRegistrationId(null)));
        }

        [Fact]
        public async Task FirstRunWizard()
        {
            var phone = new Phone();
            phone.LogIn(await Phone.Account(welcomed: false));
            Assert.Contains("toast: Ready!", phone.Do("type txtUsernameFind someone", "tap btnImportData"));
            // Finishing needs at least one news source from page 2 and at least one subscribed
            // title from pages 3 and 4. Each check is a toast until it is met.
            Assert.Contains("toast: Follow at least one news source", phone.Do("page 5", "tap btnRegisterFinish"));
            var screen = phone.Do("page 2", "tap chkNews 1", "page 5", "tap btnRegisterFinish");
            Assert.Contains("ImageView #imageFeedNews <https://", screen);
            Assert.Contains("toast: Subscribe to at least one title", screen);
            Assert.Contains("started MainUserActivity", phone.Do("page 3", "tap chkfavorite 1", "page 4", "tap chkfavorite 2", "page 5", "tap btnRegisterFinish"));
            Assert.Contains("#username \"Anime News\"", phone.Screen);

            var login = new Configuration().GetUserLogin();
            var api = new APICall();
            // In the stored login, index 2 is the session id and index 3 the user id. The wizard
            // sets welcome to "1" and subscribes to the first trending anime.
            Assert.Equal("1", (await api.GetUserInfo(login[2], login[3])).data.welcome);
            string first = (await api.GetMangaAnimeByState(login[2], "1", "trending", "anime")).data[0].series_id;
            Assert.True((await api.GetMangaAnimeDetailInfo(login[2], first, "anime")).mangaAnimeInfoDetail.subscribed);
        }

        [Fact]
        public async Task SecondStartOpensTheFeed()
        {
            var phone = new Phone();
            // A welcomed account goes straight to MainUserActivity. A later Start reuses the
            // stored login and skips the splash.
            phone.LogIn(await Phone.Account());
            Assert.Contains("started MainUserActivity", phone.Screen);
            Assert.DoesNotContain("-- dialog", phone.Do("back"));
            var screen = phone.Start();
            Assert.Contains("== MainUserActivity", screen);
            Assert.DoesNotContain("Splash", screen);
        }
    }
}
