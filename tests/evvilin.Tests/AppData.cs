using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace evvilin.Tests
{
	/// <summary>The app's data folder (Environment.SpecialFolder.Personal): one new empty folder
	/// for the test run, set before any code reads it.</summary>
	public static class AppData
	{
		public static readonly string Folder = Path.Combine (Path.GetTempPath (), "evvilin-test-" + Guid.NewGuid ().ToString ("N"));

		[ModuleInitializer]
		internal static void Init ()
		{
			Directory.CreateDirectory (Folder);
			Environment.SetEnvironmentVariable ("XDG_DOCUMENTS_DIR", Folder);
		}
	}
}
