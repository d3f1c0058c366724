/*
 * Shows a health status's advice and, when a link exists, a command that opens that link through
 * the platform launcher.
 */
using System.Reactive;
using Covi.Features.Shared;
using ReactiveUI;
using Xamarin.Essentials;

namespace Covi.Features.UserProfile.Components.HealthStatusAdvice
{
    public class HealthStatusAdviceViewModel : ComponentViewModelBase
    {
        public HealthStatusAdviceViewModel(HealthStatus status)
        {
            Description = status.Advice;
            // A null or empty link leaves HasMoreInfo false.
            HasMoreInfo = !string.IsNullOrEmpty(status.MoreInfoLink);
            MoreInfoCommand = ReactiveCommand.CreateFromTask(() => Launcher.OpenAsync(status.MoreInfoLink));
        }

        public string Description { get; }

        public bool HasMoreInfo { get; }

        public ReactiveCommand<Unit, Unit> MoreInfoCommand { get; }
    }
}
