using System.Windows.Input;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// ListView that hands a tapped item to ItemClickedCommand and clears the selection, so the
    /// same row can be tapped again.
    /// </summary>
    public class MyListView : ListView
    {
        public static readonly BindableProperty ItemClickedCommandProperty =
            BindableProperty.Create(propertyName: nameof(ItemClickedCommand),
                                    returnType: typeof(ICommand),
                                    declaringType: typeof(MyListView));

        public ICommand ItemClickedCommand
        {
            get => (ICommand)GetValue(ItemClickedCommandProperty);
            set => SetValue(ItemClickedCommandProperty, value);
        }

        public MyListView()
        {
            ItemTapped += OnItemTapped;
        }

        void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (ItemClickedCommand != null && ItemClickedCommand.CanExecute(e.Item))
            {
                ItemClickedCommand.Execute(e.Item);
            }

            SelectedItem = null;
        }
    }
}
