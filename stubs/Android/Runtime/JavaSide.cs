// Stand-in for the Java VM behind the bindings: an in-process Java side. Each handle names one
// entry: a Java object (JavaObject, holding its Java class name and fields), a class, a method or
// field id, a string or an array. A call goes to the C# class that stands in for the Java class
// where one is written (named after it: us/sollanex/me/Math is us.sollanex.me.Math here), else
// getX/isX read field x and setX writes it. A call on a managed object (a listener, a managed
// subclass) goes to the managed method whose [Register] name matches.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Android.Runtime
{
	/// <summary>One object of the Java side.</summary>
	public class JavaObject
	{
		public string ClassName { get; internal set; }
		public IntPtr Handle { get; internal set; }
		/// <summary>The managed object bound to this Java object, if any.</summary>
		public Java.Lang.Object Peer { get; internal set; }
		public Dictionary<string, object> Fields { get; } = new Dictionary<string, object> ();

		public T Get<T> (string name, T fallback = default)
		{
			lock (Fields)
				return Fields.TryGetValue (name, out var value) && value != null ? (T) JavaSide.Adapt (value, typeof (T)) : fallback;
		}

		public void Set (string name, object value)
		{
			lock (Fields)
				Fields [name] = value;
		}

		/// <summary>A virtual Java call on this object, as the Java side makes it.</summary>
		public object Call (string name, string signature, params object[] args) => JavaSide.Invoke (this, name, signature, args, false);

		/// <summary>The managed peer as T, made through the bindings if it has none yet.</summary>
		public T As<T> () where T : class => (T) JavaSide.Adapt (this, typeof (T));
	}

	public sealed class JavaClass
	{
		public string Name;
		public Type StandIn;
		internal readonly Dictionary<string, object> Statics = new Dictionary<string, object> ();
	}

	public sealed class JavaMember
	{
		public JavaClass Class;
		public string Name;
		public string Signature;
	}

	public static unsafe class JavaSide
	{
		static readonly object gate = new object ();
		static readonly Dictionary<IntPtr, object> table = new Dictionary<IntPtr, object> ();
		static readonly Dictionary<string, IntPtr> classes = new Dictionary<string, IntPtr> ();
		static readonly Dictionary<(IntPtr, string, string), IntPtr> members = new Dictionary<(IntPtr, string, string), IntPtr> ();
		static readonly Dictionary<string, Type> bound = new Dictionary<string, Type> ();
		static readonly Dictionary<(Type, string, string), MethodInfo> overrides = new Dictionary<(Type, string, string), MethodInfo> ();
		static long last;

		internal static IntPtr Add (object entry)
		{
			lock (gate) {
				var handle = (IntPtr) (++last);
				table [handle] = entry;
				if (entry is JavaObject obj)
					obj.Handle = handle;
				return handle;
			}
		}

		public static object Resolve (IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return null;
			lock (gate)
				return table.TryGetValue (handle, out var entry) ? entry : throw new ArgumentException ("No Java object has handle " + handle);
		}

		/// <summary>Frees a local reference: strings and arrays go, objects and classes stay.</summary>
		internal static void Release (IntPtr handle)
		{
			lock (gate)
				if (table.TryGetValue (handle, out var entry) && (entry is string || entry is Array))
					table.Remove (handle);
		}

		public static JavaObject Object (IntPtr handle) => (JavaObject) Resolve (handle);
		public static JavaClass Class (IntPtr handle) => (JavaClass) Resolve (handle);
		public static JavaMember Member (IntPtr handle) => (JavaMember) Resolve (handle);

		public static IntPtr ClassHandle (string name)
		{
			lock (gate) {
				if (!classes.TryGetValue (name, out var handle)) {
					var standIn = typeof (JavaSide).Assembly.GetType (name.Replace ('/', '.').Replace ('$', '+'));
					classes [name] = handle = Add (new JavaClass { Name = name, StandIn = standIn != null && typeof (JavaObject).IsAssignableFrom (standIn) ? standIn : null });
				}
				return handle;
			}
		}

		internal static IntPtr MemberHandle (IntPtr kls, string name, string signature)
		{
			lock (gate) {
				if (!members.TryGetValue ((kls, name, signature), out var handle))
					members [(kls, name, signature)] = handle = Add (new JavaMember { Class = Class (kls), Name = name, Signature = signature });
				return handle;
			}
		}

		/// <summary>Makes a Java object of the named class, its stand-in where one is written.</summary>
		public static JavaObject New (string className)
		{
			var standIn = Class (ClassHandle (className)).StandIn;
			var obj = standIn == null ? new JavaObject () : (JavaObject) Activator.CreateInstance (standIn, true);
			obj.ClassName = className;
			Add (obj);
			return obj;
		}

		/// <summary>Makes a Java object of the named class and runs its constructor.</summary>
		public static JavaObject New (string className, string signature, params object[] args)
		{
			var obj = New (className);
			Invoke (obj, "<init>", signature, args, true);
			return obj;
		}

		/// <summary>The Java class a managed type stands for: the nearest [Register] name.</summary>
		internal static string JavaName (Type type)
		{
			for (var t = type; t != null; t = t.BaseType) {
				var reg = t.GetCustomAttribute<RegisterAttribute> (false);
				if (reg != null)
					return reg.Name.Replace ('.', '/');
			}
			return type.FullName;
		}

		/// <summary>The Java object of a managed type's Java class, made by the stand-in of the nearest
		/// Java class above it that has one (a managed subclass of a bound class extends that class).</summary>
		internal static JavaObject New (Type type)
		{
			var standIn = Hierarchy (type).Where (t => !t.IsInterface).Select (t => t.GetCustomAttribute<RegisterAttribute> (false)?.Name).Where (n => n != null)
				.Select (n => Class (ClassHandle (n.Replace ('.', '/'))).StandIn).FirstOrDefault (t => t != null);
			if (standIn == null)
				return New (JavaName (type));
			var obj = (JavaObject) Activator.CreateInstance (standIn, true);
			obj.ClassName = JavaName (type);
			Add (obj);
			return obj;
		}

		/// <summary>Gives a managed object created in C# its own Java object.</summary>
		internal static IntPtr Attach (Java.Lang.Object peer)
		{
			var obj = New (peer.GetType ());
			obj.Peer = peer;
			return obj.Handle;
		}

		internal static void SetPeer (IntPtr handle, Java.Lang.Object peer)
		{
			if (Resolve (handle) is JavaObject obj && obj.Peer == null)
				obj.Peer = peer;
		}

		/// <summary>Calls the Java subclass's own method, where the Java object behind a managed
		/// framework object (a view, a preference) has one.</summary>
		internal static bool Subclass (Java.Lang.Object peer, string name, string signature, out object result, params object[] args)
		{
			var obj = Object (peer.Handle);
			var has = obj.GetType ().GetMethod (name) != null;
			result = has ? Invoke (obj, name, signature, args, true) : null;
			return has;
		}

		internal static void Construct (IntPtr instance, string signature, JValue* args)
		{
			Invoke (Object (instance), "<init>", signature, Args (signature, args), true);
		}

		internal static object Call (IntPtr instance, IntPtr method, JValue* args, bool nonvirtual)
		{
			var member = Member (method);
			return Invoke (Object (instance), member.Name, member.Signature, Args (member.Signature, args), nonvirtual);
		}

		internal static object CallStatic (IntPtr kls, IntPtr method, JValue* args)
		{
			var member = Member (method);
			var type = Class (kls).StandIn ?? throw new MissingMethodException (Class (kls).Name, member.Name);
			var args2 = Args (member.Signature, args);
			return Run (FindMethod (type, member.Name, args2, BindingFlags.Static) ?? throw new MissingMethodException (Class (kls).Name, member.Name), null, args2);
		}

		/// <summary>A call on a Java object: a managed override first (unless non-virtual), then
		/// the stand-in's method, then a field accessor.</summary>
		public static object Invoke (JavaObject obj, string name, string signature, object[] args, bool nonvirtual)
		{
			if (!nonvirtual && obj.Peer != null) {
				var managed = ManagedOverride (obj.Peer.GetType (), name, signature);
				if (managed != null)
					return Run (managed, obj.Peer, args);
			}
			var method = FindMethod (obj.GetType (), name == "<init>" ? "init" : name, args, BindingFlags.Instance);
			if (method != null)
				return Run (method, obj, args);
			if (name == "<init>") {
				// A copy constructor copies the fields; any other one leaves them unset.
				if (args.Length == 1 && args [0] is JavaObject other && other.ClassName == obj.ClassName)
					lock (other.Fields)
						foreach (var field in other.Fields)
							obj.Set (field.Key, field.Value);
				return null;
			}
			if (args.Length == 0 && name.Length > 3 && name.StartsWith ("get"))
				return obj.Get<object> (Field (name.Substring (3)));
			if (args.Length == 0 && name.Length > 2 && name.StartsWith ("is"))
				return obj.Get<object> (Field (name.Substring (2)), false);
			if (args.Length > 0 && name.Length > 3 && name.StartsWith ("set")) {
				obj.Set (Field (name.Substring (3)), args.Length == 1 ? args [0] : args);
				return null;
			}
			throw new MissingMethodException (obj.ClassName, name + signature);
		}

		static string Field (string property) => char.ToLowerInvariant (property [0]) + property.Substring (1);

		static object Run (MethodInfo method, object target, object[] args)
		{
			var parms = method.GetParameters ();
			var adapted = new object [parms.Length];
			for (int i = 0; i < parms.Length; i++)
				adapted [i] = Adapt (args [i], parms [i].ParameterType);
			return method.Invoke (target, BindingFlags.DoNotWrapExceptions, null, adapted, null);
		}

		static MethodInfo FindMethod (Type type, string name, object[] args, BindingFlags kind)
		{
			var candidates = type.GetMethods (BindingFlags.Public | BindingFlags.NonPublic | kind | BindingFlags.FlattenHierarchy)
				.Where (m => m.Name == name && m.GetParameters ().Length == args.Length).ToList ();
			return candidates.FirstOrDefault (m => m.GetParameters ().Select ((p, i) => Accepts (p.ParameterType, args [i])).All (ok => ok))
				?? candidates.FirstOrDefault ();
		}

		static bool Accepts (Type type, object value)
		{
			if (value == null)
				return !type.IsValueType;
			if (type.IsInstanceOfType (value))
				return true;
			if (value is JavaObject obj)
				return obj.Peer != null ? type.IsInstanceOfType (obj.Peer) : !type.IsValueType && type != typeof (string);
			return type.IsPrimitive && value.GetType ().IsPrimitive;
		}

		/// <summary>The managed method Java reaches for name+signature on a managed type, when it
		/// is not the binding's own (a binding method calls back into Java).</summary>
		static MethodInfo ManagedOverride (Type type, string name, string signature)
		{
			lock (overrides) {
				if (!overrides.TryGetValue ((type, name, signature), out var method))
					overrides [(type, name, signature)] = method = FindOverride (type, name, signature);
				return method;
			}
		}

		static MethodInfo FindOverride (Type type, string name, string signature)
		{
			foreach (var t in Hierarchy (type)) {
				foreach (var m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					var reg = m.GetCustomAttribute<RegisterAttribute> (false);
					if (reg == null || reg.Name != name || reg.Signature != signature)
						continue;
					var target = m;
					if (t.IsInterface)
						target = Implementation (type, t, m);
					else if (m.IsVirtual)
						target = type.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
							.FirstOrDefault (o => o.GetBaseDefinition () == m.GetBaseDefinition () && o.GetParameters ().Length == m.GetParameters ().Length) ?? m;
					return target == null || IsBinding (target.DeclaringType) ? null : target;
				}
			}
			return null;
		}

		static IEnumerable<Type> Hierarchy (Type type)
		{
			for (var t = type; t != null; t = t.BaseType)
				yield return t;
			foreach (var i in type.GetInterfaces ())
				yield return i;
		}

		static MethodInfo Implementation (Type type, Type iface, MethodInfo method)
		{
			var map = type.GetInterfaceMap (iface);
			return map.TargetMethods [Array.IndexOf (map.InterfaceMethods, method)];
		}

		static bool IsBinding (Type type) => type.GetCustomAttribute<RegisterAttribute> (false)?.DoNotGenerateAcw == true;

		internal static bool IsInstanceOf (JavaObject obj, JavaClass kls)
		{
			if (obj.ClassName == kls.Name || (kls.StandIn != null && kls.StandIn.IsInstanceOfType (obj)))
				return true;
			if (obj.Peer != null)
				return Hierarchy (obj.Peer.GetType ()).Any (t => t.GetCustomAttribute<RegisterAttribute> (false)?.Name == kls.Name);
			return obj.GetType () == typeof (JavaObject);
		}

		/// <summary>The types of the loaded assemblies, of every assembly they reference, then of the
		/// app's other assemblies as shipped (its folder), loaded or not, as Android's class loader sees them.</summary>
		public static IEnumerable<Type> AllTypes ()
		{
			var seen = new HashSet<string> ();
			var queue = new Queue<Assembly> (AppDomain.CurrentDomain.GetAssemblies ().Where (a => !a.IsDynamic));
			var shipped = new Queue<string> (System.IO.Directory.GetFiles (AppContext.BaseDirectory, "*.dll"));
			while (queue.Count > 0 || shipped.Count > 0) {
				if (queue.Count == 0) {
					try {
						var file = shipped.Dequeue ();
						if (!seen.Contains (AssemblyName.GetAssemblyName (file).FullName))
							queue.Enqueue (Assembly.LoadFrom (file));
					} catch (Exception) {
					}
					continue;
				}
				var assembly = queue.Dequeue ();
				if (!seen.Add (assembly.FullName))
					continue;
				foreach (var reference in assembly.GetReferencedAssemblies ().Where (r => !seen.Contains (r.FullName))) {
					try {
						queue.Enqueue (Assembly.Load (reference));
					} catch (Exception) {
					}
				}
				Type[] types;
				try {
					types = assembly.GetTypes ();
				} catch (ReflectionTypeLoadException e) {
					types = e.Types.Where (t => t != null).ToArray ();
				}
				foreach (var type in types)
					yield return type;
			}
		}

		/// <summary>The managed binding type registered for a Java class name.</summary>
		internal static Type BoundType (string className)
		{
			lock (bound) {
				if (!bound.TryGetValue (className, out var type)) {
					type = AllTypes ().FirstOrDefault (t => !t.IsInterface && t.GetCustomAttribute<RegisterAttribute> (false) is RegisterAttribute r && r.DoNotGenerateAcw && r.Name == className);
					if (type != null)
						bound [className] = type;
				}
				return type;
			}
		}

		/// <summary>Turns a Java-side value into what a managed or stand-in parameter takes.</summary>
		public static object Adapt (object value, Type type)
		{
			if (value == null || type.IsInstanceOfType (value))
				return value;
			if (value is JavaObject obj)
				return Java.Lang.Object.GetObject (obj.Handle, JniHandleOwnership.DoNotTransfer, type);
			if (value is IJavaObject peer && typeof (JavaObject).IsAssignableFrom (type))
				return Resolve (peer.Handle);
			if (value is Array array && type.IsArray) {
				var result = Array.CreateInstance (type.GetElementType (), array.Length);
				for (int i = 0; i < array.Length; i++)
					result.SetValue (Adapt (array.GetValue (i), type.GetElementType ()), i);
				return result;
			}
			if (type.IsEnum)
				return Enum.ToObject (type, value);
			return Convert.ChangeType (value, Nullable.GetUnderlyingType (type) ?? type);
		}

		/// <summary>A handle for a value the Java side hands back.</summary>
		public static IntPtr ToHandle (object value)
		{
			switch (value) {
			case null: return IntPtr.Zero;
			case JavaObject obj: return obj.Handle;
			case IJavaObject peer: return peer.Handle;
			case string text: return Add (text);
			case Array array: return Add (array);
			default: throw new ArgumentException ("Not a Java object: " + value);
			}
		}

		static object[] Args (string signature, JValue* args)
		{
			var result = new List<object> ();
			int i = 0, p = 1;
			while (signature [p] != ')') {
				var start = p;
				while (signature [p] == '[')
					p++;
				if (signature [p] == 'L')
					p = signature.IndexOf (';', p);
				var kind = p == start ? signature [p] : 'L';
				p++;
				var v = args [i++];
				switch (kind) {
				case 'Z': result.Add (v.i != 0); break;
				case 'B': result.Add ((sbyte) v.i); break;
				case 'C': result.Add ((char) v.i); break;
				case 'S': result.Add ((short) v.i); break;
				case 'I': result.Add (v.i); break;
				case 'J': result.Add (v.j); break;
				case 'F': result.Add (v.f); break;
				case 'D': result.Add (v.d); break;
				default: result.Add (Resolve (v.l)); break;
				}
			}
			return result.ToArray ();
		}

		internal static object GetField (IntPtr instance, IntPtr field) => Object (instance).Get<object> (Member (field).Name);
		internal static void SetField (IntPtr instance, IntPtr field, object value) => Object (instance).Set (Member (field).Name, value);

		/// <summary>A static field: the stand-in's static member, else one constant object per
		/// name (a Java enum constant).</summary>
		internal static object GetStatic (IntPtr kls, IntPtr field)
		{
			var owner = Class (kls);
			var name = Member (field).Name;
			var member = owner.StandIn?.GetMember (name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault ();
			if (member is FieldInfo f)
				return f.GetValue (null);
			if (member is PropertyInfo p)
				return p.GetValue (null);
			lock (owner.Statics) {
				if (!owner.Statics.TryGetValue (name, out var value) && Member (field).Signature == "L" + owner.Name + ";") {
					var constant = New (owner.Name);
					constant.Set ("name", name);
					owner.Statics [name] = value = constant;
				}
				return value;
			}
		}

		internal static void SetStatic (IntPtr kls, IntPtr field, object value)
		{
			var owner = Class (kls);
			lock (owner.Statics)
				owner.Statics [Member (field).Name] = value;
		}

		internal static void CopyArray (Array src, IntPtr dest) => Array.Copy (src, (Array) Resolve (dest), src.Length);

		internal static void CopyArray (IntPtr src, Array dest)
		{
			var adapted = (Array) Adapt (Resolve (src), dest.GetType ());
			Array.Copy (adapted, dest, dest.Length);
		}
	}
}
