// Stand-in for Xamarin.Forms.Platform.Android (the Forms class, FormsAppCompatActivity, renderer base classes): start-up goes to StandIn.FormsPlatform; renderers are never run.
using System;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms.Platform.Android;
using AContext = global::Android.Content.Context;
using AView = global::Android.Views.View;
using AViewGroup = global::Android.Views.ViewGroup;
using ABundle = global::Android.OS.Bundle;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(AContext activity, ABundle bundle)
        {
            StandIn.FormsPlatform.Init(activity);
        }

        public static void SetFlags(params string[] flags) => Device.SetFlags(flags);
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportCellAttribute : HandlerAttribute
    {
        public ExportCellAttribute(Type handler, Type target) : base(handler, target) { }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>Kept so that an unqualified Platform next to Xamarin.Essentials is ambiguous, as on the real platform.</summary>
    public class Platform
    {
    }

    public class FormsAppCompatActivity : global::Android.Support.V7.App.AppCompatActivity
    {
        protected void LoadApplication(Xamarin.Forms.Application application) => StandIn.FormsPlatform.LoadApplication(application);

        /// <summary>As the real platform: the top modal page, else the main page, may handle Back; otherwise the activity finishes.</summary>
        public override void OnBackPressed()
        {
            var main = Xamarin.Forms.Application.Current?.MainPage;
            var root = main?.Navigation.ModalStack.LastOrDefault() ?? main;
            if (root != null && root.SendBackButtonPressed()) return;
            base.OnBackPressed();
        }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self) =>
            new global::Android.Graphics.Color((byte)(255 * self.R), (byte)(255 * self.G), (byte)(255 * self.B), (byte)(255 * self.A));
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public class VisualElementChangedEventArgs : ElementChangedEventArgs<VisualElement>
    {
        public VisualElementChangedEventArgs(VisualElement oldElement, VisualElement newElement) : base(oldElement, newElement) { }
    }

    public class FormsViewGroup : AViewGroup
    {
        public FormsViewGroup(AContext context) : base(context) { }
    }

    public abstract class VisualElementRenderer<TElement> : FormsViewGroup where TElement : VisualElement
    {
        protected VisualElementRenderer(AContext context) : base(context) { }
        /// <summary>
        /// Element is never assigned in this stub, so it stays null and neither OnElementChanged
        /// nor OnElementPropertyChanged is ever called; Xamarin.Forms sets the element and raises
        /// both.
        /// </summary>
        public TElement Element { get; private set; }
        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }
        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer(AContext context) : base(context) { }
        public TNativeView Control { get; private set; }
        /// <summary>
        /// Only stores the control here; the Xamarin.Forms SetNativeControl also adds it to the
        /// renderer as a child view.
        /// </summary>
        protected void SetNativeControl(TNativeView control) => Control = control;
    }

    public class ViewRenderer : ViewRenderer<View, AView>
    {
        public ViewRenderer(AContext context) : base(context) { }
    }

    public class ListViewRenderer : ViewRenderer<ListView, global::Android.Widget.ListView>
    {
        public ListViewRenderer(AContext context) : base(context) { }
    }

    public class ProgressBarRenderer : ViewRenderer<ProgressBar, global::Android.Widget.ProgressBar>
    {
        public ProgressBarRenderer(AContext context) : base(context) { }
    }

    public class SearchBarRenderer : ViewRenderer<SearchBar, global::Android.Widget.SearchView>
    {
        public SearchBarRenderer(AContext context) : base(context) { }
    }

    public class BoxRenderer : VisualElementRenderer<BoxView>
    {
        public BoxRenderer(AContext context) : base(context) { }
    }

    public class ScrollViewRenderer : global::Android.Support.V4.Widget.NestedScrollView
    {
        public ScrollViewRenderer(AContext context) : base(context) { }
        protected virtual void OnElementChanged(VisualElementChangedEventArgs e) { }
    }

    public class CellRenderer
    {
        /// <summary>
        /// Gives null in this stub; the Xamarin.Forms CellRenderer builds and returns a cell view.
        /// </summary>
        protected virtual AView GetCellCore(Cell item, AView convertView, AViewGroup parent, AContext context) => null;
    }

    public class SwitchCellRenderer : CellRenderer
    {
    }
}
