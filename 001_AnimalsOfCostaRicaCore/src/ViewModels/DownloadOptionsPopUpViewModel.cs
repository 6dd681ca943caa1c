using System.Windows.Input;
using AnimalsOfCostaRica.Core.Helpers;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core.ViewModels
{
    /// <summary>
    /// Backs the download choice popup. An option whose text is null is hidden. The view closes
    /// the popup itself after running a command.
    /// </summary>
    public class DownloadOptionsPopUpViewModel
    {
        readonly string[] _storeIds;

        public string TitleText { get; }
        public string MedResOptionText { get; }
        public string HiResOptionText { get; }
        public bool ShouldShowMedResOption => MedResOptionText != null;
        public bool ShouldShowHiResOption => HiResOptionText != null;
        public string ErrorText => ConnectivityHelper.NoConnectionMsg;
        /// <summary>
        /// Read once when the popup opens. Without a valid connection the commands start nothing.
        /// </summary>
        public bool ShouldShowErrorText { get; } = !ConnectivityHelper.HasValidConnection();

        ICommand _downloadMedResCommand;
        public ICommand DownloadMedResCommand => _downloadMedResCommand ?? (_downloadMedResCommand = new Command(() => Download(false)));

        ICommand _downloadHiResCommand;
        public ICommand DownloadHiResCommand => _downloadHiResCommand ?? (_downloadHiResCommand = new Command(() => Download(true)));

        public DownloadOptionsPopUpViewModel(string titleText, string medResOptionText, string hiResOptionText, string[] storeIds)
        {
            TitleText = titleText;
            MedResOptionText = medResOptionText;
            HiResOptionText = hiResOptionText;
            _storeIds = storeIds;
        }

        void Download(bool shouldDownloadHiRes)
        {
            ConnectivityHelper.Run(() => DownloadHelper.Download(_storeIds, shouldDownloadHiRes), Settings.AllowDownloadOverCellularData);
        }
    }
}
