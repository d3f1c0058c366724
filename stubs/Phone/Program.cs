// Stand-in for the phone: reads typed lines from stdin and prints the screen after each.
using System;

namespace Phone
{
    public static class Program
    {
        public static void Main()
        {
            var screen = PhoneScreen.Start(() => new Covi.App());
            Console.WriteLine(screen.Render());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Console.WriteLine("> " + line);
                Console.WriteLine(screen.Run(line));
            }
        }
    }
}
