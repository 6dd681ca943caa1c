// Stand-in for Acr.UserDialogs: toasts and loading indicators are shown as lines on the stand-in phone's screen; an
// alert is a dialog there, and its task completes when the user answers it.
using System;
using System.Threading;
using System.Threading.Tasks;
using StandIn;

namespace Acr.UserDialogs
{
    public enum MaskType { Black }

    public interface IProgressDialog : IDisposable
    {
    }

    public interface IUserDialogs
    {
        IDisposable Toast(string message, TimeSpan? dismissTimer = null);
        IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null);
        Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; } = new PhoneDialogs();

        public static void Init(Android.App.Activity activity) { }
    }

    class PhoneDialogs : IUserDialogs
    {
        public IDisposable Toast(string message, TimeSpan? dismissTimer = null)
        {
            Phone.Show("Toast: " + message);
            return new Shown();
        }

        public IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null)
        {
            if (show)
                Phone.Show(string.IsNullOrEmpty(title) ? "Loading..." : "Loading: " + title);
            return new Shown();
        }

        /// <summary>
        /// The cancel token is ignored in this stub; in Acr.UserDialogs cancelling it dismisses the
        /// alert.
        /// </summary>
        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
        {
            var alert = new Xamarin.Forms.Internals.AlertArguments(title, message, null, okText ?? "OK");
            Screen.ShowAlert(alert);
            return alert.Result.Task;
        }

        class Shown : IProgressDialog
        {
            /// <summary>
            /// Disposing does nothing here, so a loading line stays; in Acr.UserDialogs disposing
            /// hides the indicator.
            /// </summary>
            public void Dispose() { }
        }
    }
}
