// Stands in for the game's server: starts its directory host on 127.0.0.1 at the port given on the
// command line (default: the port of the client's setting, Resources/config/Server/Server.csv) and
// runs until stopped.
using System;
using System.Threading;

namespace GameServerStandIn
{
	public static class Program
	{
		public const int DEFAULT_PORT = 7000;

		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : DEFAULT_PORT;
			GameServer server = new GameServer();
			server.Start(port);
			Console.WriteLine("Directory host on 127.0.0.1:" + server.DirHostPort + ", game host on 127.0.0.1:" + server.GameHostPort);
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e) { e.Cancel = true; stop.Set(); };
			AppDomain.CurrentDomain.ProcessExit += delegate { stop.Set(); };
			stop.WaitOne();
			server.Stop();
		}
	}
}
