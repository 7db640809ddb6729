// Stand-in for the maker's SimplesNet library: default window placement.
using System.Windows.Forms;

namespace SimplesNet
{
    /// <summary>
    /// Centres a window of the given size in a screen's working area.
    /// </summary>
    public enum PositionX { Center }

    public enum PositionY { Center }

    public static class UIHelper
    {
        public static double GetDefaultTopPosition(Screen screen, int height, PositionY position)
        {
            var area = screen.WorkingArea;
            return area.Top + (area.Height - height) / 2.0;
        }

        public static double GetDefaultLeftPosition(Screen screen, int width, PositionX position)
        {
            var area = screen.WorkingArea;
            return area.Left + (area.Width - width) / 2.0;
        }
    }
}
