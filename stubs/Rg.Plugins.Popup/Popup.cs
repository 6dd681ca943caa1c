// Stand-in for Rg.Plugins.Popup: PopupPage and a popup stack that the stand-in phone shows (top popup over the page).
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty =
            BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

        public bool CloseWhenBackgroundIsClicked
        {
            get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty);
            set => SetValue(CloseWhenBackgroundIsClickedProperty, value);
        }

        /// <summary>Returns whether a tap on the background closes the popup.</summary>
        protected virtual bool OnBackgroundClicked() => CloseWhenBackgroundIsClicked;

        /// <summary>Hook for the phone: a tap outside the popup; closes it when OnBackgroundClicked says so.</summary>
        public void SendBackgroundClick()
        {
            var stack = PopupNavigation.Instance.PopupStack;
            if (OnBackgroundClicked() && stack.Count > 0 && stack[stack.Count - 1] == this)
                PopupNavigation.Instance.PopAsync();
        }
    }
}

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    using Rg.Plugins.Popup.Contracts;

    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupNavigationImpl();
    }

    class PopupNavigationImpl : IPopupNavigation
    {
        readonly List<PopupPage> stack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get { lock (stack) return stack.ToArray(); }
        }

        /// <summary>
        /// animate is ignored, and the task is already complete when it is returned.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            // A page already on the stack is added again; the plugin throws
            // InvalidOperationException for that.
            lock (stack) stack.Add(page);
            page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            PopupPage page = null;
            lock (stack)
            {
                // An empty stack does nothing here; the plugin throws IndexOutOfRangeException.
                if (stack.Count > 0)
                {
                    page = stack[stack.Count - 1];
                    stack.RemoveAt(stack.Count - 1);
                }
            }
            page?.SendDisappearing();
            return Task.CompletedTask;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtension
    {
        public static Task PopPopupAsync(this INavigation navigation, bool animate = true)
            => PopupNavigation.Instance.PopAsync(animate);
    }
}
