/*
 * Shows the context menu at the mouse cursor. When the cursor is close to the right edge of its
 * screen, the menu moves left by half its width plus one. For example, with width 200, screen
 * right edge 1920 and cursor X 1850: the offset is 101, 1951 exceeds 1920, and the menu opens at X
 * 1749.
 */
using Torlafen.Kernel;
using System.Windows.Forms;
using System.Drawing;

namespace Torlafen.CommonComp
{
    public class ContextMenuStrip2Displays : System.Windows.Forms.ContextMenuStrip
    {
        public ContextMenuStrip2Displays()
            : base()
        {
        }

        public ContextMenuStrip2Displays(System.ComponentModel.IContainer container)
            : base(container)
        {
        }

        public void ShowContextMenu()
        {
            Point mouseLocation = Cursor.Position;
            Screen myScreen = Screen.FromPoint(mouseLocation);
            int menuWidthOffset = (this.Width / 2) + 1;
            if (mouseLocation.X + menuWidthOffset > myScreen.Bounds.X + myScreen.Bounds.Width)
            {
                Point p = new Point(mouseLocation.X - menuWidthOffset, mouseLocation.Y);
                this.Show(p);
            }
            else
            {
                this.Show(mouseLocation);
            }
        }
    }
}
