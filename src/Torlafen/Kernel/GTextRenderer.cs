/*
 * Draws an XPTable cell's text through one reused GTextView, taking it from the cell's Text or
 * from its Data, and measures the height that text needs. Painting and measuring both attach the
 * Graphics to the shared Globals.GdiPlusDevice and detach it afterwards, so their calls must not
 * overlap on that device. Before each layout the view's text and bounds are reset for the current
 * cell.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using XPTable.Events;
using XPTable.Renderers;
using GFramework;
using GFramework.View;
using GFramework.View.Text;

namespace Torlafen.Kernel
{    
	public class GTextRenderer : CellRenderer
	{
		private GTextView mTextView;
		private TextRenderingHint mRenderingHint;
        private bool mGetFromData = false;//reads cell text from data or text (default)
        private GTextWrapMode mWrapText;

		public GTextRenderer(GTextWrapMode wrapText = GTextWrapMode.None)
		{
			this.mTextView = new GFramework.View.Text.GTextView();
			this.mRenderingHint = TextRenderingHint.ClearTypeGridFit;
            mWrapText = wrapText;
		}

        public GTextRenderer(bool getFromData, GTextWrapMode wrapText = GTextWrapMode.None) : this(wrapText)
        {
            mGetFromData = getFromData;
        }
		
		public override int GetCellHeight(System.Drawing.Graphics graphics, XPTable.Models.Cell cell)
		{
			if(cell != null)
			{
				// The Attach and the Detach below bracket each use of the shared device; the
				// measured height is rounded up, so 17.2 becomes 18.
				Globals.GdiPlusDevice.Attach(graphics);
				GPaintContext context = new GPaintContext(Globals.GdiPlusDevice);

				mTextView.Text = cell.Text;
                this.mTextView.InvalidateLayout();

				SizeF size = mTextView.GetPreferredSize(Globals.GdiPlusDevice, SizeF.Empty);

				Globals.GdiPlusDevice.Detach();

				return (int) Math.Ceiling(size.Height);
			}

			return 0;
		}
 
		public override int GetCellOptimalWidth(XPTable.Models.Cell cell)
		{
			// Fixed width, whatever the cell holds.
			return 200;
		}
	
		protected override void OnPaint(PaintCellEventArgs e)
		{
			base.OnPaint(e);

            if (e.Cell == null)
                return;

            // A null Data gives an empty string, which later skips painting.
            if (mGetFromData)
                mTextView.Text = e.Cell.Data != null ? e.Cell.Data.ToString() : "";
            else
                mTextView.Text = e.Cell.Text;

			if(mWrapText == GTextWrapMode.Wrap)
			{
				// In wrap mode the view gets the cell width but a fixed height of 200.
				mTextView.SetBounds(new RectangleF(ClientRectangle.Left, ClientRectangle.Top,
					(float) ClientRectangle.Width, 200));
				
				mTextView.Bounds.Inflate(-10f, 0f);
			}
			else
				mTextView.SetBounds(ClientRectangle);

			this.mTextView.InvalidateLayout();

			Graphics			g = e.Graphics;
			// The hint is saved here and restored at the end, so cells painted afterwards on the
			// same Graphics keep their own setting.
			TextRenderingHint	tmpTextRenderingHint = g.TextRenderingHint;

			g.TextRenderingHint = mRenderingHint;

			Globals.GdiPlusDevice.Attach(g);

			if (mTextView.Text != null && mTextView.Text.Length > 0)
			{
				using (GPaintContext context = new GPaintContext(Globals.GdiPlusDevice))
				{
					if (e.Enabled)
						mTextView.Paint(context);
					else
						mTextView.Paint(context);
				}
			}

			// The focus rectangle is drawn even when the text was empty and nothing else was
			// painted.
			if (e.Focused && e.Enabled)
				ControlPaint.DrawFocusRectangle(e.Graphics, ClientRectangle);

			g.TextRenderingHint = tmpTextRenderingHint;

			Globals.GdiPlusDevice.Detach();
		}        
	}
}
