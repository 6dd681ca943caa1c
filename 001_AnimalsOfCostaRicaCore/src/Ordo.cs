/*
 * Persists a taxonomic order in Realm, linking up to its Classis and down to its Familia entries.
 * Indexed fields make queries on sort order and names faster.
 */
using Realms;
using System.Collections.Generic;

namespace AnimalsOfCostaRica.Core
{
	public class Ordo : RealmObject
	{
		#region Properties

		[PrimaryKey]
		public string Id			{ get; set; }
		[Indexed]
		public int Sorting			{ get; set; }
		[Indexed]
		public string LatinName		{ get; set; }
		[Indexed]
		public string EnName		{ get; set; }
		[Indexed]
		public string DeName		{ get; set; }
		[Indexed]
		public string EsName		{ get; set; }
		[Indexed]
		public string FrName		{ get; set; }
		public string EnNotes		{ get; set; }
		public string EnWikipediaHistory { get; set; }
		public string EnWebLink		{ get; set; }
		public Classis Classis		{ get; set; }
		public Photo Thumbnail		{ get; set; }
		/// <summary>
		/// Getter-only because Realm owns the list; items are added to it, never assigned.
		/// </summary>
		public IList<Familia> FamiliaList { get; }
		/// <summary>
		/// Stored on its own, not derived from FamiliaList's count.
		/// </summary>
		public int FamiliaCounter	{ get; set; }

		#endregion
	}
}
