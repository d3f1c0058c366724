/*
 * Chat-tab page that runs its view model's chat navigation command whenever the tabbed page
 * reports this tab's navigation.
 */
using System;
using Covi.Features.Main;
using Xamarin.Forms.Xaml;

namespace Covi.Features.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatTabbedPage : ITabbedPageItemCustomHandler
    {
        public ChatTabbedPage()
        {
            InitializeComponent();
        }

        public void HandleTabbedPageItemNavigation()
        {
            // Without this view model as binding context, nothing happens.
            if (BindingContext is ChatTabbedPageViewModel vm)
            {
                // Subscribing starts the command's returned observable.
                vm.NavigateToChat.Execute().Subscribe();
            }
        }
    }
}
