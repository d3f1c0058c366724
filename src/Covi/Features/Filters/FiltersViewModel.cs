using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Covi.Features.Filters.Actions;
using Covi.Features.Newsfeed;
using Covi.Features.Shared;
using MediatR;
using Prism.Navigation;
using Prism.Services.Dialogs;
using ReactiveUI;
using Unit = System.Reactive.Unit;

namespace Covi.Features.Filters
{
    public class FiltersViewModel : PageViewModelBase, IInitialize
    {
        private readonly NewsService _newsService;
        private readonly IDialogService _dialogService;
        private readonly IMediator _mediator;
        private IList<FilterDescriptionViewModel> _filters = new List<FilterDescriptionViewModel>();

        public FiltersViewModel(NewsService newsService, IDialogService dialogService, IMediator mediator)
        {
            _newsService = newsService;
            _dialogService = dialogService;
            _mediator = mediator;
            ResetToDefaultsFiltersCommand = ReactiveCommand.Create(() =>
            {
                foreach (var filter in Filters)
                {
                    filter.ResetToDefaults();
                }
            });
            SaveFiltersCommand = ReactiveCommand.CreateFromTask(SaveFiltersAsync);
        }

        public IList<FilterDescriptionViewModel> Filters
        {
            get => _filters;
            private set => this.RaiseAndSetIfChanged(ref _filters, value);
        }

        public ReactiveCommand<Unit, Unit> ResetToDefaultsFiltersCommand { get; }

        public ReactiveCommand<Unit, Unit> SaveFiltersCommand { get; }

        public void Initialize(INavigationParameters parameters)
        {
            _ = LoadAsync();
        }

        private async Task LoadAsync()
        {
            IsBusy = true;
            try
            {
                var filters = await _newsService.GetFiltersAsync();
                var chosen = _newsService.GetChosenFilters();
                Filters = filters.Select((filter, index) => new FilterDescriptionViewModel(
                    filter,
                    chosen.TryGetValue(filter.Id, out var ids) ? ids : filter.Options.Where(o => o.IsDefault).Select(o => o.Id),
                    index == filters.Count - 1,
                    _dialogService)).ToList();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"Loading the filters failed: {e.Message}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task SaveFiltersAsync()
        {
            var chosen = _newsService.GetChosenFilters();
            foreach (var filter in Filters)
            {
                chosen[filter.Filter.Id] = filter.SelectedOptionIds;
            }

            _newsService.SaveChosenFilters(chosen);
            await _mediator.Send(new NavigateToNewsfeedAction());
        }
    }
}
