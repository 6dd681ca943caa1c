namespace AnimalsOfCostaRica.Core
{

	/// <summary>
	/// Platform-specific storage and version details, read by shared code; removable storage
	/// members apply only where the platform offers an SD card.
	/// </summary>
	public interface IInformationHelper
	{
		/// <summary>
		/// Gets the app version of the current app.
		/// </summary>
		/// <value>The app version ("major.minor.buildnumber").</value>
		string AppVersion { get; }

		/// <summary>
		/// Returns the bytes left in the internal storage we allocated for us
		/// </summary>
		/// <value>The free space.</value>
		long InternalStorageFreeSpace { get; }

		/// <summary>
		/// Returns whether a removable storage device (SD Card) is available. Only android
		/// </summary>
		/// <value>Whether removable storage is available.</value>
		bool IsRemovableStorageAvailable { get; }

		/// <summary>
		/// Returns the remaining space after we allocated the files for us
		/// </summary>
		/// <value>The free space.</value>
		long RemovableStorageFreeSpace { get; }

		/// <summary>
		/// Returns the path of the documents folder on the removable / SD Card storage.
		/// </summary>
		/// <value>The path.</value>
		string RemovableStoragePath { get; }
	}
}
