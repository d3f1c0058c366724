namespace Covi.Services.Tracing
{
    /// <summary>
    /// The phone's Bluetooth radio, handed in by the platform through DependencyService.
    /// </summary>
    public interface IBluetoothService
    {
        void Restart();
    }
}
