using Covi.Features.Menu.Resources;
using Xamarin.Forms;

namespace Covi.Features.Menu
{
    /// <summary>
    /// The menu tab: one MenuItem (with icon) or IconlessMenuItem per item of its view model.
    /// </summary>
    public class MenuPage : ContentPage
    {
        public MenuPage()
        {
            Title = Localization.Menu_Title_Text;
            SetDynamicResource(StyleProperty, "RootStandalonePageStyle");
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            var items = new StackLayout();
            foreach (var item in (BindingContext as MenuViewModel)?.Items ?? new MenuItemViewModel[0])
            {
                View view = item.HasIcon ? new Components.MenuItem() : (View)new Components.IconlessMenuItem();
                view.BindingContext = item;
                items.Children.Add(view);
            }

            Content = new ScrollView { Content = items };
        }
    }
}
