/*
 * Paints table headers. For a TachoColumn it draws the background and then the column's image
 * centred in the header rectangle. Any other column uses the standard XP header painting.
 */
using System.Drawing;

namespace Torlafen.Status
{
    class TachoHeaderRenderer : XPTable.Renderers.XPHeaderRenderer
    {
        public override void OnPaintHeader(XPTable.Events.PaintHeaderEventArgs e)
        {
            if (e.Column != null && e.Column is Status.TachoColumn)
            {
                OnPaintBackground(e);
                Image headerImage = e.Column.Image;
                var imageWidth = headerImage.Width;
                var imageHeight = headerImage.Height;
                // Integer centring: a header 100 wide with a 24-wide image gives x = Left + 38.
                // The y coordinate is worked out the same way from the heights.
                var x = e.HeaderRect.Left + (e.HeaderRect.Width - imageWidth) / 2;
                var y = e.HeaderRect.Top + (e.HeaderRect.Height - imageHeight) / 2;
                var rect = new Rectangle(x, y, imageWidth, imageHeight);
                this.DrawColumnHeaderImage(e.Graphics, headerImage, rect, true);
            }
            else
            {
                base.OnPaintHeader(e);
            }
        }
    }
}
