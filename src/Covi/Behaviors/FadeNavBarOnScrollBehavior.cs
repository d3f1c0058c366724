/*
 * Fades in the bar of the nearest enclosing NavigationPage as the attached ScrollView scrolls,
 * moving from fully transparent at the top to FadeColor once the scroll offset reaches Treshold.
 */
using System;
using Xamarin.Forms;

namespace Covi.Behaviors
{
    public class FadeNavBarOnScrollBehavior : Behavior<ScrollView>
    {
        public Color FadeColor { get; set; }

        public double Treshold { get; set; }

        protected override void OnAttachedTo(ScrollView bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.Scrolled += OnScrolled;
        }

        protected override void OnDetachingFrom(ScrollView bindable)
        {
            bindable.Scrolled -= OnScrolled;
            base.OnDetachingFrom(bindable);
        }

        private void OnScrolled(object sender, ScrolledEventArgs e)
        {
            // The search starts at the ScrollView's parent and is repeated on every scroll event;
            // the bar is left unchanged when no NavigationPage is found.
            var element = ((Element)sender).Parent;
            while (element != null && !(element is NavigationPage))
            {
                element = element.Parent;
            }

            if (element is NavigationPage navigationPage)
            {
                // With Treshold 200 and ScrollY 50 the alpha is 0.25; overscroll below zero clamps
                // to 0, and a Treshold of zero or less always gives the full colour.
                var alpha = Treshold > 0 ? Math.Max(0, Math.Min(1, e.ScrollY / Treshold)) : 1;
                navigationPage.BarBackgroundColor = FadeColor.MultiplyAlpha(alpha);
            }
        }
    }
}
