/*
 * Runs a borderless start-up window on its own STA thread while other code advances its progress
 * bar from any thread. The step counts live in static fields, so SetMaxSteps and IncStep can be
 * called before, during or after the window exists. ShowSplashScreen reads the counts when it
 * builds the bar, and UpdateProgress posts later changes to the window's thread through
 * BeginInvoke. CloseForm clears SplashForm before closing, which also stops further progress
 * posts.
 */
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Start-up window with the logo and a progress bar, shown on a thread of its own while the
    /// client starts. The steps are counted whether or not it is shown.
    /// </summary>
    public static class SplashScreen
    {
        /// <summary>
        /// Kept at 1 or more by SetMaxSteps and used as the bar's Maximum.
        /// </summary>
        private static int mMaxSteps = 1;
        /// <summary>
        /// Only ever increased; the bar shows it clamped to mMaxSteps.
        /// </summary>
        private static int mStep;
        /// <summary>
        /// Created on the window's thread; its properties are changed only in delegates that run
        /// there.
        /// </summary>
        private static ProgressBar mProgress;

        /// <summary>The window, null until ShowSplashScreen.</summary>
        public static Form SplashForm;

        /// <summary>The thread that runs the window; it ends when the window closes.</summary>
        public static Thread Thread;

        public static void ShowSplashScreen()
        {
            // A call while a window is already open does nothing.
            if (SplashForm != null)
                return;
            // Lets the caller wait until the window's handle exists, since UpdateProgress and
            // CloseForm do nothing before then.
            using (ManualResetEvent created = new ManualResetEvent(false))
            {
                Thread = new Thread(() =>
                {
                    Form form = new Form();
                    form.FormBorderStyle = FormBorderStyle.None;
                    form.StartPosition = FormStartPosition.CenterScreen;
                    form.ShowInTaskbar = false;
                    form.ClientSize = new Size(400, 150);
                    PictureBox logo = new PictureBox();
                    logo.Image = Properties.Resources.LogoTT_sm32;
                    logo.SizeMode = PictureBoxSizeMode.CenterImage;
                    logo.Dock = DockStyle.Fill;
                    mProgress = new ProgressBar();
                    mProgress.Dock = DockStyle.Bottom;
                    mProgress.Maximum = mMaxSteps;
                    // ProgressBar rejects a Value above Maximum. Steps counted before the window
                    // opened are clamped, so 12 steps against a maximum of 10 show as full.
                    mProgress.Value = System.Math.Min(mStep, mMaxSteps);
                    form.Controls.Add(logo);
                    form.Controls.Add(mProgress);
                    // Assigned before Application.Run so the static is already set when the caller
                    // is released.
                    SplashForm = form;
                    form.Shown += delegate { created.Set(); };
                    // HandleCreated fires before Shown; whichever comes first releases the caller,
                    // and the second Set changes nothing.
                    form.HandleCreated += delegate { created.Set(); };
                    // Runs this thread's message loop until the form closes, then the thread ends.
                    Application.Run(form);
                });
                // A background thread does not keep the process alive if the window is never
                // closed.
                Thread.IsBackground = true;
                // Windows Forms controls need a single-threaded apartment.
                Thread.SetApartmentState(ApartmentState.STA);
                Thread.Start();
                // Blocks for at most five seconds and returns whether or not the window came up.
                created.WaitOne(5000);
            }
        }

        public static void SetMaxSteps(int steps)
        {
            // A zero or negative count becomes 1, so SetMaxSteps(0) gives a one-step bar.
            mMaxSteps = steps > 0 ? steps : 1;
            UpdateProgress();
        }

        public static void IncStep()
        {
            IncStep(1);
        }

        public static void IncStep(int steps)
        {
            // No upper bound is kept here; the clamp happens only when the bar is updated.
            mStep += steps;
            UpdateProgress();
        }

        /// <summary>Closes the window; its thread then ends.</summary>
        public static void CloseForm()
        {
            Form form = SplashForm;
            if (form == null)
                return;
            // Cleared before the close is posted, so UpdateProgress stops posting and a later
            // ShowSplashScreen may open a new window.
            SplashForm = null;
            if (form.IsHandleCreated)
                form.BeginInvoke((MethodInvoker)delegate { form.Close(); });
        }

        private static void UpdateProgress()
        {
            Form form = SplashForm;
            ProgressBar bar = mProgress;
            // With no window or handle yet there is nothing to update, but the counters above are
            // already stored for ShowSplashScreen.
            if (form == null || bar == null || !form.IsHandleCreated)
                return;
            // The delegate reads the statics when it runs, not when it is queued, so several
            // queued updates all show the latest counts.
            form.BeginInvoke((MethodInvoker)delegate
            {
                bar.Maximum = mMaxSteps;
                bar.Value = System.Math.Min(mStep, mMaxSteps);
            });
        }
    }
}
