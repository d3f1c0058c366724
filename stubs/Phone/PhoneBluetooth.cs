// Stand-in for the phone: its Bluetooth radio, which the app restarts from its developer tools.
using System;
using Covi.Services.Tracing;

namespace Phone
{
    public sealed class PhoneBluetooth : IBluetoothService
    {
        public void Restart()
        {
            Console.WriteLine("[bluetooth] radio off");
            Console.WriteLine("[bluetooth] radio on");
        }
    }
}
