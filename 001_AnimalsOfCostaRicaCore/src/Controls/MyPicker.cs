using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// Picker that runs SelectCommand with the newly selected index.
    /// </summary>
    public class MyPicker : Picker
    {
        public static readonly BindableProperty SelectCommandProperty =
            BindableProperty.Create(propertyName: nameof(SelectCommand),
                                    returnType: typeof(ICommand),
                                    declaringType: typeof(MyPicker));

        public ICommand SelectCommand
        {
            get => (ICommand)GetValue(SelectCommandProperty);
            set => SetValue(SelectCommandProperty, value);
        }

        public MyPicker()
        {
            SelectedIndexChanged += HandleSelectedIndexChanged;
        }

        void HandleSelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 means the selection was cleared, which is not a choice.
            if (SelectedIndex >= 0)
            {
                SelectCommand?.Execute(SelectedIndex);
            }
        }
    }
}
