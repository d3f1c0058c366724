/*
 * Xamarin.Forms page whose visual content is defined in its XAML counterpart.
 */
using Xamarin.Forms;

namespace Covi.Features.NewsArticle
{
    public partial class NewsArticlePage : ContentPage
    {
        public NewsArticlePage()
        {
            // Loads the XAML layout into this page's controls.
            InitializeComponent();
        }
    }
}
