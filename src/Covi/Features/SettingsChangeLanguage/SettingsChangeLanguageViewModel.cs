using Covi.Features.ChangeLanguage;
using Covi.Features.ChangeLanguage.Components;
using Covi.Features.Main;
using Prism.Navigation;
using ReactiveUI;

namespace Covi.Features.SettingsChangeLanguage
{
    public class SettingsChangeLanguageViewModel : ReactiveObject
    {
        public SettingsChangeLanguageViewModel(LanguageService languageService, INavigationService navigationService)
        {
            // The pages show their texts as they are built, so the app re-opens its main page in the new language.
            SelectLanguageViewModel = new SelectLanguageViewModel(
                languageService,
                () => navigationService.NavigateAsync("/" + nameof(MainPage)));
        }

        public SelectLanguageViewModel SelectLanguageViewModel { get; }

        public bool IsBusy => SelectLanguageViewModel.IsBusy;
    }
}
