using System;

namespace Covi.Services.Tracing
{
    /// <summary>
    /// A device met: the token it sent and when.
    /// </summary>
    public class Contact
    {
        public string Token { get; set; }

        public DateTime Timestamp { get; set; }
    }
}
