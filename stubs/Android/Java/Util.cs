// Stand-in for Java.Util, Java.Util.Concurrent.Atomic and Java.Nio of Xamarin.Android.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Java.Lang
{
	public interface IIterable : Android.Runtime.IJavaObject
	{
		Java.Util.IIterator Iterator ();
	}
}

namespace Java.Util
{
	public sealed class UUID : Java.Lang.Object
	{
		readonly System.Guid value;

		UUID (System.Guid value)
		{
			this.value = value;
		}

		/// <summary>
		/// A malformed string makes Guid.Parse throw FormatException, unlike Java, where
		/// UUID.fromString throws IllegalArgumentException.
		/// </summary>
		public static UUID FromString (string name) => new UUID (System.Guid.Parse (name));

		public override string ToString () => value.ToString ();
	}

	public interface IIterator : Android.Runtime.IJavaObject
	{
		bool HasNext { get; }
		Java.Lang.Object Next ();
	}

	sealed class ListIterable : Java.Lang.Object, Java.Lang.IIterable
	{
		readonly List<Java.Lang.Object> items;

		public ListIterable (List<Java.Lang.Object> items)
		{
			this.items = items;
		}

		public IIterator Iterator () => new ListIterator (items);

		sealed class ListIterator : Java.Lang.Object, IIterator
		{
			readonly List<Java.Lang.Object> items;
			int next;

			public ListIterator (List<Java.Lang.Object> items)
			{
				this.items = items;
			}

			public bool HasNext => next < items.Count;

			public Java.Lang.Object Next () => items [next++];
		}
	}
}

namespace Java.Util.Concurrent.Atomic
{
	public class AtomicInteger : Java.Lang.Object
	{
		int value;

		public AtomicInteger (int initialValue)
		{
			value = initialValue;
		}

		public int Get () => Volatile.Read (ref value);

		public bool CompareAndSet (int expect, int update) => Interlocked.CompareExchange (ref value, update, expect) == expect;
	}
}

namespace Java.Nio
{
	public sealed class ByteOrder : Java.Lang.Object
	{
		public static ByteOrder BigEndian { get; } = new ByteOrder ();
		public static ByteOrder LittleEndian { get; } = new ByteOrder ();
	}

	/// <summary>Reads values from a byte array in order, in the byte order set.</summary>
	public class ByteBuffer : Java.Lang.Object
	{
		readonly byte[] bytes;
		int position;
		ByteOrder order = ByteOrder.BigEndian;

		ByteBuffer (byte[] bytes)
		{
			this.bytes = bytes;
		}

		public static ByteBuffer Wrap (byte[] array) => new ByteBuffer (array);

		public ByteBuffer Order (ByteOrder bo)
		{
			order = bo;
			return this;
		}

		byte[] Take (int count)
		{
			if (position + count > bytes.Length)
				throw new Java.Lang.Throwable ("BufferUnderflowException");
			var value = new byte [count];
			Array.Copy (bytes, position, value, 0, count);
			position += count;
			if ((order == ByteOrder.LittleEndian) != BitConverter.IsLittleEndian)
				Array.Reverse (value);
			return value;
		}

		public sbyte Get () => (sbyte) Take (1) [0];

		public ByteBuffer Get (byte[] dst)
		{
			// Too few remaining bytes make Array.Copy throw ArgumentException, unlike Java, which
			// throws BufferUnderflowException and leaves the position unchanged.
			Array.Copy (bytes, position, dst, 0, dst.Length);
			position += dst.Length;
			return this;
		}

		public int Int => BitConverter.ToInt32 (Take (4), 0);
		public short Short => BitConverter.ToInt16 (Take (2), 0);
		public float Float => BitConverter.ToSingle (Take (4), 0);
	}
}
