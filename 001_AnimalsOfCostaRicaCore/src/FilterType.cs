/*
 * Enumerates the five kinds of filter a caller can select.
 */
namespace AnimalsOfCostaRica.Core
{
    public enum FilterType { Classis, Ordo, Familia, Distribution, Similar }
}
