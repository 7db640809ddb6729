// Stand-in for the maker's VisualLibrary: DPI helpers and the product's images (blank placeholders).
using System.Collections.Generic;
using System.Drawing;

namespace VisualLibrary
{
    public class DawHelper
    {
        /// <summary>96 divided by the screen's DPI.</summary>
        public double PixelSize
        {
            get
            {
                using (var graphics = Graphics.FromHwnd(System.IntPtr.Zero))
                    return 96.0 / graphics.DpiX;
            }
        }
    }

    public class DpiAwareImage
    {
        private static readonly Dictionary<string, DpiAwareImage> images = new Dictionary<string, DpiAwareImage>();

        private DpiAwareImage()
        {
            BitmapSrc = new Bitmap(24, 24);
        }

        public Image BitmapSrc { get; }

        public static DpiAwareImage ImageByImageCode(string code)
        {
            DpiAwareImage image;
            if (!images.TryGetValue(code, out image))
                images[code] = image = new DpiAwareImage();
            return image;
        }
    }
}
