/*
 * Shows a popup offering medium- or high-resolution download choices or cancel. The constructor
 * binds a view model built from the given texts and store ids, and each choice button runs its
 * view model command and then pops this popup.
 */
using System.Threading.Tasks;
using AnimalsOfCostaRica.Core.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core.Views
{
    public partial class DownloadOptionsPopUpView : PopupPage
    {
        private readonly DownloadOptionsPopUpViewModel _viewModel;

        // Close on background click breaks functionality
        protected override bool OnBackgroundClicked()
        {
            return false;
        }
        
        public DownloadOptionsPopUpView(string titleText, string medResOptionText, string hiResOptionText, string[] storeIds)
        {
            // Setting the binding context before InitializeComponent lets the XAML bindings
            // resolve against the view model when they are created.
            BindingContext = _viewModel = new DownloadOptionsPopUpViewModel(titleText, medResOptionText, hiResOptionText, storeIds);
            InitializeComponent();
            
        }

        async void CancelButton_OnClicked(object sender, System.EventArgs e)
        {
            await CloseAsync();
        }
        
        private async Task CloseAsync()
        {
            await Navigation.PopPopupAsync();
        }

        private async void MedResButton_OnClicked(object sender, System.EventArgs e)
        {
            // Execute returns a void result, so the popup closes once the command call returns.
            _viewModel.DownloadMedResCommand.Execute(null);

            await CloseAsync();
        }

        private async void HiResButton_OnClicked(object sender, System.EventArgs e)
        {
            _viewModel.DownloadHiResCommand.Execute(null);

            await CloseAsync();
        }
    }
}
