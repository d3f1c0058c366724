// Stand-in for Sharpnado.MaterialFrame: a plain Xamarin.Forms Frame.
using Xamarin.Forms;

namespace Sharpnado.MaterialFrame
{
    public class MaterialFrame : Frame
    {
    }
}
