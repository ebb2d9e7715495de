// Stand-in for the PDF viewer (MuPDF): a document is opened from its file and counted in pages;
// the reader view shows which document it holds and its page. Nothing is rendered.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Android.Content;

namespace Artifex.MuPdf.FilePicker
{
	public interface IFilePickerSupport : Android.Runtime.IJavaObject
	{
	}
}

namespace Artifex.MuPdf
{
	public class MuPDFCore : Java.Lang.Object
	{
		readonly int pages;

		public MuPDFCore (Context context, string filename)
		{
			var text = Encoding.Latin1.GetString (File.ReadAllBytes (filename));
			if (!text.StartsWith ("%PDF"))
				throw new Java.Lang.Throwable ("Cannot open document: " + filename);
			Path = filename;
			pages = Math.Max (1, Regex.Matches (text, @"/Type\s*/Page\b").Count);
		}

		public string Path { get; }

		public int CountPages () => pages;

		public Java.Lang.Object[] GetOutline () => new Java.Lang.Object [0];
	}

	public class MuPDFPageAdapter : Java.Lang.Object
	{
		public MuPDFPageAdapter (Context context, FilePicker.IFilePickerSupport filePickerSupport, MuPDFCore core)
		{
			Core = core;
		}

		public MuPDFCore Core { get; }
	}

	public class MuPDFReaderView : Android.Views.View
	{
		public MuPDFReaderView (Context context) : base (context)
		{
		}

		public MuPDFPageAdapter Adapter { get; private set; }
		public int Page { get; private set; }

		public void SetAdapter (MuPDFPageAdapter adapter) => Adapter = adapter;

		public void MoveToNext () => Page = Math.Min (Page + 1, Adapter.Core.CountPages () - 1);
	}
}
