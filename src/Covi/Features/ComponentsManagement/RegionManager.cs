using System.Collections.ObjectModel;
using Covi.Features.Shared;

namespace Covi.Features.ComponentsManagement
{
    /// <summary>
    /// The components of one region, in the order they are shown.
    /// </summary>
    public class RegionManager
    {
        public ObservableCollection<ComponentViewModelBase> Components { get; } = new ObservableCollection<ComponentViewModelBase>();

        public void SetComponents(params ComponentViewModelBase[] components)
        {
            Components.Clear();
            foreach (var component in components)
            {
                Components.Add(component);
            }
        }
    }
}
