using System;

namespace Covi.Services.Http
{
    /// <summary>
    /// A refusal from the platform API, with the message it gave.
    /// </summary>
    public class PlatformException : Exception
    {
        public PlatformException(string message) : base(message)
        {
        }
    }
}
