using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace evvilin.Tests
{
	/// <summary>The app's data folder (Environment.SpecialFolder.Personal): one new empty folder
	/// for the test run, set before any code reads it; and the servers' stand-in on a free port,
	/// answering from ServerRoot, with the app's address settings pointing at it.</summary>
	public static class AppData
	{
		public static readonly string Folder = Path.Combine (Path.GetTempPath (), "evvilin-test-" + Guid.NewGuid ().ToString ("N"));
		public static string ServerRoot => Path.Combine (Folder, "server");
		public static Servers.Server Server { get; private set; }

		[ModuleInitializer]
		internal static void Init ()
		{
			Directory.CreateDirectory (Folder);
			Environment.SetEnvironmentVariable ("XDG_DOCUMENTS_DIR", Folder);
			Directory.CreateDirectory (ServerRoot);
			var listener = new System.Net.Sockets.TcpListener (System.Net.IPAddress.Loopback, 0);
			listener.Start ();
			var port = ((System.Net.IPEndPoint) listener.LocalEndpoint).Port;
			listener.Stop ();
			Server = new Servers.Server (port, ServerRoot);
			foreach (var setting in Server.Settings ())
				Environment.SetEnvironmentVariable (setting.Key, setting.Value);
		}
	}
}
