/*
 * Builds the display strings for an about screen. The app version comes from an IInformationHelper
 * resolved through DependencyService, and the database version comes from Settings. FromHome
 * records where the screen was opened from.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Core.Interfaces;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    public class AboutViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string AppVersion
        {
            get
            {
                // The value is recomputed on each read, so the service is looked up again every
                // time the binding reads it.
                return "Animals of Costa Rica - v" + DependencyService.Get<IInformationHelper>().AppVersion;
            }
        }

        public string DbVersion
        {
            get
            {
                return "Database - v" + Settings.InstalledDatabaseVersion;
            }
        }

        public bool FromHome { get; }

        public AboutViewModel(bool fromHome = false)
        {
            FromHome = fromHome;
        }
    }
}
