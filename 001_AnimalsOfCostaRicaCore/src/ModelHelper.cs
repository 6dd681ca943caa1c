/*
 * Turns Realm taxon objects (Classis, Ordo, Familia, Species) into the view models the UI binds
 * to: CellModel rows, InfoModel details, header-keyed groupings and gallery rows of up to two
 * cells. Most conversions read properties by name through reflection, so a model passed in must
 * expose Id, LatinName and the En/De/Fr/Es name properties. Species ids flow through
 * SpeciesIdListToGroupingList, which sorts them and calls ToGroupingList, whose output
 * ToGalleryModelGrouping can regroup into pairs. Which name shows depends on
 * Settings.CurrentDataLanguage with a Latin fallback, and which rows appear depends on
 * Settings.FullVersionThumbnails and package state.
 */
using AnimalsOfCostaRica.Core.Helpers;
using AnimalsOfCostaRica.Core.Models;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    public static class ModelHelper
    {
        /// <summary>
        /// Builds a two-span header: the localized name in bold white, then the Latin name in
        /// parentheses in grey; only on Android is the first span's font size set, to 16.
        /// </summary>
        public static FormattedString ToFormattedStringHeader(this CellModel model)
        {
            Span span = new Span
            {
                Text = GetNameForCurrentLanguage(model),
                FontAttributes = FontAttributes.Bold,
                ForegroundColor = Color.White
            };

            if (Device.RuntimePlatform == Device.Android)
                span.FontSize = 16;

            Span grey = new Span
            {
                Text = $" ({model.Latin_Name})",
                ForegroundColor = Colors.TextGrey
            };

            return new FormattedString { Spans = { span, grey } };
        }

        /// <summary>
        /// Wraps the filtered cell models in one grouping under the fixed key "T"; items dropped by
        /// ToCellModelList do not appear.
        /// </summary>
        public static Grouping<string, CellModel> ToGrouping<T>(this IEnumerable<T> list)
        {
            return new Grouping<string, CellModel>("T", list.ToCellModelList());
        }

        /// <summary>
        /// Reads the id, the Latin and four localized names, English notes, web link and wiki
        /// history by reflection and hands them to InfoModel with the runtime type.
        /// GetRuntimeProperty returns null for a missing property, so T must declare all nine or
        /// GetValue throws; a value that is not a string becomes null through the as cast.
        /// </summary>
        public static InfoModel ToInfoModel<T>(this T model)
        {
            Type type = model.GetType();
            string id = type.GetRuntimeProperty("Id").GetValue(model) as string;
            string notes = type.GetRuntimeProperty("EnNotes").GetValue(model) as string;
            string wiki = type.GetRuntimeProperty("EnWikipediaHistory").GetValue(model) as string;
            string latinName = type.GetRuntimeProperty("LatinName").GetValue(model) as string;
            string enName = type.GetRuntimeProperty("EnName").GetValue(model) as string;
            string deName = type.GetRuntimeProperty("DeName").GetValue(model) as string;
            string frName = type.GetRuntimeProperty("FrName").GetValue(model) as string;
            string esName = type.GetRuntimeProperty("EsName").GetValue(model) as string;
            string weblink = type.GetRuntimeProperty("EnWebLink").GetValue(model) as string;

            return new InfoModel(id, type, latinName, enName, deName, frName, esName, notes, weblink, wiki);
        }

        /// <summary>
        /// Creates one list row for any taxon object, reading names by reflection as ToInfoModel
        /// does and loading the photo through the IImageHelper registered with DependencyService.
        /// Only a Species reads IsFavourite, HasSeen and package ownership; the two callbacks are
        /// only handed on to the CellModel.
        /// </summary>
        public static CellModel ToCellModel<T>(this T item, Action<CellModel> removeFavourite = null, Action<CellModel> removeSeen = null)
        {
            IImageHelper imageHelper = DependencyService.Get<IImageHelper>();
            Type type = item.GetType();
            string objectId = type.GetRuntimeProperty("Id").GetValue(item) as string;
            string latinName = type.GetRuntimeProperty("LatinName").GetValue(item) as string;
            string enName = type.GetRuntimeProperty("EnName").GetValue(item) as string;
            string deName = type.GetRuntimeProperty("DeName").GetValue(item) as string;
            string frName = type.GetRuntimeProperty("FrName").GetValue(item) as string;
            string esName = type.GetRuntimeProperty("EsName").GetValue(item) as string;
            // The row photo is the record's stored thumbnail.
            Photo photo = RandomHelper.GetPhoto(type, objectId);
            // GetPhoto must return a photo for this type and id; a null result throws here.
            string photoId = photo.Id;
            ImageSource photoImage = imageHelper.Load(photo.PictureThumb).Source;
            bool isFavourite = false;
            bool hasSeen = false;
            if (type == typeof(Species))
            {
                isFavourite = (bool)type.GetRuntimeProperty("IsFavourite").GetValue(item);
                hasSeen = (bool)type.GetRuntimeProperty("HasSeen").GetValue(item);
            }
            // Non-species levels stay marked as owned; only a Species consults its packages.
            bool isOwned = true;
            if (type == typeof(Species))
            {
                isOwned = ModelHelper.IsSpeciesOwned(item as Species);
            }

            return new CellModel(type, objectId, latinName, enName, deName, frName, esName, photoId, photoImage, isOwned, isFavourite, hasSeen, removeFavourite, removeSeen);
        }

        /// <summary>
        /// Groups species cells under a header built from each species' class through Familia, Ordo
        /// and Classis. Headers are matched by ToString text and new ones are appended in
        /// first-seen order. Example: input A (class X), B (class Y), C (class X) gives groups X
        /// [A, C] and Y [B], so group order follows the input order.
        /// </summary>
        public static List<Grouping<FormattedString, CellModel>> ToGroupingList(this IEnumerable<Species> list, Action<CellModel> removeFavourite = null, Action<CellModel> removeSeen = null)
        {
            List<Grouping<FormattedString, CellModel>> groupingList = new List<Grouping<FormattedString, CellModel>>();
            foreach (Species species in list)
            {
                var classis = species.Familia.Ordo.Classis;
                CellModel cell = species.ToCellModel(removeFavourite, removeSeen);
                // The header comes from the class's own CellModel, so it follows the same language
                // and Latin fallback rule as the rows.
                cell.Header = classis.ToCellModel().ToFormattedStringHeader();
                bool headerExists = groupingList.Exists(x => x.Key.ToString().Equals(cell.Header.ToString()));
                if (!headerExists)
                    groupingList.Add(new Grouping<FormattedString, CellModel>(cell.Header, new List<CellModel> { cell }));
                else
                    groupingList.FirstOrDefault(x => x.Key.ToString().Equals(cell.Header.ToString())).Add(cell);
            }
            return groupingList;
        }

        /// <summary>
        /// Packs cells into gallery rows of up to two, never letting a row span two groups, then
        /// groups the rows by header text. Example: group A [a1, a2, a3] and group B [b1] give rows
        /// (a1, a2), (a3) and (b1). A null input returns an empty list; any exception is swallowed
        /// and the groupings built so far are returned, which is empty if it happens during
        /// packing.
        /// </summary>
        public static IEnumerable<Grouping<FormattedString, GalleryModel>> ToGalleryModelGrouping(this List<Grouping<FormattedString, CellModel>> cellModelGroupings)
        {
            List<GalleryModel> galleryModelList = new List<GalleryModel>();
            List<Grouping<FormattedString, GalleryModel>> galleryModelGroupingList = new List<Grouping<FormattedString, GalleryModel>>();

            try
            {
                if (cellModelGroupings != null)
                {
                    foreach (Grouping<FormattedString, CellModel> cellModelGrouping in cellModelGroupings)
                    {
                        foreach (CellModel cellModel in cellModelGrouping)
                        {
                            // A new row starts when there is none yet or the previous one is
                            // closed; HasSecondModel marks a closed row, not that SecondModel is
                            // set.
                            if (!galleryModelList.Any() || galleryModelList.Last().HasSecondModel)
                            {
                                GalleryModel galleryModel = new GalleryModel { Header = cellModelGrouping.Key, FirstModel = cellModel, HasSecondModel = false };
                                // The last cell of a group closes its row at once, so the next
                                // group's first cell starts a fresh row instead of filling this
                                // one.
                                if (cellModelGrouping.Last() == cellModel)
                                    galleryModel.HasSecondModel = true;

                                galleryModelList.Add(galleryModel);
                            }
                            else if (!galleryModelList.Last().HasSecondModel)
                            {
                                galleryModelList.Last().SecondModel = cellModel;
                                galleryModelList.Last().HasSecondModel = true;
                            }
                        }
                    }

                    // Rows are grouped by header text in first-seen order, the same way
                    // ToGroupingList groups cells.
                    foreach (GalleryModel galleryModelElement in galleryModelList)
                    {
                        bool headerExists = galleryModelGroupingList.Exists(x => x.Key.ToString().Equals(galleryModelElement.Header.ToString()));
                        if (!headerExists)
                            galleryModelGroupingList.Add(new Grouping<FormattedString, GalleryModel>(galleryModelElement.Header, new List<GalleryModel> { galleryModelElement }));
                        else
                            galleryModelGroupingList.FirstOrDefault(x => x.Key.ToString().Equals(galleryModelElement.Header.ToString())).Add(galleryModelElement);
                    }
                }
            }
            catch (Exception)
            {
            }

            return galleryModelGroupingList;
        }

        /// <summary>
        /// Converts each element, keeping it only when full-version thumbnails are enabled or
        /// IsPackageInstalled passes, which it does for every non-species. Any exception stops the
        /// loop, and the cells made before it are returned instead of the exception.
        /// </summary>
        public static List<CellModel> ToCellModelList<T>(this IEnumerable<T> list)
        {
            List<CellModel> cellModelList = new List<CellModel>();
            try
            {
                foreach (var element in list)
                {
                    if (Settings.FullVersionThumbnails || IsPackageInstalled(element))
                    {
                        cellModelList.Add(element.ToCellModel());
                    }
                }
            }
            catch (Exception)
            {
            }

            return cellModelList;
        }

        /// <summary>
        /// Opens its own Realm, loads the parent by id and converts its children: a Classis gives
        /// its orders, an Ordo its families, a Familia its species. Only Classis children can be
        /// ordered by Sorting; the others keep their Realm list order. Any other type name returns
        /// an empty list, and an id Find cannot locate yields null, which throws at the child list
        /// access. Conversion runs inside the using block while the Realm that owns these objects
        /// is still open.
        /// </summary>
        public static List<CellModel> GetCellModelList(Type type, string id, bool orderBySorting = true)
        {
            List<CellModel> cellModelList = new List<CellModel>();
            using (Realm realm = Realm.GetInstance(Constants.RealmConfig))
            {
                switch (type.Name)
                {
                    case "Classis":
                        var classis = realm.Find<Classis>(id);
                        if (orderBySorting)
                        {
                            IList<Ordo> ordoList = classis.OrdoList.OrderBy(x => x.Sorting).ToList();
                            cellModelList = ordoList.ToCellModelList();
                        }
                        else
                        {
                            cellModelList = classis.OrdoList.ToCellModelList();
                        }
                        break;
                    case "Ordo":
                        var ordo = realm.Find<Ordo>(id);
                        cellModelList = ordo.FamiliaList.ToCellModelList();
                        break;
                    case "Familia":
                        var familia = realm.Find<Familia>(id);
                        cellModelList = familia.SpeciesList.ToCellModelList();
                        break;
                }
            }

            return cellModelList;
        }

        /// <summary>
        /// A species is owned if any of its packages has id "Package-1" or has IsOwned set; an
        /// empty PackageList means not owned.
        /// </summary>
        public static bool IsSpeciesOwned(Species item)
        {
            if (item.PackageList.Any(p => p.Id.Equals("Package-1")))
            {
                return true;
            }

            return item.PackageList.Any(x => x.IsOwned);
        }

        /// <summary>
        /// Same rule as IsSpeciesOwned but testing IsInstalled; any item whose exact type is not
        /// Species counts as installed.
        /// </summary>
        public static bool IsPackageInstalled<T>(T item)
        {
            if (item.GetType() == typeof(Species))
            {
                if ((item as Species).PackageList.Any(p => p.Id.Equals("Package-1")))
                {
                    return true;
                }

                return (item as Species).PackageList.Any(x => x.IsInstalled);
            }

            return true;
        }

        /// <summary>
        /// Reflection variant that picks the name property matching Settings.CurrentDataLanguage.
        /// An unrecognized setting, or a null or blank name, falls back to LatinName; for example
        /// "German" with an empty DeName returns the Latin name. A missing property throws, which
        /// is swallowed, so the result may then be the empty string.
        /// </summary>
        public static string GetNameForCurrentLanguage<T>(T model)
        {
            string nameForCurrentLanguage = string.Empty;
            try
            {
                switch (Settings.CurrentDataLanguage)
                {
                    case "English":
                        nameForCurrentLanguage = (string)model.GetType().GetRuntimeProperty("EnName").GetValue(model);
                        break;
                    case "French":
                        nameForCurrentLanguage = (string)model.GetType().GetRuntimeProperty("FrName").GetValue(model);
                        break;
                    case "German":
                        nameForCurrentLanguage = (string)model.GetType().GetRuntimeProperty("DeName").GetValue(model);
                        break;
                    case "Spanish":
                        nameForCurrentLanguage = (string)model.GetType().GetRuntimeProperty("EsName").GetValue(model);
                        break;
                }

                if (string.IsNullOrWhiteSpace(nameForCurrentLanguage))
                {
                    nameForCurrentLanguage = (string)model.GetType().GetRuntimeProperty("LatinName").GetValue(model);
                }
            }
            catch (Exception)
            {
            }

            return nameForCurrentLanguage;
        }

        /// <summary>
        /// Same language choice and Latin fallback, read directly from the CellModel's properties
        /// with no exception handling.
        /// </summary>
        public static string GetNameForCurrentLanguage(this CellModel model)
        {
            string nameForCurrentLanguage = string.Empty;

            switch (Settings.CurrentDataLanguage)
            {
                case "English":
                    nameForCurrentLanguage = model.EN_Name;
                    break;
                case "French":
                    nameForCurrentLanguage = model.FR_Name;
                    break;
                case "German":
                    nameForCurrentLanguage = model.DE_Name;
                    break;
                case "Spanish":
                    nameForCurrentLanguage = model.ES_Name;
                    break;
            }

            if (string.IsNullOrWhiteSpace(nameForCurrentLanguage))
            {
                nameForCurrentLanguage = model.Latin_Name;
            }

            return nameForCurrentLanguage;
        }

        /// <summary>
        /// Same language choice and Latin fallback for an InfoModel; unlike the CellModel overload
        /// it is not an extension method.
        /// </summary>
        public static string GetNameForCurrentLanguage(InfoModel model)
        {
            string nameForCurrentLanguage = string.Empty;

            switch (Settings.CurrentDataLanguage)
            {
                case "English":
                    nameForCurrentLanguage = model.EnName;
                    break;
                case "French":
                    nameForCurrentLanguage = model.FrName;
                    break;
                case "German":
                    nameForCurrentLanguage = model.DeName;
                    break;
                case "Spanish":
                    nameForCurrentLanguage = model.EsName;
                    break;
            }

            if (string.IsNullOrWhiteSpace(nameForCurrentLanguage))
            {
                nameForCurrentLanguage = model.LatinName;
            }

            return nameForCurrentLanguage;
        }

        /// <summary>
        /// Looks up each id in one Realm instance and orders the species found by class, order,
        /// family and species Sorting, in that priority. orderedIds receives the kept ids in that
        /// sorted order; a duplicate id in the input is found twice and stays duplicated.
        /// </summary>
        public static List<Grouping<FormattedString, CellModel>> SpeciesIdListToGroupingList(this IEnumerable<string> speciesIds, out List<string> orderedIds, Action<CellModel> removeFavourite = null, Action<CellModel> removeSeen = null)
        {
            orderedIds = new List<string>();
            List<string> ids = speciesIds.ToList();
            using (Realm realm = Realm.GetInstance(Constants.RealmConfig))
            {
                List<Species> list = ids.Select(id =>
                {
                    // An id missing from Realm gives null, which is left out.
                    return realm.Find<Species>(id);
                })
                .Where(species => species != null)
                .OrderBy(species => species.Familia.Ordo.Classis.Sorting)
                .ThenBy(species => species.Familia.Ordo.Sorting)
                .ThenBy(species => species.Familia.Sorting)
                .ThenBy(species => species.Sorting)
                .ToList();

                foreach (Species item in list)
                {
                    orderedIds.Add(item.Id);
                }

                // The grouping is built inside the using block because it still reads the Realm
                // objects' names and relations.
                return list.ToGroupingList(removeFavourite, removeSeen);
            }
        }
    }
}
