/*
 * Code-behind for a XAML dialog page that hands its markup-named Overlay and DialogView elements
 * to the DialogPage base as overlay and content views.
 */
using Covi.Features.Components.DialogPage;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.Filters.Dialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterOptionsDialog : DialogPage
    {
        public FilterOptionsDialog()
        {
            // Assigns the XAML-named fields, so both overridden properties return null until this
            // has run.
            InitializeComponent();
        }

        public override View OverlayView
        {
            get => Overlay;
        }

        public override View DialogContentView
        {
            get => DialogView;
        }
    }
}
