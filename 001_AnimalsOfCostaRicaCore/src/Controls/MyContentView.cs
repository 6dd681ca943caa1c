using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// ContentView that raises OnContentChanged whenever its Content is replaced.
    /// </summary>
    public class MyContentView : ContentView
    {
        View shownContent;

        public event EventHandler OnContentChanged;

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName != ContentProperty.PropertyName)
            {
                return;
            }

            // The first Content arrives while the page's XAML is still loading and its named
            // fields are not set yet, so only a replacement is reported.
            bool replaced = shownContent != null;
            shownContent = Content;
            if (replaced)
            {
                OnContentChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
