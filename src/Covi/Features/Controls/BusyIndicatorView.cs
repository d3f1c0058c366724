/*
 * An overlay holding a centred activity indicator. IsActive starts and stops the spinner and shows
 * or hides the whole view with it, and FadeBackground switches between a translucent black
 * backdrop and none.
 */
using Xamarin.Forms;

namespace Covi.Features.Controls
{
    public class BusyIndicatorView : ContentView
    {
        public static readonly BindableProperty IsActiveProperty = BindableProperty.Create(nameof(IsActive), typeof(bool), typeof(BusyIndicatorView), false, propertyChanged: OnIsActiveChanged);

        public static readonly BindableProperty FadeBackgroundProperty = BindableProperty.Create(nameof(FadeBackground), typeof(bool), typeof(BusyIndicatorView), false, propertyChanged: OnFadeBackgroundChanged);

        private readonly ActivityIndicator _indicator;

        public BusyIndicatorView()
        {
            _indicator = new ActivityIndicator { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            Content = _indicator;
            // Hidden at start to match IsActive's default of false, for which the change callback
            // does not run.
            IsVisible = false;
        }

        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }

        public bool FadeBackground
        {
            get => (bool)GetValue(FadeBackgroundProperty);
            set => SetValue(FadeBackgroundProperty, value);
        }

        private static void OnIsActiveChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (BusyIndicatorView)bindable;
            // The spinner and the view's visibility both take the new value, so they never
            // disagree.
            view._indicator.IsRunning = (bool)newValue;
            view.IsVisible = (bool)newValue;
        }

        /// <summary>
        /// True gives black at 30% opacity, dimming whatever lies beneath; false gives a
        /// transparent background.
        /// </summary>
        private static void OnFadeBackgroundChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((BusyIndicatorView)bindable).BackgroundColor = (bool)newValue ? Color.FromRgba(0, 0, 0, 0.3) : Color.Transparent;
        }
    }
}
