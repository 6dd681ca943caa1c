/*
 * Runs or evaluates only the delegate that matches Device.RuntimePlatform, Android or iOS. A null
 * delegate does nothing, and on any other platform no delegate runs.
 */
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    public static class CrossPlatform
    {
        public static void Run(System.Action android = null, System.Action ios = null)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    android?.Invoke();
                    break;
                case Device.iOS:
                    ios?.Invoke();
                    break;
            }
        }

        /// <summary>
        /// Returns default(T) when the matching delegate is null or the platform is neither Android
        /// nor iOS.
        /// </summary>
        public static T Run<T>(System.Func<T> android = null, System.Func<T> ios = null) =>

            Device.RuntimePlatform switch
            {
                Device.Android => android != null ? android() : default,
                Device.iOS =>
                ios != null ? ios() : default,
                _ => default
            };
    }
}
