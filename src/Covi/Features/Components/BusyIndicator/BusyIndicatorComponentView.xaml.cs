/*
 * Code-behind for a content view whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.Components.BusyIndicator
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BusyIndicatorComponentView : ContentView
	{
		public BusyIndicatorComponentView()
		{
			InitializeComponent();
		}
	}
}
