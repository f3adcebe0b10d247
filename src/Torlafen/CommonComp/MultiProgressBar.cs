/*
 * Sets up a ProgressODoom progress bar with a light grey background and a grey rounded border
 * around the whole bar. InitializeComponent creates the painter objects, sets their colours and
 * alpha ranges, and links them. The round gloss painter passes to the gradient gloss painter
 * through Successor, and the background draws its gloss with that gradient painter.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ProgressODoom;


namespace Torlafen.CommonComp
{
    public class MultiProgressBar : ProgressBarEx
    {
        private System.ComponentModel.IContainer components;
        private StripedProgressPainter stripedProgressPainter1;
        private RoundGlossPainter roundGlossPainter1;
        private GradientGlossPainter gradientGlossPainter1;
        private PlainBorderPainter plainBorderPainter1;
        private PlainBackgroundPainter plainBackgroundPainter1;
        private RoundGlossPainter roundGlossPainter2;

        public MultiProgressBar()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Adding the bar to the container first means the container's disposal will also dispose
        /// it.
        /// </summary>
        public MultiProgressBar(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            this.InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal, because during finalization
            // other managed objects may already be gone.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.stripedProgressPainter1 = new ProgressODoom.StripedProgressPainter();
            this.roundGlossPainter1 = new ProgressODoom.RoundGlossPainter();
            this.gradientGlossPainter1 = new ProgressODoom.GradientGlossPainter();
            this.plainBorderPainter1 = new ProgressODoom.PlainBorderPainter();
            this.plainBackgroundPainter1 = new ProgressODoom.PlainBackgroundPainter();
            this.roundGlossPainter2 = new ProgressODoom.RoundGlossPainter();
            this.SuspendLayout();
            // 
            // stripedProgressPainter1
            // 
            this.stripedProgressPainter1.Animating = false;
            this.stripedProgressPainter1.AnimationSpeed = 10;
            this.stripedProgressPainter1.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            ((ProgressODoom.AbstractProgressPainter)(this.stripedProgressPainter1)).GlossPainter = this.roundGlossPainter1;
            ((ProgressODoom.AbstractProgressPainter)(this.stripedProgressPainter1)).ProgressBorderPainter = null;
            this.stripedProgressPainter1.StripeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.stripedProgressPainter1.StripeSpacing = 0;
            // 
            // roundGlossPainter1
            // 
            this.roundGlossPainter1.AlphaHigh = 150;
            this.roundGlossPainter1.AlphaLow = 0;
            this.roundGlossPainter1.Color = System.Drawing.Color.Maroon;
            this.roundGlossPainter1.Style = ProgressODoom.GlossStyle.Both;
            ((ProgressODoom.ChainedGlossPainter)(this.roundGlossPainter1)).Successor = this.gradientGlossPainter1;
            this.roundGlossPainter1.TaperHeight = 6;
            // 
            // gradientGlossPainter1
            // 
            this.gradientGlossPainter1.AlphaHigh = 240;
            this.gradientGlossPainter1.AlphaLow = 0;
            this.gradientGlossPainter1.Angle = 90F;
            this.gradientGlossPainter1.Color = System.Drawing.Color.White;
            this.gradientGlossPainter1.PercentageCovered = 50;
            this.gradientGlossPainter1.Style = ProgressODoom.GlossStyle.AlongWidth;
            ((ProgressODoom.ChainedGlossPainter)(this.gradientGlossPainter1)).Successor = null;
            // 
            // plainBorderPainter1
            // 
            this.plainBorderPainter1.Color = System.Drawing.Color.Gray;
            this.plainBorderPainter1.RoundedCorners = true;
            this.plainBorderPainter1.Style = ProgressODoom.PlainBorderPainter.PlainBorderStyle.AroundEntireProgressBar;
            // 
            // plainBackgroundPainter1
            // 
            this.plainBackgroundPainter1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.plainBackgroundPainter1.GlossPainter = this.gradientGlossPainter1;
            // 
            // roundGlossPainter2
            // 
            this.roundGlossPainter2.AlphaHigh = 240;
            this.roundGlossPainter2.AlphaLow = 0;
            this.roundGlossPainter2.Color = System.Drawing.Color.White;
            this.roundGlossPainter2.Style = ProgressODoom.GlossStyle.AlongHeight;
            ((ProgressODoom.ChainedGlossPainter)(this.roundGlossPainter2)).Successor = null;
            this.roundGlossPainter2.TaperHeight = 4;
            // 
            // MultiProgressBar
            // 
            this.BackgroundPainter = this.plainBackgroundPainter1;
            this.BorderPainter = this.plainBorderPainter1;
            this.ResumeLayout(false);

        }

        #endregion
    }
}
