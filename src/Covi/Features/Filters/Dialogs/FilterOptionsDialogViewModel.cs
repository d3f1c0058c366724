/*
 * Dialog state for editing one filter's options. OnDialogOpened builds one option view model per
 * filter option from the FilterDescriptionViewModel passed under FilterKey, and in single-select
 * filters checking one option unchecks the rest through a callback. Closing returns either empty
 * parameters or the checked ids under SelectedOptionIdsKey.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using Prism.Services.Dialogs;
using ReactiveUI;

namespace Covi.Features.Filters.Dialogs
{
    public class FilterOptionsDialogViewModel : ReactiveObject, IDialogAware
    {
        public const string FilterKey = "Filter";
        public const string SelectedOptionIdsKey = "SelectedOptionIds";

        private string _filterName;
        private IList<FilterOptionViewModel> _filterOptions = new List<FilterOptionViewModel>();

        public FilterOptionsDialogViewModel()
        {
            // Cancel closes with empty parameters, so the opener finds no ids and keeps its
            // selection.
            CloseDialogCommand = ReactiveCommand.Create(() => RequestClose?.Invoke(new DialogParameters()));
            ReturnToDefaultValuesCommand = ReactiveCommand.Create(() =>
            {
                foreach (var option in FilterOptions)
                {
                    // Resets each check to its option's default without closing; nothing is
                    // returned until save.
                    option.IsChecked = option.Option.IsDefault;
                }
            });
            // Ids come in option order, as a List<string> that the opener reads back by that type.
            SaveAndCloseDialogCommand = ReactiveCommand.Create(() => RequestClose?.Invoke(new DialogParameters
            {
                { SelectedOptionIdsKey, FilterOptions.Where(o => o.IsChecked).Select(o => o.Option.Id).ToList() }
            }));
        }

        public event Action<IDialogParameters> RequestClose;

        public string FilterName
        {
            get => _filterName;
            private set => this.RaiseAndSetIfChanged(ref _filterName, value);
        }

        public IList<FilterOptionViewModel> FilterOptions
        {
            get => _filterOptions;
            private set => this.RaiseAndSetIfChanged(ref _filterOptions, value);
        }

        public ReactiveCommand<Unit, Unit> CloseDialogCommand { get; }

        public ReactiveCommand<Unit, Unit> ReturnToDefaultValuesCommand { get; }

        public ReactiveCommand<Unit, Unit> SaveAndCloseDialogCommand { get; }

        public bool CanCloseDialog() => true;

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            var description = parameters.GetValue<FilterDescriptionViewModel>(FilterKey);
            var options = description.Filter.Options;
            FilterName = description.DisplayName;
            // Options already in the selection start checked; with three options only index 2 is
            // marked last, and each option gets OnOptionChecked to enforce single selection.
            FilterOptions = options.Select((option, index) => new FilterOptionViewModel(
                option,
                description.SelectedOptionIds.Contains(option.Id),
                description.Filter.MultiSelect,
                index == options.Count - 1,
                OnOptionChecked)).ToList();
        }

        private void OnOptionChecked(FilterOptionViewModel checkedOption)
        {
            // Multi-select filters let any number of options stay checked.
            if (checkedOption.IsMultiSelect)
            {
                return;
            }

            // Clears every other option, leaving only the one that reported the change.
            foreach (var option in FilterOptions.Where(o => o != checkedOption))
            {
                option.IsChecked = false;
            }
        }
    }
}
