/*
 * Draws an XPTable cell whose data is a list of StatusContent.BinaryParInfo as a grid of
 * fixed-size state images. Each image carries up to two characters of its item's name. When the
 * cell is too narrow, the images wrap onto further rows. OnPaintCell first records whether the
 * column asks for text, then lets the base painting run, which reaches OnPaint. OnPaint composes
 * the images on an off-screen bitmap and passes it to the base DrawImage, then adds any cell text
 * and a focus rectangle. GetCellOptimalWidth sizes the cell for a single row of images.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using XPTable.Events;
using XPTable.Models;
using XPTable.Renderers;

namespace Torlafen.Status
{
    public class BinnaryImgCellRenderer : ImageCellRenderer
    {
        /// <summary>
        /// The label brushes are grey for items that are off and white for items that are on.
        /// </summary>
        private readonly SolidBrush sbOff = new SolidBrush(Color.FromArgb(150, 150, 150));
        private readonly SolidBrush sbOn = new SolidBrush(Color.White);
        private bool drawText = false;

        /// <summary>
        /// These are the exact pixel size every state image must have, because OnPaint throws when
        /// an image differs.
        /// </summary>
        private int mImgWidth;

        private int mImgHeight;

        /// <summary>
        /// Creates a new BinnaryImgCellRenderer
        /// </summary>
        public BinnaryImgCellRenderer(int imgWidth, int imgHeight) : base()
        {
            mImgWidth = imgWidth;
            mImgHeight = imgHeight;
        }

        /// <summary>
        /// Gets the optimal width of the specified cell
        /// </summary>
        /// <param name="cell">The cell whose optimal width is to be determined</param>
        /// <returns>The optimal width of the specified cell</returns>
        public override int GetCellOptimalWidth(Cell cell)
        {
            List<StatusContent.BinaryParInfo> datas = cell.Data as List<StatusContent.BinaryParInfo>;

            if (datas == null)
                return 0;

            // For example, 4 items of 16 px give 64 plus 5 px padding, so 69. An empty list gives
            // 0 with no padding.
            int width = mImgWidth * datas.Count;
            if (width > 0)
                width += 5;

            return width;
        }

        /// <summary>
        /// Called when the cell is painted
        /// </summary>
        /// <param name="e">The arguments used for painting the cell</param>
        public override void OnPaintCell(PaintCellEventArgs e)
        {
            // Columns that are not image columns always get text drawing.
            if (e.Table.ColumnModel.Columns[e.Column] is ImageColumn)
                drawText = ((ImageColumn)e.Table.ColumnModel.Columns[e.Column]).DrawText;
            else
                drawText = true;

            base.OnPaintCell(e);
            
        }
        /// <summary>
        /// Override.
        /// </summary>
        /// <param name="e">The arguments used for painting the cell</param>
        protected override void OnPaint(PaintCellEventArgs e)
        {
            base.OnPaint(e);

            // Beyond the base painting, nothing is drawn unless the data is a non-empty list of
            // the expected type.
            if (e.Cell == null || e.Cell.Data == null 
                || !(e.Cell.Data is List<StatusContent.BinaryParInfo>) 
                || ((List<StatusContent.BinaryParInfo>)e.Cell.Data).Count == 0)
                return;

            Rectangle r = ClientRectangle;
            
            // The bitmap matches the client rectangle, so whatever falls outside it is clipped.
            using (Bitmap bitmap = new Bitmap(r.Width, r.Height))
            {
                Graphics bitmapGraphics = Graphics.FromImage(bitmap);

                int x = 0;
                int y = 0;

                List<StatusContent.BinaryParInfo> inputs = e.Cell.Data as List<StatusContent.BinaryParInfo>;
                

                // Only centre alignment moves the starting y. Every other alignment starts at the
                // top.
                if (e.Cell.Row.Alignment == RowAlignment.Center)
                {
                    int count = inputs.Count;

                    if (count * mImgWidth < r.Width)// 不会超过一行
                    {
                        y = (r.Height - mImgHeight) / 2;
                    }
                    else
                    {
                        // For example, 10 images of 16 px in a 50 px wide cell give 160/50 = 3,
                        // plus 1, so 4 rows. With a 40 px height, y = 20 - 32 = -12, and rows
                        // above 0 are cut off.
                        int row = count * mImgWidth / r.Width + 1;// 换行后有几行
                        y = r.Height / 2 - (int)(mImgHeight * row / 2);// 换行后起始行
                    }
                }

                foreach (StatusContent.BinaryParInfo input in inputs)
                {
                    Image img = input.GetStateImage();
                    if (img != null)
                    {
                        // A mismatched image throws, which aborts painting of the whole cell.
                        if (img.Width != mImgWidth || img.Height != mImgHeight)
                            throw new System.Exception("Image dimension different from that the required");

                        bitmapGraphics.DrawImage(img, x, y);

                        // The label is the trimmed name cut to at most two characters.
                        string name = input.Name.Trim();
                        if (name.Length > 2)
                            name = name.Substring(0, 2).Trim();

                        Font f = new Font("Microsoft Sans Serif", 8);
                        Size s = bitmapGraphics.MeasureString(name, f).ToSize();

                        // This centres the label over its image. A 16 px image with a 10 px label
                        // gives a bias of 3, and the later -2 places the text at x+1.
                        int drawBiasInX = (int)System.Math.Round((double)(img.Width - s.Width) / 2, 0);

                        if (input.IsOn)
                            bitmapGraphics.DrawString(name, f, sbOn, x + drawBiasInX-2, y + 1);
                        else
                            bitmapGraphics.DrawString(name, f, sbOff, x + drawBiasInX-2, y + 1);
                        

                        // The next image is placed on the same row only while its right edge,
                        // minus 2 px of slack, stays inside the cell. At 16 px in a 50 px cell:
                        // x=0 gives 30, x=16 gives 46, and x=32 gives 62, which wraps. That makes
                        // three images per row.
                        if (x + img.Width*2-2 < r.Width)
                        {
                            x += img.Width;
                        }
                        else
                        {

                            // Once the current row reaches the bottom edge, the remaining items
                            // are not drawn.
                            if (y + img.Height >= r.Height)
                                break;

                            x = 0;
                            y += img.Height;
                        }
                    }
                }



                bool drawArrow = DrawText || e.Cell.ImageSizeMode != ColumnImageSizeMode.ActualSize;
                base.DrawImage(e.Graphics, bitmap, r, drawArrow, e.Table.Enabled);
                bitmapGraphics.Dispose();
            }
            

            if (DrawText && e.Cell.Text != null && e.Cell.Text.Length != 0)
            {

                Rectangle textRect = ClientRectangle;
                textRect.X += r.Width;
                textRect.Width -= r.Width;

                if (textRect.Width > 0)
                {
                    // Disabled cells draw their text with the grey text brush.
                    if (e.Enabled)
                        e.Graphics.DrawString(e.Cell.Text, Font, ForeBrush, textRect, StringFormat);
                    else
                        e.Graphics.DrawString(e.Cell.Text, Font, GrayTextBrush,
                            textRect, StringFormat);
                }
            }

            if (e.Focused && e.Enabled)
                ControlPaint.DrawFocusRectangle(e.Graphics, ClientRectangle);
        }
    }
}
