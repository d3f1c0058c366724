/*
 * Code-behind for a XAML-compiled settings content view that holds no logic of its own.
 */
namespace Covi.Features.Settings.Components
{
  using Xamarin.Forms;
  using Xamarin.Forms.Xaml;

  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class NotificationsItemView : ContentView
  {
    public NotificationsItemView()
    {
      // Builds the controls declared in the paired XAML; without this call the view stays empty.
      InitializeComponent();
    }
  }
}
