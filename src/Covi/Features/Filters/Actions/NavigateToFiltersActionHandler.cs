/*
 * MediatR handler that answers a NavigateToFiltersAction by pushing the filters page with a
 * relative navigation; the returned task completes when the navigation does.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Prism.Navigation;

namespace Covi.Features.Filters.Actions
{
    public class NavigateToFiltersActionHandler : IRequestHandler<NavigateToFiltersAction>
    {
        private readonly INavigationService _navigationService;

        public NavigateToFiltersActionHandler(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public Task Handle(NavigateToFiltersAction request, CancellationToken cancellationToken)
        {
            return _navigationService.NavigateAsync(nameof(FiltersPage));
        }
    }
}
