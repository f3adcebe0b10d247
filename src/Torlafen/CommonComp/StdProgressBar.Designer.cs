namespace Torlafen.CommonComp
{
	partial class StdProgressBar
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.plainBackgroundPainter1 = new ProgressODoom.PlainBackgroundPainter();
			this.roundGlossPainterBack1 = new ProgressODoom.RoundGlossPainter();
			this.roundGlossPainter2 = new ProgressODoom.RoundGlossPainter();
			this.plainBorderPainter1 = new ProgressODoom.PlainBorderPainter();
			this.plainProgressPainter1 = new ProgressODoom.PlainProgressPainter();
			this.SuspendLayout();
			// 
			// plainBackgroundPainter1
			// 
			this.plainBackgroundPainter1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.plainBackgroundPainter1.GlossPainter = this.roundGlossPainterBack1;
			// 
			// roundGlossPainterBack1
			// 
			this.roundGlossPainterBack1.AlphaHigh = 240;
			this.roundGlossPainterBack1.AlphaLow = 0;
			this.roundGlossPainterBack1.Color = System.Drawing.Color.DarkGray;
			this.roundGlossPainterBack1.Style = ProgressODoom.GlossStyle.Both;
			this.roundGlossPainterBack1.Successor = null;
			this.roundGlossPainterBack1.TaperHeight = 8;
			// 
			// roundGlossPainter2
			// 
			this.roundGlossPainter2.AlphaHigh = 250;
			this.roundGlossPainter2.AlphaLow = 0;
			this.roundGlossPainter2.Color = System.Drawing.Color.LimeGreen;
			this.roundGlossPainter2.Style = ProgressODoom.GlossStyle.Both;
			this.roundGlossPainter2.Successor = null;
			this.roundGlossPainter2.TaperHeight = 8;
			// 
			// plainBorderPainter1
			// 
			this.plainBorderPainter1.Color = System.Drawing.Color.Gray;
			this.plainBorderPainter1.RoundedCorners = true;
			this.plainBorderPainter1.Style = ProgressODoom.PlainBorderPainter.PlainBorderStyle.Flat;
			// 
			// plainProgressPainter1
			// 
			this.plainProgressPainter1.Color = System.Drawing.Color.LawnGreen;
			this.plainProgressPainter1.GlossPainter = this.roundGlossPainter2;
			this.plainProgressPainter1.LeadingEdge = System.Drawing.Color.Transparent;
			this.plainProgressPainter1.ProgressBorderPainter = this.plainBorderPainter1;
			// 
			// StdProgressBar
			// 
			this.BackgroundPainter = this.plainBackgroundPainter1;
			this.BorderPainter = this.plainBorderPainter1;
			this.ProgressPainter = this.plainProgressPainter1;
			this.ResumeLayout(false);
		}

		#endregion

		private ProgressODoom.PlainBackgroundPainter plainBackgroundPainter1;
		private ProgressODoom.RoundGlossPainter roundGlossPainterBack1;
		private ProgressODoom.RoundGlossPainter roundGlossPainter2;
		private ProgressODoom.PlainBorderPainter plainBorderPainter1;
		private ProgressODoom.PlainProgressPainter plainProgressPainter1;
	}
}
