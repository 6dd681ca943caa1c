using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core.ViewModels
{
    /// <summary>
    /// Shared navigation for the view models. It does not implement INotifyPropertyChanged: most
    /// derived view models declare their own PropertyChanged event, and Fody would otherwise route
    /// their woven setters to a base event nobody listens to.
    /// </summary>
    public abstract class BaseViewModel
    {
        bool _isNavigating;

        /// <summary>
        /// Runs the action on the UI thread, because it builds views and the species pages use a
        /// Realm confined to that thread. Calls made while one is still running are dropped, so a
        /// double tap opens one page.
        /// </summary>
        protected void Navigate(Action action)
        {
            if (_isNavigating)
            {
                return;
            }
            _isNavigating = true;

            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    action();
                }
                finally
                {
                    _isNavigating = false;
                }
            });
        }

        /// <summary>
        /// Same as above; the guard is released only once the returned task has finished.
        /// </summary>
        protected void Navigate(Func<Task> action)
        {
            if (_isNavigating)
            {
                return;
            }
            _isNavigating = true;

            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await action();
                }
                finally
                {
                    _isNavigating = false;
                }
            });
        }
    }
}
