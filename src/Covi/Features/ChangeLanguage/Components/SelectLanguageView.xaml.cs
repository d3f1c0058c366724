/*
 * Code-behind for a reusable view whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.ChangeLanguage.Components
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SelectLanguageView : ContentView
	{
		public SelectLanguageView()
		{
			// Builds the view's content from its compiled XAML markup.
			InitializeComponent();
		}
	}
}
