// Stand-in for Xamarin.Forms' Android platform layer: what Forms.Init and
// FormsAppCompatActivity.LoadApplication do on the stand-in phone (DESIGN.md section 3).
using System;

namespace StandIn
{
    public static class FormsPlatform
    {
        /// <summary>Called by Xamarin.Forms.Forms.Init(activity, bundle).</summary>
        public static void Init(object activity)
        {
        }

        /// <summary>Called by FormsAppCompatActivity.LoadApplication(app).</summary>
        public static void LoadApplication(Xamarin.Forms.Application application)
        {
        }
    }
}
