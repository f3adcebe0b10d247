/*
 * Draws a rotating two-colour ring above a centred caption in a custom WinForms control. Calculate
 * splits the height into a spinner band on top and a text band below, using the ratio. It starts
 * the timer only when a ring fits and the control is visible. Resizing and ratio changes rerun it.
 * While enabled, the timer repaints every 50 ms, and OnPaint advances the angle by 10 degrees each
 * time it draws. With a transparent background, overlapping siblings are painted underneath first.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Torlafen.CardFiles.RoadCards.Controls
{
	public class Spinner : Control
	{
		private Timer _timer;
		private Rectangle? _spinnerSquare;
		private Rectangle? _textRectangle;
		private float _spinnertToTextHeightRatio = 0.5f;
		private float _spinnerThickness = 0;
		private int _spinnerStartAngle = 0;
		private const float spinnerSweepAngle = 271;

		public StringFormat Format { get; set; }
		public float SpinnertToTextRatio
		{
			get => _spinnertToTextHeightRatio; set
			{
				// Clamps to 0..1, so 1.5 becomes 1 and leaves no text band at all.
				_spinnertToTextHeightRatio = value > 1 ? 1 : value < 0 ? 0 : value;
				Calculate();
				Invalidate();
			}
		}
		public override string Text
		{
			get => base.Text; set
			{
				// An unchanged caption skips the repaint.
				if (base.Text == value)
					return;
				base.Text = value;
				Invalidate();
			}
		}
		public Spinner()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			BackColor = Color.Transparent;

			Format = new StringFormat
			{
				Alignment = StringAlignment.Center,
				LineAlignment = StringAlignment.Center
			};

			_timer = new Timer()
			{
				Interval = 50,
				Enabled = false
			};
			_timer.Tick += (s, e) => Invalidate();

			Calculate();
		}

		private void Calculate()
		{
			// The timer is stopped first, so it stays off whenever no ring fits.
			_timer.Enabled = false;
			// For example, Height 100 at ratio 0.5 gives a 50-pixel ring band with the text
			// rectangle at y 50, 50 pixels high.
			var spinnerHeight = (int)Math.Round(Height * SpinnertToTextRatio);
			var textHeight = Height - spinnerHeight;
			_textRectangle = null;
			if (textHeight > 0 && Width > 0)
				_textRectangle = new Rectangle(0, spinnerHeight, Width, textHeight);
			_spinnerSquare = null;
			if (spinnerHeight > 0)
			{
				int size = Math.Min(Width, spinnerHeight);
				_spinnerThickness = size / 5.0f;

				// For size 50, the thickness is 10 and the margin is 5, giving a 40-pixel square;
				// the margin matches the half of the pen that spills outside the arc path.
				int reservedSpace = (int)Math.Ceiling(size / 10.0);
				int squareSize = size - 2 * reservedSpace;
				if (squareSize > 0)
				{
					int xLeft = (Width - squareSize) / 2;
					_spinnerSquare = new Rectangle(xLeft, reservedSpace, squareSize, squareSize);
					_timer.Enabled = Visible;
				}
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			Calculate();
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (Parent != null && BackColor == Color.Transparent)

				using (var bmp = new Bitmap(Parent.Width, Parent.Height))
				{
					// Siblings with a higher child index sit behind this control; they are drawn
					// back-to-front into a parent-sized bitmap, then shifted so this control's
					// area lines up.
					Parent.Controls
						.Cast<Control>()
						.Where(c => Parent.Controls.GetChildIndex(c) > Parent.Controls.GetChildIndex(this))
						.Where(c => c.Bounds.IntersectsWith(Bounds))
						.OrderByDescending(c => Parent.Controls.GetChildIndex(c))
						.ToList()
						.ForEach(c => c.DrawToBitmap(bmp, c.Bounds));
					e.Graphics.DrawImage(bmp, -Left, -Top);
				}

			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

			if (_spinnerSquare.HasValue)
			{
				// The angle advances on every repaint, not only on timer ticks.
				_spinnerStartAngle = ((_spinnerStartAngle + 10) % 360);
				using (Pen center = new Pen(Color.Black, _spinnerThickness))
				{
					e.Graphics.DrawArc(center, _spinnerSquare.Value, _spinnerStartAngle, spinnerSweepAngle);
				}
				using (Pen side = new Pen(Color.Gray, _spinnerThickness))
				{
					//Ustawia koniec 'Pac-Mana', żeby zawsze byl za buzia do Pac-Manka
					float startAngleSecond = _spinnerStartAngle + spinnerSweepAngle - 1;
					// The grey arc spans start+270 to start+361, overlapping the black arc by one
					// degree at each end so no gap shows.
					e.Graphics.DrawArc(side, _spinnerSquare.Value, startAngleSecond, 91);
				}
			}

			if (_textRectangle.HasValue)
			{
				using (Brush brush = new SolidBrush(ForeColor))
				{
					e.Graphics.DrawString(Text, Font, brush, _textRectangle.Value, Format);
				}
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			// Mirrors Calculate's condition, so hiding the control stops the animation.
			_timer.Enabled = Visible && _spinnerSquare.HasValue;
			base.OnVisibleChanged(e);
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			this.Text = "Trwa ładowanie danych";
			ResumeLayout(false);
		}
	}
}
