/*
 * Shows a grid of pressure codes and marks the selected ones. Each cell's byte is the row label
 * followed by the column label, read as hex; a cell whose byte is in SelectedValues is painted
 * black, and its code is added to GetSelectedValuesHEX.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace Torlafen.Service.Canvas
{
	class ContiPressureControl : Control
	{
		/// <summary>
		/// Drawn as column headers; each supplies the second hex digit of a code.
		/// </summary>
		string[] _VerticalLabels = new string[] { "3", "5", "9", "B" };
		/// <summary>
		/// Drawn as row headers; each supplies the first hex digit of a code.
		/// </summary>
		string[] _HorizontalLabels = new string[] { "0", "1", "2", "3", "4", "5" };
		List<byte> _SelectedValues = new List<byte>();

		public string[] VerticalLabels
		{
			get { return _VerticalLabels; }
			set { _VerticalLabels = value; Invalidate(); }
		}

		public string[] HorizontalLabels
		{
			get { return _HorizontalLabels; }
			set { _HorizontalLabels = value; Invalidate(); }
		}
		/// <summary>
		/// Only assigning a new list repaints; adding to the current list does not.
		/// </summary>
		public List<byte> SelectedValues
		{
			get { return _SelectedValues; }
			set { _SelectedValues = value; Invalidate(); }
		}

		public byte[,] Values
		{
			get
			{
				// Rebuilt on every access. For example, row label "2" and column label "9" give
				// "29", which is byte 41. A pair that is not hex, or exceeds 255, makes byte.Parse
				// throw.
				byte[,] vals = new byte[VerticalLabels.Length, HorizontalLabels.Length];
				for (int i = 0; i < VerticalLabels.Length; i++)
				{
					for (int j = 0; j < HorizontalLabels.Length; j++)
					{
						vals[i, j] = byte.Parse(HorizontalLabels[j] + VerticalLabels[i], System.Globalization.NumberStyles.HexNumber);
					}
				}
				return vals;
			}
		}


		public ContiPressureControl()
		{
			MinimumSize = new Size(136, 204);
			DoubleBuffered = true;
		}

		public string GetSelectedValuesHEX()
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < Values.GetLength(0); i++)
			{
				for (int j = 0; j < Values.GetLength(1); j++)
				{
					if (SelectedValues.Contains(Values[i, j]))
					{
						sb.Append(HorizontalLabels[j] + VerticalLabels[i] + ",");
					}
				}

			}
			// Codes are grouped by column label, then by row label, with no trailing comma; the
			// result is empty when nothing matches.
			return sb.ToString().Trim(','); ;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			int linePenWidth = 1;
			int cols = VerticalLabels.Length + 1;
			int rows = HorizontalLabels.Length + 1;

			// Five columns and seven rows, headers included, fit the default four column labels
			// and six row labels.
			int colWidth = Width / 5;
			int rowHeight = (Height / 7);

			Pen p = new Pen(Color.Black) { Width = linePenWidth };

			//zaciemnienie puste
			e.Graphics.FillRectangle(Brushes.Gray, linePenWidth, rowHeight + linePenWidth, colWidth, Height - rowHeight);
			// The gray strips cover the header column below the top row and the header row right
			// of the first column, so the corner stays unfilled.
			e.Graphics.FillRectangle(Brushes.Gray, colWidth + linePenWidth, linePenWidth, Width - colWidth, rowHeight);
			//ramka całosci
			e.Graphics.DrawRectangle(p, new Rectangle(0, 0, Width - linePenWidth, Height - linePenWidth));

			StringFormat format = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

			for (int i = 1; i < cols; i++)
			{
				e.Graphics.DrawLine(p, colWidth * i, 0, colWidth * i, Height);

				//Liczby kolumny
				e.Graphics.DrawString(VerticalLabels[i - 1], new Font("Microsoft Sans Serif", 12, FontStyle.Bold), Brushes.Black, new RectangleF(colWidth * i, 0, colWidth, rowHeight), format);
			}

			for (int i = 1; i < rows; i++)
			{

				e.Graphics.DrawLine(p, 0, rowHeight * i + linePenWidth, Width, rowHeight * i + linePenWidth);
				//Liczby w wierszu

				e.Graphics.DrawString(HorizontalLabels[i - 1], new Font("Microsoft Sans Serif", 12, FontStyle.Bold), Brushes.Black, new RectangleF(0, rowHeight * i + linePenWidth, colWidth, rowHeight), format);
			}

			//środek 
			for (int c = 0; c < Values.GetLength(0); c++)
			{
				for (int r = 0; r < Values.GetLength(1); r++)
				{
					if (SelectedValues.Contains(Values[c, r])) //CZARNE
					{
						e.Graphics.FillRectangle(Brushes.Black, (c + 1) * colWidth + linePenWidth, (r + 1) * rowHeight + linePenWidth, colWidth, rowHeight);
					}

					e.Graphics.DrawString(HorizontalLabels[r] + VerticalLabels[c], new Font("Microsoft Sans Serif", 8), Brushes.LightGray, new RectangleF(colWidth * (c + 1), rowHeight * (r + 1), colWidth, rowHeight), format);
				}
			}
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			//fix rows
			int height1 = width / VerticalLabels.Length * HorizontalLabels.Length;
			// Height follows width: 136 gives 136/4*6 = 204, and both numbers divide evenly, which
			// matches MinimumSize. The requested height is ignored.
			height1 -= height1 % HorizontalLabels.Length;
			width -= width % VerticalLabels.Length;

			base.SetBoundsCore(x, y, width, height1, specified);
		}
	}
}
