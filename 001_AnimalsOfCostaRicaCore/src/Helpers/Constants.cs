/*
 * Provides shared Airtable request settings and the Realm configuration; both URL properties are
 * rebuilt from Settings.AirTableApiAddress on every read.
 */
using Realms;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core.Helpers
{
    public static class Constants
    {
        public const string AirTableAuthKey = "YOUR_AIRTABLE_API_KEY";
		/// <summary>
		/// Filters to rows whose Use_for contains "ProdV2" and returns only the API_URL,
		/// Base_Version and File fields.
		/// </summary>
		public static string AirTableProductionDatabaseApiUrl => Settings.AirTableApiAddress + "/v0/YOUR_AIRTABLE_BASE_ID/Table%201?filterByFormula=(OR(FIND(\"ProdV2\", Use_for) > 0))&fields[]=API_URL&fields[]=Base_Version&fields[]=File";
		public static string AirTableMetaDatabaseApiUrl => Settings.AirTableApiAddress + "/v0/YOUR_AIRTABLE_BASE_ID/Table%201";
        /// <summary>
        /// Built when the class is first used, so the IDatabaseHelper dependency must already be
        /// registered.
        /// </summary>
        public static RealmConfiguration RealmConfig = new RealmConfiguration(DependencyService.Get<IDatabaseHelper>().GetDefaultRealmFilePath())
        {
            SchemaVersion = 21
        };
    }
}
