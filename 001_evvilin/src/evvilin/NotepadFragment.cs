using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;

namespace evvilin
{
    /// <summary>
    /// Scratch pad fragment that draws white strokes on a black square bitmap centred in the
    /// ImageView; the bitmap survives rotation because the instance is retained.
    /// </summary>
    public class NotepadFragment : Fragment, View.IOnTouchListener, ViewTreeObserver.IOnGlobalLayoutListener
    {
        // Fragment implementing a freehand draw scratch board

        private ImageView _drawBoard;
        private Bitmap _bitmap;
        private Canvas _canvas;
        private Paint _paint;
        private Path _path;
        private int _displayWidth;
        private int _displayHeight;
        private View _rootView;
        float m_scaleFactor = 1.0f;
        private int leftOffset = 0, topOffset = 0;
        private EventHandler m_layoutHandler;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetHasOptionsMenu(true);
            // Retaining the instance keeps _bitmap, _canvas and _rootView alive across a
            // configuration change, which is what lets OnCreateView skip re-inflating.
            RetainInstance = true;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater menuInflater)
        {
            menuInflater.Inflate(Resource.Menu.scratch_options_menu, menu);
            base.OnCreateOptionsMenu(menu, menuInflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The canvas only exists after the first global layout, so a menu tap before then does
            // nothing; any menu item clears the board.
            if ((_canvas != null) && (_drawBoard != null))
            {
                _canvas.DrawColor(Android.Graphics.Color.Black);
                _drawBoard.Invalidate();
            }

            return true;
        }

        /// <summary>
        /// Runs on every layout pass but only builds the bitmap once, the first time the ImageView
        /// has a real size.
        /// </summary>
        public void OnGlobalLayout()
        {
            // We need to create our bitmap in OnGlobalLayout to ensure that
            // the ImageView is has been properly created.
            // This method is called when the ImageView is fully constructed.
            if (_bitmap == null)
            {
                _displayWidth = _drawBoard.Width;
                SydeRo.Utils.Log("Display Width = " + _displayWidth, "info");
                _displayHeight = _drawBoard.Height;
                // Crops to a square on the shorter side and centres it, e.g. a 800x1200 view gives
                // an 800x800 bitmap with topOffset 200.
                if (_displayWidth < _displayHeight)
                {
                    topOffset = (_displayHeight - _displayWidth) / 2;
                    _displayHeight = _displayWidth;
                }
                else
                {
                    leftOffset = (_displayWidth - _displayHeight) / 2;
                    _displayWidth = _displayHeight;
                }
                // Rgb565 has no alpha channel, so the board is opaque and starts black.
                _bitmap = Bitmap.CreateBitmap(_displayWidth, _displayHeight, Bitmap.Config.Rgb565);
                _canvas = new Canvas(_bitmap);
                _drawBoard.SetImageBitmap(_bitmap);

                _paint = new Paint();
                _paint.SetStyle(Paint.Style.Stroke);
                _paint.StrokeWidth = 7;
                _paint.Color = Android.Graphics.Color.White;

                _drawBoard.ScaleX = 1;
                _drawBoard.ScaleY = 1;

                _drawBoard.SetOnTouchListener(this);
                _drawBoard.SaveEnabled = true;

                _path = new Path();
            }
        }

        /// <summary>
        /// On a retained instance with a bitmap, the previously inflated view is returned as is
        /// rather than building a new board.
        /// </summary>
        public override View OnCreateView(Android.Views.LayoutInflater p0, Android.Views.ViewGroup p1, Android.OS.Bundle p2)
        {
            // Return a view embedding an ImageView.
            if (_bitmap != null)
            {
                SydeRo.Utils.Log("Restoring Fragment", "info");
            }
            else
            {
                _rootView = p0.Inflate(Resource.Layout.ScratchBoardFragment, p1, false);
                _drawBoard = _rootView.FindViewById<ImageView>(Resource.Id.drawBoard);
                _drawBoard.ViewTreeObserver.AddOnGlobalLayoutListener(this);
            }
            return _rootView;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // Touch points are shifted by the centring offset and scaled so they land in bitmap
            // coordinates rather than view coordinates.
            var x = (e.GetX() - leftOffset) * m_scaleFactor;
            var y = (e.GetY() - topOffset) * m_scaleFactor;
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    _path.MoveTo(x, y);
                    break;
                case MotionEventActions.Move:
                    _path.LineTo(x, y);
                    // The whole path so far is redrawn on each move; it is only reset on Up, so
                    // each stroke is one path.
                    _canvas.DrawPath(_path, _paint);
                    break;
                case MotionEventActions.Up:
                    _canvas.DrawPath(_path, _paint);
                    _path.Reset();
                    break;
            }
            v.Invalidate();
            return true;
        }


        // Called by the system the configuration of the Android device changes such as the screen is rotated etc
        // needed to rescale the bitmap, if we don't then when we restore the and it's a different size from our scratch pad
        // When the browser is redrawn, it once again equates to the same number of pixels on the device itself, just that the 
        // number of pixels on the underlying bitmap could have changed. This means the line it draws is not the same.
        // In other words it fills the screen from top to bottom regardless of landscape or portrait

        // We want the line to be at the same position on both landscape and portrait so we need to return the equivalent co-ordinates
        // by first scalling the original canvas to the size of the new rotated device so all the points are with in the new bounds
        // Then we scale first to the orientation (landscape/portrait) and then to approprite pixels because the size will be different)

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            var view = Activity.FindViewById(Resource.Id.drawBoard);

            // The handler added at the last configuration change is replaced by a new one.
            view.ViewTreeObserver.GlobalLayout -= m_layoutHandler;
            m_layoutHandler = (sender, e) =>
             {
                 if (view.Width < view.Height) //portrait orientation
                 {
                     // Scale maps the view's size back to the fixed bitmap size, e.g. bitmap 800
                     // wide and view 600 wide gives 1.33.
                     m_scaleFactor = (float)_displayWidth / _drawBoard.Width;
                     leftOffset = 0;
                     topOffset = (view.Height - view.Width) / 2;
                 }
                 else //landscape orientation
                 {
                     m_scaleFactor = (float)_displayHeight / _drawBoard.Height;
                     leftOffset = (view.Width - view.Height) / 2;
                     topOffset = 0;
                 }
             };
            view.ViewTreeObserver.GlobalLayout += m_layoutHandler;
        }
    }
}
