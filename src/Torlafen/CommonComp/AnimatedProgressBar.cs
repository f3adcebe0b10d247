/*
 * Wraps a ProgressODoom striped progress bar so it can run in one of two modes. Without UseTimer
 * it shows a full bar with the painters' own animation at once. With UseTimer it does a timed
 * run-up from 0 to 100 before StartAnimation is called, and a timed run-down to 0 after
 * StopAnimation. Start and Stop drive both modes; in timer mode they set the mIsStarting and
 * mIsStoping flags that AnimateTimer_Tick reads to move Value by mStep per tick. SetColorSchema
 * recolours all five painters from an IAnimColorSchema. The optional starting schema is shown
 * during run-up and run-down, and ColorSchema once a run-up completes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using ProgressODoom;

namespace Torlafen.CommonComp
{
	public class AnimatedProgressBar : ProgressBarEx
	{
		/// <summary>
		/// Owns AnimateTimer, which is passed to its constructor, so disposing this container in
		/// Dispose also disposes the timer.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private ProgressODoom.PlainBackgroundPainter plainBackgroundPainter1;
		/// <summary>
		/// Shared painter: it is the gloss of the background painter and also the Successor of
		/// roundGlossPainter2, so a schema's GradientGloss colour shows in both places.
		/// </summary>
		private ProgressODoom.GradientGlossPainter gradientGlossPainter1;
		private ProgressODoom.PlainBorderPainter plainBorderPainter1;
		private ProgressODoom.StripedProgressPainter stripedProgressPainter1;
		private ProgressODoom.RoundGlossPainter roundGlossPainter2;
		/// <summary>
		/// Ticks every 5 ms while a timed run-up or run-down is in progress; it is started only by
		/// Start and Stop, and stopped by Stop or by AnimateTimer_Tick when a phase ends.
		/// </summary>
		private System.Windows.Forms.Timer AnimateTimer;

		/// <summary>
		/// Schema shown after a timed run-up completes. The constructor does not apply this default
		/// instance, so the designer colours from InitializeComponent stay until a schema is
		/// assigned or a run-up ends with a starting schema set.
		/// </summary>
		IAnimColorSchema mColorSchema = new ConnectingProgressBar();
		/// <summary>
		/// Optional schema shown during timed run-up and run-down; while it is null the current
		/// colours are left as they are.
		/// </summary>
		IAnimColorSchema mStartingColorSchema;
		/// <summary>
		/// Chooses the branch of Start and Stop; it is read on each call, not fixed when Start
		/// runs.
		/// </summary>
		bool mUseTimer = false;
		/// <summary>
		/// True from a timer-mode Start until the run-up reaches 100 or Stop cancels it.
		/// </summary>
		bool mIsStarting = false;
		/// <summary>
		/// True from a timer-mode Stop until the run-down reaches 0 in AnimateTimer_Tick.
		/// </summary>
		bool mIsStoping = false;
		/// <summary>
		/// Value change per tick; from 0, twenty ticks reach 100 (20 × 5).
		/// </summary>
		const int mStep = 5;

		#region contructors

		public AnimatedProgressBar()
			:
			base()
		{
			InitializeComponent();
		}

		public AnimatedProgressBar(IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);

			InitializeComponent();
		}
		#endregion

		#region Clean Up used resources
		protected override void
		  Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Sets a default brown striped look; any later SetColorSchema call overwrites all six
		/// painter colours set here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.plainBackgroundPainter1 = new ProgressODoom.PlainBackgroundPainter();
			this.gradientGlossPainter1 = new ProgressODoom.GradientGlossPainter();
			this.plainBorderPainter1 = new ProgressODoom.PlainBorderPainter();
			this.stripedProgressPainter1 = new ProgressODoom.StripedProgressPainter();
			this.roundGlossPainter2 = new ProgressODoom.RoundGlossPainter();
			this.AnimateTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// plainBackgroundPainter1
			// 
			this.plainBackgroundPainter1.Color = System.Drawing.Color.BurlyWood;
			this.plainBackgroundPainter1.GlossPainter = this.gradientGlossPainter1;
			// 
			// gradientGlossPainter1
			// 
			this.gradientGlossPainter1.AlphaHigh = 240;
			this.gradientGlossPainter1.AlphaLow = 0;
			this.gradientGlossPainter1.Angle = 90F;
			this.gradientGlossPainter1.Color = System.Drawing.Color.OldLace;
			this.gradientGlossPainter1.PercentageCovered = 50;
			this.gradientGlossPainter1.Style = ProgressODoom.GlossStyle.Top;
			this.gradientGlossPainter1.Successor = null;
			// 
			// plainBorderPainter1
			// 
			this.plainBorderPainter1.Color = System.Drawing.Color.SaddleBrown;
			this.plainBorderPainter1.RoundedCorners = true;
			this.plainBorderPainter1.Style = ProgressODoom.PlainBorderPainter.PlainBorderStyle.Flat;
			// 
			// stripedProgressPainter1
			// 
			this.stripedProgressPainter1.Animating = false;
			this.stripedProgressPainter1.AnimationSpeed = 10;
			this.stripedProgressPainter1.BaseColor = System.Drawing.Color.NavajoWhite;
			this.stripedProgressPainter1.GlossPainter = this.roundGlossPainter2;
			this.stripedProgressPainter1.ProgressBorderPainter = null;
			this.stripedProgressPainter1.StripeColor = System.Drawing.Color.Sienna;
			this.stripedProgressPainter1.StripeSpacing = 0;
			// 
			// roundGlossPainter2
			// 
			this.roundGlossPainter2.AlphaHigh = 150;
			this.roundGlossPainter2.AlphaLow = 0;
			this.roundGlossPainter2.Color = System.Drawing.Color.SaddleBrown;
			this.roundGlossPainter2.Style = ProgressODoom.GlossStyle.Bottom;
			this.roundGlossPainter2.Successor = this.gradientGlossPainter1;
			this.roundGlossPainter2.TaperHeight = 6;
			// 
			// AnimateTimer
			// 
			this.AnimateTimer.Interval = 5;
			this.AnimateTimer.Tick += new System.EventHandler(this.AnimateTimer_Tick);
			// 
			// AnimatedProgressBar
			// 
			this.BackgroundPainter = this.plainBackgroundPainter1;
			this.BorderPainter = this.plainBorderPainter1;
			this.MarqueeSpeed = 10;
			this.ProgressPainter = this.stripedProgressPainter1;
			this.ResumeLayout(false);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// In timer mode the bar empties, switches to the starting schema if one is set, and the
		/// timer fills it, so StartAnimation runs only once Value reaches 100. Without the timer
		/// the bar is filled and animated at once.
		/// </summary>
		public void Start()
		{
			if (mUseTimer)
			{
				// Starting from 0 keeps Value on multiples of mStep, so the run-up lands exactly
				// on 100.
				Value = 0;
				mIsStarting = true;
				if (StartingColorSchema != null)
					SetColorSchema(StartingColorSchema);
				AnimateTimer.Start();
			}
			else
			{
				Value = 100;
				StartAnimation();
			}
		}

		/// <summary>
		/// Stops the animation, that was started with the StartAnimation method.
		/// </summary>
		/// <param name="reset">if set to <c>true</c> [reset] after stop animation sets the value to zero.</param>
		public void Stop(bool reset)
		{
			// In timer mode reset is not read: after the animation stops and any starting schema
			// is applied, the timer always runs the bar down to 0.
			if (mUseTimer)
			{
				// Stop during a run-up cancels it: the bar jumps to 100 and the flag is cleared,
				// so the tick handler takes the run-down branch instead of resuming the run-up.
				if (mIsStarting)
				{
					AnimateTimer.Stop();
					Value = 100;
					mIsStarting = false;
				}
				// Set before the timer restarts so the very first tick already decreases Value.
				mIsStoping = true;
				StopAnimation();
				if (StartingColorSchema != null)
					SetColorSchema(StartingColorSchema);
				AnimateTimer.Start();
			}
			else
			{
				// Without the timer the value stays where it is unless reset is true.
				StopAnimation();
				if (reset)
					Value = 0;
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets a value indicating whether [use timer] for dynamic size of progress bar .<br/>
		/// Not recomended in real time monitoring systems<br/>
		/// Default value = false
		/// </summary>
		/// <value><c>true</c> if [use timer]; otherwise, <c>false</c>.</value>
		[System.ComponentModel.Browsable(false)]
		public bool UseTimer
		{
			get { return mUseTimer; }
			set { mUseTimer = value; }
		}

		[Browsable(false)]
		public IAnimColorSchema ColorSchema
		{
			get { return mColorSchema; }
			set
			{
				// The schema is applied at once; a null value is stored and then SetColorSchema
				// throws ArgumentNullException.
				mColorSchema = value;
				SetColorSchema(mColorSchema);
			}
		}

		[Browsable(false)]
		public IAnimColorSchema StartingColorSchema
		{
			// The getter is private, so callers can set the starting schema but only this class
			// reads it.
			private get { return mStartingColorSchema; }
			set { mStartingColorSchema = value; }
		}
		#endregion

		#region Private Mehods
		/// <summary>
		/// Copies six colours onto five painters, the striped painter taking two of them. The null
		/// check comes before any painter is touched, so a failed call leaves the colours
		/// unchanged.
		/// </summary>
		private void SetColorSchema(IAnimColorSchema colorSchema)
		{
			if (colorSchema == null)
			{
				throw new ArgumentNullException("colorSchema");
			}

			plainBackgroundPainter1.Color = colorSchema.PlainBackground;
			gradientGlossPainter1.Color = colorSchema.GradientGloss;
			plainBorderPainter1.Color = colorSchema.PlainBorder;
			stripedProgressPainter1.BaseColor = colorSchema.StripedProgressBase;
			stripedProgressPainter1.StripeColor = colorSchema.StripedProgressStripe;
			roundGlossPainter2.Color = colorSchema.RoundGloss;
			// Forces a repaint so the new colours show now rather than at the next repaint.
			Invalidate();
		}
		#endregion

		#region Timer
		/// <summary>
		/// Runs one step of whichever phase is active. The run-up branch is checked first, so a
		/// Start during a run-down hands the timer to the run-up.
		/// </summary>
		private void AnimateTimer_Tick(object sender, EventArgs e)
		{
			if (mIsStarting)
			{
				// Example: from 0 the ticks give 5, 10, … 100, and the tick after Value reaches
				// 100 ends the run-up, so a full run-up takes 21 ticks.
				if (this.Value < 100)
				{
					this.Value += mStep;
				}
				else
				{
					AnimateTimer.Stop();
					// The main schema is reapplied only when a starting schema may have replaced
					// it; with no starting schema the colours are left alone.
					if (StartingColorSchema != null)
						SetColorSchema(ColorSchema);
					StartAnimation();
					mIsStarting = false;
				}
			}
			else if (mIsStoping)
			{
				// Mirrors the run-up: from 100 it takes 20 decreasing ticks to reach 0 and one
				// more to stop the timer and clear the flag.
				if (Value > 0)
				{
					Value -= mStep;
				}
				else
				{
					AnimateTimer.Stop();
					mIsStoping = false;
				}
			}
		}
		#endregion


	}


	#region Gradient color shcemas
	/// <summary>
	/// The three-argument FromArgb gives full alpha, matching the explicit 255 used by the other
	/// schemas.
	/// </summary>
	/// <summary>Colours of the painters of an AnimatedProgressBar.</summary>
	public interface IAnimColorSchema
	{
		/// <summary>
		/// Each property feeds one painter colour in SetColorSchema: the background, the gloss
		/// shared by the background and round gloss, the border, the striped fill's base and
		/// stripes, and the round gloss.
		/// </summary>
		System.Drawing.Color PlainBackground { get; }
		System.Drawing.Color GradientGloss { get; }
		System.Drawing.Color PlainBorder { get; }
		System.Drawing.Color StripedProgressBase { get; }
		System.Drawing.Color StripedProgressStripe { get; }
		System.Drawing.Color RoundGloss { get; }
	}

	public class ConnectingProgressBar : IAnimColorSchema
	{
		#region IAnimColorSchema Members

		public System.Drawing.Color PlainBackground
		{
			get { return System.Drawing.Color.FromArgb(40, 160, 0); }
		}

		public System.Drawing.Color GradientGloss
		{
			get { return System.Drawing.Color.FromArgb(40, 160, 0); }
		}

		public System.Drawing.Color PlainBorder
		{
			get { return System.Drawing.Color.FromArgb(100, 220, 20); }
		}

		public System.Drawing.Color StripedProgressBase
		{
			get { return System.Drawing.Color.FromArgb(80, 220, 20); }
		}

		public System.Drawing.Color StripedProgressStripe
		{
			get { return System.Drawing.Color.FromArgb(150, 220, 20); }
		}

		public System.Drawing.Color RoundGloss
		{
			get { return System.Drawing.Color.FromArgb(100, 220, 20); }
		}

		#endregion
	}
	public class ReportingProgressBar : IAnimColorSchema
	{
		#region IAnimColorSchema Members

		public System.Drawing.Color PlainBackground
		{
			get { return System.Drawing.Color.FromArgb(255, 210, 234, 240); }
		}

		public System.Drawing.Color GradientGloss
		{
			get { return System.Drawing.Color.FromArgb(255, 231, 251, 251); }
		}

		public System.Drawing.Color PlainBorder
		{
			get { return System.Drawing.Color.FromArgb(255, 47, 54, 153); }
		}

		public System.Drawing.Color StripedProgressBase
		{
			get { return System.Drawing.Color.FromArgb(255, 201, 247, 255); }
		}

		public System.Drawing.Color StripedProgressStripe
		{
			get { return System.Drawing.Color.FromArgb(255, 23, 26, 255); }
		}

		public System.Drawing.Color RoundGloss
		{
			get { return System.Drawing.Color.FromArgb(255, 47, 54, 153); }
		}

		#endregion
	}

	/// <summary>
	/// Same as ReportingProgressBar except StripedProgressBase, which here equals
	/// StripedProgressStripe, so the stripes are drawn in the same colour as the fill base.
	/// </summary>
	public class ReportingProgressBar2 : IAnimColorSchema
	{
		#region IAnimColorSchema Members

		public System.Drawing.Color PlainBackground
		{
			get { return System.Drawing.Color.FromArgb(255, 210, 234, 240); }
		}

		public System.Drawing.Color GradientGloss
		{
			get { return System.Drawing.Color.FromArgb(255, 231, 251, 251); }
		}

		public System.Drawing.Color PlainBorder
		{
			get { return System.Drawing.Color.FromArgb(255, 47, 54, 153); }
		}

		public System.Drawing.Color StripedProgressBase
		{
			get { return System.Drawing.Color.FromArgb(255, 23, 26, 255); }
		}

		public System.Drawing.Color StripedProgressStripe
		{
			get { return System.Drawing.Color.FromArgb(255, 23, 26, 255); }
		}

		public System.Drawing.Color RoundGloss
		{
			get { return System.Drawing.Color.FromArgb(255, 47, 54, 153); }
		}

		#endregion
	}

	public class GreenProgressBar : IAnimColorSchema
	{
		#region IAnimColorSchema Members

		public System.Drawing.Color PlainBackground
		{
			get { return System.Drawing.Color.FromArgb(255, 201, 255, 147); }
		}

		public System.Drawing.Color GradientGloss
		{
			get { return System.Drawing.Color.FromArgb(255, 228, 255, 228); }
		}

		public System.Drawing.Color PlainBorder
		{
			get { return System.Drawing.Color.FromArgb(255, 0, 129, 23); }
		}

		public System.Drawing.Color StripedProgressBase
		{
			get { return System.Drawing.Color.FromArgb(255, 120, 255, 120); }
		}

		public System.Drawing.Color StripedProgressStripe
		{
			get { return System.Drawing.Color.FromArgb(255, 1, 117, 0); }
		}

		public System.Drawing.Color RoundGloss
		{
			get { return System.Drawing.Color.FromArgb(255, 0, 140, 0); }
		}

		#endregion
	}

	/// <summary>
	/// Reuses two colours: the border matches the stripe base, and the gradient gloss, stripes and
	/// round gloss share one grey.
	/// </summary>
	public class BrownGrayProgressBar : IAnimColorSchema
	{
		#region IAnimColorSchema Members

		public System.Drawing.Color PlainBackground
		{
			get { return System.Drawing.Color.FromArgb(255, 250, 243, 232); }
		}

		public System.Drawing.Color GradientGloss
		{
			get { return System.Drawing.Color.FromArgb(255, 216, 216, 216); }
		}

		public System.Drawing.Color PlainBorder
		{
			get { return System.Drawing.Color.FromArgb(255, 122, 78, 43); }
		}

		public System.Drawing.Color StripedProgressBase
		{
			get { return System.Drawing.Color.FromArgb(255, 122, 78, 43); }
		}

		public System.Drawing.Color StripedProgressStripe
		{
			get { return System.Drawing.Color.FromArgb(255, 216, 216, 216); }
		}

		public System.Drawing.Color RoundGloss
		{
			get { return System.Drawing.Color.FromArgb(255, 216, 216, 216); }
		}

		#endregion
	}

	public class BlueGrayProgressBar : IAnimColorSchema
	{
		#region IAnimColorSchema Members

		public System.Drawing.Color PlainBackground
		{
			get { return System.Drawing.Color.FromArgb(255, 255, 255, 255); }
		}

		public System.Drawing.Color GradientGloss
		{
			get { return System.Drawing.Color.FromArgb(255, 214, 224, 236); }
		}

		public System.Drawing.Color PlainBorder
		{
			get { return System.Drawing.Color.FromArgb(255, 56, 129, 148); }
		}

		public System.Drawing.Color StripedProgressBase
		{
			get { return System.Drawing.Color.FromArgb(255, 37, 86, 99); }
		}

		public System.Drawing.Color StripedProgressStripe
		{
			get { return System.Drawing.Color.FromArgb(255, 255, 255, 255); }
		}

		public System.Drawing.Color RoundGloss
		{
			get { return System.Drawing.Color.FromArgb(255, 173, 193, 217); }
		}

		#endregion
	}

	public class GreensProgressBar : IAnimColorSchema
	{
		#region IAnimColorSchema Members

		public System.Drawing.Color PlainBackground
		{
			get { return System.Drawing.Color.FromArgb(255, 255, 255, 255); }
		}

		public System.Drawing.Color GradientGloss
		{
			get { return System.Drawing.Color.FromArgb(255, 206, 221, 176); }
		}

		public System.Drawing.Color PlainBorder
		{
			get { return System.Drawing.Color.FromArgb(255, 39, 129, 0); }
		}

		public System.Drawing.Color StripedProgressBase
		{
			get { return System.Drawing.Color.FromArgb(255, 0, 129, 3); }
		}

		public System.Drawing.Color StripedProgressStripe
		{
			get { return System.Drawing.Color.FromArgb(255, 230, 238, 215); }
		}

		public System.Drawing.Color RoundGloss
		{
			get { return System.Drawing.Color.FromArgb(255, 206, 221, 176); }
		}

		#endregion
	}

	/// <summary>
	/// The background equals the stripe base, and the border equals the round gloss.
	/// </summary>
	public class StatusProgressBar : IAnimColorSchema
	{
		#region IAnimColorSchema Members

		public System.Drawing.Color PlainBackground
		{
			get { return System.Drawing.Color.FromArgb(255, 210, 234, 240); }
		}

		public System.Drawing.Color GradientGloss
		{
			get { return System.Drawing.Color.FromArgb(255, 255, 255, 255); }
		}

		public System.Drawing.Color PlainBorder
		{
			get { return System.Drawing.Color.FromArgb(255, 37, 86, 99); }
		}

		public System.Drawing.Color StripedProgressBase
		{
			get { return System.Drawing.Color.FromArgb(255, 210, 234, 240); }
		}

		public System.Drawing.Color StripedProgressStripe
		{
			get { return System.Drawing.Color.FromArgb(255, 56, 129, 148); }
		}

		public System.Drawing.Color RoundGloss
		{
			get { return System.Drawing.Color.FromArgb(255, 37, 86, 99); }
		}

		#endregion
	}

	public class AlarmProgressBar : IAnimColorSchema
	{
		#region IAnimColorSchema Members

		public System.Drawing.Color PlainBackground
		{
			get { return System.Drawing.Color.FromArgb(255, 255, 242, 0); }
		}

		public System.Drawing.Color GradientGloss
		{
			get { return System.Drawing.Color.FromArgb(255, 255, 255, 255); }
		}

		public System.Drawing.Color PlainBorder
		{
			get { return System.Drawing.Color.FromArgb(255, 186, 20, 25); }
		}

		public System.Drawing.Color StripedProgressBase
		{
			get { return System.Drawing.Color.FromArgb(255, 255, 242, 0); }
		}

		public System.Drawing.Color StripedProgressStripe
		{
			get { return System.Drawing.Color.FromArgb(255, 179, 2, 2); }
		}

		public System.Drawing.Color RoundGloss
		{
			get { return System.Drawing.Color.FromArgb(255, 255, 63, 10); }
		}

		#endregion
	}

	public class WarningProgressBar : IAnimColorSchema
	{
		#region IAnimColorSchema Members

		public System.Drawing.Color PlainBackground
		{
			get { return System.Drawing.Color.FromArgb(255, 255, 194, 14); }
		}

		public System.Drawing.Color GradientGloss
		{
			get { return System.Drawing.Color.FromArgb(255, 255, 253, 215); }
		}

		public System.Drawing.Color PlainBorder
		{
			get { return System.Drawing.Color.FromArgb(255, 0, 0, 0); }
		}

		public System.Drawing.Color StripedProgressBase
		{
			get { return System.Drawing.Color.FromArgb(255, 255, 242, 0); }
		}

		public System.Drawing.Color StripedProgressStripe
		{
			get { return System.Drawing.Color.FromArgb(255, 38, 38, 38); }
		}

		public System.Drawing.Color RoundGloss
		{
			get { return System.Drawing.Color.FromArgb(255, 63, 63, 63); }
		}

		#endregion
	}
	#endregion
}
