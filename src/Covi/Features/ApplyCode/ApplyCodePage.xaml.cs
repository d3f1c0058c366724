/*
 * Code-behind for a Xamarin.Forms page whose layout is XAML compiled at build time.
 */
using Xamarin.Forms;

using Xamarin.Forms.Xaml;



namespace Covi.Features.ApplyCode

{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class ApplyCodePage : ContentPage

    {

        public ApplyCodePage()

        {

            // Builds the controls declared in XAML; they exist only after this call.
            InitializeComponent();

        }

    }

}
