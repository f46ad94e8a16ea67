/*
 * Reads the session id from the last UserLogin row of the local database. Only that column is
 * selected, and any failure, including an empty table, is rethrown.
 */
using System;
using System.IO;
using System.Linq;

namespace Elmerel
{
	public class UserManager
	{
		public UserManager()
		{
		}

		public string GetSessionId()
		{
			String dir = System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal);
			try{
				using (var db = new SQLite.SQLiteConnection(System.IO.Path.Combine(dir,@"elmerel_.db"))) {
					UserLogin l = db.Query<UserLogin> ("SELECT Session_id FROM UserLogin").Last();
					return l.Session_id;
				}
			}catch(Exception e){
				throw e;
			}
		}
	}
}
