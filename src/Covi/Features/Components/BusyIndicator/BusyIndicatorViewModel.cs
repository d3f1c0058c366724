using Covi.Features.Shared;

namespace Covi.Features.Components.BusyIndicator
{
    /// <summary>
    /// A region component shown while the region loads.
    /// </summary>
    public class BusyIndicatorViewModel : ComponentViewModelBase
    {
        public bool IsBusy => true;

        public bool FadeBackground { get; set; }
    }
}
