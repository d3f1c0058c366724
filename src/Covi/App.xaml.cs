/*
 * Sets up the app's Prism container and picks the first page. Prism calls RegisterTypes and
 * ConfigureModuleCatalog before OnInitialized, so every service, page, dialog, region component
 * and MediatR handler registered there can be resolved once startup navigation begins. The
 * services registered as singletons, such as LanguageService, AccountStorage and PlatformClient,
 * are one shared instance for every view model that takes them. OnInitialized then installs the
 * app-wide ReactiveUI exception handler, applies the saved language and chooses between the
 * language page, the main page and the welcome page.
 */
using System;
using System.Reactive;
using Covi.Features.AboutUs;
using Covi.Features.AccountFeaturesInformation;
using Covi.Features.ApplyCode;
using Covi.Features.ChangeLanguage;
using Covi.Features.Chat;
using Covi.Features.Components.BusyIndicator;
using Covi.Features.Components.InfoView;
using Covi.Features.ComponentsManagement;
using Covi.Features.CreateProfile;
using Covi.Features.Debugging;
using Covi.Features.ExpiredToken;
using Covi.Features.Filters;
using Covi.Features.Filters.Actions;
using Covi.Features.Filters.Dialogs;
using Covi.Features.ForceUpdate;
using Covi.Features.Main;
using Covi.Features.Maintenance;
using Covi.Features.Medical;
using Covi.Features.MedicalChangeStatus;
using Covi.Features.MedicalLogin;
using Covi.Features.MedicalLogin.Components.LogIn;
using Covi.Features.Menu;
using Covi.Features.Menu.Actions;
using Covi.Features.NewsArticle;
using Covi.Features.Newsfeed;
using Covi.Features.Newsfeed.Components.News;
using Covi.Features.Polls;
using Covi.Features.PrivacyPolicy;
using Covi.Features.Rumours;
using Covi.Features.Settings;
using Covi.Features.Settings.Components;
using Covi.Features.SettingsChangeLanguage;
using Covi.Features.UserDeleteAccount;
using Covi.Features.UserLogIn;
using Covi.Features.UserProfile;
using Covi.Features.UserProfile.Components.BluetoothReminder;
using Covi.Features.UserProfile.Components.EncryptionStatus;
using Covi.Features.UserProfile.Components.HealthStatusAdvice;
using Covi.Features.UserProfile.Components.UserStatusCard;
using Covi.Features.Welcome;
using Covi.Resources;
using Covi.Services;
using Covi.Services.Http;
using Covi.Services.Tracing;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using Prism;
using Prism.Ioc;
using Prism.Modularity;
using ReactiveUI;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : PrismApplication
    {
        /// <summary>
        /// Being async void, this hands control back to Prism at its first await, and the startup
        /// navigation completes afterwards with no caller awaiting it.
        /// </summary>
        protected override async void OnInitialized()
        {
            // Loads the resources declared in App.xaml before any page is created, so pages that
            // look up those resources find them.
            InitializeComponent();

            // A command's failure that no view model handles reaches the user as an alert, unless the call
            // was ended by a page that tells the user already (expired session, update, maintenance).
            RxApp.DefaultExceptionHandler = Observer.Create<Exception>(e =>
            {
                // GetBaseException returns the innermost exception, so a cancellation wrapped in
                // other exceptions is also kept silent; TaskCanceledException derives from
                // OperationCanceledException and is skipped too.
                if (!(e.GetBaseException() is OperationCanceledException))
                {
                    // The handler can run on a background thread, and DisplayAlert must run on the
                    // UI thread; the alert has no title and shows the exception's message as it
                    // is.
                    Device.BeginInvokeOnMainThread(() => MainPage.DisplayAlert(null, e.Message, Localization.Common_Ok_Text));
                }
            });

            // This is the singleton that the language pages also receive, so the language applied
            // here is the one they see.
            var languages = Container.Resolve<LanguageService>();
            // False means no language has been saved yet, as on a first launch; the account check
            // is then skipped entirely, and the language page goes on to the welcome page once a
            // language is confirmed.
            if (!languages.ApplySavedLanguage())
            {
                // The leading slash makes the navigation absolute, so the language page replaces
                // the whole stack and Back cannot return past it.
                await NavigationService.NavigateAsync("/" + nameof(ChangeLanguagePage));
                return;
            }

            // A stored account opens MainPage as the root; with no account, WelcomePage is shown
            // inside a NavigationPage, so later pages in that flow are pushed onto a stack.
            await NavigationService.NavigateAsync(await Container.Resolve<AccountStorage>().GetAsync() != null
                ? "/" + nameof(MainPage)
                : "/NavigationPage/" + nameof(WelcomePage));
        }

        /// <summary>
        /// RegisterSingleton gives every resolve the same instance, while Register and
        /// RegisterForNavigation build a new instance on each resolve.
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<LanguageService>();
            containerRegistry.RegisterSingleton<AccountStorage>();
            containerRegistry.RegisterSingleton<PlatformClient>();
            containerRegistry.RegisterSingleton<AccountService>();
            containerRegistry.RegisterSingleton<MedicalCodeService>();
            // These two view models are registered as plain types so they can be resolved
            // directly, outside navigation.
            containerRegistry.Register<MedicalChangeStatusViewModel>();
            containerRegistry.Register<MedicalLoginViewModel>();
            containerRegistry.RegisterSingleton<NewsService>();
            containerRegistry.RegisterSingleton<ContactTracingStorage>();
            // Registrations inside this block go through a
            // Microsoft.Extensions.DependencyInjection service collection, which is the form
            // MediatR's Mediator resolves its handlers from.
            containerRegistry.RegisterServices(services =>
            {
                services.AddTransient<IMediator, Mediator>();
                // Each argument is a handler Type; RegisterHandler files it under the interfaces
                // it implements so that the mediator can find it by request type.
                RegisterHandler(services, FiltersTriggers.Navigation.In.NavigateToFiltersActionHandler);
                RegisterHandler(services, FiltersTriggers.Navigation.Out.NavigateToNewsfeed);
                RegisterHandler(services, MenuTriggers.Navigation.Out.NavigateToMedical);
            });

            // Pairs each component view model with the view that displays it, so a component can
            // be shown just by supplying its view model.
            ComponentsHost.RegisterComponent<InfoViewModel, InfoComponentView>();
            ComponentsHost.RegisterComponent<BusyIndicatorViewModel, BusyIndicatorComponentView>();
            ComponentsHost.RegisterComponent<UserStatusCardViewModel, UserStatusCardView>();
            ComponentsHost.RegisterComponent<HealthStatusAdviceViewModel, HealthStatusAdviceView>();
            ComponentsHost.RegisterComponent<BluetoothReminderViewModel, BluetoothReminderView>();
            ComponentsHost.RegisterComponent<EncryptionStatusViewModel, EncryptionStatusView>();
            ComponentsHost.RegisterComponent<NotificationsItemViewModel, NotificationsItemView>();
            ComponentsHost.RegisterComponent<LanguageSettingsItemViewModel, LanguageSettingsItemView>();
            ComponentsHost.RegisterComponent<NewsFilterViewModel, NewsFilter>();
            ComponentsHost.RegisterComponent<NewsArticleItemViewModel, NewsCard>();

            // Prism keys each page by its type name, which is why the rest of the app navigates
            // with nameof(...) strings; MainPage is registered without a view model type.
            containerRegistry.RegisterForNavigation<MainPage>();
            containerRegistry.RegisterForNavigation<ChangeLanguagePage, ChangeLanguageViewModel>();
            containerRegistry.RegisterForNavigation<WelcomePage, WelcomePageViewModel>();
            containerRegistry.RegisterForNavigation<CreateProfilePage, CreateProfileViewModel>();
            containerRegistry.RegisterForNavigation<UserLogInPage, UserLogInViewModel>();
            containerRegistry.RegisterForNavigation<AccountInformationPage, AccountInformationViewModel>();
            containerRegistry.RegisterForNavigation<NewsfeedPage, NewsfeedViewModel>();
            containerRegistry.RegisterForNavigation<NewsArticlePage, NewsArticleViewModel>();
            containerRegistry.RegisterForNavigation<FiltersPage, FiltersViewModel>();
            // Dialogs are shown through Prism's dialog service, not through page navigation.
            containerRegistry.RegisterDialog<FilterOptionsDialog, FilterOptionsDialogViewModel>();
            containerRegistry.RegisterForNavigation<UserProfilePage, UserProfileViewModel>();
            containerRegistry.RegisterForNavigation<RumoursTabbedPage, RumoursTabbedPageViewModel>();
            containerRegistry.RegisterForNavigation<RumoursPage, RumoursViewModel>();
            containerRegistry.RegisterForNavigation<ChatTabbedPage, ChatTabbedPageViewModel>();
            containerRegistry.RegisterForNavigation<ChatPage, ChatViewModel>();
            containerRegistry.RegisterForNavigation<PollsPage, PollsViewModel>();
            containerRegistry.RegisterForNavigation<MenuPage, MenuViewModel>();
            containerRegistry.RegisterForNavigation<MedicalPage, MedicalViewModel>();
            containerRegistry.RegisterForNavigation<ApplyCodePage, ApplyCodeViewModel>();
            containerRegistry.RegisterForNavigation<SettingsPage, SettingsViewModel>();
            containerRegistry.RegisterForNavigation<SettingsChangeLanguagePage, SettingsChangeLanguageViewModel>();
            containerRegistry.RegisterForNavigation<AboutUsPage, AboutUsViewModel>();
            containerRegistry.RegisterForNavigation<PrivacyPolicyPage, PrivacyPolicyViewModel>();
            containerRegistry.RegisterForNavigation<DeleteAccountPage, DeleteAccountViewModel>();
            containerRegistry.RegisterForNavigation<ExpiredTokenPage, ExpiredTokenViewModel>();
            containerRegistry.RegisterForNavigation<ForceUpdatePage, ForceUpdateViewModel>();
            containerRegistry.RegisterForNavigation<MaintenancePage, MaintenanceViewModel>();
            containerRegistry.RegisterForNavigation<DeveloperToolsPage, DeveloperToolsViewModel>();
        }

        /// <summary>
        /// Modules added here use Prism's default initialization mode, so they are set up while the
        /// application starts.
        /// </summary>
        protected override void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
            moduleCatalog.AddModule<MedicalLoginModule>();
        }

        /// <summary>
        /// Registers handlerType transiently under every interface it implements; a type that
        /// implements both IRequestHandler&lt;A&gt; and INotificationHandler&lt;B&gt; gets two
        /// registrations, and each resolve builds a new instance.
        /// </summary>
        private static void RegisterHandler(IServiceCollection services, Type handlerType)
        {
            foreach (var handlerInterface in handlerType.GetInterfaces())
            {
                services.AddTransient(handlerInterface, handlerType);
            }
        }
    }
}
