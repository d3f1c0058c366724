namespace Covi.Services.Http
{
    /// <summary>
    /// The body of a refusal from the platform API.
    /// </summary>
    public class ErrorResponse
    {
        public string Message { get; set; }

        public string StoreLink { get; set; }
    }
}
