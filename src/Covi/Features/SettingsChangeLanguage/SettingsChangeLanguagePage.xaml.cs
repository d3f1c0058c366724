/*
 * Code-behind for a Xamarin.Forms page; its constructor only loads the XAML-defined layout.
 */
namespace Covi.Features.SettingsChangeLanguage
{
    using Xamarin.Forms;

    public partial class SettingsChangeLanguagePage : ContentPage
    {
        public SettingsChangeLanguagePage()
            => this.InitializeComponent();
    }
}
