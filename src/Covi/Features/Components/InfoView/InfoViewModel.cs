/*
 * Fixed view model for an information component: its text, an optional image name, and a retry
 * command that runs the supplied action.
 */
using System;
using System.Reactive;
using Covi.Features.Shared;
using ReactiveUI;

namespace Covi.Features.Components.InfoView
{
    /// <summary>
    /// An information state, such as a load failure, with an optional retry.
    /// </summary>
    public class InfoViewModel : ComponentViewModelBase
    {
        public InfoViewModel(string informationText, Action retry = null, string imageSourceName = null)
        {
            InformationText = informationText;
            ImageSourceName = imageSourceName;
            // Retry is offered only when an action was given; the command is still created and
            // does nothing for a null action.
            IsRetryAvailable = retry != null;
            RetryCommand = ReactiveCommand.Create(() => retry?.Invoke());
        }

        public string ImageSourceName { get; }

        public string InformationText { get; }

        public bool IsRetryAvailable { get; }

        public ReactiveCommand<Unit, Unit> RetryCommand { get; }
    }
}
