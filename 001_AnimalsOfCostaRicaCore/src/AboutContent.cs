/*
 * Maps a content-view key string to a new instance of the matching About view, with the constants
 * as the accepted keys and GetContentView building a fresh view on every call.
 */
using AnimalsOfCostaRica.Core.Views;
using Xamarin.Forms;

namespace AnimalsOfCostaRica.Core
{
    public static class AboutContent
    {
        public const string Main = "AboutMainContentView";
        public const string MainAuthors = "AboutMainAuthorsContentView";
        public const string CoAuthors = "AboutCoAuthorsContentView";
        public const string Contributors = "AboutContributorsContentView";
        
        public static View GetContentView(string contentViewClass)
        {
            switch (contentViewClass)
            {
                case MainAuthors:
                    return new AboutMainAuthorsContentView();
                case CoAuthors:
                    return new AboutCoAuthorsContentView();
                case Contributors:
                    return new AboutContributorsContentView();
                // Any key without its own case, including Main, null or an unknown string, falls
                // back to the main About view.
                default:
                    return new AboutMainContentView();
            }
        }
    }
}
