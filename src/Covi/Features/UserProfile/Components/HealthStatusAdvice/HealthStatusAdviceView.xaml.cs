/*
 * Resizes the hosting ViewCell after the description label's text changes, so the row can fit the
 * new text.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.UserProfile.Components.HealthStatusAdvice
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HealthStatusAdviceView
    {
        public HealthStatusAdviceView()
        {
            InitializeComponent();
            descriptionLabel.PropertyChanged += DescriptionLabel_PropertyChanged;
        }

        void DescriptionLabel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (string.Equals(e.PropertyName, "Text"))
            {
                if (this.Parent is ViewCell viewCell)
                {
                    // Makes the cell re-measure itself; otherwise the row could keep the height it
                    // had before the text was set.
                    viewCell.ForceUpdateSize();
                    // Unsubscribing here means only the first text change seen inside a ViewCell
                    // resizes it. Changes made while the view has no ViewCell parent leave the
                    // handler attached.
                    descriptionLabel.PropertyChanged -= DescriptionLabel_PropertyChanged;
                }
            }
        }
    }
}
