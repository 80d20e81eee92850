// Stand-in for the Facebook SDK (sign-in service): signs in the local user named by FB_USER, with the friends FB_FRIENDS lists.
using System;
using System.Collections.Generic;
using System.Text.Json;

public class FBResult
{
	public FBResult(string text, string error, bool cancelled)
	{
		Text = text;
		Error = error;
		Cancelled = cancelled;
	}

	public string Text { get; private set; }
	public string Error { get; private set; }
	public bool Cancelled { get; private set; }
}

public class FBAppRequest
{
	public string Id;
	public string FromName;
	public string Message;
}

/// <summary>
/// FB_USER is "id:Name"; FB_FRIENDS is "id:Name,id:Name". Both are read at Login. Every answer
/// comes at once, through the callback.
/// </summary>
public static class FB
{
	private static string s_userName;
	private static List<KeyValuePair<string, string>> s_friends = new List<KeyValuePair<string, string>>();
	private static int s_nextRequestId = 1;

	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; }

	/// <summary>
	/// App requests sent to the player; only AddPendingRequest (a test's call) adds to it.
	/// </summary>
	public static readonly List<FBAppRequest> PendingRequests = new List<FBAppRequest>();

	/// <summary>
	/// Without FB_USER the answer is Cancelled; otherwise the user is signed in and Text is
	/// {"is_logged_in":true,"user_id":id}.
	/// </summary>
	public static void Login(string scope, Action<FBResult> callback)
	{
		KeyValuePair<string, string> user;
		string setting = Environment.GetEnvironmentVariable("FB_USER");
		if (string.IsNullOrEmpty(setting) || !TryParseUser(setting, out user))
		{
			Console.WriteLine("[FB] login cancelled (FB_USER not set)");
			Answer(callback, new FBResult("{\"is_logged_in\":false,\"cancelled\":true}", null, true));
			return;
		}
		IsLoggedIn = true;
		UserId = user.Key;
		s_userName = user.Value;
		s_friends = new List<KeyValuePair<string, string>>();
		foreach (string part in (Environment.GetEnvironmentVariable("FB_FRIENDS") ?? "").Split(','))
		{
			KeyValuePair<string, string> friend;
			if (TryParseUser(part, out friend))
			{
				s_friends.Add(friend);
			}
		}
		Console.WriteLine("[FB] logged in as " + UserId + " (" + s_userName + "), scope " + scope);
		Dictionary<string, object> answer = new Dictionary<string, object>();
		answer["is_logged_in"] = true;
		answer["user_id"] = UserId;
		Answer(callback, new FBResult(JsonSerializer.Serialize(answer), null, false));
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		UserId = null;
		s_userName = null;
		s_friends = new List<KeyValuePair<string, string>>();
	}

	/// <summary>
	/// "/me" (or "me", any "?..." ignored) gives {"id","name"}; "/me/friends" gives
	/// {"data":[{"id","name"},...]}; anything else, or no login, gives an Error.
	/// </summary>
	public static void API(string query, Action<FBResult> callback)
	{
		if (!IsLoggedIn)
		{
			Answer(callback, new FBResult(null, "not logged in", false));
			return;
		}
		string path = (query ?? "").Split('?')[0].Trim('/');
		if (path == "me")
		{
			Answer(callback, new FBResult(JsonSerializer.Serialize(Person(UserId, s_userName)), null, false));
		}
		else if (path == "me/friends")
		{
			List<object> data = new List<object>();
			foreach (KeyValuePair<string, string> friend in s_friends)
			{
				data.Add(Person(friend.Key, friend.Value));
			}
			Dictionary<string, object> answer = new Dictionary<string, object>();
			answer["data"] = data;
			Answer(callback, new FBResult(JsonSerializer.Serialize(answer), null, false));
		}
		else
		{
			Answer(callback, new FBResult(null, "unsupported query: " + query, false));
		}
	}

	/// <summary>
	/// Answers sent: {"request":id,"to":[...]}; without a login, an Error.
	/// </summary>
	public static void AppRequest(string message, string[] to, Action<FBResult> callback)
	{
		if (!IsLoggedIn)
		{
			Answer(callback, new FBResult(null, "not logged in", false));
			return;
		}
		string id = "req" + (s_nextRequestId++);
		Console.WriteLine("[FB] app request " + id + " to " + (to == null ? "(chosen friends)" : string.Join(",", to)) + ": " + message);
		Dictionary<string, object> answer = new Dictionary<string, object>();
		answer["request"] = id;
		answer["to"] = to == null ? new string[0] : to;
		Answer(callback, new FBResult(JsonSerializer.Serialize(answer), null, false));
	}

	public static FBAppRequest AddPendingRequest(string fromName, string message)
	{
		FBAppRequest request = new FBAppRequest();
		request.Id = "req" + (s_nextRequestId++);
		request.FromName = fromName;
		request.Message = message;
		PendingRequests.Add(request);
		return request;
	}

	/// <summary>
	/// False when no pending request has the id.
	/// </summary>
	public static bool DeleteRequest(string id)
	{
		return PendingRequests.RemoveAll(r => r.Id == id) > 0;
	}

	private static bool TryParseUser(string text, out KeyValuePair<string, string> user)
	{
		int colon = text.IndexOf(':');
		if (colon <= 0)
		{
			user = default(KeyValuePair<string, string>);
			return false;
		}
		user = new KeyValuePair<string, string>(text.Substring(0, colon).Trim(), text.Substring(colon + 1).Trim());
		return true;
	}

	private static Dictionary<string, object> Person(string id, string name)
	{
		Dictionary<string, object> person = new Dictionary<string, object>();
		person["id"] = id;
		person["name"] = name;
		return person;
	}

	private static void Answer(Action<FBResult> callback, FBResult result)
	{
		if (callback != null)
		{
			callback(result);
		}
	}
}
