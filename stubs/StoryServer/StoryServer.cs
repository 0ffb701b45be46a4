// Stand-in for the game's story server (a game's server): a local HTTP listener on 127.0.0.1
// that answers StoryDialogues.php with the lines of StoryDialogues.txt beside the program.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class StoryServer
{
	static HttpListener listener;
	static string baseUrl;

	/// <summary>Starts the listener on a free port once; returns its base URL, ending in "/".</summary>
	public static string Start()
	{
		if (listener != null)
			return baseUrl;
		baseUrl = "http://127.0.0.1:" + FreePort() + "/";
		listener = new HttpListener();
		listener.Prefixes.Add(baseUrl);
		listener.Start();
		Thread thread = new Thread(Serve);
		thread.IsBackground = true;
		thread.Name = "StoryServer";
		thread.Start(listener);
		return baseUrl;
	}

	public static void Stop()
	{
		if (listener == null)
			return;
		listener.Close();
		listener = null;
		baseUrl = null;
	}

	static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	static void Serve(object state)
	{
		HttpListener own = (HttpListener)state;
		while (own.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = own.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			try
			{
				Answer(context);
			}
			catch (Exception)
			{
				// A client that went away must not stop the server.
			}
		}
	}

	static void Answer(HttpListenerContext context)
	{
		HttpListenerResponse response = context.Response;
		string path = context.Request.Url.AbsolutePath;
		string file = Path.Combine(AppContext.BaseDirectory, "StoryDialogues.txt");
		byte[] body;
		if (path.EndsWith("StoryDialogues.php", StringComparison.OrdinalIgnoreCase) && File.Exists(file))
		{
			response.StatusCode = 200;
			response.ContentType = "text/plain; charset=utf-8";
			body = File.ReadAllBytes(file);
		}
		else
		{
			response.StatusCode = 404;
			response.ContentType = "text/plain; charset=utf-8";
			body = Encoding.UTF8.GetBytes("Not found");
		}
		response.ContentLength64 = body.Length;
		response.OutputStream.Write(body, 0, body.Length);
		response.OutputStream.Close();
	}
}
