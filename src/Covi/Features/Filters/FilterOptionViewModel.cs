using System;
using System.Reactive;
using Covi.Features.Newsfeed;
using ReactiveUI;

namespace Covi.Features.Filters
{
    public class FilterOptionViewModel : ReactiveObject
    {
        private readonly Action<FilterOptionViewModel> _checked;
        private bool _isChecked;

        public FilterOptionViewModel(ArticleFilterOption option, bool isChecked, bool isMultiSelect, bool isLast, Action<FilterOptionViewModel> onChecked)
        {
            Option = option;
            _isChecked = isChecked;
            IsMultiSelect = isMultiSelect;
            IsLast = isLast;
            _checked = onChecked;
            FilterTappedCommand = ReactiveCommand.Create(() => { IsChecked = !IsMultiSelect || !IsChecked; });
        }

        public ArticleFilterOption Option { get; }

        public string DisplayName => Option.Name;

        public bool IsMultiSelect { get; }

        public bool IsLast { get; }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                this.RaiseAndSetIfChanged(ref _isChecked, value);
                if (value)
                {
                    _checked(this);
                }
            }
        }

        public ReactiveCommand<Unit, Unit> FilterTappedCommand { get; }
    }
}
