using System;
using Xamarin.Forms;

namespace Covi.Features.MedicalChangeStatus.Components
{
    public class DatePickerView : ContentView
    {
        public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(nameof(SelectedDate), typeof(DateTime), typeof(DatePickerView), DateTime.Today, BindingMode.TwoWay);

        public DatePickerView()
        {
            var picker = new DatePicker();
            picker.SetBinding(DatePicker.DateProperty, new Binding(nameof(SelectedDate), BindingMode.TwoWay, source: this));
            Content = picker;
        }

        public DateTime SelectedDate
        {
            get => (DateTime)GetValue(SelectedDateProperty);
            set => SetValue(SelectedDateProperty, value);
        }
    }
}
