/*
 * Builds a row for each provided language and checks exactly one of them: the saved language, the
 * device language or else the first row. Rows report taps through Select, which keeps a single row
 * checked, and ChangeLanguageCommand saves and applies the checked row's culture before calling
 * the caller's callback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive;
using ReactiveUI;

namespace Covi.Features.ChangeLanguage.Components
{
    /// <summary>
    /// The list of provided languages with one checked; Confirm saves and applies the checked one.
    /// </summary>
    public class SelectLanguageViewModel : ReactiveObject
    {
        private bool _isBusy;

        public SelectLanguageViewModel(LanguageService languageService, Action languageChanged)
        {
            var languages = languageService.ProvidedLanguages;
            // With nothing saved, a device culture of de-DE gives "de".
            var current = languageService.SavedLanguage ?? CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // Each row holds the culture name, its native name title-cased in the current culture
            // (so "español" becomes "Español"), and whether it is the last row.
            ProvidedLanguages = languages
                .Select((culture, index) => new LanguageItemViewModel(
                    culture.Name,
                    CultureInfo.CurrentCulture.TextInfo.ToTitleCase(culture.NativeName),
                    index == languages.Count - 1,
                    Select))
                .ToList();
            // Falls back to the first row when no row name equals the current language;
            // LanguageService always places "en" first, so the list is never empty.
            Select(ProvidedLanguages.FirstOrDefault(item => item.Name == current) ?? ProvidedLanguages[0]);

            ChangeLanguageCommand = ReactiveCommand.Create(() =>
            {
                // First always finds a row, because Select checks exactly one row from the list.
                languageService.SaveAndApply(ProvidedLanguages.First(item => item.IsChecked).Name);
                languageChanged();
            });
        }

        public IReadOnlyList<LanguageItemViewModel> ProvidedLanguages { get; }

        public bool IsBusy
        {
            get => _isBusy;
            set => this.RaiseAndSetIfChanged(ref _isBusy, value);
        }

        public ReactiveCommand<Unit, Unit> ChangeLanguageCommand { get; }

        /// <summary>
        /// Checks the selected row and clears every other row, keeping exactly one checked.
        /// </summary>
        private void Select(LanguageItemViewModel selected)
        {
            foreach (var item in ProvidedLanguages)
            {
                item.IsChecked = item == selected;
            }
        }
    }
}
