// Stand-in for the Facebook SDK (Facebook.Unity): signs in one local test user, fixed per machine, whose friends are listed in the data folder; answers in a later frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET }

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}
	public interface ILoginResult : IResult { }
	public interface IShareResult : IResult { }
	public interface IAppRequestResult : IResult { }
	public interface IGraphResult : IResult { }

	class Result : ILoginResult, IShareResult, IAppRequestResult, IGraphResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; }
		public bool Cancelled { get; set; }

		internal static Result Of(object data) { return new Result { RawResult = JsonSerializer.Serialize(data) }; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string TokenString { get; private set; }
		public string UserId { get; private set; }

		/// <summary>The local test user: id and token follow from this machine and user name.</summary>
		internal static AccessToken Local()
		{
			byte[] h = SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
			return new AccessToken {
				UserId = "1" + (BitConverter.ToUInt64(h, 0) % 100000000000000UL).ToString("D14"),
				TokenString = "local" + Convert.ToHexString(h).ToLowerInvariant()
			};
		}
	}

	public static class FB
	{
		static int lastId;

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			Debug.Log("[FB] Init");
			Answer(() => { IsInitialized = true; if (onInitComplete != null) onInitComplete(); });
		}

		public static void ActivateApp() { Debug.Log("[FB] ActivateApp"); }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			string perms = permissions == null ? "" : string.Join(",", permissions);
			Debug.Log("[FB] LogInWithReadPermissions " + perms);
			Answer(() => {
				Result r;
				if (!IsInitialized) r = new Result { Error = "FB.Init has not completed" };
				else
				{
					AccessToken t = AccessToken.CurrentAccessToken = AccessToken.Local();
					r = Result.Of(new Dictionary<string, string> { { "user_id", t.UserId }, { "access_token", t.TokenString }, { "granted_permissions", perms } });
				}
				if (callback != null) callback(r);
			});
		}

		public static void LogOut()
		{
			Debug.Log("[FB] LogOut");
			AccessToken.CurrentAccessToken = null;
		}

		/// <summary>Graph calls about the local user: "/me" is its id and name; "/me/invitable_friends" its friends; its other edges are empty.</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			Debug.Log("[FB] API " + method + " " + query);
			Answer(() => {
				AccessToken t = AccessToken.CurrentAccessToken;
				string path = query.Split('?')[0].TrimEnd('/');
				Result r;
				if (t == null) r = new Result { Error = "not logged in" };
				else if (path == "/me") r = Result.Of(new Dictionary<string, string> { { "id", t.UserId }, { "name", "Local test user" } });
				else if (path == "/me/invitable_friends") r = Result.Of(new Dictionary<string, object> { { "data", Friends().ConvertAll(id => new Dictionary<string, string> { { "id", id } }) } });
				else if (path.StartsWith("/me/")) r = Result.Of(new Dictionary<string, object> { { "data", new object[0] } });
				else r = new Result { Error = "no connection to Facebook" };
				if (callback != null) callback(r);
			});
		}

		/// <summary>The local user's friends: the ids in facebook-friends.txt in the data folder, one a line (no file, no friends).</summary>
		static List<string> Friends()
		{
			string file = Path.Combine(UnityPlayer.PersistentDataPath, "facebook-friends.txt");
			return !File.Exists(file) ? new List<string>() : File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l != "").ToList();
		}

		/// <summary>Sends one request to each id given, who must be friends; with none, no one is picked here, so it is cancelled.</summary>
		public static void AppRequest(string message, IEnumerable<string> to = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			List<string> ids = to == null ? new List<string>() : to.Distinct().ToList();
			Debug.Log("[FB] AppRequest to [" + string.Join(",", ids) + "]: " + message);
			Answer(() => {
				Result r;
				if (AccessToken.CurrentAccessToken == null) r = new Result { Error = "not logged in" };
				else if (ids.Count == 0) r = new Result { Cancelled = true, RawResult = "{\"cancelled\":true}" };
				else if (!ids.TrueForAll(Friends().Contains)) r = new Result { Error = "not a friend of the user" };
				else r = Result.Of(new Dictionary<string, string> { { "request", (++lastId).ToString() }, { "to", string.Join(",", ids) } });
				if (callback != null) callback(r);
			});
		}

		/// <summary>Posts on the local user's own feed: the answer is the new post's id.</summary>
		public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
		{
			Debug.Log("[FB] FeedShare " + link + " " + linkName);
			Answer(() => {
				AccessToken t = AccessToken.CurrentAccessToken;
				Result r = t == null ? new Result { Error = "not logged in" }
					: Result.Of(new Dictionary<string, string> { { "postId", t.UserId + "_" + (++lastId) } });
				if (callback != null) callback(r);
			});
		}

		static void Answer(Action a)
		{
			PluginRunner.Ensure();
			PluginRunner.Post(a);
		}
	}
}
