// Stand-in for Android.Graphics: points, bitmaps and colours as plain values.
using System;
using Android.Runtime;

namespace Android.Graphics
{
	public class PointF : Java.Lang.Object
	{
		public float X;
		public float Y;

		public PointF ()
		{
		}

		public PointF (float x, float y)
		{
			X = x;
			Y = y;
		}
	}

	public sealed class Bitmap : Java.Lang.Object
	{
		public Bitmap (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
