using Covi.Features.Chat;
using Covi.Features.Debugging;
using Covi.Features.Menu;
using Covi.Features.Newsfeed;
using Covi.Features.Polls;
using Covi.Features.Rumours;
using Covi.Features.UserProfile;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Forms;

namespace Covi.Features.Main
{
    public class MainPage : TabbedPage
    {
        private readonly IContainerProvider _container;

        public MainPage(IContainerProvider container)
        {
            _container = container;
            AddTab<NewsfeedPage>();
            AddTab<UserProfilePage>();
            AddTab<RumoursTabbedPage>();
            AddTab<ChatTabbedPage>();
            AddTab<PollsPage>();
            AddTab<MenuPage>();
#if DEBUG
            AddTab<DeveloperToolsPage>();
#endif
            CurrentPageChanged += (sender, args) => OnTabShown();
        }

        private void AddTab<TPage>() where TPage : Page
        {
            var page = _container.Resolve<TPage>();
            ViewModelLocator.SetAutowireViewModel(page, true);
            Children.Add(new NavigationPage(page) { Title = page.Title, IconImageSource = page.IconImageSource });
        }

        private void OnTabShown()
        {
            if (CurrentPage is NavigationPage navigation && navigation.CurrentPage == navigation.RootPage)
            {
                (navigation.RootPage.BindingContext as INavigationAware)?.OnNavigatedTo(new NavigationParameters());
                (navigation.RootPage as ITabbedPageItemCustomHandler)?.HandleTabbedPageItemNavigation();
            }
        }
    }
}
