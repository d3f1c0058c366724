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
        private static readonly Dictionary<Type, Type> _mappings = new Dictionary<Type, Type>();

        public static void SetAutowireViewModel(BindableObject view, bool? value)
        {
            if (value == true)
            {
                Autowire(view);
            }
        }

        internal static void Register<TView, TViewModel>()
        {
            lock (_mappings)
            {
                _mappings[typeof(TView)] = typeof(TViewModel);
            }
        }

        internal static void Autowire(BindableObject view)
        {
            var viewModelType = FindViewModelType(view.GetType());
            if (viewModelType != null)
            {
                view.BindingContext = PrismContainer.Current.Resolve(viewModelType);
            }
        }

        private static Type FindViewModelType(Type viewType)
        {
            lock (_mappings)
            {
                if (_mappings.TryGetValue(viewType, out var mapped))
                {
                    return mapped;
                }
            }

            // Unlike Prism's default, which maps ".Views." to ".ViewModels.", this only rewrites a
            // ".Components.<segment>" part and always appends "Model".
            var ns = Regex.Replace(viewType.Namespace, @"\.Components\.[^.]+", ".ViewModels");
            return viewType.Assembly.GetType(ns + "." + viewType.Name + "Model");
        }
    }
}
