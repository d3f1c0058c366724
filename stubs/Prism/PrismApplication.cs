// Stand-in for Prism's application base: builds the container, registers types and modules, then starts the app.
using System;
using System.Linq;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Xamarin.Forms;

namespace Prism
{
    public abstract class PrismApplication : Application
    {
        protected PrismApplication()
        {
            var container = new PrismContainer();
            container.RegisterInstance<IContainerProvider>(container);
            container.RegisterInstance<IContainerRegistry>(container);
            container.RegisterSingleton<INavigationService, PageNavigationService>();
            container.RegisterSingleton<IDialogService, DialogService>();
            container.RegisterForNavigation<NavigationPage>(PageNavigationService.NavigationPageName);
            RegisterTypes(container);

            var catalog = new ModuleCatalog();
            ConfigureModuleCatalog(catalog);
            var modules = catalog.Modules.Select(type => (IModule)Activator.CreateInstance(type)).ToList();
            foreach (var module in modules)
            {
                module.RegisterTypes(container);
            }

            container.Build();
            Container = container;
            NavigationService = container.Resolve<INavigationService>();
            foreach (var module in modules)
            {
                module.OnInitialized(container);
            }

            OnInitialized();
        }

        public IContainerProvider Container { get; }

        protected INavigationService NavigationService { get; }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected virtual void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
        }

        protected abstract void OnInitialized();
    }
}
