/*
 * A ContentView subclass that adds no members of its own.
 */
using Xamarin.Forms;

namespace Covi.Features.Controls
{
    public class Card : ContentView
    {
    }
}
