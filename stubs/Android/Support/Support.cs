// Stand-in for the Android Support libraries (Android.Support.V4.App/View/Widget, Android.Support.V7.App): NotificationCompat keeps title and text; views do nothing.
using System;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
    public class FragmentActivity : Activity { }

    public static class ActivityCompat
    {
        /// <summary>
        /// Always false in this stub; on Android it is true once the user has denied the permission
        /// without asking not to be asked again.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => false;
    }

    public class NotificationCompat
    {
        public abstract class Style : Java.Lang.Object
        {
            internal string Text;
        }

        public class BigTextStyle : Style
        {
            public BigTextStyle BigText(string text) { Text = text; return this; }
        }

        public class Builder : Java.Lang.Object
        {
            string _title, _text;
            Style _style;

            public Builder(Context context) { }
            public Builder(Context context, string channelId) { }

            public Builder SetContentTitle(string title) { _title = title; return this; }
            public Builder SetContentText(string text) { _text = text; return this; }
            public Builder SetContentIntent(PendingIntent intent) => this;
            public Builder SetDefaults(int defaults) => this;
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetStyle(Style style) { _style = style; return this; }

            /// <summary>The big text, when set, is what an expanded notification shows.</summary>
            public Notification Build() => new Notification { Title = _title, Text = _style?.Text ?? _text };
        }
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity { }
}

namespace Android.Support.V4.Widget
{
    public class NestedScrollView : FrameLayout
    {
        public NestedScrollView(Context context) : base(context) { }
    }
}

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);
        /// <summary>
        /// Gives null here, while the support library's default throws, so a real adapter must
        /// override it.
        /// </summary>
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => null;
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) { }
    }

    public class ViewPager : ViewGroup
    {
        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public PagerAdapter Adapter { get; set; }
        public int PageMargin { get; set; }
        public event EventHandler<PageSelectedEventArgs> PageSelected;
        public event EventHandler<PageScrollStateChangedEventArgs> PageScrollStateChanged;

        /// <summary>
        /// Does nothing here and never raises PageSelected; the real ViewPager moves to the page
        /// and raises it.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll) { }
        public override bool OnInterceptTouchEvent(MotionEvent ev) => false;
        public override bool OnTouchEvent(MotionEvent e) => false;

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }

        public class PageScrollStateChangedEventArgs : EventArgs
        {
            public PageScrollStateChangedEventArgs(int state) { State = state; }
            public int State { get; }
        }
    }
}
