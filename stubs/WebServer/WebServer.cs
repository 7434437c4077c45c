// Stand-in for the game's web API server: an HttpListener on 127.0.0.1, at the port named in
// WebServer.json, that answers POST /api/<name> with Responses/<name>.json and anything else
// with 404.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace WebServer
{
	public class WebApiServer : IDisposable
	{
		private readonly HttpListener _listener = new HttpListener();
		private readonly string _responseDir;
		private Task _loop;

		public int Port { get; private set; }

		//! Reads the port from the settings file (default: WebServer.json beside the program).
		public WebApiServer(string settingsPath = null)
		{
			string dir = AppContext.BaseDirectory;
			settingsPath = settingsPath ?? Path.Combine(dir, "WebServer.json");
			using (JsonDocument settings = JsonDocument.Parse(File.ReadAllText(settingsPath)))
			{
				Port = settings.RootElement.GetProperty("port").GetInt32();
			}
			_responseDir = Path.Combine(dir, "Responses");
			_listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
		}

		public void Start()
		{
			_listener.Start();
			_loop = Task.Run(Loop);
		}

		public void Dispose()
		{
			if (_listener.IsListening)
			{
				_listener.Stop();
			}
			_listener.Close();
		}

		private async Task Loop()
		{
			while (_listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await _listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				Answer(context);
			}
		}

		private void Answer(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			string name = path.StartsWith("/api/") ? path.Substring(5) : null;
			string file = name != null && name.IndexOfAny(new[] { '/', '\\', '.' }) < 0 ? Path.Combine(_responseDir, name + ".json") : null;

			byte[] body;
			if (context.Request.HttpMethod == "POST" && file != null && File.Exists(file))
			{
				context.Response.StatusCode = 200;
				context.Response.ContentType = "application/json";
				body = File.ReadAllBytes(file);
			}
			else
			{
				context.Response.StatusCode = 404;
				body = Encoding.UTF8.GetBytes("{}");
			}
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}

		public static void Main(string[] args)
		{
			using (var server = new WebApiServer(args.Length > 0 ? args[0] : null))
			using (var stop = new System.Threading.ManualResetEventSlim())
			{
				Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
				server.Start();
				Console.WriteLine("web API stand-in on http://127.0.0.1:" + server.Port + "/api/ (Ctrl+C quits)");
				stop.Wait();
			}
		}
	}
}
