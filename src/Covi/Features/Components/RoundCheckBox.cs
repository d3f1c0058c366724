/*
 * A round 20-unit indicator that shows a white tick on a green fill when ValidStatus is true, and
 * an empty grey-bordered circle otherwise.
 */
using Xamarin.Forms;

namespace Covi.Features.Components
{
    public class RoundCheckBox : ContentView
    {
        public static readonly BindableProperty ValidStatusProperty = BindableProperty.Create(nameof(ValidStatus), typeof(bool), typeof(RoundCheckBox), false, propertyChanged: (b, o, n) => ((RoundCheckBox)b).Update());

        private readonly Frame _circle;
        private readonly Label _tick;

        public RoundCheckBox()
        {
            _tick = new Label { Text = "✓", TextColor = Color.White, FontSize = 12, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            // CornerRadius 10 is half of the 20 width and height, which makes the frame a circle.
            _circle = new Frame { Content = _tick, Padding = 0, CornerRadius = 10, WidthRequest = 20, HeightRequest = 20, HasShadow = false, BorderColor = Color.Gray };
            Padding = new Thickness(0, 4, 8, 4);
            Content = _circle;
            // Sets the initial look, since the change callback does not run for ValidStatus's
            // default of false.
            Update();
        }

        public bool ValidStatus
        {
            get => (bool)GetValue(ValidStatusProperty);
            set => SetValue(ValidStatusProperty, value);
        }

        private void Update()
        {
            _tick.IsVisible = ValidStatus;
            _circle.BackgroundColor = ValidStatus ? Color.FromHex("#00BB45") : Color.Transparent;
        }
    }
}
