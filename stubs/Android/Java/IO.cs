// Stand-in for Java.IO: a file path.
using System;

namespace Java.IO
{
	public class IOException : Java.Lang.Throwable
	{
		public IOException (string message) : base (message)
		{
		}
	}

	public class File : Java.Lang.Object
	{
		public File (string path)
		{
			Path = path;
		}

		public string Path { get; }
		/// <summary>
		/// Unlike Java's getAbsolutePath, which leaves "." and ".." segments as they are,
		/// GetFullPath resolves them.
		/// </summary>
		public string AbsolutePath => System.IO.Path.GetFullPath (Path);

		public bool Exists () => System.IO.File.Exists (Path) || System.IO.Directory.Exists (Path);

		/// <summary>Milliseconds since 1970 of the last write.</summary>
		public long LastModified () => Exists () ? new DateTimeOffset (System.IO.File.GetLastWriteTimeUtc (Path)).ToUnixTimeMilliseconds () : 0;
	}
}
