/*
 * Adds the inbound navigation entry to the shared partial trigger classes and declares a MediatR
 * request type.
 */
using System;
using MediatR;

namespace Covi.Features.Filters.Actions
{
    public static partial class FiltersTriggers
    {
        public static partial class Navigation
        {
            public static class In
            {
                public static Type NavigateToFiltersActionHandler { get; } = typeof(NavigateToFiltersActionHandler);
            }
        }
    }

    /// <summary>
    /// Implements MediatR's IRequest with no members, so sending it carries no data.
    /// </summary>
    public class NavigateToFiltersAction : IRequest
    {
    }
}
