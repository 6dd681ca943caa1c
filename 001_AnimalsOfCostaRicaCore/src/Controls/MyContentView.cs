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
        public event EventHandler OnContentChanged;

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == ContentProperty.PropertyName)
            {
                OnContentChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
