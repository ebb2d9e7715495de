/*
 * Holds one lazily opened async SQLite connection. setPath must be called before Instance, and
 * calling it again swaps in a new Lazy, so later reads get a connection to the new path.
 */
using System;
using SQLite;

namespace SydeRo {
    public sealed class NavDataDBHelper : SQLiteAsyncConnection {
        static Lazy<NavDataDBHelper> lazy;
        public static NavDataDBHelper Instance { 
            get {
                if(lazy == null) {
                    throw new Exception("No NavData Path Set");
                }
                return lazy.Value;
            } 
        }
        public static void setPath(string newPath){ 
            lazy = new Lazy<NavDataDBHelper> (() => new NavDataDBHelper (newPath));
        }
        NavDataDBHelper (string path) : base (path, true) { }
    }
}
