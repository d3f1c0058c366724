using System.Collections.Generic;
using Covi.Features.AboutUs;
using Covi.Features.ApplyCode;
using Covi.Features.Medical;
using Covi.Features.Menu.Resources;
using Covi.Features.PrivacyPolicy;
using Covi.Features.Settings;
using Covi.Features.UserDeleteAccount;
using MediatR;
using Prism.Navigation;

namespace Covi.Features.Menu
{
    public class MenuViewModel
    {
        private const string ArrowIcon = "resource://Covi.Features.Menu.Resources.Images.arrow.svg";

        public MenuViewModel(INavigationService navigationService, IMediator mediator)
        {
            Items = new[]
            {
                new MenuItemViewModel(Localization.Menu_Medical_Text, () => mediator.Send(new NavigateToMedicalFlowAction()), ArrowIcon),
                new MenuItemViewModel(Localization.Menu_ApplyCode_Text, () => navigationService.NavigateAsync(nameof(ApplyCodePage)), ArrowIcon),
                new MenuItemViewModel(Localization.Menu_Settings_Text, () => navigationService.NavigateAsync(nameof(SettingsPage)), ArrowIcon),
                new MenuItemViewModel(Localization.Menu_AboutUs_Text, () => navigationService.NavigateAsync(nameof(AboutUsPage))),
                new MenuItemViewModel(Localization.Menu_PrivacyPolicy_Text, () => navigationService.NavigateAsync(nameof(PrivacyPolicyPage))),
                new MenuItemViewModel(Localization.Menu_DeleteAccount_Text, () => navigationService.NavigateAsync(nameof(DeleteAccountPage))),
            };
        }

        public IReadOnlyList<MenuItemViewModel> Items { get; }
    }
}
