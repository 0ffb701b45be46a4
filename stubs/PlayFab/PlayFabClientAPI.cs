// Stand-in for the PlayFab client SDK (a game server): accounts are kept, one per custom id or
// Facebook token, in a file under Application.persistentDataPath (written when an account or its
// data changes, read at first use), so they outlive a run. The first login of a key makes the
// account (NewlyCreated), later logins find it; user data merges into the logged-in account.
// Callbacks run synchronously.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using PlayFab.ClientModels;

namespace PlayFab
{
	public static class PlayFabSettings
	{
		public static string TitleId;
	}

	public class PlayFabError
	{
		public string ErrorMessage;
		public string ErrorDetails;

		public PlayFabError(string message)
		{
			ErrorMessage = message;
			ErrorDetails = message;
		}

		public override string ToString()
		{
			return ErrorMessage;
		}
	}

	public static class PlayFabClientAPI
	{
		class Account
		{
			public string PlayFabId { get; set; }
			public Dictionary<string, string> Data { get; set; } = new Dictionary<string, string>();
		}

		static string file;
		static Dictionary<string, Account> accountsByKey;
		static Account loggedIn;

		static string AccountsFile { get { return Path.Combine(UnityEngine.Application.persistentDataPath, "PlayFabAccounts.json"); } }

		/// <summary>Reads the accounts kept in the saved-data folder, at first use of that folder.</summary>
		static void Load()
		{
			if (file == AccountsFile) return;
			file = AccountsFile;
			accountsByKey = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, Account>>(File.ReadAllText(file)) : new Dictionary<string, Account>();
			loggedIn = null;
		}

		static void Keep() { File.WriteAllText(file, JsonSerializer.Serialize(accountsByKey)); }

		public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> onSuccess, Action<PlayFabError> onError)
		{
			UnityEngine.Debug.Log("PlayFab: LoginWithCustomID");
			Login(request == null ? null : request.CustomId, "custom:", onSuccess, onError);
		}

		public static void LoginWithFacebook(LoginWithFacebookRequest request, Action<LoginResult> onSuccess, Action<PlayFabError> onError)
		{
			UnityEngine.Debug.Log("PlayFab: LoginWithFacebook");
			// Accounts are keyed by the token string itself. PlayFab looks up the Facebook user
			// behind the token, so a new token for the same user would still find the same account
			// there, but here it makes a new one.
			Login(request == null ? null : request.AccessToken, "facebook:", onSuccess, onError);
		}

		static void Login(string key, string kind, Action<LoginResult> onSuccess, Action<PlayFabError> onError)
		{
			if (string.IsNullOrEmpty(key))
			{
				Fail(onError, "The login request has no key.");
				return;
			}
			LoginResult result = new LoginResult();
			Load();
			Account account;
			// CreateAccount and TitleId are ignored, so an unknown key always makes an account.
			// PlayFab instead fails the login when CreateAccount is not true.
			if (!accountsByKey.TryGetValue(kind + key, out account))
			{
				account = new Account();
				account.PlayFabId = (accountsByKey.Count + 1).ToString("X8") + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
				accountsByKey[kind + key] = account;
				result.NewlyCreated = true;
				Keep();
			}
			loggedIn = account;
			result.PlayFabId = account.PlayFabId;
			if (onSuccess != null)
				onSuccess(result);
		}

		public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> onSuccess, Action<PlayFabError> onError)
		{
			UnityEngine.Debug.Log("PlayFab: UpdateUserData");
			Load();
			if (loggedIn == null)
			{
				Fail(onError, "Not logged in.");
				return;
			}
			if (request != null && request.Data != null)
			{
				foreach (KeyValuePair<string, string> pair in request.Data)
					loggedIn.Data[pair.Key] = pair.Value;
				Keep();
			}
			if (onSuccess != null)
				onSuccess(new UpdateUserDataResult());
		}

		public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> onSuccess, Action<PlayFabError> onError)
		{
			UnityEngine.Debug.Log("PlayFab: GetUserData");
			Load();
			if (loggedIn == null)
			{
				Fail(onError, "Not logged in.");
				return;
			}
			GetUserDataResult result = new GetUserDataResult();
			result.Data = new Dictionary<string, UserDataRecord>();
			foreach (KeyValuePair<string, string> pair in loggedIn.Data)
				if (request == null || request.Keys == null || request.Keys.Contains(pair.Key))
					result.Data[pair.Key] = new UserDataRecord { Value = pair.Value };
			if (onSuccess != null)
				onSuccess(result);
		}

		static void Fail(Action<PlayFabError> onError, string message)
		{
			UnityEngine.Debug.Log("PlayFab error: " + message);
			if (onError != null)
				onError(new PlayFabError(message));
		}
	}
}
