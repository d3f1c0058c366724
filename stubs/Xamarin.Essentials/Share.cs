// Stand-in for Xamarin.Essentials.Share: the console phone prints what would be shared.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class ShareTextRequest
    {
        public ShareTextRequest()
        {
        }

        public ShareTextRequest(string text)
        {
            Text = text;
        }

        public ShareTextRequest(string text, string title)
        {
            Text = text;
            Title = title;
        }

        public string Text { get; set; }

        public string Title { get; set; }

        public string Uri { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(string text) => RequestAsync(new ShareTextRequest(text));

        public static Task RequestAsync(string text, string title) => RequestAsync(new ShareTextRequest(text, title));

        public static Task RequestAsync(ShareTextRequest request)
        {
            var line = "[share] " + request.Text;
            if (!string.IsNullOrEmpty(request.Title))
            {
                line += " (title: " + request.Title + ")";
            }

            if (!string.IsNullOrEmpty(request.Uri))
            {
                line += " " + request.Uri;
            }

            Console.Out.WriteLine(line);
            return Task.CompletedTask;
        }
    }
}
