/*
 * A component with no state or commands, shown in the profile region.
 */
using Covi.Features.Shared;

namespace Covi.Features.UserProfile.Components.EncryptionStatus
{
    public class EncryptionStatusViewModel : ComponentViewModelBase
    {
    }
}
