/*
 * A centred title and description built in code, each shown through its own bindable property.
 */
using Xamarin.Forms;

namespace Covi.Features.Components.CompletedView
{
    public class CompletedView : ContentView
    {
        /// <summary>
        /// These bindable properties let XAML set or bind both texts the same way as any built-in
        /// property.
        /// </summary>
        public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(nameof(TitleText), typeof(string), typeof(CompletedView));

        public static readonly BindableProperty DescriptionTextProperty = BindableProperty.Create(nameof(DescriptionText), typeof(string), typeof(CompletedView));

        public CompletedView()
        {
            var title = new Label { HorizontalTextAlignment = TextAlignment.Center };
            // A dynamic resource picks up a later change to the "TextHeadlineH2" style, which must
            // exist in the app's resources.
            title.SetDynamicResource(StyleProperty, "TextHeadlineH2");
            // Binding with this view as the source makes the label follow TitleText whatever
            // BindingContext the view has.
            title.SetBinding(Label.TextProperty, new Binding(nameof(TitleText), source: this));

            var description = new Label { HorizontalTextAlignment = TextAlignment.Center };
            description.SetDynamicResource(StyleProperty, "TextTitleRegular16");
            // Bound to DescriptionText with the view as source, just like the title label.
            description.SetBinding(Label.TextProperty, new Binding(nameof(DescriptionText), source: this));

            // Both labels stack 16 units apart inside a 24-unit padding and sit centred
            // vertically.
            Content = new StackLayout { Padding = new Thickness(24), Spacing = 16, VerticalOptions = LayoutOptions.Center, Children = { title, description } };
        }

        public string TitleText
        {
            get => (string)GetValue(TitleTextProperty);
            set => SetValue(TitleTextProperty, value);
        }

        public string DescriptionText
        {
            get => (string)GetValue(DescriptionTextProperty);
            set => SetValue(DescriptionTextProperty, value);
        }
    }
}
