// Stand-in for Android.Views and Android.Widget: views keep what is set on them, and their
// Perform* methods raise their events. IdName is the view's id as named in its layout.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;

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
		public View (Context context)
		{
			Context = context;
		}

		public Context Context { get; }
		public int Id { get; set; }
		public string IdName { get; set; }
		public ViewStates Visibility { get; set; }
		public bool Enabled { get; set; } = true;
		public ViewGroup Parent { get; internal set; }

		/// <summary>This view and those below it, in order.</summary>
		public virtual IEnumerable<View> Tree () => new [] { this };

		public View FindViewByIdName (string name) => Tree ().FirstOrDefault (v => v.IdName == name);
	}

	public class ViewGroup : View
	{
		readonly List<View> children = new List<View> ();

		public ViewGroup (Context context) : base (context)
		{
		}

		public int ChildCount => children.Count;

		public View GetChildAt (int index) => children [index];

		public virtual void AddView (View child)
		{
			children.Add (child);
			child.Parent = this;
		}

		public override IEnumerable<View> Tree () => base.Tree ().Concat (children.SelectMany (c => c.Tree ()));
	}
}

namespace Android.Text
{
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

	public class LinearLayout : ViewGroup
	{
		public LinearLayout (Context context) : base (context)
		{
		}
	}

	public class TextView : View
	{
		string text = "";

		public TextView (Context context) : base (context)
		{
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

	public class EditText : TextView
	{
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
