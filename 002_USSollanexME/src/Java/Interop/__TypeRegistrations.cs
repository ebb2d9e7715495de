/*
 * Registers Java package type mappings with TypeManager, here with empty arrays, and resolves Java
 * type names to .NET types.
 */
using System;
using Android.Runtime;

namespace Java.Interop {
	internal class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (new string[]{ }, new global::System.Converter<string, global::System.Type>[]{ });
		}
	
		static global::System.Type Lookup (string[] mappings, string javaType)
		{
			var t = TypeManager.LookupTypeMapping (mappings, javaType);
			// A null mapping gives null without calling Type.GetType.
			return t == null ? null : global::System.Type.GetType (t);
		}
	}
}
