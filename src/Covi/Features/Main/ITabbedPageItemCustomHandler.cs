namespace Covi.Features.Main
{
    /// <summary>
    /// A tab page that does its own navigation when its tab is selected.
    /// </summary>
    public interface ITabbedPageItemCustomHandler
    {
        void HandleTabbedPageItemNavigation();
    }
}
