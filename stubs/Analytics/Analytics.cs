// Stand-in for the Flurry analytics plug-in (an analytics service): sessions and events are
// written to the log instead of being sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Analytics
{
	public enum LogLevel { All }

	public interface IAnalytics
	{
		void SetLogLevel(LogLevel level);
		void StartSession(string iosApiKey, string androidApiKey);
		void LogEvent(string eventName, Dictionary<string, string> parameters);
	}

	/// <summary>One kept instance per type, made on its own object when first asked for.</summary>
	public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject holder = new GameObject(typeof(T).Name);
					instance = holder.AddComponent<T>();
					Object.DontDestroyOnLoad(holder);
				}
				return instance;
			}
		}
	}

	public class Flurry : MonoSingleton<Flurry>, IAnalytics
	{
		public void SetLogLevel(LogLevel level)
		{
			Debug.Log("Flurry: log level " + level);
		}

		public void StartSession(string iosApiKey, string androidApiKey)
		{
			Debug.Log("Flurry: session started");
		}

		public void LogEvent(string eventName, Dictionary<string, string> parameters)
		{
			string text = parameters == null ? "" : string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
			Debug.Log("Flurry event: " + eventName + " {" + text + "}");
		}
	}
}
