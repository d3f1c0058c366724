/*
 * One row in the language list: a culture name, a display name, a last-row flag and a checked
 * flag. Selecting the row hands it back to its owner, which sets the checked flags.
 */
using System;
using System.Reactive;
using ReactiveUI;

namespace Covi.Features.ChangeLanguage
{
    public class LanguageItemViewModel : ReactiveObject
    {
        private bool _isChecked;

        public LanguageItemViewModel(string name, string displayName, bool isLast, Action<LanguageItemViewModel> select)
        {
            Name = name;
            DisplayName = displayName;
            IsLast = isLast;
            // The row passes itself to the owner's callback, because only the owner can clear the
            // other rows.
            SelectCommand = ReactiveCommand.Create(() => select(this));
        }

        public string Name { get; }

        public string DisplayName { get; }

        public bool IsLast { get; }

        public bool IsChecked
        {
            get => _isChecked;
            set => this.RaiseAndSetIfChanged(ref _isChecked, value);
        }

        public ReactiveCommand<Unit, Unit> SelectCommand { get; }
    }
}
