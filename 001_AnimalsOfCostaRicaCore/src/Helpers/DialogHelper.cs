/*
 * Wraps Acr.UserDialogs for brief toast messages and a blocking loading dialog that the caller
 * receives and must dismiss.
 */
using System;
using Acr.UserDialogs;

namespace AnimalsOfCostaRica.Core.Helpers
{
    public static class DialogHelper
    {
        public static void ShowToast(string message, TimeSpan duration = default(TimeSpan))
        {
            // A zero duration, including the omitted argument, becomes one second.
            if (duration == default(TimeSpan))
            {
                duration = TimeSpan.FromSeconds(1);
            }
            UserDialogs.Instance.Toast(message, duration);
        }

        public static IProgressDialog ShowLoading(string title, Action onCancel = null)
        {
            // The cancel button appears only when a callback is given.
            var cancelText = onCancel != null ? "Cancel" : null;
            return UserDialogs.Instance.Loading(title, onCancel, cancelText, true, MaskType.Black);
        }
    }
}
