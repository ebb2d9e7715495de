// Stand-in for Android.Views and Android.Widget: views keep what is set on them, and their
// Perform* methods raise their events. IdName is the view's id as named in its layout.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8,
	}

	public class View : Java.Lang.Object
	{
		static int lastGeneratedId;

		/// <summary>
		/// Ids count up from 1 without limit in this stub, where Android's generateViewId wraps
		/// back to 1 before reaching the range used by resource ids.
		/// </summary>
		public static int GenerateViewId () => System.Threading.Interlocked.Increment (ref lastGeneratedId);

		public View (Context context)
		{
			Context = context;
		}

		protected View (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public Context Context { get; internal set; }
		public int Id { get; set; }
		public string IdName { get; set; }
		public ViewStates Visibility { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public bool Enabled { get; set; } = true;
		public bool Clickable { get; set; } = true;
		public ViewGroup Parent { get; internal set; }

		/// <summary>This view and those below it, in order.</summary>
		public virtual IEnumerable<View> Tree () => new [] { this };

		/// <summary>Takes the attributes a layout gives the view.</summary>
		internal virtual void Apply (Android.Util.IAttributeSet attrs)
		{
			var visibility = attrs.GetAttributeValue (null, "visibility");
			if (visibility != null)
				Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
			Enabled = attrs.GetAttributeBooleanValue (null, "enabled", true);
		}

		public T FindViewById<T> (int id) where T : View => (T) FindViewById (id);

		public View FindViewById (int id) => Tree ().FirstOrDefault (v => v.Id == id);

		public event EventHandler Click;

		/// <summary>What a tap does when no Click handler is attached (a dialog button's own action).</summary>
		internal Action DefaultClick { get; set; }

		/// <summary>
		/// Returns true even when nothing is attached, where Android's performClick returns false
		/// when no click listener ran.
		/// </summary>
		public virtual bool PerformClick ()
		{
			if (Click != null)
				Click (this, EventArgs.Empty);
			else
				DefaultClick?.Invoke ();
			return true;
		}

		public class FocusChangeEventArgs : EventArgs
		{
			public FocusChangeEventArgs (bool hasFocus)
			{
				HasFocus = hasFocus;
			}

			public bool HasFocus { get; }
		}

		public interface IOnTouchListener : IJavaObject
		{
			bool OnTouch (View v, MotionEvent e);
		}

		IOnTouchListener touchListener;

		public void SetOnTouchListener (IOnTouchListener l) => touchListener = l;

		/// <summary>A finger down and up at a point: to the touch listener where one is set, else a click.</summary>
		public void Tap (Android.Graphics.PointF point)
		{
			if (touchListener == null) {
				// A view that takes no clicks leaves the tap to the view around it.
				if (Click == null && DefaultClick == null && Parent != null)
					Parent.Tap (point);
				else
					PerformClick ();
				return;
			}
			touchListener.OnTouch (this, new MotionEvent (MotionEventActions.Down, point));
			touchListener.OnTouch (this, new MotionEvent (MotionEventActions.Up, point));
		}

		public ViewTreeObserver ViewTreeObserver { get; } = new ViewTreeObserver ();

		public bool SaveEnabled { get; set; }
		public bool Selected { get; set; }
		public Android.Graphics.Drawables.Drawable Background { get; set; }
		public Android.Graphics.Color BackgroundColor { get; private set; }

		public void SetBackgroundColor (Android.Graphics.Color color) => BackgroundColor = color;

		public void BringToFront ()
		{
			var parent = Parent;
			parent?.RemoveView (this);
			parent?.AddView (this);
		}

		/// <summary>
		/// Padding is dropped in this stub, where Android stores it and reports it back through the
		/// view's padding properties.
		/// </summary>
		public void SetPadding (int left, int top, int right, int bottom)
		{
		}
		public Android.OS.IBinder WindowToken => null;
		public float ScaleX { get; set; } = 1;
		public float ScaleY { get; set; } = 1;

		public void Invalidate ()
		{
		}

		/// <summary>
		/// With no Java subclass handling it, the result is false, where Android's View consumes
		/// the event whenever the view is clickable.
		/// </summary>
		public virtual bool OnTouchEvent (MotionEvent e)
		{
			return JavaSide.Subclass (this, "onTouchEvent", "(Landroid/view/MotionEvent;)Z", out var handled, e) && (bool) handled;
		}

		public View FindViewByIdName (string name) => Tree ().FirstOrDefault (v => v.IdName == name);

		public Java.Lang.Object Tag { get; set; }
		public string ContentDescription { get; set; }
		public ViewGroup.LayoutParams LayoutParameters { get; set; }

		public bool CallOnClick () => PerformClick ();

		public interface IOnLongClickListener : IJavaObject
		{
			bool OnLongClick (View v);
		}

		IOnLongClickListener longClickListener;

		public void SetOnLongClickListener (IOnLongClickListener l) => longClickListener = l;

		/// <summary>A long press on the view.</summary>
		public bool PerformLongClick () => longClickListener?.OnLongClick (this) ?? false;
	}

	public enum WindowFeatures
	{
		IndeterminateProgress = 5,
	}

	[Flags]
	public enum GravityFlags
	{
		Left = 3,
		Right = 5,
		Bottom = 80,
	}

	public enum MotionEventActions
	{
		Down = 0,
		Up = 1,
		Move = 2,
		Cancel = 3,
		PointerDown = 5,
		PointerUp = 6,
	}

	/// <summary>A touch: the action and the points of the fingers down.</summary>
	public sealed class MotionEvent : Java.Lang.Object
	{
		readonly Android.Graphics.PointF[] points;

		public MotionEvent (MotionEventActions action, params Android.Graphics.PointF[] points)
		{
			ActionMasked = action;
			this.points = points;
		}

		public MotionEventActions ActionMasked { get; }
		public MotionEventActions Action => ActionMasked;
		/// <summary>
		/// The acting pointer is taken to be the last point given, and each pointer id equals its
		/// index. Android reports the pointer that actually went down or up, and its ids can differ
		/// from indices after a finger lifts.
		/// </summary>
		public int ActionIndex => points.Length - 1;
		public int GetPointerId (int pointerIndex) => pointerIndex;
		public int FindPointerIndex (int pointerId) => pointerId >= 0 && pointerId < points.Length ? pointerId : -1;
		public float GetX () => points [0].X;
		public float GetY () => points [0].Y;
		public float GetX (int pointerIndex) => points [pointerIndex].X;
		public float GetY (int pointerIndex) => points [pointerIndex].Y;
	}

	public class ViewTreeObserver : Java.Lang.Object
	{
		public interface IOnGlobalLayoutListener : IJavaObject
		{
			void OnGlobalLayout ();
		}

		readonly List<IOnGlobalLayoutListener> listeners = new List<IOnGlobalLayoutListener> ();

		public event EventHandler GlobalLayout;

		public void AddOnGlobalLayoutListener (IOnGlobalLayoutListener listener) => listeners.Add (listener);

		/// <summary>The view has been laid out.</summary>
		internal void DispatchGlobalLayout ()
		{
			foreach (var listener in listeners.ToArray ())
				listener.OnGlobalLayout ();
			GlobalLayout?.Invoke (this, EventArgs.Empty);
		}
	}

	public class GestureDetector : Java.Lang.Object
	{
		public interface IOnGestureListener : IJavaObject
		{
			bool OnDown (MotionEvent e);
			bool OnFling (MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
			void OnLongPress (MotionEvent e);
			bool OnScroll (MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
			void OnShowPress (MotionEvent e);
			bool OnSingleTapUp (MotionEvent e);
		}
	}

	public class ScaleGestureDetector : Java.Lang.Object
	{
		/// <summary>
		/// Built from a fixed scale factor, not from a context and listener as in Android, and this
		/// stub reads no touches.
		/// </summary>
		public ScaleGestureDetector (float scaleFactor)
		{
			ScaleFactor = scaleFactor;
		}

		public float ScaleFactor { get; }

		public interface IOnScaleGestureListener : IJavaObject
		{
			bool OnScale (ScaleGestureDetector detector);
			bool OnScaleBegin (ScaleGestureDetector detector);
			void OnScaleEnd (ScaleGestureDetector detector);
		}
	}

	public class ViewGroup : View
	{
		readonly List<View> children = new List<View> ();

		public ViewGroup (Context context) : base (context)
		{
		}

		public int ChildCount => children.Count;

		public View GetChildAt (int index) => children [index];

		/// <summary>
		/// A child that already has a parent is accepted in this stub and also stays in its old
		/// parent's list, where Android throws IllegalStateException.
		/// </summary>
		public virtual void AddView (View child)
		{
			children.Add (child);
			child.Parent = this;
		}

		public void AddView (View child, int index)
		{
			// The index is clamped, so a negative one inserts at the front, where Android adds at
			// the end for a negative index and throws for one past the end.
			children.Insert (Math.Min (Math.Max (index, 0), children.Count), child);
			child.Parent = this;
		}

		/// <summary>
		/// The layout parameters are dropped in this stub, not set on the child as in Android.
		/// </summary>
		public void AddView (View child, LayoutParams @params) => AddView (child);

		public int IndexOfChild (View child) => children.IndexOf (child);

		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			/// <summary>
			/// Width and height are not kept in this stub, where Android's LayoutParams stores
			/// them.
			/// </summary>
			public LayoutParams (int width, int height)
			{
			}
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams (int width, int height) : base (width, height)
			{
			}

			public void SetMargins (int left, int top, int right, int bottom)
			{
			}
		}

		/// <summary>
		/// Parent is cleared even for a view that is not a child of this group, where Android
		/// leaves such a view alone.
		/// </summary>
		public virtual void RemoveView (View view)
		{
			children.Remove (view);
			view.Parent = null;
		}

		public void RemoveAllViews ()
		{
			foreach (var child in children.ToArray ())
				RemoveView (child);
		}

		public override IEnumerable<View> Tree () => base.Tree ().Concat (children.SelectMany (c => c.Tree ()));
	}
}

namespace Android.Views.InputMethods
{
	public class InputMethodManager : Java.Lang.Object
	{
		public bool HideSoftInputFromWindow (Android.OS.IBinder windowToken, int flags) => true;
	}

	public enum ImeAction
	{
		Go = 2,
		Search = 3,
		Done = 6,
	}
}

namespace Android.Text.Method
{
	public interface IMovementMethod
	{
	}

	public class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod
	{
	}

	public interface ITransformationMethod
	{
	}

	public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
	{
	}
}

namespace Android.Text.Util
{
	[Flags]
	public enum MatchOptions
	{
		WebUrls = 1,
		EmailAddresses = 2,
		PhoneNumbers = 4,
		MapAddresses = 8,
	}
}

namespace Android.Text
{
	public static class Html
	{
		/// <summary>The text of HTML, without its tags.</summary>
		public static Java.Lang.ICharSequence FromHtml (string source) => new Java.Lang.String (System.Text.RegularExpressions.Regex.Replace (source, "<[^>]*>", ""));
	}

	[Flags]
	public enum InputTypes
	{
		Null = 0,
		ClassText = 1,
		TextVariationPassword = 0x80,
	}

	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs (IEnumerable<char> text, int start, int before, int after)
		{
			Text = text;
			Start = start;
			BeforeCount = before;
			AfterCount = after;
		}

		public IEnumerable<char> Text { get; }
		public int Start { get; }
		public int BeforeCount { get; }
		public int AfterCount { get; }
	}
}

namespace Android.Widget
{
	using Android.Views;

	public abstract class BaseExpandableListAdapter : Java.Lang.Object
	{
		public event EventHandler Changed;

		public void NotifyDataSetChanged () => Changed?.Invoke (this, EventArgs.Empty);

		public abstract int GroupCount { get; }
		public abstract bool HasStableIds { get; }
		public abstract Java.Lang.Object GetChild (int groupPosition, int childPosition);
		public abstract long GetChildId (int groupPosition, int childPosition);
		public abstract int GetChildrenCount (int groupPosition);
		public abstract View GetChildView (int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
		public abstract Java.Lang.Object GetGroup (int groupPosition);
		public abstract long GetGroupId (int groupPosition);
		public abstract View GetGroupView (int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
		public abstract bool IsChildSelectable (int groupPosition, int childPosition);
	}

	public enum Orientation
	{
		Horizontal = 0,
		Vertical = 1,
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout (Context context) : base (context)
		{
		}

		public Orientation Orientation { get; set; }
	}

	public class ImageView : View
	{
		public ImageView (Context context) : base (context)
		{
		}

		public Android.Graphics.Bitmap Bitmap { get; private set; }

		public void SetImageBitmap (Android.Graphics.Bitmap bm) => Bitmap = bm;

		/// <summary>The drawable or mipmap shown, by its resource id.</summary>
		public int ImageResource { get; private set; }

		public void SetImageResource (int resId) => ImageResource = resId;
	}

	public class ImageButton : ImageView
	{
		public ImageButton (Context context) : base (context)
		{
		}
	}

	public enum LayoutRules
	{
		RightOf = 1,
		Below = 3,
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout (Context context) : base (context)
		{
		}

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height)
			{
			}

			public void AddRule (LayoutRules verb, int subject)
			{
			}
		}
	}

	public class AdapterView : ViewGroup
	{
		public AdapterView (Context context) : base (context)
		{
		}

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs (AdapterView parent, View view, int position, long id)
			{
				Parent = parent;
				View = view;
				Position = position;
				Id = id;
			}

			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}
	}

	public interface IListAdapter : IJavaObject
	{
		int Count { get; }
		Java.Lang.Object GetItem (int position);
	}

	public class ArrayAdapter<T> : Java.Lang.Object, IListAdapter
	{
		readonly IList<T> items;

		public ArrayAdapter (Context context, int textViewResourceId, IList<T> objects)
		{
			items = objects;
		}

		public int Count => items.Count;

		public ArrayAdapter (Context context, int textViewResourceId) : this (context, textViewResourceId, new List<T> ())
		{
		}

		public void Add (T item) => items.Add (item);

		/// <summary>
		/// Gives the item's text, or null for a null item, in this stub, where Android's getItem
		/// returns the item itself.
		/// </summary>
		public Java.Lang.Object GetItem (int position) => items [position]?.ToString ();
	}

	/// <summary>A list of groups of rows, built from its adapter's views (the groups expanded show their rows).</summary>
	public class ExpandableListView : ViewGroup
	{
		BaseExpandableListAdapter adapter;
		readonly HashSet<int> expanded = new HashSet<int> ();

		public ExpandableListView (Context context) : base (context)
		{
		}

		public event EventHandler<ChildClickEventArgs> ChildClick;

		public void SetAdapter (BaseExpandableListAdapter adapter)
		{
			this.adapter = adapter;
			adapter.Changed += (sender, e) => Refresh ();
			Refresh ();
		}

		/// <summary>As Android, asks the adapter for the group's children when it expands it.</summary>
		public bool ExpandGroup (int groupPos)
		{
			adapter.GetChildrenCount (groupPos);
			expanded.Add (groupPos);
			Refresh ();
			// Always true here, even for a group already expanded, where Android returns false.
			return true;
		}

		void Refresh ()
		{
			RemoveAllViews ();
			for (int g = 0; g < adapter.GroupCount; g++) {
				var group = adapter.GetGroupView (g, expanded.Contains (g), null, this);
				var groupPosition = g;
				group.Click += (sender, e) => ExpandGroup (groupPosition);
				AddView (group);
				if (!expanded.Contains (g))
					continue;
				for (int c = 0; c < adapter.GetChildrenCount (g); c++) {
					var child = adapter.GetChildView (g, c, c == adapter.GetChildrenCount (g) - 1, null, this);
					var childPosition = c;
					child.Click += (sender, e) => ChildClick?.Invoke (this, new ChildClickEventArgs (this, child, groupPosition, childPosition, adapter.GetChildId (groupPosition, childPosition)));
					AddView (child);
				}
			}
		}

		public class ChildClickEventArgs : EventArgs
		{
			public ChildClickEventArgs (ExpandableListView parent, View clickedView, int groupPosition, int childPosition, long id)
			{
				Parent = parent;
				ClickedView = clickedView;
				GroupPosition = groupPosition;
				ChildPosition = childPosition;
				Id = id;
			}

			public ExpandableListView Parent { get; }
			public View ClickedView { get; }
			public int GroupPosition { get; }
			public int ChildPosition { get; }
			public long Id { get; }
			public bool Handled { get; set; }
		}
	}

	public class ListView : AdapterView
	{
		public ListView (Context context) : base (context)
		{
		}

		public IListAdapter Adapter { get; set; }

		public event EventHandler<ItemClickEventArgs> ItemClick;

		public int CheckedItemPosition { get; private set; } = -1;

		public void SetItemChecked (int position, bool value) => CheckedItemPosition = value ? position : -1;

		/// <summary>A tap on the item at a position.</summary>
		public bool PerformItemClick (View view, int position, long id)
		{
			// True even with no ItemClick handler, where Android's performItemClick returns false
			// when no listener ran.
			ItemClick?.Invoke (this, new ItemClickEventArgs (this, view, position, id));
			return true;
		}
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout (Context context) : base (context)
		{
		}

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height)
			{
			}

			public LayoutParams (int width, int height, GravityFlags gravity) : base (width, height)
			{
			}
		}
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView (Context context) : base (context)
		{
		}
	}

	public class TextView : View
	{
		string text = "";

		public TextView (Context context) : base (context)
		{
		}

		internal override void Apply (Android.Util.IAttributeSet attrs)
		{
			base.Apply (attrs);
			text = attrs.GetAttributeValue (null, "text") ?? "";
		}

		public Android.Graphics.Color TextColor { get; private set; }

		public Android.Text.Method.IMovementMethod MovementMethod { get; set; }

		/// <summary>The error shown at the field, or null.</summary>
		public string Error { get; set; }

		public void Append (string text) => Text = this.text + text;

		public float TextSize { get; private set; }

		public Android.Text.Util.MatchOptions AutoLinkMask { get; set; }

		public GravityFlags Gravity { get; set; }

		public bool SingleLine { get; private set; }

		public void SetSingleLine (bool singleLine) => SingleLine = singleLine;

		/// <summary>
		/// The unit is ignored and the size kept as given, where Android converts it to pixels and
		/// TextSize then reads in pixels.
		/// </summary>
		public void SetTextSize (Android.Util.ComplexUnitType unit, float size) => TextSize = size;

		public event EventHandler<EditorActionEventArgs> EditorAction;

		public class EditorActionEventArgs : EventArgs
		{
			public EditorActionEventArgs (Android.Views.InputMethods.ImeAction actionId)
			{
				ActionId = actionId;
			}

			public Android.Views.InputMethods.ImeAction ActionId { get; }
			public bool Handled { get; set; }
		}

		public void SetTextColor (Android.Graphics.Color color) => TextColor = color;

		public void SetWidth (int pixels) => Width = pixels;

		public void SetHeight (int pixels) => Height = pixels;

		/// <summary>Styled text: kept as its plain text.</summary>
		public Java.Lang.ICharSequence TextFormatted {
			get => new Java.Lang.String (Text);
			set => Text = value?.ToString ();
		}

		public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;

		public string Text {
			get => text;
			set {
				var before = text.Length;
				text = value ?? "";
				TextChanged?.Invoke (this, new Android.Text.TextChangedEventArgs (text, 0, before, text.Length));
			}
		}
	}

	public class Button : TextView
	{
		public Button (Context context) : base (context)
		{
		}
	}

	public class CompoundButton : Button
	{
		public CompoundButton (Context context) : base (context)
		{
		}

		public bool Checked { get; set; }

		internal override void Apply (Android.Util.IAttributeSet attrs)
		{
			base.Apply (attrs);
			Checked = attrs.GetAttributeBooleanValue (null, "checked", false);
		}
	}

	public class CheckBox : CompoundButton
	{
		public CheckBox (Context context) : base (context)
		{
			DefaultClick = () => { };
		}

		/// <summary>A click turns the box over, then tells who listens.</summary>
		public override bool PerformClick ()
		{
			Checked = !Checked;
			return base.PerformClick ();
		}
	}

	public class EditText : TextView
	{
		public Android.Text.InputTypes InputType { get; set; }

		public Android.Text.Method.ITransformationMethod TransformationMethod { get; set; }

		public void SetSelectAllOnFocus (bool selectAllOnFocus)
		{
		}

		public bool IsFocused { get; private set; }

		public event EventHandler<View.FocusChangeEventArgs> FocusChange;

		/// <summary>The field takes the focus, as when it is touched to type in it.</summary>
		public void Focus ()
		{
			IsFocused = true;
			FocusChange?.Invoke (this, new View.FocusChangeEventArgs (true));
		}

		/// <summary>Whether the field hides what is typed, as Android's password input types do.</summary>
		public bool IsPassword => (InputType & (Android.Text.InputTypes) 0xFFF) == (Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword);

		public EditText (Context context) : base (context)
		{
		}
	}

	public class ProgressBar : View
	{
		int progress;

		public ProgressBar (Context context) : base (context)
		{
		}

		public int Max { get; set; } = 100;

		public Android.Graphics.Drawables.Drawable ProgressDrawable { get; set; }

		public virtual int Progress {
			get => progress;
			set => progress = Math.Max (0, Math.Min (Max, value));
		}
	}

	public class SeekBar : ProgressBar
	{
		public SeekBar (Context context) : base (context)
		{
		}

		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

		public override int Progress {
			get => base.Progress;
			set {
				base.Progress = value;
				// Fires on every set with fromUser true, even for a value set from code or an
				// unchanged value, where Android fires only on a change and passes false for a
				// value set from code.
				ProgressChanged?.Invoke (this, new ProgressChangedEventArgs (this, base.Progress, true));
			}
		}

		public class ProgressChangedEventArgs : EventArgs
		{
			public ProgressChangedEventArgs (SeekBar seekBar, int progress, bool fromUser)
			{
				SeekBar = seekBar;
				Progress = progress;
				FromUser = fromUser;
			}

			public SeekBar SeekBar { get; }
			public int Progress { get; }
			public bool FromUser { get; }
		}
	}
}
