/*
 * Code-behind for a XAML page whose constructor only loads the page's markup.
 */
namespace Covi.Features.AboutUs
{
    public partial class AboutUsPage
    {
        public AboutUsPage()
        {
            InitializeComponent();
        }
    }
}
