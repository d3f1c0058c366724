// Stand-in for Prism's page navigation: named pages built by the container, pushed or set as MainPage, view models told.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Common;
using Prism.Ioc;
using Prism.Mvvm;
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
    }

    public interface INavigationService
    {
        Task<INavigationResult> NavigateAsync(string name);

        Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters);

        Task<INavigationResult> GoBackAsync();

        Task<INavigationResult> GoBackAsync(INavigationParameters parameters);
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
    }

    internal sealed class PageNavigationService : INavigationService
    {
        private readonly PrismContainer _container;

        public PageNavigationService(PrismContainer container)
        {
            _container = container;
        }

        public Task<INavigationResult> NavigateAsync(string name) => NavigateAsync(name, new NavigationParameters());

        public Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters) => Run(() => Navigate(name, parameters));

        public Task<INavigationResult> GoBackAsync() => GoBackAsync(new NavigationParameters());

        public Task<INavigationResult> GoBackAsync(INavigationParameters parameters) => Run(() => GoBack(parameters));

        private static Task<INavigationResult> Run(Func<Task> work) =>
            Device.IsInvokeRequired ? Device.InvokeOnMainThreadAsync(() => Guard(work)) : Guard(work);

        private static async Task<INavigationResult> Guard(Func<Task> work)
        {
            try
            {
                await work();
            }
            catch (Exception e)
            {
                // Failures are only written to the error stream and the result is always empty,
                // while Prism's result reports Success and carries the Exception.
                Console.Error.WriteLine($"Navigation failed: {e}");
            }

            return new NavigationResult();
        }

        private async Task Navigate(string name, INavigationParameters parameters)
        {
            // Each segment is used as a page name as it stands, while Prism also splits off a
            // query string after a name and adds its values to the parameters.
            var segments = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            var app = Application.Current;
            var from = Targets(Displayed()).ToList();
            if (name.StartsWith("/", StringComparison.Ordinal))
            {
                var page = Create(segments[0], parameters);
                foreach (var segment in segments.Skip(1))
                {
                    await ((NavigationPage)page).PushAsync(Create(segment, parameters));
                }

                while (app.MainPage?.Navigation.ModalStack.Count > 0)
                {
                    await app.MainPage.Navigation.PopModalAsync(false);
                }

                app.MainPage = page;
            }
            else
            {
                var navigationPage = CurrentNavigationPage();
                var page = Create(name, parameters);
                await navigationPage.PushAsync(page);
                if ((page as INavigationPageOptions)?.ClearNavigationStackOnNavigation == true)
                {
                    foreach (var earlier in navigationPage.Navigation.NavigationStack.Where(p => p != page).ToList())
                    {
                        navigationPage.Navigation.RemovePage(earlier);
                    }
                }
            }

            Notify(from, parameters);
        }

        private async Task GoBack(INavigationParameters parameters)
        {
            var from = Targets(Displayed()).ToList();
            // This always pops the current navigation page, even when a modal page is shown, while
            // Prism's GoBackAsync pops the modal page in that case.
            await CurrentNavigationPage().PopAsync();
            Notify(from, parameters);
        }

        private Page Create(string name, INavigationParameters parameters)
        {
            var page = (Page)_container.Resolve(_container.Pages[name]);
            if (page.BindingContext == null)
            {
                ViewModelLocator.Autowire(page);
            }

            foreach (var target in Targets(page))
            {
                (target as IInitialize)?.Initialize(parameters);
            }

            return page;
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
            var main = Application.Current.MainPage;
            return main?.Navigation.ModalStack.LastOrDefault() ?? main;
        }

        private static NavigationPage CurrentNavigationPage()
        {
            var main = Application.Current.MainPage;
            return main as NavigationPage ?? (main as TabbedPage)?.CurrentPage as NavigationPage;
        }
    }
}
