/*
 * Loads one InfoContent from a fixed API path when Prism initializes the page and exposes its
 * fields for binding. A subclass passes the name of the public property that shows the text,
 * because Text itself is protected, and the base raises change events for that name once the
 * content arrives. On failure the page shows an InfoViewModel whose retry action runs the same
 * load again.
 */
using System;
using System.Threading.Tasks;
using Covi.Features.Components.InfoView;
using Covi.Features.Shared;
using Covi.Services.Http;
using Prism.Navigation;
using ReactiveUI;

namespace Covi.Features.AboutUs
{
    /// <summary>
    /// A page showing a title, a logo and an HTML text loaded from the platform API, with a retry on failure.
    /// </summary>
    public abstract class InfoPageViewModel : PageViewModelBase, IInitialize
    {
        private readonly PlatformClient _client;
        private readonly string _path;
        /// <summary>
        /// The name of the subclass property that wraps Text; without it the view would never learn
        /// that the text changed.
        /// </summary>
        private readonly string _textPropertyName;
        private readonly string _loadErrorText;
        private InfoContent _content;
        private InfoViewModel _infoViewModel;

        protected InfoPageViewModel(PlatformClient client, string path, string textPropertyName, string loadErrorText)
        {
            _client = client;
            _path = path;
            _textPropertyName = textPropertyName;
            _loadErrorText = loadErrorText;
        }

        public string Title => _content?.Title;

        public string LogoImageSource => _content?.LogoLink;

        /// <summary>
        /// Set together with InfoViewModel, because its setter raises change events for both
        /// properties.
        /// </summary>
        public bool HasError => InfoViewModel != null;

        public InfoViewModel InfoViewModel
        {
            get => _infoViewModel;
            private set
            {
                this.RaiseAndSetIfChanged(ref _infoViewModel, value);
                this.RaisePropertyChanged(nameof(HasError));
            }
        }

        protected string Text => _content?.Text;

        public void Initialize(INavigationParameters parameters)
        {
            // The task is discarded here; LoadAsync catches its own load failures and turns them
            // into the error view.
            _ = LoadAsync();
        }

        private async Task LoadAsync()
        {
            IsBusy = true;
            // Clears any earlier error so that a retry hides the error view while the request
            // runs.
            InfoViewModel = null;
            try
            {
                // _content is replaced only when the request succeeds, so a failed retry keeps
                // whatever content was shown before.
                _content = await _client.GetAsync<InfoContent>(_path);
                this.RaisePropertyChanged(nameof(Title));
                this.RaisePropertyChanged(nameof(LogoImageSource));
                this.RaisePropertyChanged(_textPropertyName);
            }
            catch (Exception e)
            {
                // A PlatformException's message is shown as it is, while any other failure, such
                // as a network error, gets the page's own error text.
                InfoViewModel = new InfoViewModel(e is PlatformException ? e.Message : _loadErrorText, () => _ = LoadAsync());
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
