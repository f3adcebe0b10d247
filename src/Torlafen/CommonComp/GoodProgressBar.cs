/*
 * Supplies a ProgressODoom progress bar whose look comes from a swappable color scheme.
 * InitializeComponent builds and chains the painters. A scheme object implementing IStdColorSchema
 * supplies five colors, and SetColorSchema copies them onto those painters. Each scheme class
 * returns fixed colors from its getters and keeps no state of its own. Assigning ColorSchema both
 * applies the colors and repaints, while calling SetColorSchema alone only updates the painters.
 */
using System;
using System.ComponentModel;
using ProgressODoom;
using System.Drawing;
using System.Windows.Forms;

namespace Torlafen.CommonComp
{
	#region StdProgressBar
	public partial class StdProgressBar : ProgressODoom.ProgressBarEx
	{
		/// <summary>
		/// Starts as StandardProgressBar, whose five colors equal the ones InitializeComponent
		/// sets, so the getter reports the scheme actually painted before any other scheme is
		/// applied.
		/// </summary>
		private IStdColorSchema mColorSchema = new StandardProgressBar();

		public StdProgressBar()
		{
			InitializeComponent();
		}

		public StdProgressBar(IContainer container)
		{
			// Registering with the container first lets the container dispose this bar along with
			// its other components.
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// Rejects null before touching any state, so a failed call leaves the old scheme and
		/// colors in place. RoundGlossBackground goes to the gloss painter chained under the
		/// background painter, and RoundGloss goes to the gloss of the progress painter.
		/// PlainBorder goes to the painter that InitializeComponent uses for both the outer border
		/// and the progress border.
		/// </summary>
		public void SetColorSchema(IStdColorSchema colorSchema)
		{
			if (colorSchema == null) throw new ArgumentNullException("colorSchema");
			mColorSchema = colorSchema;
			plainBackgroundPainter1.Color = mColorSchema.PlainBackground;
			roundGlossPainterBack1.Color = mColorSchema.RoundGlossBackground;
			plainBorderPainter1.Color = mColorSchema.PlainBorder;
			plainProgressPainter1.Color = mColorSchema.PlainProgress;
			roundGlossPainter2.Color = mColorSchema.RoundGloss;
		}


		[Browsable(false)]
		public IStdColorSchema ColorSchema
		{
			get { return mColorSchema; }
			// Invalidate schedules a repaint so the new colors show at once, because
			// SetColorSchema does not request one.
			set { SetColorSchema(value); Invalidate(); }
		}
	}
	#endregion

	#region IStdColorSchema
	public interface IStdColorSchema
	{
		Color PlainBackground { get; }
		Color RoundGlossBackground { get; }
		Color PlainBorder { get; }
		Color PlainProgress { get; }
		Color RoundGloss { get; }
	}

	#region StandardProgressBar
	public class StandardProgressBar : IStdColorSchema
	{
		public Color PlainBackground
		{
			// The three-argument FromArgb yields an opaque gray, the same value the designer sets.
			get { return Color.FromArgb(224, 224, 224); }
		}

		public Color RoundGlossBackground
		{
			get { return Color.DarkGray; }
		}

		public Color PlainBorder
		{
			get { return Color.Gray; }
		}

		public Color PlainProgress
		{
			get { return Color.LawnGreen; }
		}

		public Color RoundGloss
		{
			get { return Color.LimeGreen; }
		}
	}
	#endregion


	#region SepiaStdProgressBar
	/// <summary>
	/// Like the schemes after it, every color here uses alpha 255, so the bar is drawn fully
	/// opaque.
	/// </summary>
	public class SepiaStdProgressBar : IStdColorSchema
	{
		public Color PlainBackground
		{
			get { return Color.FromArgb(255, 250, 243, 232); }
		}

		public Color RoundGlossBackground
		{
			get { return Color.FromArgb(255, 218, 182, 157); }
		}

		public Color PlainBorder
		{
			get { return Color.FromArgb(255, 122, 78, 43); }
		}

		public Color PlainProgress
		{
			get { return Color.FromArgb(255, 252, 230, 212); }
		}

		public Color RoundGloss
		{
			get { return Color.FromArgb(255, 133, 91, 61); }
		}
	}
	#endregion


	#region BlueStdProgressBar
	public class BlueStdProgressBar : IStdColorSchema
	{
		public Color PlainBackground
		{
			get { return Color.FromArgb(255, 255, 255, 255); }
		}

		public Color RoundGlossBackground
		{
			get { return Color.FromArgb(255, 132, 162, 198); }
		}

		public Color PlainBorder
		{
			get { return Color.FromArgb(255, 69, 98, 135); }
		}

		public Color PlainProgress
		{
			get { return Color.FromArgb(255, 164, 255, 255); }
		}

		public Color RoundGloss
		{
			get { return Color.FromArgb(255, 0, 23, 129); }
		}
	}
	#endregion


	#region BrownGrayStdProgressBar
	/// <summary>
	/// The progress fill and the border share one color here, as do the two gloss colors.
	/// </summary>
	public class BrownGrayStdProgressBar : IStdColorSchema
	{
		public Color PlainBackground
		{
			get { return Color.FromArgb(255, 250, 243, 232); }
		}

		public Color RoundGlossBackground
		{
			get { return Color.FromArgb(255, 216, 216, 216); }
		}

		public Color PlainBorder
		{
			get { return Color.FromArgb(255, 122, 78, 43); }
		}

		public Color PlainProgress
		{
			get { return Color.FromArgb(255, 122, 78, 43); }
		}

		public Color RoundGloss
		{
			get { return Color.FromArgb(255, 216, 216, 216); }
		}
	}
	#endregion


	#region BlueGrayStdProgressBar
	public class BlueGrayStdProgressBar : IStdColorSchema
	{
		public Color PlainBackground
		{
			get { return Color.FromArgb(255, 255, 255, 255); }
		}

		public Color RoundGlossBackground
		{
			get { return Color.FromArgb(255, 214, 224, 236); }
		}

		public Color PlainBorder
		{
			get { return Color.FromArgb(255, 56, 129, 148); }
		}

		public Color PlainProgress
		{
			get { return Color.FromArgb(255, 37, 86, 99); }
		}

		public Color RoundGloss
		{
			get { return Color.FromArgb(255, 173, 193, 217); }
		}
	}
	#endregion


	#region GreensStdProgressBar
	public class GreensStdProgressBar : IStdColorSchema
	{
		public Color PlainBackground
		{
			get { return Color.FromArgb(255, 255, 255, 255); }
		}

		public Color RoundGlossBackground
		{
			get { return Color.FromArgb(255, 230, 238, 215); }
		}

		public Color PlainBorder
		{
			get { return Color.FromArgb(255, 39, 129, 0); }
		}

		public Color PlainProgress
		{
			get { return Color.FromArgb(255, 0, 129, 3); }
		}

		public Color RoundGloss
		{
			get { return Color.FromArgb(255, 206, 221, 176); }
		}
	}
}
#endregion

#endregion
