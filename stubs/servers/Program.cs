// The servers' stand-in as a program: dotnet run --project stubs/servers -- --port N --root DIR
// It prints the settings that point the app here, then serves until it is stopped.
using System;
using System.Threading;

namespace Servers
{
	static class Program
	{
		static void Main (string[] args)
		{
			int port = 8080;
			string root = ".";
			for (int i = 0; i + 1 < args.Length; i += 2) {
				if (args [i] == "--port")
					port = int.Parse (args [i + 1]);
				else if (args [i] == "--root")
					root = args [i + 1];
			}
			using (var server = new Server (port, root)) {
				foreach (var setting in server.Settings ())
					Console.WriteLine ($"export {setting.Key}='{setting.Value}'");
				Thread.Sleep (Timeout.Infinite);
			}
		}
	}
}
