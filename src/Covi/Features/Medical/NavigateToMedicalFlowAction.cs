using MediatR;

namespace Covi.Features.Medical
{
    public class NavigateToMedicalFlowAction : IRequest
    {
    }
}
