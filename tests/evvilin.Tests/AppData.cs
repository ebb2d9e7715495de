using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace evvilin.Tests
{
	/// <summary>Points the app's data folder (Environment.SpecialFolder.Personal) at a new empty folder.</summary>
	public class AppData : IDisposable
	{
		public readonly string Folder = Path.Combine (Path.GetTempPath (), "evvilin-test-" + Guid.NewGuid ().ToString ("N"));

		public AppData ()
		{
			Directory.CreateDirectory (Folder);
			Environment.SetEnvironmentVariable ("XDG_DOCUMENTS_DIR", Folder);
		}

		public void Dispose ()
		{
			Directory.Delete (Folder, true);
		}
	}
}
