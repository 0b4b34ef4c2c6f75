// Stand-in for the Facebook SDK: one local account whose first name is FB_FIRST_NAME.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Facebook {
	public enum HttpMethod {
		GET,
		POST,
	}
}

public class FBResult {
	public FBResult(string text, string error) {
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }
	public string Error { get; private set; }
}

public static class FB {
	public static bool IsLoggedIn { get; private set; }

	public static void Init(Action onInitComplete, Action<bool> onHideUnity) {
		// Calls onInitComplete at once and never calls onHideUnity, whereas the SDK calls back
		// after initializing and uses onHideUnity when its dialogs take over.
		onInitComplete();
	}

	/// <summary>Signs in the account named by FB_FIRST_NAME; with none, the login is cancelled.</summary>
	public static void Login(string scope, Action<FBResult> callback) {
		if (string.IsNullOrEmpty(FirstName())) {
			callback(new FBResult(null, "login cancelled"));
			return;
		}
		IsLoggedIn = true;
		callback(new FBResult("{}", null));
	}

	public static void Logout() {
		IsLoggedIn = false;
	}

	/// <summary>Answers GET /me?fields=... with the asked fields that the account has.</summary>
	public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback) {
		string[] parts = query.Split('?');
		if (!IsLoggedIn || method != Facebook.HttpMethod.GET || parts[0] != "/me") {
			callback(new FBResult(null, IsLoggedIn ? "unsupported request" : "not logged in"));
			return;
		}
		Dictionary<string, string> account = new Dictionary<string, string> { { "first_name", FirstName() } };
		string fields = parts.Length > 1 && parts[1].StartsWith("fields=") ? parts[1].Substring(7) : "";
		Dictionary<string, string> answer = fields.Split(',').Where(account.ContainsKey).ToDictionary(f => f, f => account[f]);
		callback(new FBResult(JsonSerializer.Serialize(answer), null));
	}

	public static void Feed(string link, string linkName, string linkCaption, string picture) {
		// Writes the post to the console, where the SDK opens a feed dialog.
		Console.WriteLine("Facebook post: " + linkName + " | " + linkCaption + " | " + link + " | " + picture);
	}

	private static string FirstName() {
		return Environment.GetEnvironmentVariable("FB_FIRST_NAME");
	}
}
