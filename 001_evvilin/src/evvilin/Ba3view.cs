/*
 * Extends a map view so touch gestures become map-level events. Taps and long presses are turned
 * into map locations through GetLocationForPoint, which answers asynchronously. Tap results go to
 * callback through a locationCallBack, and long-press results come back to this view's
 * ReceiveLocation and are raised as OnLongPressed, then OnLongPressMoved. OnTouchEvent follows two
 * pointer ids to measure a two-finger twist. When m_rotatable is set, the twist turns the camera
 * and is reported through OnOrientationChanged when a finger lifts. Drags end with OnScrolled
 * carrying the map center, and finished pinches raise OnScaleChanged with the scale factor.
 */
using System;
using Android.Util;
using Android.Content;
using US.Sollanex.ME;
using Android.Views;
using Android.Graphics;
using SydeRo;

namespace evvilin
{
	/// <summary>
	/// Register gives the class this Java name so Android layouts can inflate it; the constructor
	/// takes the (Context, IAttributeSet) pair that inflation supplies.
	/// </summary>
	[Android.Runtime.Register ("evvilin.ba3view")]
	public class Ba3view : MapView, ILocationReceiver
	{
		public delegate void OrientationStateHandler(object sender, MapViewEventArgs e);
		public event OrientationStateHandler OnOrientationChanged;
		public delegate void ScaleStateHandler(object sender, MapScaleEventArgs e);
		public event ScaleStateHandler OnScaleChanged;

		public delegate void LongpressHandler(Location loc);
		public event LongpressHandler OnLongPressed;
		public delegate void LongpressMoveHandler(Location loc);
		public event LongpressMoveHandler OnLongPressMoved;
		public delegate void LongpressUpHandler();
		public event LongpressUpHandler OnLongPressUp;
		public delegate void ScrollHandler(Location loc);
		public event ScrollHandler OnScrolled;
		protected bool zoomEnabled = true;

		/// <summary>
		/// Rotation starts off and no first pointer is tracked.
		/// </summary>
		public Ba3view (Android.Content.Context c, IAttributeSet a) : base (c,a) {
			m_rotatable = false;
			this.ptrID1 = INVALID_POINTER_ID;
		}

		public System.Action<US.Sollanex.ME.Location> callback { get; set; }

		public bool m_rotatable { get; set; }
		const int INVALID_POINTER_ID = -1;
		float fX, fY, sX, sY;
		int ptrID1, ptrID2;
		float mAngle;
		float m_setAngle;
		bool m_scrolling;
		/// <summary>
		/// Static, so the long-press state is shared by every instance of this view.
		/// </summary>
		static bool m_longpressActive;
		static bool m_longpressMoving;

		public override bool OnScroll (MotionEvent p0, MotionEvent p1, float p2, float p3)
		{
			// Remembers that a drag happened so the Up case can raise OnScrolled once the finger
			// lifts.
			m_scrolling = true;
			return base.OnScroll (p0, p1, p2, p3);
		}

		void OrientationChanged (double orientation)
		{
			if (OnOrientationChanged != null) {
				MapViewEventArgs args = new MapViewEventArgs ();
				args.Rotation = orientation;
				OnOrientationChanged (this, args);
			}
		}

		public override void OnScaleEnd (ScaleGestureDetector p0)
		{
			if (OnScaleChanged != null) {
				MapScaleEventArgs args = new MapScaleEventArgs ();
				args.Scale = p0.ScaleFactor;
				OnScaleChanged (this, args);
			}
			base.OnScaleEnd (p0);
		}


		public override bool OnSingleTapUp (MotionEvent p0)
		{
			// The conversion answers later, so the tap's location reaches GetSingleTapUpLocation
			// through a wrapper, not here.
			locationCallBack callBack = new locationCallBack (GetSingleTapUpLocation);
			PointF fp = new PointF (p0.GetX(), p0.GetY ());
			GetLocationForPoint (fp, callBack);
			return base.OnSingleTapUp (p0);
		}
		public void GetSingleTapUpLocation (Location location)
		{
			// NaN never equals itself, so locations with a NaN latitude or longitude are dropped.
			if (callback != null && location.Latitude==location.Latitude && location.Longitude==location.Longitude ) {
				callback (location);
			}
		}
			

		public override void OnLongPress (MotionEvent p0)
		{
			if (OnLongPressed != null) {
				m_longpressActive = true;
				PointF fp = new PointF (p0.GetX(), p0.GetY ());
				// This view is the receiver, so the converted point arrives in ReceiveLocation.
				GetLocationForPoint (fp, this);
			}
			base.OnLongPress (p0);
		}

		public void ReceiveLocation (Location location)
		{
			if (m_longpressMoving) {
				OnLongPressMoved (location);
				return;
			}
			if (m_longpressActive) {
				OnLongPressed (location);
				// The first location after a long press fires OnLongPressed; later ones are treated
				// as moves.
				m_longpressMoving = true;
			}
		}
			



		public override bool OnTouchEvent (MotionEvent e)
		{
			switch (e.ActionMasked) {
			case MotionEventActions.Down:
				// The first finger's id anchors the two-finger rotation.
				this.ptrID1 = e.GetPointerId (e.ActionIndex);
				break;
			case MotionEventActions.PointerDown:
				try {
					// No rotation starts during a long press; both fingers' start positions become
					// the reference line for Move.
					if (m_longpressActive == false) {
						if (e.FindPointerIndex (ptrID1) != -1) {
							this.ptrID2 = e.GetPointerId (e.ActionIndex);
							this.sX = e.GetX (e.FindPointerIndex (ptrID1));
							this.sY = e.GetY (e.FindPointerIndex (ptrID1));
							this.fX = e.GetX (e.FindPointerIndex (ptrID2));
							this.fY = e.GetY (e.FindPointerIndex (ptrID2));
						}
					}
				} catch {
					SydeRo.Utils.Log ("OnTouchEvent crashed again...", "error");
				}
				break;
			case MotionEventActions.Move:
				// During a long-press drag each move is converted to a map location and raised
				// from ReceiveLocation.
				if (m_longpressActive && m_longpressMoving) {
					if (OnLongPressMoved != null) {
						PointF fp = new PointF (e.GetX(), e.GetY ());
						GetLocationForPoint (fp, this);
					}

				} else {
					if ((ptrID1 != -1) && (ptrID2 != -1) && e.FindPointerIndex (ptrID1) != -1 && e.FindPointerIndex (ptrID2) != -1) {
						float newSecondX, newSecondY;
						newSecondX = e.GetX (e.FindPointerIndex (ptrID1));
						newSecondY = e.GetY (e.FindPointerIndex (ptrID1));
						float newFirstX, newFirstY;
						newFirstX = e.GetX (e.FindPointerIndex (ptrID2));
						newFirstY = e.GetY (e.FindPointerIndex (ptrID2));

						// Angle of the current finger line against the line saved at PointerDown.
						mAngle = angleBetweenLines (fX, fY, sX, sY, newFirstX, newFirstY, newSecondX, newSecondY);

						if (m_rotatable) {
							// Adding the angle kept at the last PointerUp makes twists accumulate:
							// 30 saved plus a 15 twist sets 45.
							mAngle += m_setAngle;
							SetCameraOrientation (mAngle, 0, 90, 0);
						}
					}
				}
				break;
			case MotionEventActions.Up:
				// Ends long-press and drag tracking together and frees the first pointer.
				m_longpressMoving = false;
				if (m_longpressActive) {
					if (OnLongPressUp != null)
						OnLongPressUp ();
				}

				if (m_scrolling) {
					if (OnScrolled != null) {
						OnScrolled (CenterCoordinate);
					}
					m_scrolling = false;
				}
				m_longpressActive = false;
				this.ptrID1 = INVALID_POINTER_ID;
				break;
			case MotionEventActions.PointerUp:
				// The finished twist becomes the base for the next one.
				m_setAngle = mAngle;
				this.ptrID2 = INVALID_POINTER_ID;
				if (m_rotatable)
					OrientationChanged (mAngle);
				break;
			case MotionEventActions.Cancel:
				m_longpressActive = false;
				m_longpressMoving = false;
				ptrID1 = INVALID_POINTER_ID;
				ptrID2 = INVALID_POINTER_ID;
				break;
			}
			return base.OnTouchEvent (e);
		}
		public override void SetZoomEnabled (bool p0)
		{
			zoomEnabled = p0;
		}
		private float angleBetweenLines (float firstX, float firstY, float secondX, float secondY, float newFirstX, float newFirstY, float newSecondX, float newSecondY)
		{
			// Each atan2 is the direction from the second to the first finger. A line (10,0)
			// turning to (0,10) gives 0 and 90 degrees, so -90.
			float angle1 = (float) Java.Lang.Math.Atan2 ( firstY - secondY,firstX - secondX);
			float angle2 = (float) Java.Lang.Math.Atan2(newFirstY - newSecondY, newFirstX - newSecondX);

			// C# % keeps the sign, leaving (-360,360); the checks fold it into -180..180, e.g. 350
			// becomes -10.
			float newAngle = (float)Java.Lang.Math.ToDegrees(angle1 - angle2)%360;
			if (newAngle < -180f) newAngle += 360.0f;
			if (newAngle > 180f) newAngle -= 360.0f;

			return newAngle;
		}
	}
}
