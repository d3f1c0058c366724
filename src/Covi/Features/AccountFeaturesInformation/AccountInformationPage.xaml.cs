/*
 * Code-behind for a XAML content page that is compiled at build time and only loads its markup.
 */
using System.Reactive;
using System.Reactive.Disposables;
using ReactiveUI;
using Covi.Features.AccountFeaturesInformation.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.AccountFeaturesInformation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountInformationPage : ContentPage
    {
        public AccountInformationPage()
        {
            // Builds the controls declared in the XAML; without this call the page would show
            // nothing.
            InitializeComponent();
        }
    }
}
