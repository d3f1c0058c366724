using System.Reactive;
using Prism.Navigation;
using ReactiveUI;

namespace Covi.Features.Rumours
{
    /// <summary>
    /// The Rumours tab's root: opens the rumours page each time the tab is shown.
    /// </summary>
    public class RumoursTabbedPageViewModel : ReactiveObject
    {
        public RumoursTabbedPageViewModel(INavigationService navigationService)
        {
            NavigateToRumours = ReactiveCommand.CreateFromTask(() => navigationService.NavigateAsync(nameof(RumoursPage)));
        }

        public ReactiveCommand<Unit, INavigationResult> NavigateToRumours { get; }
    }
}
