using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Torlafen.Tests.Alarms
{
    /// <summary>
    /// What a user does in the alarm module's windows: a control or handler of a window, a
    /// dialog the window opens modally answered once it shows, a wizard finished.
    /// </summary>
    internal static class AlarmsUi
    {
        internal static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                    return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>What went wrong in an answer to a dialog, thrown when its window's handler returns.</summary>
        static readonly List<Exception> Failures = new List<Exception>();
        /// <summary>Answers whose dialog has not shown yet, with the dialog's name.</summary>
        static readonly Dictionary<System.Windows.Forms.Timer, string> Pending = new Dictionary<System.Windows.Forms.Timer, string>();

        /// <summary>
        /// Runs a window's click handler, as its button does; the dialogs it was to open must have
        /// shown and been answered by the time it returns.
        /// </summary>
        internal static void Click(object o, string handler)
        {
            Failures.Clear();
            try
            {
                o.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                    .Invoke(o, new object[] { o, EventArgs.Empty });
            }
            finally
            {
                foreach (KeyValuePair<System.Windows.Forms.Timer, string> p in Pending.ToList())
                {
                    p.Key.Dispose();
                    Failures.Add(new InvalidOperationException(p.Value + " did not show"));
                }
                Pending.Clear();
            }
            if (Failures.Count > 0)
                throw new InvalidOperationException("Answering a dialog failed", Failures[0]);
        }

        /// <summary>
        /// Answers the next dialog of type T once it shows (the window opens it modally). A dialog
        /// the answer leaves open without a result, or whose answer fails, is cancelled.
        /// </summary>
        internal static void WhenShown<T>(Action<T> answer) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            Pending.Add(timer, typeof(T).Name);
            timer.Tick += (s, e) =>
            {
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
                if (f == null)
                    return;
                Pending.Remove(timer);
                timer.Dispose();
                try
                {
                    answer(f);
                }
                catch (Exception ex)
                {
                    Failures.Add(ex);
                }
                if (f.Visible && f.DialogResult == DialogResult.None)
                    f.DialogResult = DialogResult.Cancel;
            };
            timer.Start();
        }

        internal static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }

        /// <summary>Goes on with Next until Finish is offered, then clicks Finish.</summary>
        internal static void Finish(Wizard wizard)
        {
            Button finish = All(wizard).OfType<Button>().Single(b => b.Text == wizard.FinishButtonText);
            for (int i = 0; i < 5 && !finish.Enabled; i++)
                wizard.NavigateNext();
            finish.PerformClick();
        }
    }
}
