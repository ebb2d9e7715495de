// Stand-in for Android's resources: the ids of the project's Resource classes (made by the build
// from each project's Resources/ folder, whose files it embeds), the values files (strings,
// colours, arrays) and the layout inflater, which builds views from a layout file: an element
// names its view class (a custom view by its [Register] or full name), @+id/x gives the view the
// id Resource.Id.x and the IdName x.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android
{
	/// <summary>Android's own resources that the code names.</summary>
	public static class Resource
	{
		public static class Layout
		{
			public const int SimpleListItem1 = 0x01090003;
		}
	}
}

namespace Android.Content.Res
{
	public class Configuration : Java.Lang.Object
	{
	}

	public class Resources : Java.Lang.Object
	{
		internal const string AndroidNs = "http://schemas.android.com/apk/res/android";
		static readonly Dictionary<int, (Assembly Assembly, string Type, string Name)> ids = new Dictionary<int, (Assembly, string, string)> ();
		static readonly HashSet<Assembly> scanned = new HashSet<Assembly> ();

		static void Scan ()
		{
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies ().Where (a => !a.IsDynamic && !scanned.Contains (a))) {
				scanned.Add (assembly);
				var resource = assembly.GetTypes ().FirstOrDefault (t => t.Name == "Resource" && t.IsClass && t.GetNestedTypes ().Length > 0);
				foreach (var kind in resource?.GetNestedTypes () ?? Type.EmptyTypes)
					foreach (var field in kind.GetFields ().Where (f => f.IsLiteral))
						ids [(int) field.GetValue (null)] = (assembly, Folder (kind.Name), field.Name);
			}
		}

		/// <summary>The type ("layout", "id", …) and name of a resource id, and the assembly that holds it.</summary>
		internal static (Assembly Assembly, string Type, string Name) Find (int id)
		{
			lock (ids) {
				Scan ();
				return ids.TryGetValue (id, out var found) ? found : throw new Exception ("Resources$NotFoundException: 0x" + id.ToString ("x"));
			}
		}

		static string Folder (string kind) => kind switch { "Attribute" => "attr", "Dimension" => "dimen", "Animation" => "anim", _ => kind.ToLowerInvariant () };

		/// <summary>The id named type/name among the resources of an assembly, or 0.</summary>
		internal static int Id (Assembly assembly, string type, string name)
		{
			lock (ids) {
				Scan ();
				return ids.FirstOrDefault (e => e.Value.Assembly == assembly && e.Value.Type == type && e.Value.Name == name).Key;
			}
		}

		/// <summary>The file of a resource: its embedded copy in the project that made it.</summary>
		internal static XDocument Xml (int id)
		{
			var (assembly, type, name) = Find (id);
			var file = assembly.GetManifestResourceNames ().First (n => n.StartsWith (type + "/" + name + ".") || n.StartsWith (type + "\\" + name + "."));
			using (var stream = assembly.GetManifestResourceStream (file))
				return XDocument.Load (stream);
		}

		/// <summary>An element of the values files, such as string/app_name.</summary>
		internal static XElement Value (int id)
		{
			var (assembly, type, name) = Find (id);
			return assembly.GetManifestResourceNames ().Where (n => n.StartsWith ("values"))
				.SelectMany (n => { using (var s = assembly.GetManifestResourceStream (n)) return XDocument.Load (s).Root.Elements ().ToList (); })
				.FirstOrDefault (e => (string) e.Attribute ("name") == name && (e.Name.LocalName == type || e.Name.LocalName.EndsWith ("array") && type == "array"))
				?? throw new Exception ("Resources$NotFoundException: " + type + "/" + name);
		}

		/// <summary>A value as written, with a reference such as @string/x followed.</summary>
		internal static string Text (Assembly assembly, string text)
		{
			if (text == null || !text.StartsWith ("@") || text.StartsWith ("@+") || !text.Contains ("/"))
				return text;
			var parts = text.Substring (1).Split ('/');
			var id = Id (assembly, parts [0], parts [1]);
			return id == 0 ? text : Text (assembly, Value (id).Value);
		}

		public int GetIdentifier (string name, string defType, string defPackage)
		{
			lock (ids) {
				Scan ();
				return ids.FirstOrDefault (e => e.Value.Type == defType && e.Value.Name == name).Key;
			}
		}

		public string GetString (int id) => Text (Find (id).Assembly, Value (id).Value);

		/// <summary>The screen: 1080 by 1920 pixels, at one pixel a dp.</summary>
		public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics { WidthPixels = 1080, HeightPixels = 1920, Density = 1 };

		public string GetResourceEntryName (int id) => Find (id).Name;

		public Android.Graphics.Drawables.Drawable GetDrawable (int id) => new Android.Graphics.Drawables.Drawable ();

		public Java.Lang.Object GetText (int id) => GetString (id);

		public string[] GetStringArray (int id) => Value (id).Elements ("item").Select (e => Text (Find (id).Assembly, e.Value)).ToArray ();
	}
}

namespace Android.Views
{
	public class LayoutInflater : Java.Lang.Object
	{
		readonly Context context;

		LayoutInflater (Context context)
		{
			this.context = context;
		}

		public static LayoutInflater From (Context context) => new LayoutInflater (context);

		public View Inflate (int resource, ViewGroup root) => Inflate (resource, root, root != null);

		public View Inflate (int resource, ViewGroup root, bool attachToRoot)
		{
			var assembly = Android.Content.Res.Resources.Find (resource).Assembly;
			var view = Build (Android.Content.Res.Resources.Xml (resource).Root, assembly);
			if (root != null && attachToRoot) {
				root.AddView (view);
				return root;
			}
			return view;
		}

		View Build (XElement element, Assembly assembly)
		{
			var attrs = new AttributeSet (element.Attributes ().ToDictionary (a => a.Name.LocalName, a => Android.Content.Res.Resources.Text (assembly, a.Value)));
			var view = Create (element.Name.LocalName, attrs);
			var id = (string) element.Attribute (XName.Get ("id", Android.Content.Res.Resources.AndroidNs));
			if (id != null && id.Contains ("/")) {
				view.IdName = id.Substring (id.IndexOf ('/') + 1);
				view.Id = Android.Content.Res.Resources.Id (assembly, "id", view.IdName);
			}
			view.Apply (attrs);
			foreach (var child in element.Elements ())
				((ViewGroup) view).AddView (Build (child, assembly));
			return view;
		}

		static readonly Dictionary<string, Type> viewTypes = new Dictionary<string, Type> ();

		/// <summary>A view of the class an element names: Android's own by its short name, else by
		/// [Register] name or full name.</summary>
		View Create (string name, IAttributeSet attrs)
		{
			Type type;
			lock (viewTypes) {
				if (!viewTypes.TryGetValue (name, out type)) {
					var javaName = name.Replace ('.', '/');
					type = new [] { "Android.Widget.", "Android.Views.", "Android.Webkit.", "Android.Opengl." }.Select (ns => typeof (View).Assembly.GetType (ns + name)).FirstOrDefault (t => t != null)
						?? JavaSide.AllTypes ().FirstOrDefault (t => typeof (View).IsAssignableFrom (t) && (t.GetCustomAttribute<RegisterAttribute> (false)?.Name.Replace ('.', '/') == javaName || string.Equals (t.FullName, name, StringComparison.OrdinalIgnoreCase)))
						?? throw new Exception ("Android.Views.InflateException: no view class " + name);
					viewTypes [name] = type;
				}
			}
			var withAttrs = type.GetConstructor (new [] { typeof (Context), typeof (IAttributeSet) });
			return (View) (withAttrs != null ? withAttrs.Invoke (new object [] { context, attrs }) : Activator.CreateInstance (type, context));
		}
	}
}
