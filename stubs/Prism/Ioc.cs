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
        void Register<TFrom, TTo>() where TTo : TFrom;

        void Register<T>();

        void RegisterSingleton<TFrom, TTo>() where TTo : TFrom;

        void RegisterSingleton<T>();

        void RegisterServices(Action<IServiceCollection> configure);

        void RegisterForNavigation<TView>() where TView : Page;

        void RegisterForNavigation<TView, TViewModel>() where TView : Page;

        void RegisterDialog<TView, TViewModel>() where TView : View where TViewModel : IDialogAware;
    }

    public interface IContainerProvider
    {
        T Resolve<T>();
    }

    internal sealed class PrismContainer : IContainerRegistry, IContainerProvider
    {
        private readonly IServiceCollection _services = new ServiceCollection();
        private IServiceProvider _provider;

        internal static PrismContainer Current { get; private set; }

        internal Dictionary<string, Type> Pages { get; } = new Dictionary<string, Type>();

        internal Dictionary<string, (Type View, Type ViewModel)> Dialogs { get; } = new Dictionary<string, (Type View, Type ViewModel)>();

        public void Register<TFrom, TTo>() where TTo : TFrom => _services.AddTransient(typeof(TFrom), typeof(TTo));

        public void Register<T>() => _services.AddTransient(typeof(T));

        public void RegisterSingleton<TFrom, TTo>() where TTo : TFrom => _services.AddSingleton(typeof(TFrom), typeof(TTo));

        public void RegisterSingleton<T>() => _services.AddSingleton(typeof(T));

        public void RegisterServices(Action<IServiceCollection> configure) => configure(_services);

        public void RegisterForNavigation<TView>() where TView : Page
        {
            Register<TView>();
            Pages[typeof(TView).Name] = typeof(TView);
        }

        public void RegisterForNavigation<TView, TViewModel>() where TView : Page
        {
            RegisterForNavigation<TView>();
            ViewModelLocator.Register<TView, TViewModel>();
        }

        public void RegisterDialog<TView, TViewModel>() where TView : View where TViewModel : IDialogAware
        {
            // Unlike Prism, this stub does not register the pair in the container, so the dialog
            // service builds both through the fallback in Resolve.
            Dialogs[typeof(TView).Name] = (typeof(TView), typeof(TViewModel));
        }

        public object Resolve(Type type) => _provider.GetService(type) ?? ActivatorUtilities.CreateInstance(_provider, type);

        public T Resolve<T>() => (T)Resolve(typeof(T));

        internal void Build()
        {
            _provider = _services.BuildServiceProvider();
            Current = this;
        }
    }
}
