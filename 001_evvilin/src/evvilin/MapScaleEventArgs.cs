/*
 * Carries a finished pinch's scale factor to OnScaleChanged handlers.
 */
using System;
namespace evvilin
{
	public class MapScaleEventArgs : EventArgs
	{
		public MapScaleEventArgs ()
		{
		}
		public double Scale { get; set;}
	}
}
