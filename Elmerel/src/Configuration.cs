/*
 * Keeps the signed-in user's login, the splash flag and the chosen language in a local SQLite file
 * in the personal folder, and clears the login on logout. Each method opens its own connection to
 * that file and closes it before returning, so no connection is shared between calls. Saves append
 * rows, and readers take the last row of a table, so the newest insert wins. The login and
 * language readers first run the existence check and return empty values when the file or the rows
 * are missing.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Linq;
using Android.Database;
using Gcm.Client;
using Elmerel.Core;
using Android.App;
using Android.Content;
using Xamarin.Auth;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using Auth.SocialLogin;

namespace Elmerel
{
	public class Configuration
	{
		/// <summary>
		/// Combined with db to give the full SQLite file path that every instance method opens.
		/// </summary>
		private string folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
		private APICall api = new APICall ();
		/// <summary>
		/// The static methods below spell out the same file name themselves, so a change here must
		/// be made there too.
		/// </summary>
		private string db = "elmerel_.db";

		public Configuration()
		{
		}

		public void SaveLogin(string user,string pass,string session_id,string user_id,string email,string profile_img,string header_img)
		{
			using (SQLite.SQLiteConnection db = new SQLite.SQLiteConnection(System.IO.Path.Combine(folder,this.db)))
			{
				try
				{
					// Creating the table is needed for the first save; each call then inserts
					// another row rather than replacing one, and readers take the newest through
					// Last().
					db.CreateTable<UserLogin>();

					UserLogin userLogin = new UserLogin ();
					userLogin.User = user;
					// The session id stands for the login, so the password itself is not kept on the device.
					userLogin.Pass = string.Empty;
					userLogin.Session_id = session_id;
					userLogin.User_id = user_id;
					userLogin.Email = email;
					userLogin.User_Img = profile_img;
					userLogin.Header_Img = header_img;
					db.Insert(userLogin);
				}
				catch(Exception e)
				{
					throw e;
				}
			}
		}

		/// <summary>
		/// Returns false when the file is missing or querying UserLogin raises SQLException;
		/// otherwise true, including when the table holds no rows, because result starts as true.
		/// </summary>
		public bool ExistDataBaseElmerel()
		{
			bool result = true;
			if (File.Exists(System.IO.Path.Combine(folder,db)))
			{
				using (SQLite.SQLiteConnection DB = new SQLite.SQLiteConnection(System.IO.Path.Combine(folder,db)))
				{
					try
					{
						SQLite.TableQuery <UserLogin> conf = DB.Table<UserLogin>();
						if(conf.Count()>0 )
						{
							result = true;
						}

					}
					catch(SQLException e)
					{
						result = false;
						Console.WriteLine (e.ToString());

					}
				}
			}
			else
			{
				result = false;
			}
			return result;
		}

		public List<string> GetUserLogin()
		{
			List<string> profiles = new List<string> ();

			if (ExistDataBaseElmerel()) {
				using (SQLite.SQLiteConnection db = new SQLite.SQLiteConnection (System.IO.Path.Combine (folder, this.db))) {
					try {

						// Last() throws on an empty table, and the catch then returns the empty
						// list. On success the list has seven entries in fixed order: user, pass,
						// session id, user id, email, profile image, header image, so callers
						// index by position (for example, [2] is the session id).
						UserLogin profile = db.Table<UserLogin> ().Last();

						profiles.Add (profile.User);
						profiles.Add (profile.Pass);
						profiles.Add (profile.Session_id);
						profiles.Add (profile.User_id);
						profiles.Add (profile.Email);
						profiles.Add (profile.User_Img);
						profiles.Add (profile.Header_Img);

						return profiles;
					} catch (Exception e) {
						return profiles;
					}
				}
			} else {
				return profiles;
			}
		}

		/// <summary>
		/// Declared async void with no await, so it runs synchronously and callers cannot await it;
		/// exceptions from the social logouts reach the caller.
		/// </summary>
		public async void LogOut(Android.Content.Context context,string session_id)
		{

			try
			{
				GoogleLoginBehavior.Logout ();
				FacebookLoginBehavior.Logout (Android.App.Application.Context);

				using (SQLite.SQLiteConnection db = new SQLite.SQLiteConnection(System.IO.Path.Combine(folder,this.db)))
				{
					try
					{

						// Deletes every stored login row; if this throws, the GCM unregister and
						// the server logout are skipped and the error is only logged.
						var userLogin = db.Query<UserLogin> ("DELETE FROM UserLogin").ToList();

						GcmClient.UnRegister (context);

						api.LogOut (session_id);

					}
					catch(Exception e)
					{
						Console.WriteLine (e.ToString());
					}
				}

			}
			catch(Exception e)
			{
				throw e;
			}
		}

		public string ShowSplash()
		{
			
			using (SQLite.SQLiteConnection db = new SQLite.SQLiteConnection(System.IO.Path.Combine(folder,this.db)))
			{
				try
				{
					// On an empty or missing table this throws, and the exception is logged and
					// rethrown to the caller.
					AppInitConfiguration configuration = db.Table<AppInitConfiguration> ().Last();

					return configuration.ShowSplash.ToString();

				}
				catch(Exception e)
				{
					Console.WriteLine ("Desde ShowSplash" + e.ToString());
					throw e;
				}
			}
			
		}

		public void SaveStatusShowSplash()
		{
			
			using (SQLite.SQLiteConnection db = new SQLite.SQLiteConnection(System.IO.Path.Combine(folder,this.db)))
			{
				try
				{
					AppInitConfiguration configuration = new AppInitConfiguration ();
					// ShowSplash reads this flag from the most recent row, so each save adds a row
					// with the value 1.
					configuration.ShowSplash = "1";

					db.Insert(configuration);
				}
				catch(Exception e)
				{
					Console.WriteLine ("Desde saveStatusShowSplash" + e.ToString());
				}
			}
		}

		public void Setlanguaje(string languaje)
		{
			using (SQLite.SQLiteConnection db = new SQLite.SQLiteConnection(System.IO.Path.Combine(folder,this.db)))
			{
				try{
					Languaje language = new Languaje();
					language.languaje = languaje;
					// Appends rather than updates, so GetLanguaje sees the newest choice through
					// Last().
					db.Insert(language);
				}
				catch(Exception e)
				{
					throw e;
				}
			}
		}

		public string GetLanguaje()
		{
			// The language is read only when the UserLogin check passes, so it comes back empty
			// when that check fails, even if a language row exists.
			if(ExistDataBaseElmerel ())
			{
				using (SQLite.SQLiteConnection db = new SQLite.SQLiteConnection(System.IO.Path.Combine(folder,this.db)))
				{
					try
					{
						Languaje language = db.Table<Languaje>().Last(); 
						return language.languaje;
					}
					catch(Exception e)
					{
						return string.Empty;
					}
				}
			}
			else
			{
				return string.Empty;
			}
		}

		public void UpdateUserLogin(string old_input,string new_input,string field)
		{
			using (SQLite.SQLiteConnection db = new SQLite.SQLiteConnection(System.IO.Path.Combine(folder,this.db)))
			{
				// The field is used as a column name, so it is wrapped in double quotes with inner
				// quotes doubled, and a null field becomes an empty quoted name. For field Email,
				// every row whose Email equals old_input is set to new_input.
				string column = "\"" + (field ?? string.Empty).Replace ("\"", "\"\"") + "\"";
				db.Query<UserLogin> ("UPDATE UserLogin SET " + column + " = ? WHERE " + column + " = ?", new_input, old_input);
			}
		}

		/// <summary>
		/// Static counterpart of GetUserLogin; returns a UserLogin with unset fields when the file
		/// is missing or the table is empty.
		/// </summary>
		public static UserLogin GetUserLoginInfo()
		{
			UserLogin profile = new UserLogin ();
			if (ExistDataBaseNaruho()) {
				using (SQLite.SQLiteConnection db = new SQLite.SQLiteConnection (System.IO.Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal), "elmerel_.db"))) {
					try {

						UserLogin user = db.Table<UserLogin>().Last();

						profile.User = user.User;
						profile.Pass = user.Pass;
						profile.Session_id = user.Session_id;
						profile.User_id = user.User_id;
						profile.Email = user.Email;
						profile.User_Img = user.User_Img;
						profile.Header_Img = user.Header_Img;

						return profile;
					} catch (Exception e) {
						return profile;
					}
				}
			} else {
				return profile;
			}
		}

		/// <summary>
		/// Same check as ExistDataBaseElmerel, with the path built from the same folder and file
		/// name.
		/// </summary>
		public static bool ExistDataBaseNaruho()
		{
			bool result = true;
			if (File.Exists(System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal),@"elmerel_.db")))
			{
				using (SQLite.SQLiteConnection DB = new SQLite.SQLiteConnection(System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal),@"elmerel_.db")))
				{
					try
					{
						SQLite.TableQuery <UserLogin> conf = DB.Table<UserLogin>();
						if(conf.Count()>0 )
						{
							result = true;
						}

					}
					catch(SQLException e)
					{
						result = false;
						Console.WriteLine (e.ToString());

					}
				}
			}
			else
			{
				result = false;
			}
			return result;
		}

	}
}
