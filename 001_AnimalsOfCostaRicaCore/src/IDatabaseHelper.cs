/*
 * Declares Realm database operations: locating its file and folder, installing a shipped copy, and
 * checking for, cancellably downloading and applying updates.
 */
using System.Threading;
using System.Threading.Tasks;

namespace AnimalsOfCostaRica.Core {
	public interface IDatabaseHelper {
		string GetDefaultRealmFilePath();

		string GetDefaultRealmFolderPath();

	    void InstallShipped();

		bool ShouldInstallShipped();

		Task<bool> IsUpdateAvailableAsync();
		bool HasUpdate();

		void Update();

		Task<bool> DownloadUpdateAsync(CancellationToken token);

		void SetDatabaseToUpdateTo(string url, string version);

		void SetFavouritedAndSeenSpecies();
	}
}
