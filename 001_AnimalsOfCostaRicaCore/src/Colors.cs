using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// The app's palette. Plain static fields, so XAML reaches them through x:Static and they are
    /// set before any static BindableProperty default reads them.
    /// </summary>
    public static class Colors
    {
        public static readonly Color Background = Color.FromHex("#1A1A1A");
        public static readonly Color TextGrey = Color.FromHex("#BEBEBE");
        public static readonly Color Selection = Color.FromHex("#8BC34A");
        public static readonly Color NavigationBar = Color.FromHex("#2E4A23");
        public static readonly Color DarkGrey = Color.FromHex("#3A3A3A");
        public static readonly Color TransparentBlack = Color.FromRgba(0, 0, 0, 0.6);
    }
}
