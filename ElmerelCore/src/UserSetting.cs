/*
 * Models user settings responses: UserSetting returns the email and feed preference flags in
 * UserSettingData, while StatusSetting carries only a status.
 */
namespace Elmerel.Core
{
    public class UserSettingData
    {
        /// <summary>
        /// Each preference is a string, not a bool, so compare its text value rather than casting,
        /// and keep each property name equal to its JSON key apart from case.
        /// </summary>
        public string account_sensitive_media { get; set; }
        public string email_comment_user { get; set; }
        public string email_follow_user { get; set; }
        public string email_friend_user { get; set; }
        public string email_important_anime_news_user { get; set; }
        public string email_new_anime_season_user { get; set; }
        public string email_new_anime_sequel_user { get; set; }
        public string email_newsletters { get; set; }
        public string email_series_episode_release_user { get; set; }
        public string email_site_news_user { get; set; }
        public string feed_follow_user { get; set; }
        public string feed_friend_user { get; set; }
        public string feed_new_anime_season_user { get; set; }
        public string feed_series_episode_release_user { get; set; }
        public string feed_series_universe_user { get; set; }

    }

    public class UserSetting
    {
        public Status status { get; set; }
        public UserSettingData data { get; set; }

    }

    public class StatusSetting
    {
        public Status status { get; set; }
    }
}
