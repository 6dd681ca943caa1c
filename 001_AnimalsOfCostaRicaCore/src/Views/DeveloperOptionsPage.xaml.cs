/*
 * Code-behind for a Xamarin.Forms page that binds to a new DeveloperOptionsViewModel and lets a
 * tap flip the override switch.
 */
using System;
using AnimalsOfCostaRica.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AnimalsOfCostaRica.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeveloperOptionsPage : ContentPage
    {
        public DeveloperOptionsPage()
        {
            InitializeComponent();
            BindingContext = new DeveloperOptionsViewModel();
        }

        void UseChosenDatabaseTapped(object sender, EventArgs e)
        {
            // Inverting the current state means each tap toggles the switch, matching a direct tap
            // on it.
            OverrideSwitch.IsToggled = !OverrideSwitch.IsToggled;
        }
    }
}
