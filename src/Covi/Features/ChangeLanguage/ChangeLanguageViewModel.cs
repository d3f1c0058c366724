/*
 * The first-launch language page: it hosts the language list and resets navigation to the welcome
 * flow once a language is confirmed.
 */
using Covi.Features.ChangeLanguage.Components;
using Covi.Features.Welcome;
using Prism.Navigation;
using ReactiveUI;

namespace Covi.Features.ChangeLanguage
{
    public class ChangeLanguageViewModel : ReactiveObject
    {
        public ChangeLanguageViewModel(LanguageService languageService, INavigationService navigationService)
        {
            // The absolute path replaces the language page with a NavigationPage holding
            // WelcomePage.
            SelectLanguageViewModel = new SelectLanguageViewModel(
                languageService,
                () => navigationService.NavigateAsync("/NavigationPage/" + nameof(WelcomePage)));
        }

        public SelectLanguageViewModel SelectLanguageViewModel { get; }

        /// <summary>
        /// Reads the component's flag directly.
        /// </summary>
        public bool IsBusy => SelectLanguageViewModel.IsBusy;
    }
}
