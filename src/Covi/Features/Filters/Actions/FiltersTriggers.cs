/*
 * Publishes, as a Type value, the handler used when the filters feature navigates out to the
 * newsfeed.
 */
using System;

namespace Covi.Features.Filters.Actions
{
    public static partial class FiltersTriggers
    {
        public static partial class Navigation
        {
            public static class Out
            {
                public static Type NavigateToNewsfeed { get; } = typeof(NavigateToNewsfeedActionHandler);
            }
        }
    }
}
