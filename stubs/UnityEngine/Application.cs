// Stand-in for the Unity engine: Time, Application, Debug, PlayerPrefs, Resources and the device
// (Handheld, SystemInfo, Camera, sound, Ping, WWW, network reachability).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)PlayerLoop.time; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum LogType { Error, Log }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		/// <summary>Every line the game logs, as Unity hands it to listeners.</summary>
		public static event LogCallback logMessageReceived;

		public static string loadedLevelName { get; internal set; }
		public static string productName = "Bingo";
		public static string unityVersion = "stand-in";

		/// <summary>The stand-in device's network: the environment variable UNITY_INTERNET_REACHABILITY
		/// (e.g. NotReachable) when set, else LAN.</summary>
		public static NetworkReachability internetReachability = Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_INTERNET_REACHABILITY"), out NetworkReachability reachability) ? reachability : NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>The folder of saved data: the environment variable UNITY_PERSISTENT_DATA_PATH when set,
		/// else a folder beside the program.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "PersistentData");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void LoadLevel(string name) { PlayerLoop.RequestLoad(name); }

		public static void Quit() { Debug.Log("Application.Quit"); PlayerLoop.Quit(); }

		internal static void Write(string message, LogType type)
		{
			Console.WriteLine(message);
			// The stack trace passed to listeners is always empty here, whereas Unity passes the
			// call stack.
			logMessageReceived?.Invoke(message, string.Empty, type);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Application.Write(message == null ? "Null" : message.ToString(), LogType.Log); }
		/// <summary>
		/// Listeners get the message with an "ERROR: " prefix here; Unity passes the message
		/// unchanged.
		/// </summary>
		public static void LogError(object message) { Application.Write("ERROR: " + message, LogType.Error); }
		public static void LogError(object message, Object context) { LogError(message); }
	}

	/// <summary>Kept in memory, written to a file under persistentDataPath on Save() and read at first use.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = System.IO.File.Exists(File)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
						: new Dictionary<string, string>();
				return values;
			}
		}

		internal static void Forget() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		/// <summary>
		/// Ints are kept as text, so GetString after SetInt gives the digits here, whereas Unity
		/// returns the default for a key stored as another type.
		/// </summary>
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void Save() { System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values)); }
	}

	/// <summary>One asset per file under Resources/ beside the program, named after the file.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object[]> loaded = new Dictionary<string, Object[]>();

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string key = typeof(T).Name + ":" + path.Trim('/');
			if (!loaded.TryGetValue(key, out Object[] assets))
			{
				string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path.Trim('/'));
				string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal).ToArray() : new string[0];
				// Every file yields a blank instance of T, whatever its type or content; Unity
				// loads the asset data and returns only assets of type T.
				assets = files.Select(f => { Object o = (Object)Activator.CreateInstance(typeof(T)); o.name = Path.GetFileNameWithoutExtension(f); return o; }).ToArray();
				loaded[key] = assets;
			}
			return assets.Cast<T>().ToArray();
		}
	}

	public class Sprite : Object { }
	public class Texture : Object { }
	public class AudioClip : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public enum AndroidActivityIndicatorStyle { Large }

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { Debug.Log("[device] activity indicator style " + style); }
		public static void StartActivityIndicator() { Debug.Log("[device] activity indicator started"); }
		public static void StopActivityIndicator() { Debug.Log("[device] activity indicator stopped"); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				string seed = System.IO.File.Exists("/etc/machine-id") ? System.IO.File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
				return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(seed))).ToLowerInvariant();
			}
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns the world point unchanged; Unity projects it through the camera into screen
		/// pixels.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}

	/// <summary>The sound device: a played clip is written to the log.</summary>
	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (clip != null) Debug.Log("[sound] " + clip.name);
		}
	}

	/// <summary>A real ICMP echo, sent without holding the frame; done only once the answer has come.</summary>
	public sealed class Ping
	{
		public bool isDone { get; private set; }

		public Ping(string address)
		{
			var ping = new System.Net.NetworkInformation.Ping();
			try { ping.SendPingAsync(address, 1000).ContinueWith(t => { isDone = t.IsCompletedSuccessfully && t.Result.Status == System.Net.NetworkInformation.IPStatus.Success; ping.Dispose(); }); }
			catch (Exception) { ping.Dispose(); }
		}
	}

	/// <summary>A real HTTP GET, done when the answer (or the failure) has come.</summary>
	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }

		public WWW(string url)
		{
			try
			{
				// The constructor blocks until the answer comes, so isDone is already true on
				// return; Unity's WWW returns at once and finishes later.
				HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
				text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; text = string.Empty; }
			isDone = true;
		}

		public void LoadImageIntoTexture(Texture2D texture) { }
	}
}
