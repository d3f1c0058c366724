/*
 * Picks the multi-select template for options flagged multi-select, and the single-select template
 * for every other item, including items that are not option view models.
 */
using Xamarin.Forms;

namespace Covi.Features.Filters.Dialogs
{
    public class FilterOptionDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate MultiSelectTemplate { get; set; }

        public DataTemplate SingleSelectTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            return item is FilterOptionViewModel option && option.IsMultiSelect ? MultiSelectTemplate : SingleSelectTemplate;
        }
    }
}
