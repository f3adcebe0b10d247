using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Torlafen.CommonComp
{
    /// <summary>
    /// Delegat zdarzenia naciśnięcia klawisza [OK] w okienku
    /// </summary>
    /// <param name="sender">obiekt okienka wywołującego</param>
	public delegate void BalloonClickOKDelegate(object sender);

	/// <summary>
    /// Specjalne okienko (tip) używane dla nowego mapowania okien wizualizacji
	/// </summary>
	public partial class ToolTipBalloon
	{
        private System.Drawing.Point mLocation;
        private int mDefaultTipOffset;
        private const int mCursorSpace = 4;
        private const int mDefTop = 10;
        private const int mNib = 16;

        /// <summary>
        /// Konstruktor domyślny
        /// </summary>
        public ToolTipBalloon()
        {
            InitializeComponent();                       
            //remember the default tip pos                   
            mDefaultTipOffset = 32;
        }

        /// <summary>
        /// Dodatkowy konstruktor
        /// </summary>
        /// <param name="container">kontener, w którym ma być umiejscowione okienko (nadrzędny dla okienka)</param>
        public ToolTipBalloon(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            //remember the default tip pos
            mDefaultTipOffset = 32;
        }

        /// <summary>
        /// Pokazanie okienka na kontrolce (np. formularzu) w pozycji (x,y)
        /// </summary>
        /// <param name="control">kontrolka (albo formularz), na której okienko ma być umiejscowione</param>
        /// <param name="x">współrzędna X umieszczenia okienka</param>
        /// <param name="y">współrzędna Y umieszczenia okienka</param>
        /// <param name="desc">treść okienka</param>
		public void ShowMe(Control control, int x, int y, string desc)
		{
			// An empty desc keeps the text NewsHtml gave.
			if (!string.IsNullOrEmpty(desc)) this.LabelX.Text = desc;
			// Location must be set before Show so the balloon opens at the computed point.
			Location = SetTipSide(control, x, y);
			Show(false);
		}

        /// <summary>
        /// Ustawienie strony tip'a w zależności od punktu zaczepienia i wymiarów tip'a
        /// </summary>
        /// <param name="parent">szczegóły patrz XML dla metody ShowMe</param>
        /// <param name="x">j.w.</param>
        /// <param name="y">j.w.</param>
        /// <returns>poprawiony punkt współrzędnych całego tip'a, aby nie przekraczał rozmiarów formularza</returns>
		private Point SetTipSide(Control parent, int x, int y)
		{
            mLocation.X = x;
            mLocation.Y = y;

			// The result is in screen coordinates because the balloon's Location is set from it.
			Point cursorLocation = parent.PointToScreen(mLocation);
			//if tipHintBalloon is wider than the mouse cursor's offset 
			//  position on its parent then adjust the offset, to fit the os
			if (x + this.Width > parent.Width)
			{	
				// The balloon would run past the parent's right edge, so the tip moves toward its
				// right side. At width 191 the offset is 159 and X moves left by 163.
				TipOffset = this.Width - mDefaultTipOffset;
				cursorLocation.X -= TipOffset+mCursorSpace;
			}
			else
			{
				TipOffset = mDefaultTipOffset;
				// The default offset is 32, so X moves left by 36 and the tip lands near x.
				cursorLocation.X -= TipOffset+mCursorSpace;
			}
			//If tipHintBalloon appears at the top of the mouse cursor 
			//  then push the tip to top and shift the body upward by 10px
			if ((y - this.Height) < 0)
			{
                // The label moves down 26 px (16 + 10) so the text clears the tip.
                this.LabelX.Top = mNib + mDefTop;
                this.TipPosition = eTipPosition.Top;
				cursorLocation.Y += mCursorSpace;
			}
			else
			{
                this.LabelX.Top = mDefTop;
				this.TipPosition = eTipPosition.Bottom;
				// The body sits above the point: at height 113, Y moves up by 117.
				cursorLocation.Y -= this.Height+mCursorSpace;
			}
			
			// This redraws the balloon with the new tip side and offset.
			Invalidate();
			return cursorLocation;
		}
        
        /// <summary>
        /// Właściwość ustalająca treść okienka w formacie HTML
        /// </summary>
		public string NewsHtml
		{
			set { this.LabelX.Text = value; }
		}

        /// <summary>
        /// Zdarzenie naciśnięcia przycisku [OK] w okienku
        /// </summary>
		public event BalloonClickOKDelegate OnClickOKBtn;

        /// <summary>
        /// Pomocnicza metoda wywołująca zdarzenie wciśnięcia przycisku OK
        /// </summary>
        private void ClickBtnOK()
        {
            // With no subscribers the click does nothing.
            if (OnClickOKBtn != null)
                OnClickOKBtn(this);
        }
		
		private void MKToolTip_MouseMove(object sender, MouseEventArgs e)
		{
			
		}
		
		private void BtnOK_Click(object sender, EventArgs e)
		{
			ClickBtnOK();
		}
	}
}
