using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Covi.Features.MedicalChangeStatus.Resources;
using Covi.Features.Shared;
using Covi.Services.Http;
using ReactiveUI;

namespace Covi.Features.MedicalChangeStatus
{
    public class MedicalChangeStatusViewModel : PageViewModelBase
    {
        private readonly MedicalCodeService _codeService;
        private IReadOnlyList<MedicalOptionItemViewModel> _statusesList = new List<MedicalOptionItemViewModel>();
        private DateTime _statusChangeDate = DateTime.Today;
        private string _errorMessage;
        private IssuedCode _issuedCode;

        public MedicalChangeStatusViewModel(MedicalCodeService codeService)
        {
            _codeService = codeService;
            InitStatusCommand = ReactiveCommand.CreateFromTask(InitStatusAsync);
        }

        public IReadOnlyList<MedicalOptionItemViewModel> StatusesList
        {
            get => _statusesList;
            private set => this.RaiseAndSetIfChanged(ref _statusesList, value);
        }

        public DateTime StatusChangeDate
        {
            get => _statusChangeDate;
            set
            {
                this.RaiseAndSetIfChanged(ref _statusChangeDate, value);
                this.RaisePropertyChanged(nameof(StatusChangeDateDisplayValue));
            }
        }

        public string StatusChangeDateDisplayValue => StatusChangeDate.ToString("D");

        public string ErrorMessage
        {
            get => _errorMessage;
            private set
            {
                this.RaiseAndSetIfChanged(ref _errorMessage, value);
                this.RaisePropertyChanged(nameof(HasError));
            }
        }

        public bool HasError => !string.IsNullOrEmpty(ErrorMessage);

        public IssuedCode IssuedCode
        {
            get => _issuedCode;
            private set => this.RaiseAndSetIfChanged(ref _issuedCode, value);
        }

        public ReactiveCommand<Unit, Unit> InitStatusCommand { get; }

        public async Task LoadAsync()
        {
            IsBusy = true;
            try
            {
                var items = (await _codeService.GetStatusesAsync()).Select(s => new MedicalOptionItemViewModel(s.Id, s.Name)).ToList();
                foreach (var item in items)
                {
                    item.WhenAnyValue(x => x.IsSelected).Where(selected => selected).Subscribe(_ =>
                    {
                        foreach (var other in items.Where(other => other != item))
                        {
                            other.IsSelected = false;
                        }
                    });
                }

                StatusesList = items;
                ErrorMessage = null;
            }
            catch (Exception e) when (e is PlatformException || e is HttpRequestException)
            {
                ErrorMessage = e.Message;
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task InitStatusAsync()
        {
            var selected = StatusesList.FirstOrDefault(item => item.IsSelected);
            ErrorMessage = selected == null ? Localization.Medical_NoStatusSelected_Text : null;
            if (selected == null)
            {
                return;
            }

            IsBusy = true;
            try
            {
                IssuedCode = await _codeService.IssueCodeAsync(selected.Id, StatusChangeDate);
            }
            catch (Exception e) when (e is PlatformException || e is HttpRequestException)
            {
                ErrorMessage = e.Message;
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
