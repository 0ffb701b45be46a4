// Stand-in for the Facebook SDK for Unity (sign-in, graph calls and canvas payments): the
// delegates, result interfaces, access token and small helpers the game uses.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET }

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface ILoginResult : IResult { }

	public interface IGraphResult : IResult
	{
		UnityEngine.Texture2D Texture { get; }
	}

	public interface IPayResult : IResult { }

	/// <summary>One result class answers every kind of call.</summary>
	class FacebookResult : ILoginResult, IGraphResult, IPayResult
	{
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public string RawResult { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; }
		public UnityEngine.Texture2D Texture { get; set; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string TokenString { get; private set; }

		internal AccessToken(string tokenString)
		{
			TokenString = tokenString;
		}
	}

	public static class GraphUtil
	{
		public static string GetPictureQuery(string facebookId, int? width = null, int? height = null)
		{
			List<string> args = new List<string>();
			if (width != null) args.Add("width=" + width.Value);
			if (height != null) args.Add("height=" + height.Value);
			return "/" + facebookId + "/picture" + (args.Count > 0 ? "?" + string.Join("&", args) : "");
		}
	}

	public static class Utilities
	{
		/// <summary>False when the dictionary is null, lacks the key or holds another type.</summary>
		public static bool TryGetValue<T>(IDictionary<string, object> dictionary, string key, out T value)
		{
			object found;
			if (dictionary != null && key != null && dictionary.TryGetValue(key, out found) && found is T)
			{
				value = (T)found;
				return true;
			}
			value = default(T);
			return false;
		}
	}
}
