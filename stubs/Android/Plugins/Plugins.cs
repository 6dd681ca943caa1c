// Stand-in for Plugin.CurrentActivity and the BlurView library (the 500px BlurringView port): the current activity is tracked by the phone; the blur draws nothing.
using Android.App;
using Android.Content;
using Android.OS;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; set; }
        void Init(Activity activity, Bundle bundle);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();

        class CurrentActivityImplementation : ICurrentActivity
        {
            public Activity Activity { get; set; }
            public void Init(Activity activity, Bundle bundle) => Activity = activity;
        }
    }
}

namespace AnimalsOfCostaRica.Droid
{
    public class BlurView : Android.Views.View
    {
        public BlurView(Context context) : base(context) { }
        public void SetBlurRadius(int radius) { }
        public void SetOverlayColor(Android.Graphics.Color color) { }
        public void SetBlurredView(Android.Views.View blurredView) { }
    }
}
