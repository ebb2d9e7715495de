// Stand-in for Android.App: the application context and dialogs. A dialog that is shown stays on
// Dialog.Showing, the top one last, until it is dismissed; the device answers its buttons.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	public class Application : Context
	{
		static Application context;

		public static Context Context => context ??= new Application ();
	}

	public class Activity : Context
	{
		static readonly List<Activity> stack = new List<Activity> ();

		/// <summary>The activities started, the top one last.</summary>
		public static IReadOnlyList<Activity> Stack {
			get {
				lock (stack)
					return stack.ToArray ();
			}
		}

		public Intent Intent { get; set; }

		internal static void Start (Context from, Intent intent, int requestCode)
		{
			var activity = (Activity) Activator.CreateInstance (intent.Component);
			activity.Intent = intent;
			lock (stack)
				stack.Add (activity);
		}
	}

	public class Dialog : Java.Lang.Object
	{
		static readonly List<Dialog> showing = new List<Dialog> ();
		readonly Dictionary<DialogButtonType, (string Text, Action Action)> buttons = new Dictionary<DialogButtonType, (string, Action)> ();

		public Dialog (Context context)
		{
			Context = context;
		}

		protected Dialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public static IReadOnlyList<Dialog> Showing {
			get {
				lock (showing)
					return showing.ToArray ();
			}
		}

		public Context Context { get; internal set; }
		public string Title { get; private set; }
		public View ContentView { get; private set; }
		public bool IsShowing { get; private set; }
		public IReadOnlyDictionary<DialogButtonType, (string Text, Action Action)> Buttons => buttons;

		public void SetTitle (string title) => Title = title;

		public void SetContentView (View view) => ContentView = view;

		internal void SetButton (DialogButtonType which, string text, Action action) => buttons [which] = (text, action);

		/// <summary>A tap on one of the dialog's buttons: its action, then the dialog closes.</summary>
		public void PerformButton (DialogButtonType which)
		{
			if (!buttons.TryGetValue (which, out var button))
				throw new InvalidOperationException ("The dialog has no " + which + " button");
			button.Action?.Invoke ();
			Dismiss ();
		}

		public virtual void Show ()
		{
			lock (showing)
				if (!IsShowing)
					showing.Add (this);
			IsShowing = true;
		}

		public virtual void Dismiss ()
		{
			lock (showing)
				showing.Remove (this);
			IsShowing = false;
		}
	}
}
