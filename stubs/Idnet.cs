// A plain stand-in for the ID.net SDK (sign-in, saved data and leaderboard), which is not rebuilt here:
// only the members that IDNetScript and IDNetMisc call. It keeps all in memory and runs each callback
// during the call; the login dialog reads the console.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Idnet {
	public class User {
		public string Nickname, Email;
		public static User Current { get; internal set; }
		public static bool LoggedIn() => Current != null;
	}

	public static class I {
		static string appId;
		static readonly Dictionary<(string, string), object> saved = new Dictionary<(string, string), object>();
		static readonly Dictionary<string, int> best = new Dictionary<string, int>();

		static Exception Fault(bool needsUser = true) =>
			appId == null ? new InvalidOperationException("Idnet.I.Initialize was not called.")
			: needsUser && !User.LoggedIn() ? new InvalidOperationException("Nobody is logged in.") : null;

		public static void Initialize(string appId, bool debug) => I.appId = appId;

		// The logged-in user is remembered until Logout.
		public static void AutoLogin(Action<User, Exception> callback) => callback(User.Current, Fault(false));

		public static void LoginRegister(Action<Exception> callback) {
			Exception e = Fault(false);
			if (e == null) {
				Console.Write("ID.net nickname (empty to cancel): ");
				string nickname = Console.ReadLine();
				if (!string.IsNullOrEmpty(nickname)) {
					Console.Write("ID.net email: ");
					User.Current = new User { Nickname = nickname, Email = Console.ReadLine() };
				}
			}
			callback(e);
		}

		public static void Profile(Action<Exception> callback) {
			Exception e = Fault();
			if (e == null)
				Console.WriteLine("Profile: " + User.Current.Nickname + " <" + User.Current.Email + ">");
			callback(e);
		}

		public static void Logout(Action<Exception> callback) {
			Exception e = Fault();
			if (e == null)
				User.Current = null;
			callback(e);
		}

		public static void Post<T>(string key, T value, Action<T, Exception> callback) {
			Exception e = Fault();
			if (e == null)
				saved[(User.Current.Nickname, key)] = value;
			callback(value, e);
		}

		public static void Get<T>(string key, Action<KeyValuePair<string, T>, Exception> callback) {
			Exception e = Fault();
			object value = null;
			if (e == null && !saved.TryGetValue((User.Current.Nickname, key), out value))
				e = new KeyNotFoundException("Nothing saved under '" + key + "'.");
			callback(new KeyValuePair<string, T>(key, e == null ? (T)value : default), e);
		}

		public static void DeleteKey(string key, Action<string, Exception> callback) {
			Exception e = Fault();
			if (e == null)
				saved.Remove((User.Current.Nickname, key));
			callback(key, e);
		}

		public static void PostHighscore(int score, Action<int, Exception> callback) {
			Exception e = Fault();
			if (e == null)
				best[User.Current.Nickname] = Math.Max(score, best.GetValueOrDefault(User.Current.Nickname, int.MinValue));
			callback(score, e);
		}

		public static void Leaderboard(Action<List<KeyValuePair<string, int>>, Exception> callback) {
			Exception e = Fault(false);
			var board = best.OrderByDescending(entry => entry.Value).ToList();
			if (e == null)
				board.ForEach(entry => Console.WriteLine("Leaderboard: " + entry.Key + " " + entry.Value));
			callback(board, e);
		}
	}
}
