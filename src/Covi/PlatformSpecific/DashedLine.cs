/*
 * A box view that carries dash settings as bindable properties: alpha with default 255, line width
 * with default 1 and spacing with default 2. It measures itself as a LineWidth square, whatever
 * the constraints.
 */
using Xamarin.Forms;

namespace Covi.PlatformSpecific
{
    public class DashedLine : BoxView
    {
        public static readonly BindableProperty AlphaProperty = BindableProperty.Create(nameof(Alpha), typeof(int), typeof(DashedLine), 255);

        public static readonly BindableProperty LineWidthProperty = BindableProperty.Create(nameof(LineWidth), typeof(double), typeof(DashedLine), 1d);

        public static readonly BindableProperty SpacingProperty = BindableProperty.Create(nameof(Spacing), typeof(double), typeof(DashedLine), 2d);

        public int Alpha
        {
            get => (int)GetValue(AlphaProperty);
            set => SetValue(AlphaProperty, value);
        }

        public double LineWidth
        {
            get => (double)GetValue(LineWidthProperty);
            set => SetValue(LineWidthProperty, value);
        }

        public double Spacing
        {
            get => (double)GetValue(SpacingProperty);
            set => SetValue(SpacingProperty, value);
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            // Both constraints are ignored. The request is LineWidth by LineWidth, for example 1
            // by 1 at the default.
            return new SizeRequest(new Size(LineWidth, LineWidth));
        }
    }
}
