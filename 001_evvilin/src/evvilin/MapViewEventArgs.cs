/*
 * Carries the camera rotation, in degrees, reported when a twist ends.
 */
using System;
namespace evvilin
{
	public class MapViewEventArgs : EventArgs
	{
		public MapViewEventArgs ()
		{
		}

		public double Rotation { get; set; }

	}
}
