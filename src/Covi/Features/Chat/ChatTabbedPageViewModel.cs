using System.Reactive;
using Prism.Navigation;
using ReactiveUI;

namespace Covi.Features.Chat
{
    /// <summary>
    /// The Chat tab's root: opens the chat page each time the tab is shown.
    /// </summary>
    public class ChatTabbedPageViewModel : ReactiveObject
    {
        public ChatTabbedPageViewModel(INavigationService navigationService)
        {
            NavigateToChat = ReactiveCommand.CreateFromTask(() => navigationService.NavigateAsync(nameof(ChatPage)));
        }

        public ReactiveCommand<Unit, INavigationResult> NavigateToChat { get; }
    }
}
