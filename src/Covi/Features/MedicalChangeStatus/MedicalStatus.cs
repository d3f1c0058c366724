namespace Covi.Features.MedicalChangeStatus
{
    public class MedicalStatus
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
