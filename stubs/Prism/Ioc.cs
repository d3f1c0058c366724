// Stand-in for Prism's container abstraction: registrations and resolution handed on to Microsoft.Extensions.DependencyInjection.
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using Xamarin.Forms;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom;

        IContainerRegistry Register<T>();

        IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom;

        IContainerRegistry RegisterSingleton<T>();

        IContainerRegistry RegisterInstance<T>(T instance);

        void RegisterServices(Action<IServiceCollection> configure);

        void RegisterForNavigation<TView>(string name = null) where TView : Page;

        void RegisterForNavigation<TView, TViewModel>(string name = null) where TView : Page;

        void RegisterDialog<TView, TViewModel>(string name = null) where TView : View where TViewModel : IDialogAware;
    }

    public interface IContainerProvider
    {
        object Resolve(Type type);

        T Resolve<T>();
    }

    internal sealed class PrismContainer : IContainerRegistry, IContainerProvider
    {
        private readonly IServiceCollection _services = new ServiceCollection();
        private IServiceProvider _provider;

        internal static PrismContainer Current { get; private set; }

        internal Dictionary<string, Type> Pages { get; } = new Dictionary<string, Type>();

        internal Dictionary<string, (Type View, Type ViewModel)> Dialogs { get; } = new Dictionary<string, (Type View, Type ViewModel)>();

        public IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom => Add(ServiceDescriptor.Transient(typeof(TFrom), typeof(TTo)));

        public IContainerRegistry Register<T>() => Add(ServiceDescriptor.Transient(typeof(T), typeof(T)));

        public IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom => Add(ServiceDescriptor.Singleton(typeof(TFrom), typeof(TTo)));

        public IContainerRegistry RegisterSingleton<T>() => Add(ServiceDescriptor.Singleton(typeof(T), typeof(T)));

        public IContainerRegistry RegisterInstance<T>(T instance) => Add(ServiceDescriptor.Singleton(typeof(T), instance));

        public void RegisterServices(Action<IServiceCollection> configure) => configure(_services);

        public void RegisterForNavigation<TView>(string name = null) where TView : Page
        {
            Register<TView>();
            Pages[name ?? typeof(TView).Name] = typeof(TView);
        }

        public void RegisterForNavigation<TView, TViewModel>(string name = null) where TView : Page
        {
            RegisterForNavigation<TView>(name);
            ViewModelLocationProvider.Register<TView, TViewModel>();
        }

        public void RegisterDialog<TView, TViewModel>(string name = null) where TView : View where TViewModel : IDialogAware
        {
            Dialogs[name ?? typeof(TView).Name] = (typeof(TView), typeof(TViewModel));
        }

        public object Resolve(Type type)
        {
            if (_provider == null)
            {
                throw new InvalidOperationException($"Cannot resolve {type} before the container is built.");
            }

            var service = _provider.GetService(type);
            if (service != null)
            {
                return service;
            }

            if (type.IsAbstract || type.IsInterface)
            {
                throw new InvalidOperationException($"No registration for {type}.");
            }

            return ActivatorUtilities.CreateInstance(_provider, type);
        }

        public T Resolve<T>() => (T)Resolve(typeof(T));

        internal void Build()
        {
            _provider = _services.BuildServiceProvider();
            Current = this;
        }

        private IContainerRegistry Add(ServiceDescriptor descriptor)
        {
            _services.Add(descriptor);
            return this;
        }
    }
}
