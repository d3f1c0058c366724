/*
 * Display form of a stored contact: its token and its timestamp formatted as year-month-day with
 * 24-hour time.
 */
using Covi.Services.Tracing;

namespace Covi.Features.Debugging
{
    public class TraceViewModel
    {
        public TraceViewModel(Contact contact)
        {
            ContactToken = contact.Token;
            ContactTimestamp = contact.Timestamp.ToString("yyyy-MM-dd HH:mm:ss");
        }

        public string ContactToken { get; }

        public string ContactTimestamp { get; }
    }
}
