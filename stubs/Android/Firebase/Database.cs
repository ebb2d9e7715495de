// Stand-in for Firebase: the realtime database is a JSON tree kept in firebase.json in the app's
// data folder (Environment.SpecialFolder.Personal); reads and writes work on it, and a listener
// is told of the data as it is (a child listener on the UI thread). Sign-in is a plain stand-in that takes any token and keeps the user signed in between starts; crash reports are dropped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Android.Runtime;

namespace Firebase.Database
{
	public interface IValueEventListener : IJavaObject
	{
		void OnDataChange (DataSnapshot snapshot);
		void OnCancelled (DatabaseError error);
	}

	public interface IChildEventListener : IJavaObject
	{
		void OnChildAdded (DataSnapshot snapshot, string previousChildName);
		void OnChildChanged (DataSnapshot snapshot, string previousChildName);
		void OnChildMoved (DataSnapshot snapshot, string previousChildName);
		void OnChildRemoved (DataSnapshot snapshot);
		void OnCancelled (DatabaseError error);
	}

	public class DatabaseError : Java.Lang.Object
	{
		public string Message { get; set; }

		public override string ToString () => Message;
	}

	public class FirebaseDatabase : Java.Lang.Object
	{
		static FirebaseDatabase instance;
		readonly string file = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal), "firebase.json");
		JsonNode root;

		public static FirebaseDatabase Instance {
			get {
				var path = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal), "firebase.json");
				if (instance == null || instance.file != path)
					instance = new FirebaseDatabase ();
				return instance;
			}
		}

		public DatabaseReference GetReference (string path) => new DatabaseReference (this, Normal (path));

		internal static string Normal (string path) => string.Join ("/", (path ?? "").Split ('/', StringSplitOptions.RemoveEmptyEntries));

		internal JsonNode Read (string path)
		{
			lock (this) {
				root ??= File.Exists (file) ? JsonNode.Parse (File.ReadAllText (file)) : new JsonObject ();
				JsonNode node = root;
				foreach (var key in path.Split ('/', StringSplitOptions.RemoveEmptyEntries))
					node = node is JsonObject obj && obj.TryGetPropertyValue (key, out var child) ? child : null;
				return node?.DeepClone ();
			}
		}

		internal void Write (string path, JsonNode value)
		{
			lock (this) {
				Read ("");
				var keys = path.Split ('/', StringSplitOptions.RemoveEmptyEntries);
				var node = root.AsObject ();
				foreach (var key in keys.Take (keys.Length - 1)) {
					if (!(node [key] is JsonObject child))
						node [key] = child = new JsonObject ();
					node = child;
				}
				if (value == null)
					node.Remove (keys.Last ());
				else
					node [keys.Last ()] = value;
				File.WriteAllText (file, root.ToJsonString ());
			}
		}
	}

	public class DatabaseReference : Java.Lang.Object
	{
		readonly FirebaseDatabase database;
		readonly string path;

		internal DatabaseReference (FirebaseDatabase database, string path)
		{
			this.database = database;
			this.path = path;
		}

		public string Key => path.Split ('/').Last ();

		public DatabaseReference Child (string pathString) => new DatabaseReference (database, FirebaseDatabase.Normal (path + "/" + pathString));

		public void KeepSynced (bool keepSynced)
		{
		}

		public void AddListenerForSingleValueEvent (IValueEventListener listener) => listener.OnDataChange (new DataSnapshot (path, database.Read (path)));

		public DatabaseReference Parent => new DatabaseReference (database, path.Contains ('/') ? path.Substring (0, path.LastIndexOf ('/')) : "");

		/// <summary>Tells the listener of each child there is, on the UI thread as Firebase does.</summary>
		public IChildEventListener AddChildEventListener (IChildEventListener listener)
		{
			var snapshot = new DataSnapshot (path, database.Read (path));
			Android.OS.Looper.Enqueue (() => {
				for (var children = snapshot.Children.Iterator (); children.HasNext;)
					listener.OnChildAdded ((DataSnapshot) children.Next (), null);
			});
			return listener;
		}

		/// <summary>No listener stays registered here, so there is nothing to remove.</summary>
		public void RemoveEventListener (IChildEventListener listener)
		{
		}

		public Task SetValueAsync (Java.Lang.Object value)
		{
			database.Write (path, value == null ? null : JsonValue.Create (value.ToString ()));
			return Task.CompletedTask;
		}
	}

	/// <summary>A leaf value of the tree, as its text.</summary>
	sealed class Leaf : Java.Lang.Object
	{
		readonly string text;

		public Leaf (string text)
		{
			this.text = text;
		}

		public override string ToString () => text;
	}

	public class DataSnapshot : Java.Lang.Object
	{
		readonly string path;
		readonly JsonNode node;

		internal DataSnapshot (string path, JsonNode node)
		{
			this.path = path;
			this.node = node;
		}

		public string Key => path.Split ('/').Last ();

		/// <summary>The text of a leaf, or the tree below as JSON; null where there is nothing.</summary>
		public Java.Lang.Object Value => node == null ? null : new Leaf (node is JsonValue value ? value.ToString () : node.ToJsonString ());

		public bool Exists () => node != null;

		public bool HasChild (string pathString) => Child (pathString).node != null;

		public DataSnapshot Child (string pathString)
		{
			var child = node;
			foreach (var key in pathString.Split ('/', StringSplitOptions.RemoveEmptyEntries))
				child = child is JsonObject obj && obj.TryGetPropertyValue (key, out var c) ? c : null;
			return new DataSnapshot (FirebaseDatabase.Normal (path + "/" + pathString), child);
		}

		public Java.Lang.IIterable Children => new Java.Util.ListIterable ((node as JsonObject)?.Select (p => (Java.Lang.Object) Child (p.Key)).ToList () ?? new List<Java.Lang.Object> ());
	}
}

namespace Firebase.Auth
{
	public class FirebaseUser : Java.Lang.Object
	{
		public string Uid { get; internal set; }
	}

	public class FirebaseAuth : Java.Lang.Object
	{
		public static FirebaseAuth Instance { get; } = new FirebaseAuth ();

		static string UserFile => Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal), "firebase-user.txt");

		/// <summary>The user signed in, kept between starts in firebase-user.txt in the app's data folder.</summary>
		public FirebaseUser CurrentUser => File.Exists (UserFile) ? new FirebaseUser { Uid = File.ReadAllText (UserFile) } : null;

		public Task SignInWithCustomTokenAsync (string token)
		{
			File.WriteAllText (UserFile, token);
			return Task.CompletedTask;
		}

		public void SignOut () => File.Delete (UserFile);
	}
}

namespace Firebase.Crash
{
	public static class FirebaseCrash
	{
		public static void Report (Exception exception)
		{
		}

		public static void Log (string message)
		{
		}
	}
}
