using ReactiveUI;

namespace Covi.Features.Shared
{
    /// <summary>
    /// A page's view model with the busy state its page shows while work runs.
    /// </summary>
    public abstract class PageViewModelBase : ReactiveObject
    {
        private bool _isBusy;

        public bool IsBusy
        {
            get => _isBusy;
            set => this.RaiseAndSetIfChanged(ref _isBusy, value);
        }
    }
}
