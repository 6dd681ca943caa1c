/*
 * Two display modes for groupings: thumbnail grid or detailed list.
 */
namespace AnimalsOfCostaRica.Core
{
    public enum GroupingViewMode { Thumbnails, Details }
}
