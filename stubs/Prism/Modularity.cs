// Stand-in for Prism's modules: a module registers its types and is told when the container is ready.
using System;
using System.Collections.Generic;
using Prism.Ioc;

namespace Prism.Modularity
{
    public interface IModule
    {
        void RegisterTypes(IContainerRegistry containerRegistry);

        void OnInitialized(IContainerProvider containerProvider);
    }

    public interface IModuleCatalog
    {
        void AddModule<T>() where T : IModule;
    }

    internal sealed class ModuleCatalog : IModuleCatalog
    {
        internal List<Type> Modules { get; } = new List<Type>();

        public void AddModule<T>() where T : IModule => Modules.Add(typeof(T));
    }
}
