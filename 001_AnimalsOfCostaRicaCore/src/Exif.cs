/*
 * Persists one photo's camera settings in Realm as text fields, linked to their Photo.
 */
using Realms;

namespace AnimalsOfCostaRica.Core
{
	public class Exif : RealmObject
	{
		#region Properties

		/// <summary>
		/// Realm rejects a second object with the same Id.
		/// </summary>
		[PrimaryKey]
		public string Id { get; set; }
		public string CameraModel	{ get; set; }
		public string CameraLens	{ get; set; }
		public string Aperture 		{ get; set; }
		public string ExposureTime	{ get; set; }
		public string Iso 			{ get; set; }
		public string FocalLength 	{ get; set; }
		public string Flash			{ get; set; }
		public Photo Photo			{ get; set; }

		#endregion
	}
}
