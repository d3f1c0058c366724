/*
 * Defines a Xamarin.Forms view, with XAML compiled at build time, that exposes a one-way bindable
 * list of medical option view models.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.MedicalChangeStatus.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RadioButtonListView : ContentView
    {
        /// <summary>
        /// The default is an empty sequence rather than null, so reading OptionsList before any
        /// binding still yields an enumerable.
        /// </summary>
        public static readonly BindableProperty OptionsListProperty = BindableProperty.Create(nameof(OptionsList), typeof(IEnumerable<MedicalOptionItemViewModel>), typeof(RadioButtonListView), Enumerable.Empty<MedicalOptionItemViewModel>(), BindingMode.OneWay);

        public IEnumerable<MedicalOptionItemViewModel> OptionsList
        {
            get => (IEnumerable<MedicalOptionItemViewModel>) GetValue(OptionsListProperty);
            set
            {
                // Assigning the current value returns early, skipping SetValue and the extra
                // change notification.
                if (Equals(OptionsList, value))
                {
                    return;
                }
                SetValue(OptionsListProperty, value);
                OnPropertyChanged();
            }
        }

        public RadioButtonListView()
        {
            // Loads the compiled XAML content for this view.
            InitializeComponent();
        }
    }
}
