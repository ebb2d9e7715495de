/*
 * Wraps an Action<Location> as a Java.Lang.Object ILocationReceiver so a plain method can receive
 * converted locations; ReceiveLocation and ConvertComplete both forward to it.
 */
using System;
using Android.Graphics;
using US.Sollanex.ME;

namespace evvilin
{
	public class locationCallBack :  Java.Lang.Object,ILocationReceiver 
	{
		readonly Action<Location> m_callback;

		public locationCallBack(Action<Location> callback) {
			this.m_callback = callback;
		}

		public void ReceiveLocation(Location location){
			m_callback(location);
		}

		public void ConvertComplete (Location location)
		{
			m_callback (location);
		}
	}
}
