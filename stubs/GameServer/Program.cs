// Part of the game server stand-in: the console start, `dotnet run -- <port>`.
using System;
using System.Threading;

namespace StandIn
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 7070;
			GameServer.Verbose = Array.IndexOf(args, "-v") >= 0;
			GameServer server = GameServer.Start(port);
			for (int i = 1; i + 1 < args.Length; i++) if (args[i] == "--update") server.RecommendVersion = args[i + 1]; else if (args[i] == "--force-update") server.ForceVersion = args[i + 1];
			Console.WriteLine("game server stand-in listening on 127.0.0.1:" + server.Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
