/*
 * Code-behind for a XAML page used as a tab item; on tab navigation it runs the bound view model's
 * rumours command.
 */
using System;
using System.Reactive;
using Covi.Features.Main;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.Rumours
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RumoursTabbedPage : ContentPage, ITabbedPageItemCustomHandler
    {
        public RumoursTabbedPage()
        {
            InitializeComponent();
        }

        public void HandleTabbedPageItemNavigation()
        {
            // Any other or null binding context makes the call a no-op.
            if (BindingContext is RumoursTabbedPageViewModel viewModel)
            {
                viewModel.NavigateToRumours.Execute(Unit.Default).Subscribe();
            }
        }
    }
}
