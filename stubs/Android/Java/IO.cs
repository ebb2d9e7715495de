// Stand-in for Java.IO: a file path.
namespace Java.IO
{
	public class File : Java.Lang.Object
	{
		public File (string path)
		{
			Path = path;
		}

		public string Path { get; }
		public string AbsolutePath => System.IO.Path.GetFullPath (Path);
	}
}
