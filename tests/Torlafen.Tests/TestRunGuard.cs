using System;
using System.Linq;
using System.Windows.Forms;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: Xunit.TestFramework("Torlafen.Tests.TestRunGuard", "Torlafen.Tests")]

namespace Torlafen.Tests
{
    /// <summary>
    /// xunit's own test framework, with Application.ThreadException handled for the run: an exception
    /// that a window's event throws in a modal loop (a dialog a test's timer answers) would otherwise
    /// open Mono's exception dialog, which nothing answers, and the run would hang. The exception is
    /// written out and the modal windows are closed, so the test fails instead.
    /// </summary>
    public class TestRunGuard : XunitTestFramework
    {
        public TestRunGuard(IMessageSink sink) : base(sink)
        {
            Application.ThreadException += (s, e) =>
            {
                Console.Error.WriteLine(e.Exception);
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    f.Close();
            };
        }
    }
}
