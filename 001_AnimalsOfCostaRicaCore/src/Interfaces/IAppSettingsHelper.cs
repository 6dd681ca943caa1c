namespace AnimalsOfCostaRica.Core.Interfaces
{
    /// <summary>
    /// Opens the system settings page of this app.
    /// </summary>
    public interface IAppSettingsHelper
    {
        void OpenAppSettings();
    }
}
