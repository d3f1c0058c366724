/*
 * Shows the list of things an account gives and, on confirmation, pushes the page named by the
 * NextPage navigation parameter. RestrictedViewModelBase supplies both the item texts and that
 * parameter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using Covi.Features.AccountFeaturesInformation.Flows;
using Covi.Features.Shared;
using Prism.Navigation;
using ReactiveUI;

namespace Covi.Features.AccountFeaturesInformation
{
    /// <summary>
    /// Lists what an account gives, then goes on to the flow's next page (CreateProfile or UserLogIn).
    /// </summary>
    public class AccountInformationViewModel : PageViewModelBase, IInitialize
    {
        public const string NextPageParameter = "NextPage";

        private string _nextPage;

        public AccountInformationViewModel(INavigationService navigationService)
        {
            // _nextPage is read when the command runs, so it depends on Initialize having stored
            // the parameter first.
            GoToNextStepCommand = ReactiveCommand.CreateFromTask(() => navigationService.NavigateAsync(_nextPage));
        }

        /// <summary>
        /// Built once for each view model, wrapping every shared text in its own row.
        /// </summary>
        public IReadOnlyList<InformationItem> InformationItemsList { get; } =
            RestrictedViewModelBase.InformationItems.Select(information => new InformationItem(information)).ToList();

        public ReactiveCommand<Unit, INavigationResult> GoToNextStepCommand { get; }

        public void Initialize(INavigationParameters parameters)
        {
            // The page name arrives as the NextPage parameter, either CreateProfilePage or
            // UserLogInPage.
            _nextPage = parameters.GetValue<string>(NextPageParameter);
        }
    }
}
