/*
 * Code-behind whose constructor only builds this view from its XAML markup.
 */
using MenuItem = Xamarin.Forms.MenuItem;
#region

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace Covi.Features.UserProfile.Components.UserStatusCard
{
    public partial class UserStatusCardView
    {
        public UserStatusCardView()
        {
            // Without this call, the view would have none of its markup-defined controls.
            InitializeComponent();
        }
    }
}
