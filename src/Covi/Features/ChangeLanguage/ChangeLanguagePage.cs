using Xamarin.Forms;

namespace Covi.Features.ChangeLanguage
{
    public partial class ChangeLanguagePage : ContentPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeLanguagePage"/> class.
        /// </summary>
        public ChangeLanguagePage ()
        {
            // Loads the XAML layout, whose bindings assume a ChangeLanguageViewModel context.
            this.InitializeComponent ();
        }
    }
}
