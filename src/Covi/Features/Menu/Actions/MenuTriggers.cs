/*
 * Exposes the medical-flow navigation handler type as a nested static trigger for navigating out
 * of the menu.
 */
using System;
using Covi.Features.Medical;

namespace Covi.Features.Menu.Actions
{
    public static class MenuTriggers
    {
        public static class Navigation
        {
            public static class Out
            {
                public static Type NavigateToMedical { get; } = typeof(NavigateToMedicalFlowActionHandler);
            }
        }
    }
}
