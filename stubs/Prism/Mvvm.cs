// Stand-in for Prism's view model location: finds a view's view model by mapping or naming convention and resolves it.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Prism.Ioc;
using Xamarin.Forms;

namespace Prism.Mvvm
{
    public static class ViewModelLocator
    {
        public static readonly BindableProperty AutowireViewModelProperty =
            BindableProperty.CreateAttached("AutowireViewModel", typeof(bool?), typeof(ViewModelLocator), null, propertyChanged: OnAutowireViewModelChanged);

        public static bool? GetAutowireViewModel(BindableObject view) => (bool?)view.GetValue(AutowireViewModelProperty);

        public static void SetAutowireViewModel(BindableObject view, bool? value) => view.SetValue(AutowireViewModelProperty, value);

        internal static void Autowire(BindableObject view)
        {
            var viewModelType = ViewModelLocationProvider.FindViewModelType(view.GetType());
            if (viewModelType != null)
            {
                view.BindingContext = PrismContainer.Current.Resolve(viewModelType);
            }
        }

        private static void OnAutowireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if ((bool?)newValue == true)
            {
                Autowire(bindable);
            }
        }
    }

    public static class ViewModelLocationProvider
    {
        private static readonly Dictionary<Type, Type> _mappings = new Dictionary<Type, Type>();

        public static void Register<TView, TViewModel>()
        {
            lock (_mappings)
            {
                _mappings[typeof(TView)] = typeof(TViewModel);
            }
        }

        internal static Type FindViewModelType(Type viewType)
        {
            lock (_mappings)
            {
                if (_mappings.TryGetValue(viewType, out var mapped))
                {
                    return mapped;
                }
            }

            var ns = viewType.Namespace ?? string.Empty;
            var namespaces = new List<string> { ns };
            foreach (Match match in Regex.Matches(ns, @"\.Components\.[^.]+"))
            {
                namespaces.Add(ns.Substring(0, match.Index) + ".ViewModels" + ns.Substring(match.Index + match.Length));
            }

            var names = new List<string> { viewType.Name + "ViewModel" };
            if (viewType.Name.EndsWith("View", StringComparison.Ordinal))
            {
                names.Add(viewType.Name + "Model");
            }

            foreach (var candidateNamespace in namespaces)
            {
                foreach (var name in names)
                {
                    var type = viewType.Assembly.GetType(candidateNamespace.Length == 0 ? name : candidateNamespace + "." + name);
                    if (type != null)
                    {
                        return type;
                    }
                }
            }

            return null;
        }
    }
}
