/*
 * Renders a region's component view models as child views, using a static map from view model type
 * to view type that RegisterComponent fills. Setting RegionManager moves the collection-change
 * subscription from the old manager to the new one and rebuilds. Each later change to the
 * collection rebuilds all children from scratch.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Covi.Features.Shared;
using Xamarin.Forms;

namespace Covi.Features.ComponentsManagement
{
    /// <summary>
    /// Shows the components of a region, each by the view registered for its view model type.
    /// </summary>
    public class ComponentsHost : StackLayout
    {
        public static readonly BindableProperty RegionManagerProperty = BindableProperty.Create(nameof(RegionManager), typeof(RegionManager), typeof(ComponentsHost), null, propertyChanged: OnRegionManagerChanged);

        /// <summary>
        /// Shared by all hosts; a type must be registered before a component of that type is shown,
        /// or the lookup throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<Type, Type> Views = new Dictionary<Type, Type>();

        public RegionManager RegionManager
        {
            get => (RegionManager)GetValue(RegionManagerProperty);
            set => SetValue(RegionManagerProperty, value);
        }

        public static void RegisterComponent<TViewModel, TView>() where TViewModel : ComponentViewModelBase where TView : View
        {
            // Registering the same view model type again replaces its view type.
            Views[typeof(TViewModel)] = typeof(TView);
        }

        private static void OnRegionManagerChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var host = (ComponentsHost)bindable;
            if (oldValue is RegionManager oldRegion)
            {
                oldRegion.Components.CollectionChanged -= host.OnComponentsChanged;
            }

            if (newValue is RegionManager newRegion)
            {
                newRegion.Components.CollectionChanged += host.OnComponentsChanged;
            }

            // Rebuilds at once, so the children match the new manager, or are cleared when it is
            // null.
            host.OnComponentsChanged(null, null);
        }

        private void OnComponentsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Children.Clear();
            // Whatever the kind of change, every child is discarded and recreated; a null manager
            // yields no children.
            foreach (var component in RegionManager?.Components ?? new System.Collections.ObjectModel.ObservableCollection<ComponentViewModelBase>())
            {
                // The lookup uses the exact runtime type, so a subclass of a registered view model
                // is not found; the view type needs a public parameterless constructor.
                var view = (View)Activator.CreateInstance(Views[component.GetType()]);
                view.BindingContext = component;
                Children.Add(view);
            }
        }
    }
}
