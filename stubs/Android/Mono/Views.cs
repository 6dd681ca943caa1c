// Stand-in for Mono.Android's UI surface (Android.Views, Android.Widget, Android.Graphics*, Android.Util): compiles, draws nothing.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Util;
using Android.Views;

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
        public float Density { get; set; } = 2.625f;
    }

    public interface IAttributeSet { }
}

namespace Android.Graphics
{
    public struct Color
    {
        readonly int _argb;
        public Color(int argb) { _argb = argb; }
        public Color(byte r, byte g, byte b, byte a) { _argb = (a << 24) | (r << 16) | (g << 8) | b; }
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Green => new Color(unchecked((int)0xFF00FF00));
        public static Color Transparent => new Color(0);
        public static implicit operator int(Color color) => color._argb;
    }

    public class Matrix : Java.Lang.Object
    {
        public const int MtransX = 2, MtransY = 5;
        /// <summary>
        /// GetValues leaves the array untouched, and the scale and translate calls change nothing
        /// in this stub; Android fills nine values and updates the matrix.
        /// </summary>
        public void GetValues(float[] values) { }
        public void SetScale(float sx, float sy) { }
        public bool PostScale(float sx, float sy, float px, float py) => true;
        public bool PostTranslate(float dx, float dy) => true;
    }

    public class Paint : Java.Lang.Object
    {
        public Color Color { get; set; }
    }

    public class PointF : Java.Lang.Object
    {
        public float X;
        public float Y;
        public PointF() { }
        public PointF(float x, float y) { X = x; Y = y; }
        public void Set(float x, float y) { X = x; Y = y; }
        public void Set(PointF p) { X = p.X; Y = p.Y; }
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    public abstract class Shape : Java.Lang.Object { }
    public class RectShape : Shape { }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public virtual int Alpha { get; set; } = 255;
        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { }
    }

    public enum ShapeType { Rectangle = 0, Oval = 1 }

    public class GradientDrawable : Drawable
    {
        public void SetColor(int argb) { }
        public void SetCornerRadius(float radius) { }
        public void SetShape(ShapeType shape) { }
        public void SetStroke(int width, int color) { }
    }

    public class ShapeDrawable : Drawable
    {
        public ShapeDrawable(Shape shape) { }
        public Paint Paint { get; } = new Paint();
    }

    public enum ClipDrawableOrientation { Horizontal = 1 }

    public class ClipDrawable : Drawable
    {
        public ClipDrawable(Drawable drawable, GravityFlags gravity, ClipDrawableOrientation orientation) { }
    }
}

namespace Android.Views
{
    [Flags]
    public enum GravityFlags { Left = 3 }

    public enum ViewStates { Visible = 0, Gone = 8 }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, PointerUp = 6 }

    public class MotionEvent : Java.Lang.Object
    {
        public MotionEventActions Action { get; set; }
        /// <summary>
        /// Coordinates are always 0 here, not the touch position.
        /// </summary>
        public float GetX() => 0;
        public float GetY() => 0;
    }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }

        public Context Context { get; }
        public int Id { get; set; }
        public Drawable Background { get; set; }
        public bool Clickable { get; set; }
        public int Height { get; protected set; }
        public bool HorizontalScrollBarEnabled { get; set; }
        public bool VerticalScrollBarEnabled { get; set; }
        public ViewStates Visibility { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public event EventHandler Click;

        public View FindViewById(int id) => FindView(id);
        public T FindViewById<T>(int id) where T : View => FindView(id) as T;
        internal virtual View FindView(int id) => Id == id ? this : null;

        public float GetY() => 0;
        public void SetY(float y) { }
        public void Invalidate() { }
        /// <summary>
        /// Always returns true here; Android returns true only when a click listener was actually
        /// called.
        /// </summary>
        public virtual bool PerformClick() { Click?.Invoke(this, EventArgs.Empty); return true; }
        public void SetBackground(Drawable background) => Background = background;
        public void SetBackgroundColor(Android.Graphics.Color color) => Background = new ColorDrawable(color);
        public void SetPadding(int left, int top, int right, int bottom) { }
        public virtual bool OnTouchEvent(MotionEvent e) => false;
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) { }

        public static class MeasureSpec
        {
            public static int GetSize(int measureSpec) => measureSpec & 0x3FFFFFFF;
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> _children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int ChildCount => _children.Count;
        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;
        /// <summary>
        /// Accepts duplicates and children that already have a parent; Android throws
        /// IllegalStateException for a child that already has one.
        /// </summary>
        public virtual void AddView(View child) => _children.Add(child);
        public virtual void RemoveView(View view) => _children.Remove(view);
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;
        internal override View FindView(int id)
        {
            if (Id == id) return this;
            foreach (var child in _children)
            {
                var found = child.FindView(id);
                if (found != null) return found;
            }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public LayoutParams(int width, int height) { }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public int LeftMargin { get; set; }
            public int RightMargin { get; set; }
        }
    }

    /// <summary>Inflating gives an empty view: the phone has no layout files to read.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        public LayoutInflater(Context context) { }
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        /// <summary>
        /// Returns null for every resource here; Android returns the inflated view and throws
        /// Resources.NotFoundException for an unknown id.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => null;
    }

    public class GestureDetector : Java.Lang.Object
    {
        public GestureDetector(Context context, IOnGestureListener listener) { }
        /// <summary>
        /// Never calls the listener and always returns false in this stub, so no gesture is ever
        /// reported.
        /// </summary>
        public bool OnTouchEvent(MotionEvent e) => false;

        public interface IOnGestureListener { }
        public interface IOnDoubleTapListener { }

        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener, IOnDoubleTapListener
        {
            public virtual bool OnSingleTapConfirmed(MotionEvent e) => false;
            public virtual bool OnDoubleTap(MotionEvent e) => false;
            public virtual void OnLongPress(MotionEvent e) { }
        }
    }

    public class ScaleGestureDetector : Java.Lang.Object
    {
        public ScaleGestureDetector(Context context, IOnScaleGestureListener listener) { }
        public float FocusX => 0;
        public float FocusY => 0;
        /// <summary>
        /// Fixed values; this detector never reports a scale gesture.
        /// </summary>
        public float ScaleFactor => 1;
        public bool OnTouchEvent(MotionEvent e) => false;

        public interface IOnScaleGestureListener { }

        public class SimpleOnScaleGestureListener : Java.Lang.Object, IOnScaleGestureListener
        {
            public virtual bool OnScaleBegin(ScaleGestureDetector detector) => true;
            public virtual bool OnScale(ScaleGestureDetector detector) => false;
        }
    }
}

namespace Android.Widget
{
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }
        public void SetTextColor(Android.Graphics.Color color) { }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Drawable Drawable { get; set; }
        public Android.Graphics.Matrix ImageMatrix { get; set; } = new Android.Graphics.Matrix();
        /// <summary>
        /// Ignored in this stub.
        /// </summary>
        public void SetScaleType(ScaleType scaleType) { }

        public sealed class ScaleType : Java.Lang.Object
        {
            ScaleType() { }
            public static ScaleType Matrix { get; } = new ScaleType();
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public Drawable ProgressDrawable { get; set; }
    }

    public abstract class AbsListView : ViewGroup
    {
        protected AbsListView(Context context) : base(context) { }
        public bool FastScrollAlwaysVisible { get; set; }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
    }

    public class SearchView : LinearLayout
    {
        public SearchView(Context context) : base(context) { }
    }
}
