using Xamarin.Forms;

namespace Covi.Features.Filters.Dialogs
{
    public class FilterOptionDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate MultiSelectTemplate { get; set; }

        public DataTemplate SingleSelectTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var isMultiSelect = item?.GetType().GetProperty("IsMultiSelect")?.GetValue(item) as bool?;
            return isMultiSelect == true ? MultiSelectTemplate : SingleSelectTemplate;
        }
    }
}
