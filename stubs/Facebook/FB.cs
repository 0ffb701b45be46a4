// Stand-in for the Facebook SDK for Unity (sign-in, graph calls and canvas payments): the login
// signs in the test user whose first name is the environment variable FACEBOOK_TEST_USER (read
// at login time; none set means the login is cancelled). Callbacks run synchronously.
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Facebook.Unity
{
	public static class FB
	{
		public const string TestUserVariable = "FACEBOOK_TEST_USER";

		static string userName;
		static string userId;

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }

		public static void Init(InitDelegate onInit, HideUnityDelegate onHideUnity)
		{
			UnityEngine.Debug.Log("Facebook: Init");
			IsInitialized = true;
			if (onInit != null)
				onInit();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			string name = Environment.GetEnvironmentVariable(TestUserVariable);
			UnityEngine.Debug.Log("Facebook: LogInWithReadPermissions (" + (permissions == null ? "" : string.Join(", ", permissions)) + ")");
			FacebookResult result = new FacebookResult();
			if (string.IsNullOrEmpty(name))
				result.Cancelled = true;
			else
			{
				userName = name;
				userId = StableId(name);
				IsLoggedIn = true;
				AccessToken.CurrentAccessToken = new AccessToken("test-token-" + userId);
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary["user_id"] = userId;
				dictionary["access_token"] = AccessToken.CurrentAccessToken.TokenString;
				result.ResultDictionary = dictionary;
				result.RawResult = Json(dictionary);
			}
			UnityEngine.Debug.Log("Facebook: login " + (IsLoggedIn ? "as " + userName : "cancelled"));
			if (callback != null)
				callback(result);
		}

		public static void LogOut()
		{
			UnityEngine.Debug.Log("Facebook: LogOut");
			IsLoggedIn = false;
			userName = null;
			userId = null;
			AccessToken.CurrentAccessToken = null;
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			UnityEngine.Debug.Log("Facebook: API " + method + " " + query);
			FacebookResult result = new FacebookResult();
			string path = query == null ? "" : query.TrimStart('/');
			if (!IsLoggedIn)
				result.Error = "Not logged in to Facebook.";
			else if (path.Contains("/picture"))
			{
				// Picture queries give an empty 0x0 texture here, whereas Facebook returns the
				// user's profile image.
				result.Texture = new UnityEngine.Texture2D(0, 0);
			}
			else if (path == "me" || path.StartsWith("me?"))
			{
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary["id"] = userId;
				dictionary["first_name"] = userName;
				result.ResultDictionary = dictionary;
				result.RawResult = Json(dictionary);
			}
			else
				result.Error = "Unknown graph query: " + query;
			if (callback != null)
				callback(result);
		}

		static string Json(Dictionary<string, object> dictionary)
		{
			return JsonSerializer.Serialize(dictionary, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
		}

		/// <summary>The same user id for the same name on every run.</summary>
		static string StableId(string name)
		{
			ulong hash = 14695981039346656037UL;
			foreach (char c in name)
				hash = (hash ^ c) * 1099511628211UL;
			return "100" + (hash % 1000000000000UL).ToString("D12");
		}

		public static class Canvas
		{
			/// <summary>Set only by a test: payments answer paid instead of unpaid.</summary>
			public static bool AnswerPaid = false;

			public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null, int? quantityMax = null, string requestId = null, string pricepointId = null, string testCurrency = null, FacebookDelegate<IPayResult> callback = null)
			{
				UnityEngine.Debug.Log("Facebook: Canvas.Pay " + product + " x" + quantity + (AnswerPaid ? " (paid)" : " (unpaid)"));
				FacebookResult result = new FacebookResult();
				// The SDK opens Facebook's payment dialog. Here every call is answered at once
				// with no charge, and the answer is cancelled with an error unless AnswerPaid is
				// set.
				if (!AnswerPaid)
				{
					result.Cancelled = true;
					result.Error = "Payment not made: canvas payments are not available here.";
				}
				if (callback != null)
					callback(result);
			}
		}
	}
}
