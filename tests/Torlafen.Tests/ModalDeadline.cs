using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit.Sdk;

[assembly: Torlafen.Tests.ModalDeadline]

namespace Torlafen.Tests
{
    /// <summary>
    /// From the first test on (test classes' constructors and Dispose too), closes any modal window still
    /// open 180 s after it was first seen: a dialog a test's timer missed or left open (its fill failed,
    /// another message came first), a message box nothing answers, Mono's own file or error dialogs.
    /// An exception a window throws in a message loop, where Mono would open its exception dialog and
    /// wait, closes the modal windows at once. Either fails the test during which it came (naming the
    /// window and the exception) instead of the run hanging; one in a test class's Dispose fails the next
    /// test, its message naming the test it came in. Looked for once a second from a thread pool
    /// timer; the close is posted to the dialog's thread.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ModalDeadline : BeforeAfterTestAttribute
    {
        static readonly TimeSpan Deadline = TimeSpan.FromSeconds(180);
        static readonly Dictionary<Form, DateTime> Seen = new Dictionary<Form, DateTime>();
        static System.Threading.Timer sWatch;
        static string sTest;
        static readonly List<string> Failures = new List<string>();

        public override void Before(MethodInfo methodUnderTest)
        {
            sTest = methodUnderTest.DeclaringType.Name + "." + methodUnderTest.Name;
            if (sWatch != null)
                return;
            sWatch = new System.Threading.Timer(Check, null, 1000, 1000);
            Application.ThreadException += (s, e) =>
            {
                List<Form> modal = Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList();
                Fail(sTest + ": " + (modal.Count > 0 ? string.Join(", ", modal.Select(Name)) : "a window (none modal)") + " threw " + e.Exception);
                foreach (Form f in modal)
                    f.Close();
            };
        }

        public override void After(MethodInfo methodUnderTest)
        {
            lock (Failures)
            {
                if (Failures.Count == 0)
                    return;
                string failures = string.Join("\n", Failures);
                Failures.Clear();
                throw new XunitException(failures);
            }
        }

        static string Name(Form f)
        {
            return f.GetType().FullName + " \"" + f.Text + "\"";
        }

        static void Fail(string message)
        {
            Console.Error.WriteLine(message);
            lock (Failures)
                Failures.Add(message);
        }

        static void Check(object state)
        {
            string test = sTest;
            lock (Seen)
            {
                try
                {
                    List<Form> open = Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList();
                    foreach (Form f in Seen.Keys.Except(open).ToList())
                        Seen.Remove(f);
                    foreach (Form f in open)
                    {
                        DateTime since;
                        if (!Seen.TryGetValue(f, out since))
                            Seen[f] = DateTime.UtcNow;
                        else if (DateTime.UtcNow - since > Deadline)
                        {
                            Fail(test + ": closed " + Name(f) + ", open for " + Deadline.TotalSeconds + " s");
                            Seen[f] = DateTime.UtcNow;
                            f.BeginInvoke(new Action(() =>
                            {
                                f.DialogResult = DialogResult.Cancel;
                                f.Close();
                            }));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The list of windows changed while it was read, or the window went away: looked at again in a second.
                    Console.Error.WriteLine(test + ": " + ex.Message);
                }
            }
        }
    }
}
