using ReactiveUI;

namespace Covi.Features.Shared
{
    /// <summary>
    /// A view model shown as one component of a <see cref="ComponentsManagement.ComponentsHost"/> region.
    /// </summary>
    public abstract class ComponentViewModelBase : ReactiveObject
    {
    }
}
