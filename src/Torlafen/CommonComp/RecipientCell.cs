/*
 * A DataGridView text cell that draws two stacked lines over the base painting: a name in regular
 * type and a smaller description under it, shortened with an ellipsis to fit. When Name is null or
 * empty, EmptyText is drawn in grey italics in its place. Each constructor fills a different
 * subset of the public fields, and DescColor stays grey unless the colour constructor sets it.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;

namespace Torlafen.CommonComp
{
	public class RecipientCell : DataGridViewTextBoxCell
    {
        public string Name;
        public string Desc;
        /// <summary>
        /// Only the three-string constructor sets this; otherwise an empty Name leaves it null.
        /// </summary>
        public string EmptyText;
        public Color DescColor = Color.Gray;
 
		public RecipientCell(){}

		public RecipientCell(string name, string desc)
		{
			Name = name;
			Desc = desc;
		}

		public RecipientCell(string name, string desc, string emptyText)
		{
			Name = name;
			Desc = desc;
			EmptyText = emptyText;
		}

		public RecipientCell(string name, string desc, Color descColor)
		{
			Name = name;
			Desc = desc;
			DescColor = descColor;
		}

		protected override void Paint(System.Drawing.Graphics graphics, System.Drawing.Rectangle clipBounds, System.Drawing.Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			// The base cell paints first, so its background, selection and borders end up under
			// the custom text.
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

			graphics.TextRenderingHint = TextRenderingHint.SystemDefault;

			float fontSizeTitle = 8.25f;
			float fontSizeNormal = 6.75f;

			Font fontTitle = new Font("Microsoft Sans Serif", fontSizeTitle, FontStyle.Regular, GraphicsUnit.Point);
           
            Font font = new Font("Microsoft Sans Serif", fontSizeNormal, FontStyle.Regular, GraphicsUnit.Point);

            Font fontTitle1 = new Font("Microsoft Sans Serif", fontSizeTitle, FontStyle.Italic, GraphicsUnit.Point);

            // The placeholder is measured when it is the one drawn, so the description's offset
            // matches the title line actually shown.
            SizeF size = graphics.MeasureString((string.IsNullOrEmpty(Name)) ? EmptyText : Name, fontTitle);
            SizeF size2 = graphics.MeasureString(Desc, font);

            // One third of the spare height, used only as the top offset. Example: height 40,
            // title 13 and description 11 give (40-24)/3 = 5.33, which truncates to 5. If the text
            // is taller than the cell, the offset goes negative.
            int margin = (int)((cellBounds.Height - (size.Height + size2.Height)) / 3.0);

            if (string.IsNullOrEmpty(Name))
            {
                // Opaque mid-grey for the placeholder text.
                graphics.DrawString(EmptyText, fontTitle1, new SolidBrush(Color.FromArgb(0xff, 0xa0, 0xa0, 0xa0)), new PointF(cellBounds.X + 5.0f, cellBounds.Y + margin));
            }
            else
            {
                graphics.DrawString(Name, fontTitle, Brushes.Black, new PointF(cellBounds.X + 5.0f, cellBounds.Y + margin));
            }

            // Truncation leaves 40 pixels free on the right; the description sits directly below
            // the title, with no gap between them.
            graphics.DrawString(GraphicProp.CutTheWord(Desc, cellBounds.Width - 40, graphics, font),
                                font, new SolidBrush(DescColor), new PointF(cellBounds.X + 5.0f, cellBounds.Y + margin + size.Height));
		}
    }
}
