/*
 * Uses the base class's protected constructor, which builds the version label, content panel and
 * buttons without the news box, then fills PanelContent with a zoomed picture.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Torlafen.TorlafenClient.Update
{
    /// <summary>A downloaded update presented by its picture instead of the news list.</summary>
    internal class FormUpdateImg : FormUpdateInfo
    {
        public FormUpdateImg(Image image, UpdateInformation info) : base(info)
        {
            var picture = new PictureBox();
            picture.Dock = DockStyle.Fill;
            picture.Image = image;
            picture.Name = "PictureUpdate";
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            PanelContent.Controls.Add(picture);
            // The 62 extra pixels are the 28-pixel version label plus the 34-pixel button strip,
            // so a 400x300 image gives a 400x362 client area.
            if (image != null)
                ClientSize = new Size(image.Width, image.Height + 62);
        }
    }
}
