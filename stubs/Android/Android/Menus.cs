// Stand-in for Android's options menus: a menu file's items with their ids and titles.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;

namespace Android.Views
{
	public interface IMenuItem : Android.Runtime.IJavaObject
	{
		int ItemId { get; }
		string TitleFormatted { get; }
		ISubMenu SubMenu { get; }
	}

	public interface IMenu : Android.Runtime.IJavaObject
	{
		int Size ();
		IMenuItem GetItem (int index);
		IMenuItem FindItem (int id);
	}

	public interface ISubMenu : IMenu
	{
		IMenuItem Add (int groupId, int itemId, int order, string title);
	}

	public class Menu : Java.Lang.Object, ISubMenu
	{
		public readonly List<MenuItem> Items = new List<MenuItem> ();

		public int Size () => Items.Count;

		public IMenuItem GetItem (int index) => Items [index];

		public IMenuItem FindItem (int id) => Items.FirstOrDefault (i => i.ItemId == id);

		/// <summary>
		/// The group id and order are ignored in this stub and the item is always appended, where
		/// Android places items by their order.
		/// </summary>
		public IMenuItem Add (int groupId, int itemId, int order, string title)
		{
			var item = new MenuItem { ItemId = itemId, TitleFormatted = title };
			Items.Add (item);
			return item;
		}
	}

	public class MenuItem : Java.Lang.Object, IMenuItem
	{
		public int ItemId { get; internal set; }
		public string IdName { get; internal set; }
		public string TitleFormatted { get; internal set; }
		public ISubMenu SubMenu { get; internal set; }

		public override string ToString () => TitleFormatted;
	}

	public class MenuInflater : Java.Lang.Object
	{
		readonly Context context;

		public MenuInflater (Context context)
		{
			this.context = context;
		}

		public void Inflate (int menuRes, IMenu menu)
		{
			var assembly = Android.Content.Res.Resources.Find (menuRes).Assembly;
			// A nested menu gives an empty SubMenu in this stub with none of its items read, where
			// Android inflates those items too.
			foreach (var item in Android.Content.Res.Resources.Xml (menuRes).Root.Elements ().Where (e => e.Name.LocalName == "item")) {
				var id = ((string) item.Attribute (XName.Get ("id", Android.Content.Res.Resources.AndroidNs)) ?? "").Split ('/').Last ();
				((Menu) menu).Items.Add (new MenuItem {
					IdName = id,
					ItemId = Android.Content.Res.Resources.Id (assembly, "id", id),
					TitleFormatted = Android.Content.Res.Resources.Text (assembly, (string) item.Attribute (XName.Get ("title", Android.Content.Res.Resources.AndroidNs))),
					SubMenu = item.Elements ().Any (e => e.Name.LocalName == "menu") ? new Menu () : null,
				});
			}
		}
	}
}
