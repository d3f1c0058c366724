using System.Collections.Generic;

namespace Covi.Services
{
    /// <summary>
    /// The signed-in account as the platform API answers it and the app stores it.
    /// </summary>
    public class Account
    {
        public string Token { get; set; }

        public string UserName { get; set; }

        public bool IsAnonymous { get; set; }

        public List<string> Roles { get; set; } = new List<string>();
    }
}
