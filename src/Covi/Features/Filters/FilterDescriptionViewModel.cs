/*
 * One filter row: it holds the filter, its selected option ids and a display string of the
 * selected option names. Tapping opens the options dialog with this object as its parameter, and a
 * result carrying a non-null id list replaces the selection, which also refreshes the display
 * string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using Covi.Features.Filters.Dialogs;
using Covi.Features.Newsfeed;
using Prism.Services.Dialogs;
using ReactiveUI;

namespace Covi.Features.Filters
{
    public class FilterDescriptionViewModel : ReactiveObject
    {
        private List<string> _selectedOptionIds;

        public FilterDescriptionViewModel(ArticleFilter filter, IEnumerable<string> selectedOptionIds, bool isLast, IDialogService dialogService)
        {
            Filter = filter;
            // Copied into a new list, so later changes to the caller's sequence do not show here.
            _selectedOptionIds = selectedOptionIds.ToList();
            IsLast = isLast;
            FilterTappedCommand = ReactiveCommand.Create(() => dialogService.ShowDialog(
                nameof(FilterOptionsDialog),
                new DialogParameters { { FilterOptionsDialogViewModel.FilterKey, this } },
                result =>
                {
                    // A cancelled dialog returns no ids, so the selection stays as it was.
                    if (result.Parameters.TryGetValue<List<string>>(FilterOptionsDialogViewModel.SelectedOptionIdsKey, out var ids) && ids != null)
                    {
                        SelectedOptionIds = ids;
                    }
                }));
        }

        public ArticleFilter Filter { get; }

        public string DisplayName => Filter.Name;

        public bool IsLast { get; }

        public List<string> SelectedOptionIds
        {
            get => _selectedOptionIds;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedOptionIds, value);
                // SelectedDisplayValue is computed, so it needs its own notification after each
                // assignment.
                this.RaisePropertyChanged(nameof(SelectedDisplayValue));
            }
        }

        /// <summary>
        /// Names follow the filter's option order, not the selection order: with options A, B, C
        /// and ids for C and A selected, the result is "A, C".
        /// </summary>
        public string SelectedDisplayValue => string.Join(", ", Filter.Options.Where(o => SelectedOptionIds.Contains(o.Id)).Select(o => o.Name));

        public ReactiveCommand<Unit, Unit> FilterTappedCommand { get; }

        public void ResetToDefaults()
        {
            // Selects exactly the options flagged as default, through the setter so the display
            // string refreshes too.
            SelectedOptionIds = Filter.Options.Where(o => o.IsDefault).Select(o => o.Id).ToList();
        }
    }
}
