// Stand-in for Actipro WinUICore: a context menu and its menu items (plain stand-in: drawn by the system, so image indexes are not shown).
using System;
using System.Windows.Forms;

namespace ActiproSoftware.WinUICore
{
    public class OwnerDrawContextMenu : ContextMenu
    {
        public OwnerDrawContextMenu(MenuItem[] menuItems) : base(menuItems)
        {
        }
    }

    /// <summary>A menu item whose click runs its handler; "-" makes a separator.</summary>
    public class OwnerDrawMenuItem : MenuItem
    {
        public OwnerDrawMenuItem(string text) : base(text)
        {
        }

        public OwnerDrawMenuItem(string text, int imageIndex, EventHandler onClick, Shortcut shortcut, object tag) : base(text, onClick, shortcut)
        {
            Tag = tag;
        }
    }
}
