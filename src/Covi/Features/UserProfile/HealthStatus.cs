/*
 * A health status as the profile endpoint returns it. A null DurationDays gives the status card no
 * countdown.
 */
using System;

namespace Covi.Features.UserProfile
{
    public class HealthStatus
    {
        public string Name { get; set; }

        public string Severity { get; set; }

        public DateTimeOffset ChangeDate { get; set; }

        public int? DurationDays { get; set; }

        public string Advice { get; set; }

        public string MoreInfoLink { get; set; }
    }
}
