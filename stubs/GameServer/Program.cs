// Stand-in for the game server: `dotnet run --project stubs/GameServer [settings.json]`.
using System;
using System.IO;
using System.Threading;

namespace Briletro.GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string settings = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "GameServer.json");
			var server = new StandInServer(settings);
			server.Start();
			Console.WriteLine("[GameServer] listening on port " + server.Port + " (settings " + settings + "); Ctrl+C stops");
			var stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
			stop.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
