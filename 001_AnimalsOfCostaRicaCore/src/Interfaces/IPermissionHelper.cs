namespace AnimalsOfCostaRica.Core.Interfaces
{
    /// <summary>
    /// Asks the platform whether the storage permission request should be explained first.
    /// </summary>
    public interface IPermissionHelper
    {
        bool ShouldShowRationaleForStorageWrite();
    }
}
