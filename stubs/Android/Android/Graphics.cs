// Stand-in for Android.Graphics: points, colours and bitmaps as plain values. Nothing is drawn: a
// canvas keeps the text drawn on its bitmap, so that a label can be read back.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace Android.Graphics
{
	/// <summary>
	/// Only drawn text and a count of drawn paths reach a bitmap here, and its pixels are never
	/// set.
	/// </summary>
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

	public class RectF : Java.Lang.Object
	{
		public float Left, Top, Right, Bottom;

		public RectF (float left, float top, float right, float bottom)
		{
			(Left, Top, Right, Bottom) = (left, top, right, bottom);
		}
	}

	public struct Color
	{
		readonly int argb;

		public Color (int argb)
		{
			this.argb = argb;
		}

		public Color (int r, int g, int b) : this (unchecked ((int) 0xFF000000) | r << 16 | g << 8 | b)
		{
		}

		public Color (int r, int g, int b, int a) : this (a << 24 | r << 16 | g << 8 | b)
		{
		}

		public int ToArgb () => argb;

		/// <summary>A colour written "#RRGGBB" or "#AARRGGBB" (the '#' may be left out); other text is refused.</summary>
		public static int Parse (string text)
		{
			// Colour names such as "red", which Android's parseColor accepts, are refused here,
			// and hex digits with no '#' are taken, which Android reads as a name.
			var hex = text != null && text.StartsWith ("#") ? text.Substring (1) : text;
			if ((hex?.Length == 6 || hex?.Length == 8) && uint.TryParse (hex, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out var value))
				return unchecked ((int) (hex.Length == 6 ? value | 0xFF000000 : value));
			throw new Java.Lang.IllegalArgumentException ("Unknown color: " + text);
		}

		public static implicit operator int (Color color) => color.argb;

		public static Color Black => new Color (0, 0, 0);
		public static Color White => new Color (255, 255, 255);
		public static Color WhiteSmoke => new Color (245, 245, 245);
		public static Color Blue => new Color (0, 0, 255);
		public static Color Red => new Color (255, 0, 0);
		public static Color Green => new Color (0, 255, 0);
		public static Color OrangeRed => new Color (255, 69, 0);
		public static Color LightGray => new Color (211, 211, 211);
		public static Color Cyan => new Color (0, 255, 255);
		public static Color Magenta => new Color (255, 0, 255);
		public static Color DarkGreen => new Color (0, 100, 0);
	}

	public sealed class Bitmap : Java.Lang.Object
	{
		public Bitmap (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal Bitmap (int width, int height)
		{
			Width = width;
			Height = height;
		}

		public int Width { get; }
		public int Height { get; }

		/// <summary>The image resource it was decoded from, if any.</summary>
		public string Source { get; internal set; }

		/// <summary>The text drawn on this bitmap, in order.</summary>
		public List<string> Texts { get; } = new List<string> ();

		/// <summary>The paths drawn on this bitmap since it was last filled with a colour.</summary>
		public int Strokes { get; internal set; }

		public static Bitmap CreateBitmap (int width, int height, Config config) => new Bitmap (width, height);

		public static Bitmap CreateScaledBitmap (Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap (dstWidth, dstHeight) { Source = src.Source };

		public sealed class Config : Java.Lang.Object
		{
			public static Config Argb8888 { get; } = new Config ();
			public static Config Rgb565 { get; } = new Config ();
		}
	}

	public static class BitmapFactory
	{
		/// <summary>An image of the app's resources as a bitmap of its size; null for what is no image (a shape).</summary>
		public static Bitmap DecodeResource (Android.Content.Res.Resources res, int id)
		{
			var (assembly, type, name) = Android.Content.Res.Resources.Find (id);
			var file = assembly.GetManifestResourceNames ().FirstOrDefault (n => n == type + "/" + name + ".png");
			if (file == null)
				return null;
			var header = new byte [24];
			using (var stream = assembly.GetManifestResourceStream (file))
				stream.ReadExactly (header);
			// The size is read straight from the PNG header with no scaling, while Android scales
			// a resource bitmap to the screen density.
			return new Bitmap (System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian (header.AsSpan (16)), System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian (header.AsSpan (20))) { Source = name };
		}
	}

	public class Matrix : Java.Lang.Object
	{
	}

	public class Canvas : Java.Lang.Object
	{
		readonly Bitmap bitmap;

		public Canvas (Bitmap bitmap)
		{
			this.bitmap = bitmap;
		}

		public void DrawPath (Path path, Paint paint) => bitmap.Strokes++;
		public void DrawColor (Color color) => bitmap.Strokes = 0;
		public void DrawRoundRect (RectF rect, float rx, float ry, Paint paint) { }
		public void DrawText (string text, float x, float y, Paint paint) => bitmap.Texts.Add (text);
		/// <summary>
		/// Always 1 here, while Android returns the save count, which grows with each save.
		/// </summary>
		public int Save () => 1;
		public void Rotate (float degrees) { }
		public void Rotate (float degrees, float px, float py) { }
		public void DrawBitmap (Bitmap source, Matrix matrix, Paint paint) { }
	}

	public class Paint : Java.Lang.Object
	{
		public bool AntiAlias { get; set; }
		public Color Color { get; set; }
		public float TextSize { get; set; }
		public float StrokeWidth { get; set; }
		public Style CurrentStyle { get; private set; }

		public void SetStyle (Style style) => CurrentStyle = style;

		public enum Style
		{
			Fill,
			Stroke,
			FillAndStroke,
		}
	}

	public class Path : Java.Lang.Object
	{
		public void MoveTo (float x, float y) { }
		public void LineTo (float x, float y) { }
		public void Reset () { }
	}
}
