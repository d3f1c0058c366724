/*
 * A composite text input: an Entry with a tappable "show"/"hide" label beside it and an error
 * label below, all driven by this control's own bindable properties. The constructor binds the
 * inner Entry and labels back to this control, so a page binds only to CoviEntry. Masking combines
 * the bound HidePassword flag with a local reveal flag flipped by tapping the label, and
 * UpdatePassword recomputes the mask and label text whenever either one changes.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Covi.Features.Components
{
    public class CoviEntry : ContentView
    {
        /// <summary>
        /// Two-way by default, so a page binding to Text receives what the user types without
        /// naming a binding mode.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(CoviEntry), null, BindingMode.TwoWay);

        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(CoviEntry));

        public static readonly BindableProperty ErrorTextProperty = BindableProperty.Create(nameof(ErrorText), typeof(string), typeof(CoviEntry));

        public static readonly BindableProperty HasAnErrorProperty = BindableProperty.Create(nameof(HasAnError), typeof(bool), typeof(CoviEntry), false);

        /// <summary>
        /// A change re-runs UpdatePassword, so the mask follows the binding at once and not only
        /// after a tap.
        /// </summary>
        public static readonly BindableProperty HidePasswordProperty = BindableProperty.Create(nameof(HidePassword), typeof(bool), typeof(CoviEntry), false, propertyChanged: (b, o, n) => ((CoviEntry)b).UpdatePassword());

        public static readonly BindableProperty ShowPasswordEyeProperty = BindableProperty.Create(nameof(ShowPasswordEye), typeof(bool), typeof(CoviEntry), false);

        public static readonly BindableProperty ReturnCommandProperty = BindableProperty.Create(nameof(ReturnCommand), typeof(ICommand), typeof(CoviEntry));

        public static readonly BindableProperty ReturnTypeProperty = BindableProperty.Create(nameof(ReturnType), typeof(ReturnType), typeof(CoviEntry), ReturnType.Default);

        private readonly Entry _entry;
        private readonly Label _eye;
        /// <summary>
        /// Local reveal state flipped by tapping the eye label; it only affects masking while
        /// HidePassword is true.
        /// </summary>
        private bool _passwordShown;

        public CoviEntry()
        {
            _entry = new Entry { HorizontalOptions = LayoutOptions.FillAndExpand };
            // Bound two-way with this control as source, so edits in the inner Entry flow up to
            // Text and from there to the page's binding.
            _entry.SetBinding(Entry.TextProperty, new Binding(nameof(Text), BindingMode.TwoWay, source: this));
            _entry.SetBinding(Entry.PlaceholderProperty, new Binding(nameof(Placeholder), source: this));
            _entry.SetBinding(Entry.ReturnCommandProperty, new Binding(nameof(ReturnCommand), source: this));
            _entry.SetBinding(Entry.ReturnTypeProperty, new Binding(nameof(ReturnType), source: this));

            _eye = new Label { Text = "show", VerticalOptions = LayoutOptions.Center };
            // Visibility follows ShowPasswordEye alone, independent of HidePassword.
            _eye.SetBinding(IsVisibleProperty, new Binding(nameof(ShowPasswordEye), source: this));
            _eye.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(TogglePassword) });

            var error = new Label();
            // The style is looked up by resource key and follows that resource if it changes.
            error.SetDynamicResource(StyleProperty, "TextValidationError");
            error.SetBinding(Label.TextProperty, new Binding(nameof(ErrorText), source: this));
            // Shown by HasAnError alone, so ErrorText can be set while the label stays hidden.
            error.SetBinding(IsVisibleProperty, new Binding(nameof(HasAnError), source: this));

            Content = new StackLayout
            {
                Spacing = 4,
                Children =
                {
                    new StackLayout { Orientation = StackOrientation.Horizontal, Children = { _entry, _eye } },
                    error
                }
            };
            // Sets the initial mask and label text, since the change callback does not run for
            // HidePassword's default of false.
            UpdatePassword();
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public string ErrorText
        {
            get => (string)GetValue(ErrorTextProperty);
            set => SetValue(ErrorTextProperty, value);
        }

        public bool HasAnError
        {
            get => (bool)GetValue(HasAnErrorProperty);
            set => SetValue(HasAnErrorProperty, value);
        }

        public bool HidePassword
        {
            get => (bool)GetValue(HidePasswordProperty);
            set => SetValue(HidePasswordProperty, value);
        }

        public bool ShowPasswordEye
        {
            get => (bool)GetValue(ShowPasswordEyeProperty);
            set => SetValue(ShowPasswordEyeProperty, value);
        }

        public ICommand ReturnCommand
        {
            get => (ICommand)GetValue(ReturnCommandProperty);
            set => SetValue(ReturnCommandProperty, value);
        }

        public ReturnType ReturnType
        {
            get => (ReturnType)GetValue(ReturnTypeProperty);
            set => SetValue(ReturnTypeProperty, value);
        }

        /// <summary>
        /// Flips the local reveal state: with HidePassword true, the first tap unmasks and shows
        /// "hide", and the second masks again.
        /// </summary>
        private void TogglePassword()
        {
            _passwordShown = !_passwordShown;
            UpdatePassword();
        }

        private void UpdatePassword()
        {
            // Masked only when hiding is requested and the user has not revealed it; with
            // HidePassword false the text is plain whatever the taps.
            _entry.IsPassword = HidePassword && !_passwordShown;
            _eye.Text = _entry.IsPassword ? "show" : "hide";
        }
    }
}
