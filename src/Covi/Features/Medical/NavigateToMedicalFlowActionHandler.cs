using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Prism.Navigation;

namespace Covi.Features.Medical
{
    public class NavigateToMedicalFlowActionHandler : IRequestHandler<NavigateToMedicalFlowAction>
    {
        private readonly INavigationService _navigationService;

        public NavigateToMedicalFlowActionHandler(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public Task Handle(NavigateToMedicalFlowAction request, CancellationToken cancellationToken)
        {
            return _navigationService.NavigateAsync(nameof(MedicalPage));
        }
    }
}
