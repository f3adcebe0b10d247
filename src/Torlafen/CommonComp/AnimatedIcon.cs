using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;


namespace Torlafen.CommonComp
{

	#region  class AnimatedIcon
	/// <summary>
	/// Control that plays frames from an ImageList on a background thread, between FirstFrame and
	/// LastFrame.
	/// </summary>
	[ToolboxItem(true)]
	public class AnimatedIcon : System.Windows.Forms.UserControl
	{
		public AnimatedIcon()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// All painting happens in OnPaint with double buffering. ResizeRedraw repaints on
			// every size change because the frame is stretched to the control.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		#region Overrides

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
				
				if (mThread != null)
				{
					mThread.Abort();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// AnimatedIcon
			// 
			this.BackColor = System.Drawing.Color.Transparent;
			this.Name = "AnimatedIcon";
			this.Size = new System.Drawing.Size(16, 16);
			this.ResumeLayout(false);
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Starts an animation loop.
		/// </summary>
		public void StartAnimation()
		{
			// Stop the old thread if there was one
			StopAnimation();
			// Check the frame range values
			CheckRange();
			// Create a new thread
			mThread = new Thread(new ThreadStart(threadFunc));
			// Background thread, so a running animation does not keep the process alive.
			mThread.IsBackground = true;
			// Start it
			mThread.Start();
		}

		/// <summary>
		/// Stops the running animation.
		/// </summary>
		public void StopAnimation()
		{
			if (mThread != null)
			{
				mThread.Abort();
				mThread = null;
			}
			mCurrentLoop = 0;
		}

		/// <summary>
		/// Shows the given frame.
		/// </summary>
		public void ShowFrame(int frame)
		{
			StopAnimation();
			// With no image list or an out-of-range frame, frame 0 is used.
			if (frame >= 0 && mImageList != null && frame < mImageList.Images.Count)
			{
				mCurrentFrame = frame;
			}
			else
			{
				mCurrentFrame = 0;
			}
			Refresh();
		}

		/// <summary>
		/// Overrides the paint method to draw the animation frame.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			
			// When no valid frame exists, a crossed box is drawn instead. A zero-sized control
			// draws nothing.
			if (mImageList == null || mCurrentFrame < 0 || mCurrentFrame >= mImageList.Images.Count)
			{
				if (Size.Width == 0 || Size.Height == 0) return;

				Pen pen = new Pen(SystemColors.ControlText);
				e.Graphics.DrawRectangle(pen, 0,0,Size.Width-1,Size.Height-1);
				e.Graphics.DrawLine(pen, 0,0,Size.Width,Size.Height);
				e.Graphics.DrawLine(pen, 0,Size.Height-1, Size.Width-1, 0);
				pen.Dispose();
				return;
			}
			e.Graphics.DrawImage(mImageList.Images[mCurrentFrame], 0, 0, Size.Width, Size.Height);
		}

		#endregion

		#region Public properties

		/// <summary>
		/// The ImageList that contains the images for the animation frames.
		/// </summary>
		[
		Bindable(true),
		Category("Animated Icon"),
		DefaultValue(null),
		Description("ImageList that contains images for animated frames.")
		]
		public ImageList ImageList
		{
			get { return mImageList; }
			set
			{
				if (value != mImageList)
				{
					mImageList = value;
					if (mImageList != null)
					{
						// The control takes the list's image size, and LastFrame becomes the last
						// image. An empty list gives LastFrame 0.
						Size = mImageList.ImageSize;
						LastFrame = mImageList.Images.Count > 0 ? mImageList.Images.Count - 1 : 0;
					}
					Invalidate();
				}
			}
		}
		private int mDelayInterval = 50;

		/// <summary>
		/// Delay between the frames in the animation in milliseconds.
		/// </summary>
		[
		Category("Animated Icon"),
		DefaultValue(50),
		Description("Delay in milliseconds between the frames.")
		]
		public int Delay
		{
			get { return mDelayInterval; }
			set
			{
				// Negative values are stored as their magnitude, so -80 becomes 80. Pause,
				// LoopCount, FirstFrame and LastFrame do the same.
				if (value != mDelayInterval) mDelayInterval = Math.Abs(value);
			}
		}

		/// <summary>
		/// When the animation ends the loop the component will wait the given
		/// amount of milliseconds.
		/// </summary>
		[
		Category("Animated Icon"),
		DefaultValue(0),
		Description("Pause in milliseconds after the loop ends.")
		]
		public int Pause
		{
			get { return mPause; }
			set
			{
				if (value != mPause) mPause = Math.Abs(value);
			}
		}

		/// <summary>
		/// Counter for the loop. If set to 0 than the animation is infinite.
		/// </summary>
		[
		Category("Animated Icon"),
		DefaultValue(0),
		Description("Loop counter. 0 means infinitive loop.")
		]
		public int LoopCount
		{
			get { return mLoopCount; }
			set
			{
				if (value != mLoopCount) mLoopCount = Math.Abs(value);
			}
		}

		/// <summary>
		/// The first frame of the animation.
		/// </summary>
		[
		Category("Animated Icon"),
		DefaultValue(0),
		Description("First frame of the animation.")
		]
		public int FirstFrame
		{
			get { return mFirstFrame; }
			set
			{
				if (value != mFirstFrame) mFirstFrame = Math.Abs(value);
			}
		}

		/// <summary>
		/// The last frame of the animation.
		/// </summary>
		[
		Category("Animated Icon"),
		DefaultValue(0),
		Description("Last frame of the animation.")
		]
		public int LastFrame
		{
			get { return mLastFrame; }
			set
			{
				if (value != mLastFrame) mLastFrame = Math.Abs(value);
			}
		}

		#endregion

		#region Private methods

		private void threadFunc()
		{
			bool pausing = false;
			
			mCurrentFrame = mFirstFrame;
			// Runs until StopAnimation clears mThread.
			while(mThread != null && mThread.IsAlive)
			{
				// Refresh the view with the current frame
				SynchRefresh();
				pausing = false;
				// Set the current frame to the next in the sequence.
				// If it's the last then reset the current frame to the first in the sequence.
				if (mImageList != null)
				{
					mCurrentFrame++;
					// Wraps at LastFrame or at the end of the list, whichever comes first. With
					// frames 2 to 5 and a list of 4 images, only frames 2 and 3 are shown.
					if (mCurrentFrame > mLastFrame || mCurrentFrame >= mImageList.Images.Count)
					{
						if (mPause > 0) 
						{
							// On a wrap, the pause replaces the normal delay for that step.
							Thread.Sleep(mPause);
							pausing = true;
						}
						mCurrentFrame = mFirstFrame;
						// Loops are counted only when the loop count is finite.
						if (mLoopCount != 0) 
							mCurrentLoop++;
					}
					// Stop the animation loop after the loop counter end reached
					if (mLoopCount != 0 && mCurrentLoop >= mLoopCount)
					{
						StopAnimation();
					}
				}
				if (!pausing) Thread.Sleep(mDelayInterval);
			}
		}

		private delegate void SynchDelegate ();

		/// <summary>
		/// Calls the Refresh method to cause a repaint of the control.
		/// Thread safe.
		/// </summary>
		private void SynchRefresh()
		{
			// BeginInvoke posts the repaint to the UI thread and returns without waiting, so the
			// animation thread is not blocked by painting.
			if (InvokeRequired) {
				BeginInvoke(new SynchDelegate(SynchRefresh));
				return;
			}
			Refresh();
		}

		/// <summary>
		/// Checks and fixes the range values of the first and last frames.
		/// </summary>
		private void CheckRange()
		{
			// A reversed range is swapped, so FirstFrame 5 and LastFrame 2 become 2 and 5.
			if (mLastFrame < mFirstFrame)
			{
				int tmp = mFirstFrame;
				mFirstFrame = mLastFrame;
				mLastFrame = tmp;
			}
		}
		#endregion

		#region Private data members

		private Thread	mThread = null;
		private ImageList mImageList = null;
		private int mCurrentFrame = 0;
		private int mPause = 0;
		private int mLoopCount = 0;
		private int mCurrentLoop = 0;
		private int mFirstFrame = 0;
		private int mLastFrame = 0;
		private System.ComponentModel.Container components = null;
		#endregion
	}
	#endregion
}
