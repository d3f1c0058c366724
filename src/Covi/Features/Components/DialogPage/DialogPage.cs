/*
 * Base for dialog views that supply an overlay and a content view; once the view gets a parent,
 * the overlay is made fully opaque.
 */
using Xamarin.Forms;

namespace Covi.Features.Components.DialogPage
{
    public abstract class DialogPage : ContentView
    {
        public abstract View OverlayView { get; }

        public abstract View DialogContentView { get; }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (Parent != null && OverlayView != null)
            {
                OverlayView.Opacity = 1;
            }
        }
    }
}
