// Stand-in for Android.Webkit: a web view keeps the address it loads; the app's own assets
// (file:///android_asset/…) are read from the app's embedded Assets/.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
	public class WebSettings : Java.Lang.Object
	{
		public bool LoadWithOverviewMode { get; set; }
		public bool UseWideViewPort { get; set; }
		public bool BuiltInZoomControls { get; set; }
	}

	public class WebView : View
	{
		public WebView (Context context, IAttributeSet attrs) : base (context)
		{
		}

		public WebSettings Settings { get; } = new WebSettings ();

		public string Url { get; private set; }

		public void LoadUrl (string url) => Url = url;
	}
}
