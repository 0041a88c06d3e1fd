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
			Console.WriteLine("game server stand-in listening on 127.0.0.1:" + server.Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
