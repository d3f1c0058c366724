/*
 * Debug screen state over a ContactTracingStorage: it shows the device id, adds a contact by a
 * typed id, lists stored contacts on demand, clears storage, and restarts Bluetooth through a
 * platform service. The list is a snapshot refreshed only by the refresh and clear commands, so
 * adding a contact does not update it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using Covi.Services.Tracing;
using ReactiveUI;
using Xamarin.Forms;

namespace Covi.Features.Debugging
{
    public class DeveloperToolsViewModel : ReactiveObject
    {
        private string _contactDeviceId;
        private IReadOnlyList<TraceViewModel> _contactedDevices = new TraceViewModel[0];

        public DeveloperToolsViewModel(ContactTracingStorage storage)
        {
            DeviceId = storage.DeviceId;
            // The Bluetooth service is resolved each time the command runs, not at construction.
            RestartBluetoothCommand = ReactiveCommand.Create(() => DependencyService.Get<IBluetoothService>().Restart());
            AddContactDeviceCommand = ReactiveCommand.Create(() =>
            {
                // Blank or whitespace ids are ignored; a valid id is trimmed, stored, and the
                // input is cleared.
                if (!string.IsNullOrWhiteSpace(ContactDeviceId))
                {
                    storage.AddContact(ContactDeviceId.Trim());
                    ContactDeviceId = null;
                }
            });
            RefreshContactedDevicesCommand = ReactiveCommand.Create(() =>
            {
                ContactedDevices = storage.GetContacts().Select(contact => new TraceViewModel(contact)).ToList();
            });
            CleanContactedDevicesStorageCommand = ReactiveCommand.Create(() =>
            {
                storage.Clear();
                // Set to an empty array instead of re-reading storage.
                ContactedDevices = new TraceViewModel[0];
            });
        }

        public string DeviceId { get; set; }

        public string ContactDeviceId
        {
            get => _contactDeviceId;
            set => this.RaiseAndSetIfChanged(ref _contactDeviceId, value);
        }

        public IReadOnlyList<TraceViewModel> ContactedDevices
        {
            get => _contactedDevices;
            private set => this.RaiseAndSetIfChanged(ref _contactedDevices, value);
        }

        public ReactiveCommand<Unit, Unit> RestartBluetoothCommand { get; }

        public ReactiveCommand<Unit, Unit> AddContactDeviceCommand { get; }

        public ReactiveCommand<Unit, Unit> RefreshContactedDevicesCommand { get; }

        public ReactiveCommand<Unit, Unit> CleanContactedDevicesStorageCommand { get; }
    }
}
