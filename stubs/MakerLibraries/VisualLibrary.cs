// Stand-in for the maker's VisualLibrary: DPI helpers and the product's images (blank placeholder frames).
using System.Collections.Generic;
using System.Drawing;

namespace VisualLibrary
{
    /// <summary>
    /// Gives 96 over the screen's DPI and one blank framed 24-pixel bitmap per image code, cached.
    /// </summary>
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
            var bitmap = new Bitmap(24, 24);
            using (var graphics = Graphics.FromImage(bitmap))
                graphics.DrawRectangle(Pens.Gray, 3, 3, 17, 17);
            BitmapSrc = bitmap;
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
