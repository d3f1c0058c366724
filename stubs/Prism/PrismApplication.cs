// Stand-in for Prism's application base: builds the container, registers types and modules, then starts the app.
using System;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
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
            NavigationService = new PageNavigationService(container);
            container.RegisterServices(services => services
                .AddSingleton<IContainerProvider>(container)
                .AddSingleton(NavigationService)
                .AddSingleton<IDialogService>(new DialogService(container)));
            container.RegisterForNavigation<NavigationPage>();
            RegisterTypes(container);

            var catalog = new ModuleCatalog();
            ConfigureModuleCatalog(catalog);
            // Modules need a parameterless constructor here; Prism resolves them from the
            // container.
            var modules = catalog.Modules.Select(type => (IModule)Activator.CreateInstance(type)).ToList();
            foreach (var module in modules)
            {
                module.RegisterTypes(container);
            }

            container.Build();
            Container = container;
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
