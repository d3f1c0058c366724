/*
 * A settings row whose command pushes the change-language page onto the current navigation stack.
 */
using System.Reactive;
using Covi.Features.SettingsChangeLanguage;
using Covi.Features.Shared;
using Prism.Navigation;
using ReactiveUI;

namespace Covi.Features.Settings.Components
{
    public class LanguageSettingsItemViewModel : ComponentViewModelBase
    {
        public LanguageSettingsItemViewModel(INavigationService navigationService)
        {
            // The lambda only awaits the navigation, so the command yields Unit rather than the
            // navigation result.
            SettingsLanguageCommand = ReactiveCommand.CreateFromTask(async () => { await navigationService.NavigateAsync(nameof(SettingsChangeLanguagePage)); });
        }

        public ReactiveCommand<Unit, Unit> SettingsLanguageCommand { get; }
    }
}
