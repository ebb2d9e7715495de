// Stand-in for Android.App: activities and fragments run their lifecycle in order on the UI
// thread (Looper); StartActivity, StartActivityForResult, SetResult and Finish reach
// OnActivityResult; fragment transactions replace, add, hide and remove; a dialog that is shown
// stays on Dialog.Showing, the top one last, until it is dismissed, and the device answers its
// buttons; toasts are kept for the device to print.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	public enum Result
	{
		Canceled = 0,
		FirstUser = 1,
		Ok = -1,
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public string Theme { get; set; }
		public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
	}

	public class Application : ContextWrapper
	{
		static Application context;

		public const string WifiService = "wifi";

		public static Context Context => context ??= new Application ();
	}

	public class Activity : ContextWrapper
	{
		static readonly List<Activity> stack = new List<Activity> ();
		Activity caller;
		int requestCode = -1;
		Result result = Result.Canceled;
		Intent resultData;
		FragmentManager fragments;
		View content;

		/// <summary>The activities running, the top one last.</summary>
		public static IReadOnlyList<Activity> Stack {
			get {
				lock (stack)
					return stack.ToArray ();
			}
		}

		/// <summary>Intents that no activity of the app answers (a page for the browser, an e-mail to send).</summary>
		public static List<string> Browsed { get; } = new List<string> ();

		public Intent Intent { get; set; }
		public bool IsFinishing { get; private set; }
		public View ContentView => content;
		public FragmentManager FragmentManager => fragments ??= new FragmentManager (this);
		public LayoutInflater LayoutInflater => LayoutInflater.From (this);
		public Context BaseContext => this;
		public Context ApplicationContext => Application.Context;
		public string Title { get; private set; }

		public static void Start (Context from, Intent intent, int requestCode)
		{
			// An intent with no component never starts an activity in this stub; its text goes to
			// Browsed instead, where Android would look for another app that answers it.
			if (intent.Component == null) {
				lock (Browsed)
					Browsed.Add (intent.ToString ());
				return;
			}
			Looper.Post (() => {
				var activity = (Activity) Activator.CreateInstance (intent.Component);
				activity.Intent = intent;
				activity.caller = from as Activity;
				activity.requestCode = requestCode;
				Activity below;
				lock (stack) {
					below = stack.LastOrDefault ();
					stack.Add (activity);
				}
				below?.Pause ();
				activity.OnCreate (null);
				activity.OnStart ();
				activity.OnResume ();
				below?.OnStop ();
			});
		}

		public void StartActivityForResult (Intent intent, int requestCode) => Start (this, intent, requestCode);

		/// <summary>The fragment that asked for the result of the activity started last.</summary>
		internal Fragment resultFragment;

		/// <summary>The activity and its fragments come back to the front.</summary>
		void Resume ()
		{
			OnResume ();
			foreach (var fragment in FragmentManager.Fragments.Where (f => !f.IsHidden))
				fragment.OnResume ();
		}

		void Pause ()
		{
			foreach (var fragment in FragmentManager.Fragments.Where (f => !f.IsHidden))
				fragment.OnPause ();
			OnPause ();
		}

		public void SetResult (Result resultCode) => SetResult (resultCode, null);

		public void SetResult (Result resultCode, Intent data)
		{
			result = resultCode;
			resultData = data;
		}

		public virtual void Finish ()
		{
			if (IsFinishing)
				return;
			IsFinishing = true;
			Looper.Post (() => {
				Activity below;
				lock (stack) {
					var top = stack.LastOrDefault () == this;
					stack.Remove (this);
					below = top ? stack.LastOrDefault () : null;
				}
				foreach (var fragment in FragmentManager.Fragments)
					FragmentManager.Remove (fragment);
				OnPause ();
				OnStop ();
				OnDestroy ();
				if (caller != null && requestCode >= 0) {
					if (caller.resultFragment != null)
						caller.resultFragment.OnActivityResult (requestCode, result, resultData);
					else
						caller.OnActivityResult (requestCode, result, resultData);
					caller.resultFragment = null;
				}
				below?.Resume ();
			});
		}

		public void RunOnUiThread (Action action) => Looper.Post (action);

		public virtual void SetContentView (int layoutResID) => SetContentView (LayoutInflater.Inflate (layoutResID, null));

		public virtual void SetContentView (View view) => content = view;

		public View FindViewById (int id) => content?.Tree ().FirstOrDefault (v => v.Id == id);

		public T FindViewById<T> (int id) where T : View => (T) FindViewById (id);

		public void SetTitle (string title) => Title = title;

		public void SetTitle (int titleId) => Title = Resources.GetString (titleId);

		/// <summary>
		/// Always true in this stub, and nothing changes; Android returns whether the feature is
		/// supported.
		/// </summary>
		public bool RequestWindowFeature (Android.Views.WindowFeatures featureId) => true;

		public bool ProgressBarIndeterminateVisible { get; private set; }

		public void SetProgressBarIndeterminateVisibility (bool visible) => ProgressBarIndeterminateVisible = visible;

		public MenuInflater MenuInflater => new MenuInflater (this);

		/// <summary>The options menu as the activity and its visible fragments make it.</summary>
		public Menu OptionsMenu ()
		{
			var menu = new Menu ();
			OnCreateOptionsMenu (menu);
			foreach (var fragment in FragmentManager.Fragments.Where (f => f.HasOptionsMenu && f.IsVisible))
				fragment.OnCreateOptionsMenu (menu, MenuInflater);
			return menu;
		}

		/// <summary>A tap on an options menu item: the activity first, then its fragments.</summary>
		public void SelectMenuItem (IMenuItem item)
		{
			if (!OnOptionsItemSelected (item))
				foreach (var fragment in FragmentManager.Fragments.Where (f => f.HasOptionsMenu && f.IsVisible))
					if (fragment.OnOptionsItemSelected (item))
						break;
		}

		public override void StartActivity (Intent intent) => Start (this, intent, -1);

		protected virtual void OnCreate (Bundle savedInstanceState) { }
		protected virtual void OnStart () { }
		protected virtual void OnResume () { }
		protected virtual void OnPause () { }
		protected virtual void OnStop () { }
		protected virtual void OnDestroy () { }
		protected virtual void OnActivityResult (int requestCode, Result resultCode, Intent data) { }
		public virtual void OnBackPressed () => Finish ();
		public virtual bool OnCreateOptionsMenu (IMenu menu) => false;
		public virtual bool OnOptionsItemSelected (IMenuItem item) => false;

		public virtual void OnRequestPermissionsResult (int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
		{
		}

		/// <summary>A back press on the top activity, as the device makes it.</summary>
		public static void Back () => Looper.Post (() => Stack.LastOrDefault ()?.OnBackPressed ());
	}

	public class Fragment : Java.Lang.Object
	{
		public Activity Activity { get; internal set; }
		public Context Context => Activity;
		public FragmentManager FragmentManager => Activity?.FragmentManager;
		public View View { get; internal set; }
		public string Tag { get; internal set; }
		public int Id { get; internal set; }
		public bool IsAdded => Activity != null;
		public bool IsHidden { get; internal set; }
		public bool IsVisible => IsAdded && !IsHidden && View != null;
		public Bundle Arguments { get; set; }
		public bool RetainInstance { get; set; }
		public bool HasOptionsMenu { get; private set; }
		public Android.Content.Res.Resources Resources => Activity.Resources;

		public void SetHasOptionsMenu (bool hasMenu) => HasOptionsMenu = hasMenu;
		public string GetString (int resId) => Resources.GetString (resId);
		public void StartActivity (Intent intent) => Activity.StartActivity (intent);
		public void StartActivityForResult (Intent intent, int requestCode)
		{
			Activity.resultFragment = this;
			Activity.StartActivityForResult (intent, requestCode);
		}

		public virtual void OnAttach (Context context) { }
		public virtual void OnCreate (Bundle savedInstanceState) { }
		public virtual View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
		public virtual void OnViewCreated (View view, Bundle savedInstanceState) { }
		public virtual void OnActivityCreated (Bundle savedInstanceState) { }
		public virtual void OnStart () { }
		public virtual void OnResume () { }
		public virtual void OnPause () { }
		public virtual void OnStop () { }
		public virtual void OnDestroyView () { }
		public virtual void OnDestroy () { }
		public virtual void OnDetach () { }
		public virtual void OnHiddenChanged (bool hidden) { }
		public virtual void OnConfigurationChanged (Android.Content.Res.Configuration newConfig) { }
		public virtual void OnSaveInstanceState (Bundle outState) { }
		public virtual void OnCreateOptionsMenu (IMenu menu, MenuInflater inflater) { }
		public virtual bool OnOptionsItemSelected (IMenuItem item) => false;
		public virtual void OnActivityResult (int requestCode, Result resultCode, Intent data) { }
	}

	public class DialogFragment : Fragment
	{
		public bool Cancelable { get; set; } = true;
		public Dialog Dialog { get; private set; }

		public virtual Dialog OnCreateDialog (Bundle savedInstanceState) => new Dialog (Activity);

		public void Show (FragmentTransaction transaction, string tag) => transaction.Add (0, this, tag).Commit ();

		public void Show (FragmentManager manager, string tag) => Show (manager.BeginTransaction (), tag);

		/// <summary>Builds the dialog around the fragment's view and shows it.</summary>
		internal void Open ()
		{
			Dialog = OnCreateDialog (null);
			if (View != null)
				Dialog.SetContentView (View);
			Dialog.Owner = this;
			Dialog.Show ();
		}

		public virtual void Dismiss ()
		{
			Dialog?.Dismiss ();
			FragmentManager?.BeginTransaction ().Remove (this).Commit ();
		}
	}

	public class FragmentManager : Java.Lang.Object
	{
		readonly Activity activity;
		readonly List<Fragment> added = new List<Fragment> ();

		internal FragmentManager (Activity activity)
		{
			this.activity = activity;
		}

		public IReadOnlyList<Fragment> Fragments => added.ToArray ();

		public FragmentTransaction BeginTransaction () => new FragmentTransaction (this);

		public Fragment FindFragmentByTag (string tag) => added.FirstOrDefault (f => f.Tag == tag);

		public Fragment FindFragmentById (int id) => added.FirstOrDefault (f => f.Id == id);

		internal void Add (int containerId, Fragment fragment, string tag)
		{
			fragment.Activity = activity;
			fragment.Tag = tag;
			fragment.Id = containerId;
			added.Add (fragment);
			fragment.OnAttach (activity);
			fragment.OnCreate (fragment.Arguments);
			var container = containerId == 0 ? null : activity.FindViewById<ViewGroup> (containerId);
			fragment.View = fragment.OnCreateView (LayoutInflater.From (activity), container, null);
			if (fragment.View != null) {
				fragment.OnViewCreated (fragment.View, null);
				container?.AddView (fragment.View);
				foreach (var view in fragment.View.Tree ())
					view.ViewTreeObserver.DispatchGlobalLayout ();
			}
			fragment.OnActivityCreated (null);
			if (fragment is DialogFragment dialog)
				dialog.Open ();
			fragment.OnStart ();
			fragment.OnResume ();
		}

		internal void Remove (Fragment fragment)
		{
			if (!added.Remove (fragment))
				return;
			fragment.OnPause ();
			fragment.OnStop ();
			fragment.OnDestroyView ();
			fragment.View?.Parent?.RemoveView (fragment.View);
			fragment.OnDestroy ();
			fragment.OnDetach ();
			fragment.Activity = null;
		}

		internal void SetHidden (Fragment fragment, bool hidden)
		{
			fragment.IsHidden = hidden;
			if (fragment.View != null)
				fragment.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
			fragment.OnHiddenChanged (hidden);
		}
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		readonly FragmentManager manager;
		readonly List<Action> steps = new List<Action> ();

		internal FragmentTransaction (FragmentManager manager)
		{
			this.manager = manager;
		}

		public FragmentTransaction Add (int containerViewId, Fragment fragment, string tag)
		{
			steps.Add (() => manager.Add (containerViewId, fragment, tag));
			return this;
		}

		public FragmentTransaction Add (int containerViewId, Fragment fragment) => Add (containerViewId, fragment, null);

		public FragmentTransaction Replace (int containerViewId, Fragment fragment, string tag)
		{
			steps.Add (() => {
				foreach (var old in manager.Fragments.Where (f => f.Id == containerViewId && !(f is DialogFragment)))
					manager.Remove (old);
				manager.Add (containerViewId, fragment, tag);
			});
			return this;
		}

		public FragmentTransaction Replace (int containerViewId, Fragment fragment) => Replace (containerViewId, fragment, null);

		public FragmentTransaction Remove (Fragment fragment)
		{
			steps.Add (() => manager.Remove (fragment));
			return this;
		}

		public FragmentTransaction Hide (Fragment fragment)
		{
			steps.Add (() => manager.SetHidden (fragment, true));
			return this;
		}

		public FragmentTransaction Show (Fragment fragment)
		{
			steps.Add (() => manager.SetHidden (fragment, false));
			return this;
		}

		/// <summary>
		/// Does nothing in this stub, unlike Android, which records the transaction so that a back
		/// press reverses it. Here Back always reaches the top activity's OnBackPressed.
		/// </summary>
		public FragmentTransaction AddToBackStack (string name) => this;

		/// <summary>
		/// Always returns 0 in this stub, where Android returns the back stack entry's ID, or a
		/// negative number when AddToBackStack was not called. The steps also run at once whenever
		/// Looper.Post runs its action at once.
		/// </summary>
		public int Commit ()
		{
			Looper.Post (() => steps.ForEach (step => step ()));
			return 0;
		}
	}

	public class Dialog : Java.Lang.Object, IDialogInterface
	{
		static readonly List<Dialog> showing = new List<Dialog> ();
		readonly Dictionary<DialogButtonType, Button> buttons = new Dictionary<DialogButtonType, Button> ();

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
		public string Message { get; internal set; }
		public View ContentView { get; private set; }
		public bool IsShowing { get; private set; }
		internal DialogFragment Owner { get; set; }
		public IReadOnlyDictionary<DialogButtonType, Button> Buttons => buttons;

		public void SetTitle (string title) => Title = title;

		public void SetContentView (View view) => ContentView = view;

		/// <summary>A button whose click runs the action, then closes the dialog.</summary>
		internal void SetButton (DialogButtonType which, string text, Action action)
		{
			var button = new Button (Context) { Text = text, IdName = which.ToString ().ToLowerInvariant () };
			button.DefaultClick = () => {
				action?.Invoke ();
				Dismiss ();
			};
			buttons [which] = button;
		}

		public Button GetButton (int whichButton) => buttons.TryGetValue ((DialogButtonType) whichButton, out var button) ? button : null;

		/// <summary>A tap on one of the dialog's buttons.</summary>
		public void PerformButton (DialogButtonType which)
		{
			if (!buttons.TryGetValue (which, out var button))
				throw new InvalidOperationException ("The dialog has no " + which + " button");
			button.PerformClick ();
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

	public class AlertDialog : Dialog
	{
		AlertDialog (Context context) : base (context)
		{
		}

		public class Builder : Java.Lang.Object
		{
			readonly Context context;
			readonly List<Action<AlertDialog>> steps = new List<Action<AlertDialog>> ();

			public Builder (Context context)
			{
				this.context = context;
			}

			Builder Step (Action<AlertDialog> step)
			{
				steps.Add (step);
				return this;
			}

			string Text (int resId) => context.Resources.GetString (resId);

			public Builder SetTitle (string title) => Step (d => d.SetTitle (title));
			public Builder SetTitle (int titleId) => SetTitle (Text (titleId));
			public Builder SetMessage (string message) => Step (d => d.Message = message);
			public Builder SetMessage (int messageId) => SetMessage (Text (messageId));
			/// <summary>
			/// The flag is dropped in this stub, unlike Android, where a dialog that is not
			/// cancelable ignores the back key and taps outside it.
			/// </summary>
			public Builder SetCancelable (bool cancelable) => this;
			public Builder SetView (View view) => Step (d => d.SetContentView (view));

			/// <summary>A list of items: a tap on one tells the listener its position and closes the dialog.</summary>
			public Builder SetItems (string[] items, IDialogInterfaceOnClickListener listener) => Step (d => {
				var list = new ListView (context) { Adapter = new ArrayAdapter<string> (context, 0, items) };
				list.ItemClick += (sender, e) => {
					listener.OnClick (d, e.Position);
					d.Dismiss ();
				};
				d.SetContentView (list);
			});

			public Builder SetItems (int itemsId, IDialogInterfaceOnClickListener listener) => SetItems (context.Resources.GetStringArray (itemsId), listener);

			Builder Button (DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
				=> Step (d => d.SetButton (which, text, () => handler?.Invoke (d, new DialogClickEventArgs ((int) which))));

			public Builder SetPositiveButton (string text, EventHandler<DialogClickEventArgs> handler) => Button (DialogButtonType.Positive, text, handler);
			public Builder SetPositiveButton (int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton (Text (textId), handler);
			public Builder SetNegativeButton (string text, EventHandler<DialogClickEventArgs> handler) => Button (DialogButtonType.Negative, text, handler);
			public Builder SetNegativeButton (int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton (Text (textId), handler);
			public Builder SetNeutralButton (string text, EventHandler<DialogClickEventArgs> handler) => Button (DialogButtonType.Neutral, text, handler);
			public Builder SetNeutralButton (int textId, EventHandler<DialogClickEventArgs> handler) => SetNeutralButton (Text (textId), handler);

			public AlertDialog Create ()
			{
				var dialog = new AlertDialog (context);
				steps.ForEach (step => step (dialog));
				return dialog;
			}

			public AlertDialog Show ()
			{
				var dialog = Create ();
				dialog.Show ();
				return dialog;
			}
		}
	}

	public enum DownloadStatus
	{
		Pending = 1,
		Running = 2,
		Paused = 4,
		Successful = 8,
		Failed = 16,
	}

	public enum DownloadError
	{
		Unknown = 1000,
		FileError = 1001,
		UnhandledHttpCode = 1002,
		HttpDataError = 1004,
		TooManyRedirects = 1005,
		InsufficientSpace = 1006,
		DeviceNotFound = 1007,
		CannotResume = 1008,
		FileAlreadyExists = 1009,
	}
}

namespace Android.OS
{
	/// <summary>The UI thread: what is posted runs there in order, on the device's thread once it
	/// has installed one (Looper.Run), else at once on the caller's thread.</summary>
	public class Looper : Java.Lang.Object
	{
		static System.Collections.Concurrent.BlockingCollection<Action> queue;
		static int uiThread = -1;

		public static Looper MainLooper { get; } = new Looper ();

		public static void Post (Action action)
		{
			// Called on the UI thread, the action runs at once, unlike Android's Handler.post,
			// which always queues it behind what is already waiting; Enqueue is the one that
			// queues.
			if (queue == null || Environment.CurrentManagedThreadId == uiThread)
				action ();
			else
				queue.Add (action);
		}

		/// <summary>Makes the calling thread the UI thread and runs what is posted, until stopped.</summary>
		public static void Run (System.Threading.CancellationToken stop)
		{
			queue = new System.Collections.Concurrent.BlockingCollection<Action> ();
			uiThread = Environment.CurrentManagedThreadId;
			System.Threading.SynchronizationContext.SetSynchronizationContext (new Context ());
			Running = true;
			foreach (var action in queue.GetConsumingEnumerable (stop)) {
				try {
					action ();
				} catch (Exception e) {
					Console.Error.WriteLine ("Unhandled exception on the UI thread: " + e);
					lock (Crashes)
						Crashes.Add (e);
				}
			}
		}

		public static bool Running { get; private set; }

		/// <summary>What failed on the UI thread, where Android would stop the app.</summary>
		public static List<Exception> Crashes { get; } = new List<Exception> ();

		/// <summary>Whether nothing is waiting to run on the UI thread.</summary>
		public static bool Idle => queue == null || queue.Count == 0;

		/// <summary>Puts the action behind what waits to run on the UI thread, as Android's Handler does.</summary>
		public static void Enqueue (Action action)
		{
			if (queue == null)
				action ();
			else
				queue.Add (action);
		}

		/// <summary>The UI thread's context, as Android gives it: an await there comes back to it.</summary>
		sealed class Context : System.Threading.SynchronizationContext
		{
			public override void Post (System.Threading.SendOrPostCallback callback, object state) => Enqueue (() => callback (state));

			public override System.Threading.SynchronizationContext CreateCopy () => this;
		}
	}

	public class Handler : Java.Lang.Object
	{
		public Handler ()
		{
		}

		/// <summary>
		/// The looper is ignored in this stub: every post goes to the single UI thread of Looper,
		/// where Android uses the given looper's thread.
		/// </summary>
		public Handler (Looper looper)
		{
		}

		/// <summary>
		/// Always true in this stub; Android returns false when the action could not be queued, as
		/// when the looper is quitting.
		/// </summary>
		public bool Post (Action action)
		{
			Looper.Post (action);
			return true;
		}

	}
}

namespace Android.Widget
{
	public enum ToastLength
	{
		Short = 0,
		Long = 1,
	}

	public class Toast : Java.Lang.Object
	{
		/// <summary>The toasts shown, for the device to print and clear.</summary>
		public static List<string> Shown { get; } = new List<string> ();

		readonly string text;

		Toast (string text)
		{
			this.text = text;
		}

		/// <summary>
		/// Context and duration are ignored in this stub, and Show only adds the text to Shown,
		/// where Android draws the toast on screen.
		/// </summary>
		public static Toast MakeText (Context context, string text, ToastLength duration) => new Toast (text);

		public static Toast MakeText (Context context, int resId, ToastLength duration) => new Toast (context.Resources.GetString (resId));

		public void Show ()
		{
			lock (Shown)
				Shown.Add (text);
		}
	}
}
