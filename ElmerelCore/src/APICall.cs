/*
 * Wraps a remote HTTP API as async methods, one per endpoint, each returning a typed result
 * object. Every endpoint method builds a list of form fields that includes private_key under the
 * key auth. It joins the base held in URL with a fixed or caller-built path and hands both to
 * Request, which posts the fields form-encoded and returns the raw reply text. The endpoint method
 * then turns that text into its result type with Newtonsoft.Json. Any exception on that path,
 * network or parsing, is caught there and replaced by a fresh result whose status Type is "error".
 * No session is kept between calls, so callers pass session_id to every method except login and
 * SignUp.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Elmerel.Core
{
    /// <summary>
    /// Each call builds its own form list and its own HttpClient, so calls share nothing except the
    /// three string fields. No method here assigns those fields after construction, so concurrent
    /// calls on one instance do not interfere through them.
    /// </summary>
    public class APICall : IAPICall
    {

        private string public_key = "YOUR_PUBLIC_KEY";
        /// <summary>
        /// Sent as the auth form field by every endpoint method in this class. It goes in the form
        /// body, never in a header or in the URL.
        /// </summary>
        private string private_key = "YOUR_PRIVATE_KEY";
        /// <summary>
        /// Read once per instance from the ELMEREL_API_URL environment variable, with the literal
        /// used when the variable is unset. Paths are appended by plain concatenation with no
        /// separator, so the base must end with a slash: a base ending in v1/ plus login gives
        /// v1/login, while a base ending in v1 would give v1login. The ?? operator replaces only
        /// null, so a variable that reads back as an empty string is kept and every URL becomes a
        /// bare path.
        /// </summary>
        private string URL = Environment.GetEnvironmentVariable("ELMEREL_API_URL") ?? "https://api.service.example/v1/";

        /// <summary>
        /// Sends one request and returns the reply body as text, whatever the status code. A 404 or
        /// 500 reply has its body read and returned just like a 200, because nothing here checks
        /// IsSuccessStatusCode. method is compared case-sensitively with "GET", so "get", "PUT" or
        /// any other value takes the POST branch. Every endpoint method in this class leaves method
        /// at its default, so each of them posts.
        /// </summary>
        public async Task<string> Request(List<KeyValuePair<string, string>> data_post, string url, string message = "0", string session_id = "0", string method = "POST")
        {
            // Request catches nothing itself. A failed send, a timeout or an unreadable body
            // propagates to the caller. The client and its connections are released when the
            // reply has been read.
            using var httpClient = new HttpClient();
            HttpResponseMessage response;
            if (method == "GET")
            {
                
                // On the GET branch data_post is never read, so its fields are not sent and
                // nothing is added to a query string. Any parameters must already be in url.
                response = await httpClient.GetAsync(url);
            }
            else
            {
                // data_post must not be null on this branch, because Count is read before anything
                // else. Every endpoint method here passes at least the auth field, so the padding
                // below runs only when a caller passes an empty list.
                if (data_post.Count == 0)
                {

                    // Adds the pair empty=0 to the caller's own list, not to a copy. The list
                    // passed in therefore holds one more item after the call, and a POST from this
                    // method always carries at least one form field.
                    data_post.Add(new KeyValuePair<string, string>("empty", "0"));
                }
                // Encodes each pair as key=value, joined by & in list order. For example,
                // session_id=a followed by auth=k becomes session_id=a&auth=k. Duplicate keys are
                // all sent, and the body's media type is application/x-www-form-urlencoded.
                var content = new FormUrlEncodedContent(data_post);
                response = await httpClient.PostAsync(url, content);
            }

            // The body is read as text using the charset the reply declares. No JSON handling
            // happens here; each endpoint method deserializes the string into its own result type.
            var responseString = await response.Content.ReadAsStringAsync();
            return responseString;
                 
        }

        /*
         * Funtion to login
         * Parameter username string
         * Parameter pass string
         */
        public async Task<UserJsonObject> login(string username, string pass)
        {
            // Any exception, network or parsing, yields a new UserJsonObject whose status Type is
            // "error".
            try
            {
                // Sends three fields, username, password and auth, in that order. The password is
                // placed in the form body exactly as passed in; no hashing or trimming happens
                // here.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("username", username),
                    new KeyValuePair<string, string>("password", pass),
                    new KeyValuePair<string, string>("auth", private_key)
                };
                // The path is the base followed directly by login. No session_id is sent, because
                // none exists before this call returns.
                var response = await Request(data_post, URL + "login");
                // Text that is not valid JSON for UserJsonObject throws here and is handled by the
                // catch. JSON that parses but lacks some members still succeeds, and those members
                // are left at their defaults rather than causing an error.
                UserJsonObject data = JsonConvert.DeserializeObject<UserJsonObject>(response);
                return data;
            }
            catch (Exception ex)
            {
                // Only status is set on this path. Every other member keeps whatever the
                // UserJsonObject constructor gives it, so any reader of those members first checks
                // status.Type.
                UserJsonObject data = new UserJsonObject();
                data.status = new Status { Type = "error" };
                return data;
            }

        }

        /*
         * Funtion create new account in the application
         * Parameter email string
         * Parameter username string
         * Parameter password string
         */
        public async Task<SignUp> SignUp(string email, string username, string password)
        {
            // Follows the same steps as login, with email added. Like login, it takes no
            // session_id.
            try
            {
                // The form order is email, username, password, auth, and the encoded body keeps
                // that order. The values are sent as given, with no format check on email.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("email", email),
                    new KeyValuePair<string, string>("username", username),
                    new KeyValuePair<string, string>("password", password),
                    new KeyValuePair<string, string>("auth", private_key)
                    };
                var response = await Request(data_post, URL + "signup");
                // The reply is read into the SignUp result type. A body that parses but lacks
                // members gives a SignUp with those members unset, not an error.
                SignUp data = JsonConvert.DeserializeObject<SignUp>(response);
                return data;
            }
            catch (Exception ex)
            {
                // On failure only status is filled, so any account fields the caller reads stay at
                // their defaults.
                SignUp data = new SignUp();
                data.status = new Status { Type = "error" };
                return data;
            }

        }

        /* Funtion add post in fedd of the page
         * Parameter user_id string
         * Parameter message_post string
         * Parameter session_id string
         */
        public async Task<Post> AddPost(string user_id, string message_post, string session_id)
        {
            try
            {
                // The post text goes under the key message, alongside session_id and auth. The
                // text is sent unchanged, with no length or emptiness check.
                List <KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("message", message_post),
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key)
                };
                // Posts to add_feed, and the reply text is read as a Post.
                var response = await Request(data_post, URL + "add_feed");
                Post data = JsonConvert.DeserializeObject<Post>(response);
                return data;
            }
            catch (Exception ex)
            {
                // Failure yields a Post with only status set to Type "error".
                Post data = new Post();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /* Funtion get feed in the main page 
         * Parameter session_id string
         */
        public async Task<Feed> getFeed(string session_id)
        {
            // First page of the main feed. On failure data is set to an empty list as well as
            // status "error", so a caller can iterate data on this path without a null check.
            try
            {
                // No cursor or limit field is sent here. Later pages come from GetMoreFeeds, which
                // adds a timestamp to these same two fields.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key)
                };
                var response = await Request(data_post, URL + "get_feed");
                // Feed holds its status as a StatusFeed, not the Status type most results here
                // use. Error checks therefore read data.status.Type on a StatusFeed.
                Feed data = JsonConvert.DeserializeObject<Feed>(response);
                return data;
            }
            catch (Exception ex)
            {
                Feed data = new Feed();
                data.data = new List<DataFeed>();
                data.status = new StatusFeed { Type = "error" };
                return data;
            }
        }

        /* Funtion to add feed in share page
         * Parameter id_feed string
         * Parameter session_id string
         */
        public async Task<Status> ShareFeed(string id_feed, string session_id)
        {
            // Returns a bare Status rather than a wrapper with a status member. For that reason
            // the error path sets Type directly on the new object.
            try
            {
                // The id goes out under the key feed_id, whatever the parameter is called. The
                // form order is feed_id, session_id, auth.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("feed_id", id_feed),
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key)
                };
                // The endpoint is add_share, and its reply is read directly as a Status.
                var response = await Request(data_post, URL + "add_share");
                Status data = JsonConvert.DeserializeObject<Status>(response);
                return data;
            }
            catch (Exception ex)
            {
                // Failure returns a new Status with only Type set to "error".
                Status data = new Status();
                data.Type = "error";
                return data;
            }
        }

        /* Funtion to add feed in favorites page of the user 
         * Parameter id_feed string
         * Parameter session_id string
         * Parameter status bool
         */
        public async Task<Status> FavoriteFeed(string id_feed, string session_id, bool status)
        {
            try
            {
                // The string concatenation with status uses bool.ToString, which capitalises the
                // first letter. So true goes out as status=True and false as status=False.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("feed_id", id_feed  ),
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("status", ""+status),
                    new KeyValuePair<string, string>("auth", private_key)
                };
                // Both values of status go to the same endpoint, add_favorites. The status field,
                // not the path, carries the choice.
                var response = await Request(data_post, URL + "add_favorites");
                Status data = JsonConvert.DeserializeObject<Status>(response);
                return data;
            }
            catch (Exception ex)
            {
                // Any failure gives a Status with Type "error", whichever value of status was
                // requested.
                Status data = new Status();
                data.Type = "error";
                return data;
            }

        }

        /*
         * Funtion to Associate the device to the user for the notifications
         * Parameter app string
         * Parameter deviceId string
         * Parameter session_id string
         */
        public async Task<Status> DeviceAssociate(string app, string deviceId, string session_id)
        {
            try
            {
                // The key deviceId keeps the camel-case spelling of the parameter, unlike the
                // snake_case keys such as session_id used elsewhere. The app value is sent as
                // given.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("app", app),
                    new KeyValuePair<string, string>("deviceId", deviceId),
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key)
                };
                // Posts to device_associate with four fields, session_id among them. The server
                // pairs the device with the session, not with a user id sent from here.
                var response = await Request(data_post, URL + "device_associate");

                // The reply is read as a bare Status, the same way as ShareFeed and DeleteFeed.
                Status data = JsonConvert.DeserializeObject<Status>(response);
                return data;
            }
            catch (Exception ex)
            {
                Status data = new Status();
                data.Type = "error";
                return data;
            }

        }

        /*
         * Funtion to logOut of the appllication
         * Parameter session_id string
         */
        public async Task<Status> LogOut(string session_id)
        {
            try
            {
                // The class keeps no session state, so this call only tells the server about the
                // logout. Any session_id the caller holds is not touched here.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    };
                var response = await Request(data_post, URL + "log_out");
                // Success is whatever Type the server returns; this method does not look at it.
                Status data = JsonConvert.DeserializeObject<Status>(response);
                return data;
            }
            catch (Exception ex)
            {
                // A network failure and an unparsable reply look the same to the caller: both
                // produce Type "error".
                Status data = new Status();
                data.Type = "error";
                return data;
            }

        }

        /*
         * Funtion to get more Feed in the main page paginatino method
         * Parameter timestamp string
         * Parameter session_id string
         */
        public async Task<Feed> GetMoreFeeds(string timestamp , string session_id)
        {
            // Next page of the main feed. timestamp is forwarded unparsed as the cursor and is not
            // checked for format. The failure result matches getFeed, with an empty data list.
            try
            {
                // The form order is session_id, auth, timestamp. An empty timestamp is still sent,
                // as timestamp= with no value, because nothing here checks it.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                        new KeyValuePair<string, string>("session_id", session_id),
                        new KeyValuePair<string, string>("auth", private_key),
                        new KeyValuePair<string, string>("timestamp", timestamp),
                    };
                // The path is get_feed_limit. The reply uses the same Feed shape as getFeed, so
                // one reader serves both pages.
                var response = await Request(data_post, URL + "get_feed_limit");                
                Feed data = JsonConvert.DeserializeObject<Feed>(response);
                return data;
            }
            catch (Exception ex)
            {
                Feed data = new Feed();
                data.data = new List<DataFeed>();
                data.status = new StatusFeed { Type = "error" };
                return data;
            }

        }

        /*
         * Funtion to get more Feed favorites paginatino method
         * Parameter timestamp string
         * Parameter session_id string
         * Parameter user_id string
         */
        public async Task<Feed> GetMoreFeedsFavorites(string timestamp, string session_id, string user_id)
        {
            // Pages through the favourites of user_id from a timestamp cursor. The first page of
            // favourites comes from GetFavoriteFeed, which sends no timestamp.
            try
            {
                // Four fields go out, user_id, timestamp, session_id and auth, in that order. The
                // order of this method's parameters differs: timestamp, session_id, user_id.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("user_id", user_id),
                    new KeyValuePair<string, string>("timestamp", timestamp),
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),                   
                };
                // Posts to get_favorite_limit, and the reply is read as a Feed, like the other
                // feed pages.
                var response = await Request(data_post, URL + "get_favorite_limit");
                Feed data = JsonConvert.DeserializeObject<Feed>(response);
                return data;
            }
            catch (Exception ex)
            {
                // Failure sets an empty data list as well as the error status, so looping over
                // data yields nothing on this path.
                Feed data = new Feed();
                data.data = new List<DataFeed>();
                data.status = new StatusFeed { Type = "error" };
                return data;
            }

        }

        /*
         * Funtion to get a specific feed
         * Parameter session_id string
         * Parameter feed_id string
         */
        public async Task<FeedSingle> GetSingleFeed(string session_id, string feed_id)
        {
            try
            {
                // One feed is fetched by feed_id, with session_id and auth sent alongside it.
                var data_post = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("feed_id", feed_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    };
                var response = await Request(data_post, URL + "get_single_feed");
                // FeedSingle also carries its status as a StatusFeed rather than a Status.
                FeedSingle data = JsonConvert.DeserializeObject<FeedSingle>(response);
                return data;
            }
            catch (Exception ex)
            {
                // Unlike the list-returning feed methods, no data member is set on failure, so the
                // single feed body keeps its default.
                FeedSingle data = new FeedSingle();
                data.status = new StatusFeed { Type = "error" };
                return data;
            }
        }
        

        /*
         * Funtion to get the comments of a specific Feed of the system
         * Parameter session_id string
         * Parameter feed_id string
         */
        public async Task<ListComments> GetFeedComments(string session_id, string feed_id)
        {
            // Comments are fetched for one feed_id. Failure yields ListComments with Status
            // "error" and, as with the feed calls, an empty data list.
            try
            {
                // Sends session_id, feed_id and auth. Comments are asked for by feed only; no
                // paging field is sent.
                List<KeyValuePair <string, string >> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("feed_id", feed_id),
                    new KeyValuePair<string, string>("auth", private_key),
                };
                var response = await Request(data_post, URL + "list_comments");
                // ListComments holds a plain Status, not the StatusFeed that the feed results use,
                // even though it belongs to a feed.
                ListComments data = JsonConvert.DeserializeObject<ListComments>(response);
                return data;
            }
            catch (Exception ex)
            {
                ListComments data = new ListComments();
                data.data = new List<CommentObject>();
                data.status = new Status { Type = "error" };
                return data;
            }
        }
        
        /*
         * Funtion add a comment in a specific Feed
         * Parameter session_id string
         * Parameter feed_id string
         * Parameter comment string
         */
        public async Task<Status> AddComment(string session_id, string feed_id, string comment)
        {
            try
            {
                // The comment text goes under the key message_post, while AddPost sends its text
                // under message. Code that builds either form has to keep the key its endpoint
                // expects.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("feed_id", feed_id),
                    new KeyValuePair<string, string>("message_post", comment),
                    new KeyValuePair<string, string>("auth", private_key),
                };
                // Posts to add_comment. The reply is a bare Status, so no id of the new comment is
                // read back here.
                var response = await Request(data_post, URL + "add_comment");
                Status data = JsonConvert.DeserializeObject<Status>(response);
                return data;
            }
            catch (Exception ex)
            {
                Status data = new Status();
                data.Type = "error";
                return data;
            }
        }

        /*
         * Funtion to get the count of notification unviewed of the user
         * Parameter session_id stirng
         */
        public async Task<NotificationCount> GetCountNotification(string session_id)
        {
            // Only session_id and auth are sent; the count is for the user behind that session.
            try
            {
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                };
                var response = await Request(data_post, URL + "get_count_notifications");
                // NotificationCount names its status member Status with a capital S. Both this
                // error path and any reader use data.Status, not data.status.
                NotificationCount data = JsonConvert.DeserializeObject<NotificationCount>(response);
                return data;
            }
            catch (Exception ex)
            {
                NotificationCount data = new NotificationCount();
                // The count member is not set on failure, so it keeps whatever default
                // NotificationCount gives it.
                data.Status = new Status { Type = "error" };
                return data;
            }

        }

        /*
         * Funtion to get the notifications of the user
         * Parameter session_id stirng
         */
        public async Task<Notification> GetListNotifications(string session_id)
        {
            try
            {
                // Sends the same two fields as GetCountNotification but to a different path.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                };
                var response = await Request(data_post, URL + "get_notifications");
                // Notification also uses the capitalised Status member, matching NotificationCount
                // rather than the lowercase status of most results here.
                Notification data = JsonConvert.DeserializeObject<Notification>(response);
                return data;
            }
            catch (Exception ex)
            {
                Notification data = new Notification();
                // Failure sets only Status, so the list of notifications inside the result stays
                // at its default.
                data.Status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to delete a specific feed of the user
         * Parameter feed_id string
         * Parameter session_id string
         */
        public async Task<Status> DeleteFeed(string feed_id, string session_id)
        {
            try
            {
                // Sends feed_id, session_id and auth. The feed to delete is named only by feed_id;
                // which user may delete it is left to the server.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("feed_id", feed_id),
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                };
                // Posts to delete_feed, and the reply is read as a bare Status.
                var response = await Request(data_post, URL + "delete_feed");
                Status data = JsonConvert.DeserializeObject<Status>(response);
                return data;
            }
            catch (Exception ex)
            {
                Status data = new Status();
                data.Type = "error";
                return data;
            }
        }

        /*
         * Funtion to get the Manga list of the user specific status
         * Parameter session_id string
         * Parameter user_id string
         * Parameter status string
         */
        public async Task<Manga> GetListManga(string session_id, string user_id, string status)
        {
            try
            {
                // The status parameter goes out under the key state. Its value is passed through
                // unchecked, so any string reaches the server.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string, string>("user_id", user_id),
                    new KeyValuePair<string, string>("state", status)
                };
                // Posts to get_list_manga_anime, and the reply is read as the Manga type.
                var response = await Request(data_post, URL + "get_list_manga_anime");
                Manga data = JsonConvert.DeserializeObject<Manga>(response);
                return data;
            }
            catch (Exception ex)
            {
                // Failure sets only status, so the list inside the Manga result keeps its default.
                Manga data = new Manga();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to get the Anime list of the user specific status
         * Parameter session_id string
         * Parameter user_id string
         * Parameter status string
         */
        public async Task<Manga> GetListAnime(string session_id, string user_id, string status)
        {
            try
            {
                // Sends the same four fields as GetListManga, with status under the key state.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string, string>("user_id", user_id),
                    new KeyValuePair<string, string>("state", status)
                };
                // Only the path differs from GetListManga; the reply is still read as the Manga
                // type.
                var response = await Request(data_post, URL + "get_list_anime_anime");
                Manga data = JsonConvert.DeserializeObject<Manga>(response);
                return data;
            }
            catch (Exception ex)
            {
                // The failure result is a Manga with status "error", the same as in GetListManga.
                Manga data = new Manga();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to get the post of a specific user
         * Parameter session_id string
         * Parameter user_id string
         */
        public async Task<Feed> GetListFeedByUser(string session_id, string user_id)
        {
            try
            {
                // Fetches the posts of user_id; session_id identifies the viewer, not the author.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("user_id",user_id),

                };
                // Posts to get_feed_user. The later pages come from GetMoreListFeedByUser with a
                // timestamp added.
                var response = await Request(data_post, URL + "get_feed_user");
                Feed data = JsonConvert.DeserializeObject<Feed>(response);
                return data;
            }
            catch (Exception ex)
            {
                // Sets an empty data list along with a StatusFeed error, matching getFeed.
                Feed data = new Feed();
                data.data = new List<DataFeed>();
                data.status = new StatusFeed { Type = "error" };
                return data;
            }

        }

        /*
         * Funtion to get the post of a specific user with a pagination system
         * Parameter session_id string
         * Parameter user_id string
         * Parameter timestamp string
         */
        public async Task<Feed> GetMoreListFeedByUser(string session_id, string user_id, string timestamp)
        {
            // Parameter order is session_id, user_id, timestamp. The failure result carries an
            // empty data list like the other feed queries.
            try
            {
                // Sends session_id, auth, user_id and timestamp. The timestamp is passed on as
                // given.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("user_id",user_id),
                    new KeyValuePair<string,string>("timestamp",timestamp),

                };
                // Posts to get_feed_user_limit, and the reply is read as a Feed.
                var response = await Request(data_post, URL + "get_feed_user_limit");
                Feed data = JsonConvert.DeserializeObject<Feed>(response);
                return data;
            }
            catch (Exception e)
            {
                Feed data = new Feed();
                data.data = new List<DataFeed>();
                data.status = new StatusFeed { Type = "error" };
                return data;
            }

        }
        
        /*
         * Funtion to delete a comment in specific feed
         * Parameter comment_id string
         * Parameter feed_id string
         * Parameter session_id string
         */
        public async Task<Status> DeleteFeedComment(string comment_id, string feed_id, string session_id)
        {
            try
            {
                // The parameter order is comment_id, feed_id, session_id, while the form order is
                // feed_id, comment_id, session_id, auth. Callers must pass comment_id first, or
                // the two ids are sent under each other's keys.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("feed_id", feed_id),
                    new KeyValuePair<string, string>("comment_id", comment_id),
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                };
                // Posts to delete_feed_comment, and the reply is read as a bare Status.
                var response = await Request(data_post, URL + "delete_feed_comment");
                Status data = JsonConvert.DeserializeObject<Status>(response);
                return data;
            }
            catch (Exception ex)
            {
                Status data = new Status();
                data.Type = "error";
                return data;
            }
        }

        /*
         * Funtion to get the friends of a specific user
         * Parameter session_id string
         * Parameter user_id string
         */
        public async Task<Friends> GetUserFriends(string session_id, string user_id)
        {
            try
            {
                // Sends session_id, auth and user_id. The list asked for is that of user_id, which
                // need not be the session's own user.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("user_id",user_id),
                };
                // Posts to get_friends, and the reply is read as Friends.
                var response = await Request(data_post, URL + "get_friends");
                Friends data = JsonConvert.DeserializeObject<Friends>(response);
                return data;
            }
            catch (Exception ex)
            {
                Friends data = new Friends();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to get the followers of a specific user
         * Parameter session_id string
         * Parameter user_id string
         */
        public async Task<Friends> GetUserFollowers(string session_id, string user_id)
        {
            try
            {
                // Sends the same fields as GetUserFriends.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("user_id",user_id),

                };
                // Only the path differs from GetUserFriends, and the reply is still read as the
                // Friends type.
                var response = await Request(data_post, URL + "get_followers");
                Friends data = JsonConvert.DeserializeObject<Friends>(response);
                return data;
            }
            catch (Exception ex)
            {
                // Failure yields a Friends result with status Type "error" and nothing else set.
                Friends data = new Friends();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to get favorite feed a specific user
         * Parameter session_id string
         * Parameter user_id string
         */
        public async Task<Feed> GetFavoriteFeed(string session_id, string user_id)
        {
            // Favourites of user_id. Failure returns an empty data list with Status "error", like
            // the other feed queries.
            try
            {
                // Sends session_id, auth and user_id, with no timestamp. The next pages come from
                // GetMoreFeedsFavorites.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("user_id",user_id),
                };
                // Posts to get_favorite, and the reply is read as a Feed.
                var response = await Request(data_post, URL + "get_favorite");
                Feed data = JsonConvert.DeserializeObject<Feed>(response);
                return data;
            }
            catch (Exception ex)
            {
                Feed data = new Feed();
                data.data = new List<DataFeed>();
                data.status = new StatusFeed { Type = "error" };
                return data;
            }

        }

        /*
         * Funtion to get Info foo the user in the system
         * Parameter session_id string
         * Parameter user_id string
         */
        public async Task<UserInfo> GetUserInfo(string session_id, string user_id)
        {
            try
            {
                // Sends session_id, auth and user_id to ask for the profile of user_id.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("user_id",user_id),
                };
                var response = await Request(data_post, URL + "get_user_info");
                // A body missing some profile members still parses, and those members stay unset
                // in UserInfo.
                UserInfo data = JsonConvert.DeserializeObject<UserInfo>(response);
                return data;
            }
            catch (Exception ex)
            {
                // Only status is filled on failure; the profile members keep their defaults.
                UserInfo data = new UserInfo();
                data.status = new Status { Type = "error" };
                return data;
            }

        }

        /*
         * Funtion to follow a specific user
         * Parameter session_id string
         * Parameter user_id string
         */
        public async Task<Follow> FollowUser(string session_id, string user_id)
        {
            try
            {
                // Sends session_id, auth and user_id. The other follow methods send the same three
                // fields and differ only in path.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("user_id",user_id),

                };
                // Posts to the follow path, and the reply is read as Follow.
                var response = await Request(data_post, URL + "follow");
                Follow data = JsonConvert.DeserializeObject<Follow>(response);
                return data;
            }
            catch (Exception ex)
            {
                Follow data = new Follow();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to unFollow a specific user
         * Parameter session_id string
         * Parameter user_id string
         */
        public async Task<Follow> UnFollowUser(string session_id, string user_id)
        {
            try
            {
                // Sends the same fields as FollowUser.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("user_id",user_id),

                };
                // Posts to unfollow, a separate path from remove_follow, which RemoveFollow uses.
                var response = await Request(data_post, URL + "unfollow");
                Follow data = JsonConvert.DeserializeObject<Follow>(response);
                return data;
            }
            catch (Exception ex)
            {
                // Failure yields a Follow result with only status set.
                Follow data = new Follow();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to add friend of the user
         * Parameter session_id string
         * Parameter user_id string
         */
        public async Task<Friends> AddFriend(string session_id, string user_id)
        {
            try
            {
                // Sends session_id, auth and user_id, naming the user to add as a friend.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("user_id",user_id),

                };
                // Posts to add_friend. The reply is read as Friends, the same type that
                // GetUserFriends returns.
                var response = await Request(data_post, URL + "add_friend");
                Friends data = JsonConvert.DeserializeObject<Friends>(response);
                return data;
            }
            catch (Exception ex)
            {
                Friends data = new Friends();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to remove a friend of the user
         * Parameter session_id string
         * Parameter user_id string
         */
        public async Task<FriendsDelete> RemoveFriend(string session_id, string user_id)
        {
            try
            {
                // Sends the same three fields as AddFriend.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("user_id",user_id),

                };
                // The removal reply is read as FriendsDelete, a different type from the Friends
                // that AddFriend returns.
                var response = await Request(data_post, URL + "remove_friend");
                FriendsDelete data = JsonConvert.DeserializeObject<FriendsDelete>(response);
                return data;
            }
            catch (Exception ex)
            {
                // On failure only status is set on the new FriendsDelete.
                FriendsDelete data = new FriendsDelete();
                data.status = new Status { Type = "error" };
                return data;
            }

        }

        /*
         * Funtion add a new follow to the database
         * Parameter session_id string
         * Parameter user_id string
         */
        public async Task<Follow> AddFollow(string session_id, string user_id)
        {
            try
            {
                // Sends the same three fields as FollowUser.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("user_id",user_id),

                };
                // Posts to add_follow, a separate path from follow, which FollowUser uses.
                var response = await Request(data_post, URL + "add_follow");
                Follow data = JsonConvert.DeserializeObject<Follow>(response);
                return data;
            }
            catch (Exception ex)
            {
                Follow data = new Follow();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to remove a follow of the database
         * Parameter session_id string
         * Parameter user_id string
         */
        public async Task<Follow> RemoveFollow(string session_id, string user_id)
        {
            try
            {
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("user_id",user_id),

                };
                // Posts to remove_follow, and the reply is read as Follow.
                var response = await Request(data_post, URL + "remove_follow");
                Follow data = JsonConvert.DeserializeObject<Follow>(response);
                return data;
            }
            catch (Exception ex)
            {
                // Failure gives a Follow result with status Type "error".
                Follow data = new Follow();
                data.status = new Status { Type = "error" };
                return data;
            }

        }

        /*
         * Funtion to get a Manga or Anime by status state
         * Parameter session_id string
         * Parameter limit string
         * Parameter state string
         * Parameter section string
         */
        public async Task<MangaAnimeState> GetMangaAnimeByState(string session_id, string limit, string state, string section)
        {
            try
            {
                // limit and state are sent as strings, so any numeric check on limit happens on
                // the server, not here.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("limit",limit),
                    new KeyValuePair<string,string>("state",state),
                };

                // section is concatenated into the path without escaping. For example, section
                // anime gives the base plus anime/state. A section that contains a slash adds path
                // levels: a/b gives a/b/state.
                var response = await Request(data_post, URL + section + "/state");
                MangaAnimeState data = JsonConvert.DeserializeObject<MangaAnimeState>(response);
                return data;
            }
            catch (Exception ex)
            {
                // Failure yields a MangaAnimeState with only status set.
                MangaAnimeState data = new MangaAnimeState();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to get Anime of the season
         * Parameter session_id string
         * Parameter year string
         * Parameter season string
         * Parameter limit string
         */
        public async Task<MangaAnimeState> GetAnimeBySeason(string session_id, string year, string season, string limit)
        {
            try
            {
                // Sends year, season and limit, all as strings. GetMangaBySeason sends no limit.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("year",year),
                    new KeyValuePair<string,string>("season",season),
                    new KeyValuePair<string,string>("limit",limit)
                };        
                // The path is fixed at anime/season rather than built from a section. It is the
                // same path GetSeasonsIndex builds for section anime, but with different form
                // fields and a different reply type.
                var response = await Request(data_post, URL + "anime/season");
                MangaAnimeState data = JsonConvert.DeserializeObject<MangaAnimeState>(response);
                return data;
            }
            catch (Exception ex)
            {
                MangaAnimeState data = new MangaAnimeState();
                data.status = new Status { Type = "error" };
                return data;
            }

        }

        /*
         * Funtion to get Manga of the season
         * Parameter session_id string
         * Parameter year string
         * Parameter season string
         */
        public async Task<MangaAnimeState> GetMangaBySeason(string session_id, string year, string season)
        {
            try
            {
                // Sends year and season only; this call has no limit field.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("year",year),
                    new KeyValuePair<string,string>("season",season),
                };
                // The path is fixed at manga/season, and the reply is read as MangaAnimeState,
                // like the anime call.
                var response = await Request(data_post, URL + "manga/season");
                MangaAnimeState data = JsonConvert.DeserializeObject<MangaAnimeState>(response);
                return data;
            }
            catch (Exception ex)
            {
                MangaAnimeState data = new MangaAnimeState();
                data.status = new Status { Type = "error" };
                return data;
            }

        }

        /* Funtion to get Manga or Anime by order parameter
         * Parameter session_id string
         * Parameter limit string
         * Parameter order string
         * Parameter section string
         */
        public async Task<MangaAnimeState> GetMangaAnimeByOrder(string session_id, string limit, string order, string section)
        {
            try
            {
                // order replaces the state field used by GetMangaAnimeByState; limit is sent in
                // both.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("limit",limit),
                    new KeyValuePair<string,string>("order",order),
                };
                // Builds section plus /list. For example, section manga gives the base plus
                // manga/list.
                var response = await Request(data_post, URL + section + "/list");
                MangaAnimeState data = JsonConvert.DeserializeObject<MangaAnimeState>(response);
                return data;
            }
            catch (Exception ex)
            {
                MangaAnimeState data = new MangaAnimeState();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to get Manga or Anime by status with pagination system
         * Parameter session_id string
         * Parameter limit string
         * Parameter state string
         * Parameter section string
         * Parameter page string
         */
        public async Task<MangaAnimeState> GetMangaAnimeStatusPagination(string session_id, string limit, string state, string section, string page)
        {
            try
            {
                // The form carries limit and state, while the page number travels only in the
                // path.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("limit",limit),
                    new KeyValuePair<string,string>("state",state),
                };

                // page is appended unescaped. For example, section manga and page 3 give
                // manga/state/page/3. An empty page leaves a trailing slash: manga/state/page/.
                var response = await Request(data_post, URL + section + "/state/page/" + page);
                MangaAnimeState data = JsonConvert.DeserializeObject<MangaAnimeState>(response);
                return data;
            }
            catch (Exception e)
            {
                // Failure yields a MangaAnimeState with status "error", the same as the unpaged
                // call.
                MangaAnimeState data = new MangaAnimeState();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to get Manga or Anime by order parameter with a pagination system
         * Parameter session_id string
         * Parameter limit string
         * Parameter order string
         * Parameter section string
         * Parameter page string
         */
        public async Task<MangaAnimeState> GetMangaAnimeOrderPagination(string session_id, string limit, string order, string section, string page)
        {
            try
            {
                // Sends the same fields as GetMangaAnimeByOrder. The page number is not a form
                // field.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("limit",limit),
                    new KeyValuePair<string,string>("order",order),
                };
                // Builds section plus /list/page/ plus page. For example, section anime and page 2
                // give anime/list/page/2.
                var response = await Request(data_post, URL + section + "/list/page/" + page);
                MangaAnimeState data = JsonConvert.DeserializeObject<MangaAnimeState>(response);
                return data;
            }
            catch (Exception ex)
            {
                MangaAnimeState data = new MangaAnimeState();
                data.status = new Status { Type = "error" };
                return data;
            }
        }


        /*
         * Funtion to get Manga and Anime by alphabet index
         * Parameter session_id string
         * Parameter limit string
         * Parameter section string
         */
        public async Task<MangaAnimeAlphabet> GetmangaAnimeByAlphabet(string session_id, string limit, string section)
        {
            try
            {
                // Only limit is sent besides session_id and auth. The letter or range is not a
                // field here.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("limit",limit),
                };

                // Builds section plus /title, and the reply is read as MangaAnimeAlphabet rather
                // than MangaAnimeState.
                var response = await Request(data_post, URL + section + "/title");
                MangaAnimeAlphabet data = JsonConvert.DeserializeObject<MangaAnimeAlphabet>(response);
                return data;
            }
            catch (Exception ex)
            {
                MangaAnimeAlphabet data = new MangaAnimeAlphabet();
                data.status = new Status { Type = "error" };
                return data;
            }
        }


        /*
         * Funtion to get Manga and Anime by alphabet index with ,pagination system
         * Parameter session_id string
         * Parameter limit string
         * Parameter section string
         * Parameter page string
         */
        public async Task<MangaAnimeAlphabet> GetMangaAnimeAlphabetPagination(string session_id, string limit, string section, string page)
        {
            try
            {
                // Sends the same fields as GetmangaAnimeByAlphabet.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("limit",limit),
                };
                // Builds section plus /title/page/ plus page. For example, section manga and page
                // 4 give manga/title/page/4.
                var response = await Request(data_post, URL + section + "/title/page/" + page);
                MangaAnimeAlphabet data = JsonConvert.DeserializeObject<MangaAnimeAlphabet>(response);
                return data;
            }
            catch (Exception ex)
            {
                // Failure yields a MangaAnimeAlphabet with only status set.
                MangaAnimeAlphabet data = new MangaAnimeAlphabet();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to get the seasons lista by Anime or Manga
         * Parameter session_id string
         * Parameter section string
         */
        public async Task<Seasons> GetSeasonsIndex(string session_id, string section)
        {
            try
            {
                // Only session_id and auth are sent; the section in the path selects the list.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                };

                // Builds section plus /season, and the reply is read as Seasons.
                var response = await Request(data_post, URL + section + "/season");
                Seasons data = JsonConvert.DeserializeObject<Seasons>(response);
                return data;
            }
            catch (Exception ex)
            {
                Seasons data = new Seasons();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to get the detail of a season by Anime or Manga
         * Parameter session_id string
         * Parameter section string
         * Parameter season string
         * Parameter year string
         */
        public async Task<MangaAnimeState> GetSeasonsDetail(string session_id, string section, string season, string year)
        {
            try
            {
                // The parameter order is section, season, year, while the form order is season,
                // year. Callers must pass season before year.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string,string>("season",season),
                    new KeyValuePair<string,string>("year",year)
                };
                // Builds section plus /season/detail, and the reply is read as MangaAnimeState.
                var response = await Request(data_post, URL + section + "/season/detail");
                MangaAnimeState data = JsonConvert.DeserializeObject<MangaAnimeState>(response);
                return data;
            }
            catch (Exception ex)
            {
                MangaAnimeState data = new MangaAnimeState();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to get the chart or category list for Anime or Manga
         * Parameter session_id string
         * Parameter section string
         */
        public async Task<Chart> GetChartMangaAnime(string session_id, string section)
        {
            try
            {
                // Only session_id and auth are sent; section chooses the chart.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key)
                };
                // Builds section plus /chart, and the reply is read as Chart.
                var response = await Request(data_post, URL + section + "/chart");
                Chart data = JsonConvert.DeserializeObject<Chart>(response);
                return data;
            }
            catch (Exception ex)
            {
                Chart data = new Chart();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to get the news bots a new user can follow
         * Parameter session_id string
         */
        public async Task<FeedNews> GetBots(string session_id)
        {
            try
            {
                // Only session_id and auth are sent.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),

                };
                // Posts to get_bots. The reply is read as FeedNews, not as a Users list.
                var response = await Request(data_post, URL + "get_bots");
                FeedNews data = JsonConvert.DeserializeObject<FeedNews>(response);
                return data;
            }
            catch (Exception ex)
            {
                FeedNews data = new FeedNews();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to get the users with the most karma
         * Parameter session_id string
         */
        public async Task<Users> GetUsersByKarma(string session_id)
        {
            try
            {
                // Only session_id and auth are sent; no limit or page is passed.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),

                };
                // Posts to get_users_karma, and the reply is read as Users.
                var response = await Request(data_post, URL + "get_users_karma");
                Users data = JsonConvert.DeserializeObject<Users>(response);
                return data;
            }
            catch (Exception ex)
            {
                Users data = new Users();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to import the list of the user from another site
         * Parameter session_id string
         * Parameter user_id string
         * Parameter username string
         * Parameter site string
         */
        public async Task<GeneralStatus> ImportList(string session_id, string user_id, string username, string site)
        {
            try
            {
                // username and site are sent as given. site is not checked against any list here,
                // so an unknown site reaches the server unchanged.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string, string>("user_id", user_id),
                    new KeyValuePair<string, string>("username", username),
                    new KeyValuePair<string, string>("site", site),
                };
                // Posts to import_list, and the reply is read as GeneralStatus.
                var response = await Request(data_post, URL + "import_list");
                GeneralStatus data = JsonConvert.DeserializeObject<GeneralStatus>(response);
                return data;
            }
            catch (Exception ex)
            {
                GeneralStatus data = new GeneralStatus();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to mark the first-run wizard of the user as done
         * Parameter user_id string
         * Parameter session_id string
         */
        public async Task<GeneralStatus> UpdateWelcome(string user_id, string session_id)
        {
            try
            {
                // The parameter order is user_id, session_id, while the form sends session_id
                // first. Callers must pass user_id first.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string, string>("user_id", user_id),
                };
                // Posts to update_welcome, and the reply is read as GeneralStatus.
                var response = await Request(data_post, URL + "update_welcome");
                GeneralStatus data = JsonConvert.DeserializeObject<GeneralStatus>(response);
                return data;
            }
            catch (Exception ex)
            {
                GeneralStatus data = new GeneralStatus();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to get the about us text
         * Parameter session_id string
         */
        public async Task<AboutUs> GetAboutUsInfo(string session_id)
        {
            try
            {
                // Only session_id and auth are sent.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),

                };
                // Posts to about_us, and the reply is read as AboutUs.
                var response = await Request(data_post, URL + "about_us");
                AboutUs data = JsonConvert.DeserializeObject<AboutUs>(response);
                return data;
            }
            catch (Exception ex)
            {
                AboutUs data = new AboutUs();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to get the detail of a Manga or Anime
         * Parameter session_id string
         * Parameter serie_id string
         * Parameter section string
         */
        public async Task<MangaAnimeInfo> GetMangaAnimeDetailInfo(string session_id, string serie_id, string section)
        {
            try
            {
                // serie_id is sent under the key series_id, the same key used by the subscribe and
                // list methods below.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string, string>("series_id", serie_id),
                };
                // Builds section plus /detail. For example, section anime gives anime/detail.
                var response = await Request(data_post, URL + section + "/detail");
                MangaAnimeInfo data = JsonConvert.DeserializeObject<MangaAnimeInfo>(response);
                return data;
            }
            catch (Exception ex)
            {
                MangaAnimeInfo data = new MangaAnimeInfo();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to subscribe the user to a Manga or Anime
         * Parameter session_id string
         * Parameter section string
         * Parameter series_id string
         */
        public async Task<GeneralStatus> SerieSuscribe(string session_id, string section, string series_id)
        {
            try
            {
                // Sends session_id, auth and series_id; section picks the path.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string, string>("series_id", series_id),
                };
                // Builds section plus /subscribe, and the reply is read as GeneralStatus.
                var response = await Request(data_post, URL + section + "/subscribe");
                GeneralStatus data = JsonConvert.DeserializeObject<GeneralStatus>(response);
                return data;
            }
            catch (Exception ex)
            {
                GeneralStatus data = new GeneralStatus();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to unsubscribe the user of a Manga or Anime
         * Parameter session_id string
         * Parameter section string
         * Parameter series_id string
         */
        public async Task<GeneralStatus> SerieUnsuscribe(string session_id, string section, string series_id)
        {
            try
            {
                // Sends the same fields as SerieSuscribe.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string, string>("series_id", series_id),
                };
                // Builds section plus /unsubscribe; the fields sent are the same as for
                // subscribing.
                var response = await Request(data_post, URL + section + "/unsubscribe");
                GeneralStatus data = JsonConvert.DeserializeObject<GeneralStatus>(response);
                return data;
            }
            catch (Exception ex)
            {
                GeneralStatus data = new GeneralStatus();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to add or update a Manga or Anime in the list of the user
         * Parameter session_id string
         * Parameter section string
         * Parameter series_id string
         * Parameter status string
         * Parameter episodes string
         */
        public async Task<GeneralStatus> AddToList(string session_id, string section, string series_id, string status, string episodes)
        {
            try
            {
                // status goes out under the key state, and episodes is sent as a string with no
                // numeric check: episodes 12 is sent as episodes=12. One path serves both adding
                // and updating.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string, string>("series_id", series_id),
                    new KeyValuePair<string, string>("state", status),
                    new KeyValuePair<string, string>("episodes", episodes),
                };
                // Builds section plus /user_list, and the reply is read as GeneralStatus.
                var response = await Request(data_post, URL + section + "/user_list");
                GeneralStatus data = JsonConvert.DeserializeObject<GeneralStatus>(response);
                return data;
            }
            catch (Exception ex)
            {
                GeneralStatus data = new GeneralStatus();
                data.status = new Status { Type = "error" };
                return data;
            }
        }

        /*
         * Funtion to get the reviews of a Manga or Anime
         * Parameter session_id string
         * Parameter section string
         * Parameter series_id string
         */
        public async Task<Review> GetReviews(string session_id, string section, string series_id)
        {
            try
            {
                // Sends session_id, auth and series_id; no paging field is sent.
                List<KeyValuePair<string, string>> data_post = new List<KeyValuePair<string, string>>() {
                    new KeyValuePair<string, string>("session_id", session_id),
                    new KeyValuePair<string, string>("auth", private_key),
                    new KeyValuePair<string, string>("series_id", series_id),
                };
                // Builds section plus /reviews, and the reply is read as Review.
                var response = await Request(data_post, URL + section + "/reviews");
                Review data = JsonConvert.DeserializeObject<Review>(response);
                return data;
            }
            catch (Exception ex)
            {
                // On failure only status is set, so the reviews inside the result keep their
                // defaults.
                Review data = new Review();
                data.status = new Status { Type = "error" };
                return data;
            }
        }
    }
}
