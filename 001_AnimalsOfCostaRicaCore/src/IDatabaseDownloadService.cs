/*
 * Declares starting a database update and an async check for one.
 */
using System.Threading.Tasks;

namespace AnimalsOfCostaRica.Core
{
	public interface IDatabaseDownloadService {
	    void Update(bool isDemoDownload = false);
		Task<bool> CheckForUpdateAsync(bool shouldNotify = true);
	}
}
