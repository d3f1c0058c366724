/*
 * Backs the session-expired screen: its one command clears stored account data, then navigates
 * absolutely to the welcome page inside a new navigation page, replacing the stack.
 */
using System.Reactive;
using System.Threading.Tasks;
using Covi.Features.ExpiredToken.Resources;
using Covi.Features.Welcome;
using Covi.Services;
using Prism.Navigation;
using ReactiveUI;

namespace Covi.Features.ExpiredToken
{
    public class ExpiredTokenViewModel : ReactiveObject
    {
        public ExpiredTokenViewModel(INavigationService navigationService, AccountStorage accountStorage)
        {
            ButtonCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                // Clearing comes first, so the stored account is gone even if the navigation
                // fails.
                accountStorage.Clear();
                await navigationService.NavigateAsync("/NavigationPage/" + nameof(WelcomePage));
            });
        }

        public string Description => Localization.SessionExpired_Description_Text;

        public ReactiveCommand<Unit, Unit> ButtonCommand { get; }
    }
}
