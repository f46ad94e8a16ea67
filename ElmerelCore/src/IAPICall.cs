/*
 * Declares the asynchronous contract for the remote API calls, where each method returns a Task of
 * a response model such as Feed, Status, Manga or Friends. Most methods take a session_id string;
 * login, SignUp and DeleteFeedComment are the only ones without it. Nearly every argument is a
 * string, including limits, years and timestamps, so formatting numbers is left to callers and
 * implementations.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;

namespace Elmerel.Core
{		
	public interface IAPICall
	{		
		Task<UserJsonObject> login(string username, string pass);
		Task<Feed> getFeed(string session_id);
		Task<SignUp> SignUp(string email, string username, string password);
		Task<Post> AddPost(string user_id, string message, string session_id);
		Task<Status> ShareFeed(string id_feed, string session_id); 
		/// <summary>
		/// status is the only bool argument in the interface; every other parameter is a string.
		/// </summary>
		Task<Status> FavoriteFeed(string id_feed, string session_id, bool status); 
		Task<Status> DeviceAssociate(string app, string deviceId, string session_id); 
		Task<Status> LogOut(string session_id);
		Task<Feed> GetMoreFeeds(string timestamp, string session_id);
		Task<FeedSingle> GetSingleFeed(string session_id, string feed_id);
		Task<Status> AddComment(string session_id, string feed_id, string comment);
        /// <summary>
        /// Unlike the other members it returns an unparsed string rather than a model, so callers
        /// must deserialize the result themselves.
        /// </summary>
        Task<string> Request(List<KeyValuePair<string, string>> data_post, string url, string message, string session_id, string type); 
		Task<NotificationCount> GetCountNotification(string session_id);
		Task<Notification> GetListNotifications(string session_id);
		Task<Status> DeleteFeed (string feed_id, string session_id);
		Task<Manga> GetListManga(string session_id, string user_id, string status);
		Task<Manga> GetListAnime(string session_id, string user_id, string status);
		Task<Feed> GetListFeedByUser(string session_id, string user_id);
		Task<Status> DeleteFeedComment(string comment_id, string feed_id, string user_id);
		Task<Friends> GetUserFriends(string session_id, string user_id);
		Task<Friends> GetUserFollowers(string session_id, string user_id);
		Task<Feed> GetFavoriteFeed(string session_id, string user_id);
		Task<Feed> GetMoreFeedsFavorites(string timestamp, string session_id, string user_id);
		Task<UserInfo> GetUserInfo(string session_id, string user_id);
		Task<Follow> FollowUser(string session_id, string user_id);
		Task<Follow> UnFollowUser(string session_id, string user_id);
		Task<Friends> AddFriend(string session_id, string user_id);
		Task<FriendsDelete> RemoveFriend(string session_id, string user_id);
		Task<Follow> AddFollow(string session_id, string user_id);
		Task<Follow> RemoveFollow(string session_id, string user_id);
		Task<MangaAnimeState> GetMangaAnimeByState (string session_id, string limit, string state, string section);
		/// <summary>
		/// GetAnimeBySeason puts limit last while GetMangaAnimeByState and GetMangaAnimeByOrder put
		/// it second, and all are strings, so swapped arguments compile silently; check the order
		/// when switching between these calls.
		/// </summary>
		Task<MangaAnimeState> GetAnimeBySeason (string session_id, string year, string season, string limit);
		Task<MangaAnimeState> GetMangaAnimeByOrder (string session_id, string limit, string state, string section);

	}             
} 
