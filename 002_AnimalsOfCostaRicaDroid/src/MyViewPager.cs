/*
 * Extends ViewPager with a CanSwipe switch: while it is false, both touch interception and touch
 * handling return false without calling the base pager, so drags never change the page; while it
 * is true, the base behaviour applies as usual.
 */
using Android.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using AnimalsOfCostaRica.Core;

namespace AnimalsOfCostaRica.Droid
{
    [Preserve(AllMembers = true)]
    public class MyViewPager : ViewPager
    {
        public bool CanSwipe { get; set; } = true;

        public MyViewPager(Context context) : base(context) { }

        public MyViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return CanSwipe && base.OnInterceptTouchEvent(ev);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            return CanSwipe && base.OnTouchEvent(e);
        }
    }
}
