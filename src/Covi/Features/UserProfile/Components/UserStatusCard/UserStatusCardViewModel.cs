using System;
using Covi.Features.Shared;
using Covi.Features.UserProfile.Resources;

namespace Covi.Features.UserProfile.Components.UserStatusCard
{
    public class UserStatusCardViewModel : ComponentViewModelBase
    {
        /// <summary>
        /// Expects a non-null status; the time passed in fixes the countdown for this card's
        /// lifetime.
        /// </summary>
        public UserStatusCardViewModel(string userName, HealthStatus status, DateTimeOffset now)
        {
            UserName = userName;
            HealthStatus = status.Name;
            Severity = status.Severity;
            var daysLeft = DaysLeft(status, now);
            StatusCountdown = daysLeft > 0 ? string.Format(Localization.UserProfile_StatusCountdown_Text, daysLeft) : string.Empty;
        }

        public string UserName { get; }

        public string HealthStatus { get; }

        public string Severity { get; }

        public string StatusCountdown { get; }

        /// <summary>
        /// Example: changed on day 0 for 14 days, with now at day 10.5, gives Ceiling(3.5) = 4. A
        /// null duration or an end already past gives 0 or less, and the constructor then shows no
        /// countdown.
        /// </summary>
        public static int DaysLeft(HealthStatus status, DateTimeOffset now)
        {
            return status.DurationDays is int days ? (int)Math.Ceiling((status.ChangeDate.AddDays(days) - now).TotalDays) : 0;
        }
    }
}
