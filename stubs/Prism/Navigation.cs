// Stand-in for Prism's page navigation: named pages built by the container, pushed or set as MainPage, view models told.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Common;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public interface INavigationParameters : IParameters
    {
    }

    public class NavigationParameters : ParametersBase, INavigationParameters
    {
    }

    public interface INavigationResult
    {
        bool Success { get; }

        Exception Exception { get; }
    }

    public interface INavigationService
    {
        Task<INavigationResult> NavigateAsync(string name);

        Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters);

        Task<INavigationResult> GoBackAsync();

        Task<INavigationResult> GoBackAsync(INavigationParameters parameters);

        Task<INavigationResult> GoBackToRootAsync();
    }

    public interface INavigationAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);

        void OnNavigatedTo(INavigationParameters parameters);
    }

    public interface IInitialize
    {
        void Initialize(INavigationParameters parameters);
    }

    public interface INavigationPageOptions
    {
        bool ClearNavigationStackOnNavigation { get; }
    }

    internal sealed class NavigationResult : INavigationResult
    {
        public NavigationResult(bool success, Exception exception)
        {
            Success = success;
            Exception = exception;
        }

        public bool Success { get; }

        public Exception Exception { get; }
    }

    internal sealed class PageNavigationService : INavigationService
    {
        internal const string NavigationPageName = "NavigationPage";

        private readonly PrismContainer _container;

        public PageNavigationService(IContainerProvider container)
        {
            _container = (PrismContainer)container;
        }

        public Task<INavigationResult> NavigateAsync(string name) => NavigateAsync(name, null);

        public Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters) =>
            Run(() => Navigate(name, parameters ?? new NavigationParameters()));

        public Task<INavigationResult> GoBackAsync() => GoBackAsync(null);

        public Task<INavigationResult> GoBackAsync(INavigationParameters parameters) =>
            Run(() => GoBack(parameters ?? new NavigationParameters()));

        public Task<INavigationResult> GoBackToRootAsync() => Run(GoBackToRoot);

        private static Task<INavigationResult> Run(Func<Task<bool>> work) =>
            Device.IsInvokeRequired ? Device.InvokeOnMainThreadAsync(() => Guard(work)) : Guard(work);

        private static async Task<INavigationResult> Guard(Func<Task<bool>> work)
        {
            try
            {
                return new NavigationResult(await work(), null);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"Navigation failed: {e}");
                return new NavigationResult(false, e);
            }
        }

        private async Task<bool> Navigate(string name, INavigationParameters parameters)
        {
            var segments = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (segments.Length == 0)
            {
                throw new ArgumentException($"No page named in '{name}'.");
            }

            var app = Application.Current;
            var from = Targets(Displayed()).ToList();
            if (name.StartsWith("/", StringComparison.Ordinal) || app.MainPage == null)
            {
                var page = await Build(segments, parameters);
                while (app.MainPage?.Navigation.ModalStack.Count > 0)
                {
                    await app.MainPage.Navigation.PopModalAsync(false);
                }

                app.MainPage = page;
            }
            else
            {
                var navigationPage = CurrentNavigationPage();
                if (navigationPage == null)
                {
                    await app.MainPage.Navigation.PushModalAsync(await Build(segments, parameters));
                }
                else
                {
                    foreach (var segment in segments.Skip(segments[0] == NavigationPageName ? 1 : 0))
                    {
                        var page = Create(segment, parameters);
                        await navigationPage.PushAsync(page);
                        if ((page as INavigationPageOptions ?? page.BindingContext as INavigationPageOptions)?.ClearNavigationStackOnNavigation == true)
                        {
                            foreach (var earlier in navigationPage.Navigation.NavigationStack.Where(p => p != page).ToList())
                            {
                                navigationPage.Navigation.RemovePage(earlier);
                            }
                        }
                    }
                }
            }

            Notify(from, parameters);
            return true;
        }

        private async Task<bool> GoBack(INavigationParameters parameters)
        {
            var main = Application.Current.MainPage;
            if (main == null)
            {
                return false;
            }

            var from = Targets(Displayed()).ToList();
            var modal = main.Navigation.ModalStack.LastOrDefault();
            if (modal is DialogHostPage dialog)
            {
                return await dialog.CloseAsync(null);
            }

            if (modal != null)
            {
                await main.Navigation.PopModalAsync();
            }
            else
            {
                var navigationPage = CurrentNavigationPage();
                if (navigationPage == null || navigationPage.Navigation.NavigationStack.Count < 2)
                {
                    return false;
                }

                await navigationPage.PopAsync();
            }

            Notify(from, parameters);
            return true;
        }

        private async Task<bool> GoBackToRoot()
        {
            var navigationPage = CurrentNavigationPage();
            if (navigationPage == null)
            {
                return false;
            }

            var from = Targets(Displayed()).ToList();
            await navigationPage.PopToRootAsync();
            Notify(from, new NavigationParameters());
            return true;
        }

        private async Task<Page> Build(IList<string> segments, INavigationParameters parameters)
        {
            var page = Create(segments[0], parameters);
            if (segments.Count > 1)
            {
                if (!(page is NavigationPage navigationPage))
                {
                    throw new NotSupportedException($"Only a NavigationPage may hold further pages: '{string.Join("/", segments)}'.");
                }

                foreach (var segment in segments.Skip(1))
                {
                    await navigationPage.PushAsync(Create(segment, parameters));
                }
            }

            return page;
        }

        private Page Create(string name, INavigationParameters parameters)
        {
            if (!_container.Pages.TryGetValue(name, out var type))
            {
                throw new KeyNotFoundException($"No page registered for navigation as '{name}'.");
            }

            var page = (Page)_container.Resolve(type);
            Autowire(page, null);
            foreach (var target in Targets(page))
            {
                (target as IInitialize)?.Initialize(parameters);
            }

            return page;
        }

        private static void Autowire(Page page, object inheritedContext)
        {
            if ((page.BindingContext == null || page.BindingContext == inheritedContext) && ViewModelLocator.GetAutowireViewModel(page) != false)
            {
                ViewModelLocator.Autowire(page);
            }

            var children = page is MultiPage<Page> multiPage ? multiPage.Children
                : page is NavigationPage navigationPage ? navigationPage.Navigation.NavigationStack
                : (IEnumerable<Page>)Array.Empty<Page>();
            foreach (var child in children)
            {
                Autowire(child, page.BindingContext);
            }
        }

        private static void Notify(List<object> from, INavigationParameters parameters)
        {
            var to = Targets(Displayed()).ToList();
            foreach (var target in from.Except(to).OfType<INavigationAware>())
            {
                target.OnNavigatedFrom(parameters);
            }

            foreach (var target in to.Except(from).OfType<INavigationAware>())
            {
                target.OnNavigatedTo(parameters);
            }
        }

        private static IEnumerable<object> Targets(Page page)
        {
            var seen = new HashSet<object>();
            for (var current = page; current != null; current = (current as NavigationPage)?.CurrentPage ?? (current as MultiPage<Page>)?.CurrentPage)
            {
                if (seen.Add(current))
                {
                    yield return current;
                }

                if (current.BindingContext != null && seen.Add(current.BindingContext))
                {
                    yield return current.BindingContext;
                }
            }
        }

        private static Page Displayed()
        {
            var main = Application.Current?.MainPage;
            return main?.Navigation.ModalStack.LastOrDefault() ?? main;
        }

        private static NavigationPage CurrentNavigationPage()
        {
            var main = Application.Current.MainPage;
            return main as NavigationPage ?? (main as TabbedPage)?.CurrentPage as NavigationPage;
        }
    }
}
