// Stand-in for Prism's dialog service: a named view and its view model shown as a modal page until the view model asks to close.
using System;
using System.Linq;
using System.Threading.Tasks;
using Prism.Common;
using Prism.Ioc;
using Xamarin.Forms;

namespace Prism.Services.Dialogs
{
    public interface IDialogParameters : IParameters
    {
    }

    public class DialogParameters : ParametersBase, IDialogParameters
    {
    }

    public interface IDialogResult
    {
        IDialogParameters Parameters { get; }
    }

    public interface IDialogAware
    {
        event Action<IDialogParameters> RequestClose;

        bool CanCloseDialog();

        void OnDialogClosed();

        void OnDialogOpened(IDialogParameters parameters);
    }

    public interface IDialogService
    {
        void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback);
    }

    public static class DialogLayout
    {
        /// <summary>
        /// Prism reads these properties to size and place the dialog and to close it on a
        /// background tap; in this stub nothing reads them, so setting them has no effect.
        /// </summary>
        public static readonly BindableProperty RelativeHeightRequestProperty =
            BindableProperty.CreateAttached("RelativeHeightRequest", typeof(double?), typeof(DialogLayout), null);

        public static readonly BindableProperty CloseOnBackgroundTappedProperty =
            BindableProperty.CreateAttached("CloseOnBackgroundTapped", typeof(bool?), typeof(DialogLayout), null);

        public static readonly BindableProperty LayoutBoundsProperty =
            BindableProperty.CreateAttached("LayoutBounds", typeof(Rectangle), typeof(DialogLayout), null);

        public static double? GetRelativeHeightRequest(BindableObject view) => (double?)view.GetValue(RelativeHeightRequestProperty);

        public static bool? GetCloseOnBackgroundTapped(BindableObject view) => (bool?)view.GetValue(CloseOnBackgroundTappedProperty);

        public static Rectangle GetLayoutBounds(BindableObject view) => (Rectangle)view.GetValue(LayoutBoundsProperty);
    }

    internal sealed class DialogResult : IDialogResult
    {
        public DialogResult(IDialogParameters parameters)
        {
            Parameters = parameters;
        }

        public IDialogParameters Parameters { get; }
    }

    internal sealed class DialogService : IDialogService
    {
        private readonly PrismContainer _container;

        public DialogService(PrismContainer container)
        {
            _container = container;
        }

        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback) =>
            DialogHostPage.OnMainThread(() => ShowAsync(name, parameters, callback));

        private async Task ShowAsync(string name, IDialogParameters parameters, Action<IDialogResult> callback)
        {
            try
            {
                var types = _container.Dialogs[name];
                var view = (View)_container.Resolve(types.View);
                var viewModel = (IDialogAware)_container.Resolve(types.ViewModel);
                view.BindingContext = viewModel;
                var page = new DialogHostPage(view, viewModel, callback);
                viewModel.OnDialogOpened(parameters);
                // The dialog is pushed as a modal page, while Prism's own dialog service lays it
                // over the current page as a popup.
                await Application.Current.MainPage.Navigation.PushModalAsync(page);
            }
            catch (Exception e)
            {
                // A failure is only written to the error stream and the callback is never called,
                // while Prism calls the callback with a result that carries the exception.
                Console.Error.WriteLine($"Dialog '{name}' failed: {e}");
            }
        }
    }

    internal sealed class DialogHostPage : ContentPage
    {
        private readonly IDialogAware _viewModel;
        private readonly Action<IDialogResult> _callback;

        public DialogHostPage(View view, IDialogAware viewModel, Action<IDialogResult> callback)
        {
            Content = view;
            _viewModel = viewModel;
            _callback = callback;
            _viewModel.RequestClose += OnRequestClose;
        }

        internal static void OnMainThread(Func<Task> work)
        {
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(() => work());
            }
            else
            {
                work();
            }
        }

        protected override bool OnBackButtonPressed()
        {
            OnRequestClose(new DialogParameters());
            return true;
        }

        private void OnRequestClose(IDialogParameters parameters) => OnMainThread(() => CloseAsync(parameters));

        private async Task CloseAsync(IDialogParameters parameters)
        {
            try
            {
                if (!_viewModel.CanCloseDialog())
                {
                    return;
                }

                _viewModel.RequestClose -= OnRequestClose;
                var navigation = Application.Current.MainPage.Navigation;
                if (navigation.ModalStack.LastOrDefault() == this)
                {
                    await navigation.PopModalAsync();
                }

                _viewModel.OnDialogClosed();
                _callback(new DialogResult(parameters));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"Closing the dialog failed: {e}");
            }
        }
    }
}
