/*
 * Models a social user response plus a UserSocialDetail profile record whose names, images,
 * privacy and banned fields are all strings.
 */
using System.Collections.Generic;

namespace Elmerel.Core
{
    public class UserSocial
    {
        public Status status { get; set; }
        /// <summary>
        /// Elements are Data, not UserSocialDetail, and the property binds to a JSON key named
        /// userSocialDetail.
        /// </summary>
        public List<Data> userSocialDetail { get; set; }
    }

	public class UserSocialDetail
	{
		public string user_id { get; set; }
		public string email { get; set; }
		public string firstname { get; set; }
		public string lastname { get; set; }
		public string displayname { get; set; }
		public string profile_privacy { get; set; }
		public string profile_image { get; set; }
		public string profile_remote_image { get; set; }
		public string profile_header { get; set; }
		public string profile_header_mobile { get; set; }
		public string banned { get; set; }
	}
}
