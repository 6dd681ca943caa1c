using PropertyChanged;
using System;

namespace AnimalsOfCostaRica.Core
{
    [AddINotifyPropertyChangedInterface]
    public class ProgressBarViewModel
    {
        #region Fields
        public event EventHandler ProgressChanged;
        #endregion

        #region Properties
        #region Public
        public bool IsDownloading { get; set; }
        public double Progress
        {
            get { return progress; }
            set
            {
                progress = value;
                // Any assignment to Progress marks a download as running.
                IsDownloading = true;
                FireProgressChanged();
            }
        }
        #endregion

        #region Private
        private double progress;
        #endregion
        #endregion
        #region Methods
        // Called by PropertyChanged.Fody when IsDownloading changes: the end of a download is a progress event too.
        private void OnIsDownloadingChanged()
        {
            if (!IsDownloading)
                FireProgressChanged();
        }

        private void FireProgressChanged()
        {
            // Fires on every set, even when the value is unchanged. It does nothing when there are
            // no subscribers.
            if (ProgressChanged != null)
                ProgressChanged(this, new EventArgs());
        }
        #endregion
    }
}
