// Stand-in for FFImageLoading's SvgCachedImage: a CachedImage for SVG sources.
using FFImageLoading.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : CachedImage
    {
    }
}
