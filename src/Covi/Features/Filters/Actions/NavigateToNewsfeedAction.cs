/*
 * Defines a parameterless MediatR request and its handler, which returns to the previous page
 * passing true under NewsfeedViewModel.ReloadNewsKey.
 */
using System.Threading;
using System.Threading.Tasks;
using Covi.Features.Newsfeed;
using MediatR;
using Prism.Navigation;

namespace Covi.Features.Filters.Actions
{
    public class NavigateToNewsfeedAction : IRequest
    {
    }

    public class NavigateToNewsfeedActionHandler : IRequestHandler<NavigateToNewsfeedAction>
    {
        private readonly INavigationService _navigationService;

        public NavigateToNewsfeedActionHandler(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public Task Handle(NavigateToNewsfeedAction request, CancellationToken cancellationToken)
        {
            // Goes back instead of navigating forward, so no new newsfeed page is created; the
            // flag reaches the page being returned to.
            return _navigationService.GoBackAsync(new NavigationParameters { { NewsfeedViewModel.ReloadNewsKey, true } });
        }
    }
}
