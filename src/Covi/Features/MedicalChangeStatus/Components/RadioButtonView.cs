using Xamarin.Forms;

namespace Covi.Features.MedicalChangeStatus.Components
{
    public class RadioButtonView : ContentView
    {
        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(RadioButtonView), false, BindingMode.TwoWay);

        public RadioButtonView()
        {
            var radio = new RadioButton();
            radio.SetBinding(RadioButton.IsCheckedProperty, new Binding(nameof(IsSelected), BindingMode.TwoWay, source: this));
            Content = radio;
        }

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }
    }
}
