/*
 * Listing modes stored as short values, numbered zero through six.
 */
namespace Resources {
    internal enum ListingMode : short { Flat = 0, Recursive = 1, Sorted = 2, Detailed = 3, Summary = 4, Hidden = 5, Cached = 6, }
}
