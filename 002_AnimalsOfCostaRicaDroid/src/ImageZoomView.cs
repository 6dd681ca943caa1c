/*
 * Shows an image that fits the view at scale 1 and can be pinch-zoomed up to a maximum, panned
 * while zoomed, and reset by double tap. All geometry lives in one Matrix. OnMeasure sets the
 * fitted scale and centering, OnTouchEvent applies drags, and the nested listeners apply zoom
 * changes. After each change, FixTrans clamps the translation so the image stays within its edges.
 * _currentMode is shared with the scale listener and decides whether a move pans.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using AnimalsOfCostaRica.Core;

namespace AnimalsOfCostaRica.Droid
{
    [Preserve(AllMembers = true)]
    public class ImageZoomView : ImageView
    {
        private const float MinScale = 1f;
        /// <summary>
        /// Largest movement in pixels, per axis, between finger down and up for the touch to still
        /// count as a click.
        /// </summary>
        private const int ClickTolerance = 3;

        private float[] _matrixValues;
        private int _oldMeasuredWidth;
        private int _oldMeasuredHeight;
        private int _viewWidth;
        private int _viewHeight;

        private readonly PointF _last = new PointF();
        private readonly PointF _start = new PointF();

        private float _maxScale = 3f;
        /// <summary>
        /// Zoom relative to the fitted image, where 1 means fitted; the scale listener keeps it
        /// between MinScale and _maxScale.
        /// </summary>
        private float _saveScale = 1f;

        /// <summary>
        /// Holds a Mode value as an int. ScaleListener.OnScaleBegin also writes it, so a pinch
        /// switches panning off.
        /// </summary>
        private int _currentMode;

        /// <summary>
        /// Size in view pixels of the image fitted at scale 1, set by OnMeasure; multiplied by
        /// _saveScale it gives the current content size.
        /// </summary>
        private float _origWidth;
        private float _origHeight;

        private Matrix _matrix;

        private GestureDetector _tapDetector;
        private ScaleGestureDetector _scaleDetector;

        private Context _context;

        /// <summary>
        /// All four events are raised from the nested listeners, so the sender argument is the
        /// listener object, not this view.
        /// </summary>
        public event EventHandler OnLongPress;
        public event EventHandler OnTapped;
        public event EventHandler OnScaleBackToOriginal;
        public event EventHandler OnZoomScale;

        public ImageZoomView(Context context) : base(context)
        {
            SharedConstructing(context);
        }

        public ImageZoomView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            SharedConstructing(context);
        }

        public void SetMaxZoom(float maxScale)
        {
            _maxScale = maxScale;
        }

        public float GetCurrentScale()
        {
            return _saveScale;
        }

        public float GetMinScale()
        {
            return MinScale;
        }

        /// <summary>
        /// Both detectors see each event first, so a pinch can set Zoom mode before the switch
        /// decides whether to pan; returning true consumes the gesture.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            _tapDetector.OnTouchEvent(e);
            _scaleDetector.OnTouchEvent(e);

            var curr = new PointF(e.GetX(), e.GetY());
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    _last.Set(curr);
                    _start.Set(_last);
                    _currentMode = (int) Mode.Pan;
                    break;
                case MotionEventActions.Move:
                    // Deltas are taken from the previous point. An axis whose scaled content fits
                    // the view gets no drag, and FixTrans pulls any overshoot back.
                    if (_currentMode == (int) Mode.Pan)
                    {
                        var deltaX = curr.X - _last.X;
                        var deltaY = curr.Y - _last.Y;
                        var fixTransX = GetFixDragTrans(deltaX, _viewWidth, _origWidth * _saveScale);
                        var fixTransY = GetFixDragTrans(deltaY, _viewHeight, _origHeight * _saveScale);
                        _matrix.PostTranslate(fixTransX, fixTransY);
                        FixTrans();
                        _last.Set(curr.X, curr.Y);
                    }
                    break;
                case MotionEventActions.Up:
                    _currentMode = (int) Mode.None;
                    // Casting to int truncates, so a 2.9 pixel move still counts as a click.
                    var xDiff = (int) Math.Abs(curr.X - _start.X);
                    var yDiff = (int) Math.Abs(curr.Y - _start.Y);
                    if (xDiff < ClickTolerance && yDiff < ClickTolerance)
                        PerformClick();
                    break;
                case MotionEventActions.PointerUp:
                    // After this, the finger left on screen does not pan until a new Down.
                    _currentMode = (int) Mode.None;
                    break;
            }

            // Reassigning ImageMatrix pushes the mutated _matrix into the ImageView before the
            // redraw.
            ImageMatrix = _matrix;
            Invalidate();
            return true;
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            _viewWidth = MeasureSpec.GetSize(widthMeasureSpec);
            _viewHeight = MeasureSpec.GetSize(heightMeasureSpec);

            // Rescales image on rotation
            if (_oldMeasuredWidth == _viewWidth && _oldMeasuredHeight == _viewHeight ||
                _viewWidth == 0 || _viewHeight == 0)
                return;

            _oldMeasuredHeight = _viewHeight;
            _oldMeasuredWidth = _viewWidth;

            // While zoomed, a size change keeps the current zoom and _orig sizes and only
            // re-clamps the translation.
            if (_saveScale != MinScale)
            {
                FixTrans();
                return;
            }

            float scale;

            var drawable = Drawable;
            // The new size was already recorded above, so if no drawable is present, a later
            // measure at the same size returns early without fitting.
            if (drawable == null || drawable.IntrinsicWidth == 0 || drawable.IntrinsicHeight == 0)
                return;

            var bmWidth = drawable.IntrinsicWidth;
            var bmHeight = drawable.IntrinsicHeight;

            // Fits by the tighter axis and centers the leftover space. A 1080x1920 view and an
            // 800x600 drawable give scales 1.35 and 3.2, so 1.35 is used. The image becomes
            // 1080x810 with 555 pixels above and below.
            var scaleX = (float) _viewWidth/bmWidth;
            var scaleY = (float) _viewHeight/bmHeight;
            scale = Math.Min(scaleX, scaleY);
            _matrix.SetScale(scale, scale);

            var redundantYSpace = _viewHeight - scale*bmHeight;
            var redundantXSpace = _viewWidth - scale*bmWidth;

            redundantYSpace /= 2;
            redundantXSpace /= 2;
            _matrix.PostTranslate(redundantXSpace, redundantYSpace);

            _origWidth = _viewWidth - 2*redundantXSpace;
            _origHeight = _viewHeight - 2*redundantYSpace;

            ImageMatrix = _matrix;
            FixTrans();
        }

        private void SharedConstructing(Context context)
        {
            _context = context;
            Clickable = true;
            _tapDetector = new GestureDetector(_context, new TapListener(this));
            _scaleDetector = new ScaleGestureDetector(_context, new ScaleListener(this));
            _matrix = new Matrix();
            _matrixValues = new float[9];
            ImageMatrix = _matrix;
            // ScaleType.Matrix makes the ImageView draw with ImageMatrix, which every zoom and pan
            // writes to.
            SetScaleType(ScaleType.Matrix);
        }

        /// <summary>
        /// Reads the current translation and shifts the matrix by whatever GetFixTrans reports, so
        /// each axis ends inside its allowed range.
        /// </summary>
        private void FixTrans()
        {
            _matrix.GetValues(_matrixValues);
            float transX = _matrixValues[Matrix.MtransX];
            float transY = _matrixValues[Matrix.MtransY];

            var fixTransX = GetFixTrans(transX, _viewWidth, _origWidth * _saveScale);
            var fixTransY = GetFixTrans(transY, _viewHeight, _origHeight * _saveScale);

            if (fixTransX != 0 || fixTransY!= 0)
                _matrix.PostTranslate(fixTransX, fixTransY);
        }

        /// <summary>
        /// Returns the shift that brings trans into range: smaller content may sit anywhere inside
        /// the view, while larger content must cover it. With view 1080 and content 2160 the range
        /// is -1080 to 0, so trans 50 returns -50, trans -1200 returns 120, and values inside the
        /// range return 0.
        /// </summary>
        private static float GetFixTrans(float trans, float viewSize, float contentSize)
        {
            float minTrans;
            float maxTrans;

            if (contentSize <= viewSize)
            {
                minTrans = 0;
                maxTrans = viewSize - contentSize;
            }
            else
            {
                minTrans = viewSize - contentSize;
                maxTrans = 0;
            }

            if (trans < minTrans)
                return -trans + minTrans;

            return trans > maxTrans ? -trans + maxTrans : 0;
        }

        private static float GetFixDragTrans(float delta, float viewSize, float contentSize)
        {
            // Blocks dragging along an axis whose content fits within the view.
            return contentSize <= viewSize ? 0 : delta;
        }

        [Preserve(AllMembers = true)]
        private class TapListener : GestureDetector.SimpleOnGestureListener
        {
            private readonly ImageZoomView _imageZoomView;

            public TapListener(ImageZoomView imageZoomView)
            {
                _imageZoomView = imageZoomView;
            }

            public override bool OnSingleTapConfirmed(MotionEvent e)
            {
                _imageZoomView.OnTapped?.Invoke(this, new EventArgs());
                return true;
            }

            public override bool OnDoubleTap(MotionEvent e)
            {
                // Double tap only zooms out; at fitted scale it does nothing.
                if (_imageZoomView._saveScale == _imageZoomView.GetMinScale())
                    return true;

                // This factor undoes the current zoom, for example 1 / 2.5 = 0.4, around the view
                // center. The width and height are divided as integers before the float cast.
                var scale = _imageZoomView.GetMinScale() / _imageZoomView._saveScale;
                _imageZoomView._saveScale = _imageZoomView.GetMinScale();
                _imageZoomView._matrix.PostScale(scale, scale, (float)(_imageZoomView._viewWidth/2), (float)(_imageZoomView._viewHeight/2));
                _imageZoomView.FixTrans();

                _imageZoomView.OnScaleBackToOriginal?.Invoke(this, new EventArgs());
                return true;
            }

            public override void OnLongPress(MotionEvent e)
            {
                _imageZoomView.OnLongPress?.Invoke(this, new EventArgs());
            }
        }

        [Preserve(AllMembers = true)]
        private class ScaleListener : ScaleGestureDetector.SimpleOnScaleGestureListener
        {
            private readonly ImageZoomView _imageZoomView;

            public ScaleListener(ImageZoomView imageZoomView)
            {
                _imageZoomView = imageZoomView;
            }

            public override bool OnScaleBegin(ScaleGestureDetector detector)
            {
                // Zoom mode stops OnTouchEvent from panning during the pinch.
                _imageZoomView._currentMode = (int)Mode.Zoom;
                return true;
            }

            public override bool OnScale(ScaleGestureDetector detector)
            {
                var scaleFactor = detector.ScaleFactor;
                var origScale = _imageZoomView._saveScale;
                _imageZoomView._saveScale *= scaleFactor;

                // When clamped, the step factor is recomputed so the matrix lands exactly on the
                // limit. At 2.8 with factor 1.2, the product 3.36 exceeds 3, so the scale becomes
                // 3 and the factor becomes 3 / 2.8, about 1.07.
                if (_imageZoomView._saveScale > _imageZoomView._maxScale)
                {
                    _imageZoomView._saveScale = _imageZoomView._maxScale;
                    scaleFactor = _imageZoomView._maxScale/origScale;
                }
                else if (_imageZoomView._saveScale < _imageZoomView.GetMinScale())
                {
                    _imageZoomView._saveScale = MinScale;
                    scaleFactor = _imageZoomView.GetMinScale() / origScale;
                }

                // While the zoomed image still fits in either dimension, it scales around the view
                // center; once it overflows both, it scales around the fingers' focus point.
                if (_imageZoomView._origWidth * _imageZoomView._saveScale <= _imageZoomView._viewWidth || 
                    _imageZoomView._origHeight * _imageZoomView._saveScale <= _imageZoomView._viewHeight)
                {
                    _imageZoomView._matrix.PostScale(scaleFactor, scaleFactor, 
                        (float)(_imageZoomView._viewWidth/2), (float)(_imageZoomView._viewHeight/2));
                }
                else
                {
                    _imageZoomView._matrix.PostScale(scaleFactor, scaleFactor,
                        detector.FocusX, detector.FocusY);
                }

                _imageZoomView.FixTrans();

                // The clamp above sets exactly MinScale when zooming out past it, which reports a
                // reset; any other scale reports a zoom.
                if(_imageZoomView._saveScale == MinScale)
                    _imageZoomView.OnScaleBackToOriginal?.Invoke(this, new EventArgs());
                else
                    _imageZoomView.OnZoomScale?.Invoke(this, new EventArgs());
                return true;
            }
        }

        private enum Mode
        {
            None,
            Pan,
            Zoom
        }
    }
}
