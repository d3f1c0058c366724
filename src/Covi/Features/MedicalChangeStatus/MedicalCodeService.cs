using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Covi.Services.Http;

namespace Covi.Features.MedicalChangeStatus
{
    public class MedicalCodeService
    {
        private readonly PlatformClient _client;

        public MedicalCodeService(PlatformClient client)
        {
            _client = client;
        }

        public IssuedCode LastIssuedCode { get; private set; }

        public Task<List<MedicalStatus>> GetStatusesAsync() => _client.GetAsync<List<MedicalStatus>>("api/medical/statuses");

        public async Task<IssuedCode> IssueCodeAsync(string statusId, DateTime statusChangeDate)
        {
            LastIssuedCode = await _client.PostAsync<IssuedCode>("api/medical/codes", new { statusId, statusChangeDate = new DateTimeOffset(statusChangeDate) });
            return LastIssuedCode;
        }
    }
}
