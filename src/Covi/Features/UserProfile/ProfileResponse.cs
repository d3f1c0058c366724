/*
 * The api/profile answer: user name, anonymity, roles and current health status.
 */
using System.Collections.Generic;

namespace Covi.Features.UserProfile
{
    public class ProfileResponse
    {
        public string UserName { get; set; }

        public bool IsAnonymous { get; set; }

        public List<string> Roles { get; set; } = new List<string>();

        public HealthStatus HealthStatus { get; set; }
    }
}
