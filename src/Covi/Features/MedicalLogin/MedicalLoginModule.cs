/*
 * Registers the medical authentication service and its error handler with the Prism container;
 * initialization needs no further work.
 */
using Covi.Features.MedicalLogin.Services;
using Prism.Ioc;
using Prism.Modularity;

namespace Covi.Features.MedicalLogin
{
    public class MedicalLoginModule : IModule
    {
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<IMedicalAuthenticationService, MedicalAuthenticationService>();
            // Unlike the singleton above, the error handler gets a fresh instance on each resolve.
            containerRegistry.Register<IMedicalAuthenticationServiceErrorHandler, MedicalAuthenticationServiceErrorHandler>();
        }
    }
}
