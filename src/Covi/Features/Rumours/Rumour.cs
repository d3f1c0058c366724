/*
 * One rumour entry, a title and text, as api/rumours returns them.
 */
namespace Covi.Features.Rumours
{
    public class Rumour
    {
        public string Title { get; set; }

        public string Text { get; set; }
    }
}
