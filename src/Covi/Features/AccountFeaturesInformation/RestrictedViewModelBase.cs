/*
 * Base for pages limited to accounts. A subclass sets ShowRestricted, and the two commands open
 * the account-information page, passing in NextPage the flow that follows it: creating a profile
 * or logging in. The same texts that this base defines fill that page's list.
 */
using System.Collections.Generic;
using System.Reactive;
using Covi.Features.AccountFeaturesInformation.Resources;
using Covi.Features.CreateProfile;
using Covi.Features.Shared;
using Covi.Features.UserLogIn;
using Prism.Navigation;
using ReactiveUI;

namespace Covi.Features.AccountFeaturesInformation
{
    /// <summary>
    /// A page restricted to registered accounts: anonymous users see what an account gives and start an account flow.
    /// </summary>
    public abstract class RestrictedViewModelBase : PageViewModelBase
    {
        /// <summary>
        /// The same embedded logo resource that each InformationItem row uses.
        /// </summary>
        public const string LogoImageSource = "resource://Covi.Features.AccountFeaturesInformation.Resources.Images.hb_logo.svg";

        /// <summary>
        /// Static and read once when the type is first used; AccountInformationViewModel turns each
        /// entry into one InformationItem row.
        /// </summary>
        public static readonly IReadOnlyList<string> InformationItems = new[]
        {
            Localization.AccountInfo_Item1_Text,
            Localization.AccountInfo_Item2_Text,
            Localization.AccountInfo_Item3_Text,
        };

        private bool _showRestricted;

        /// <summary>
        /// The commands differ only in the page named by NextPage, which
        /// AccountInformationViewModel reads and later navigates to.
        /// </summary>
        protected RestrictedViewModelBase(INavigationService navigationService)
        {
            CreateAccountCommand = ReactiveCommand.CreateFromTask(() => navigationService.NavigateAsync(nameof(AccountInformationPage),
                new NavigationParameters { { AccountInformationViewModel.NextPageParameter, nameof(CreateProfilePage) } }));
            LogInCommand = ReactiveCommand.CreateFromTask(() => navigationService.NavigateAsync(nameof(AccountInformationPage),
                new NavigationParameters { { AccountInformationViewModel.NextPageParameter, nameof(UserLogInPage) } }));
        }

        public ReactiveCommand<Unit, INavigationResult> CreateAccountCommand { get; }

        public ReactiveCommand<Unit, INavigationResult> LogInCommand { get; }

        /// <summary>
        /// Only subclasses can set it, so each restricted page decides for itself when to show the
        /// account prompt.
        /// </summary>
        public bool ShowRestricted
        {
            get => _showRestricted;
            protected set => this.RaiseAndSetIfChanged(ref _showRestricted, value);
        }
    }
}
