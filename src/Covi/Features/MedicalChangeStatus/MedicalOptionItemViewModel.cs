using ReactiveUI;

namespace Covi.Features.MedicalChangeStatus
{
    public class MedicalOptionItemViewModel : ReactiveObject
    {
        private bool _isSelected;

        public MedicalOptionItemViewModel(string id, string optionText)
        {
            Id = id;
            OptionText = optionText;
        }

        public string Id { get; }

        public string OptionText { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => this.RaiseAndSetIfChanged(ref _isSelected, value);
        }
    }
}
