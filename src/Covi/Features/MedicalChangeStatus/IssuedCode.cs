namespace Covi.Features.MedicalChangeStatus
{
    public class IssuedCode
    {
        public string Code { get; set; }

        public string StatusName { get; set; }
    }
}
