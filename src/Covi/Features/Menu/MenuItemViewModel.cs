using System;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;

namespace Covi.Features.Menu
{
    public class MenuItemViewModel
    {
        public MenuItemViewModel(string title, Func<Task> navigate, string iconSource = null)
        {
            Title = title;
            IconSource = iconSource;
            NavigateCommand = ReactiveCommand.CreateFromTask(navigate);
        }

        public string Title { get; }

        public string IconSource { get; }

        public bool HasIcon => IconSource != null;

        public ReactiveCommand<Unit, Unit> NavigateCommand { get; }
    }
}
