using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: Xunit.TestFramework("Torlafen.Tests.UiThreadFramework", "Torlafen.Tests")]

namespace Torlafen.Tests
{
    /// <summary>
    /// Runs every test on one thread, as the client runs on its UI thread. Mono keeps one control for the
    /// whole process that WinForms' marshalling posts to (BeginInvoke, a background worker's completion),
    /// and only the message loop of the thread that made it runs what is posted: it is made here, first.
    /// The runner goes on after a test through that control too, so a test that ends with a worker still
    /// running (the runner waits for it) no longer moves the later tests to a thread pool thread, where
    /// every completion they wait for was posted to a loop that no longer ran.
    /// </summary>
    public sealed class UiThreadFramework : XunitTestFramework
    {
        public UiThreadFramework(IMessageSink messageSink) : base(messageSink) { }

        protected override ITestFrameworkExecutor CreateExecutor(AssemblyName assemblyName)
        {
            return new Executor(assemblyName, SourceInformationProvider, DiagnosticMessageSink);
        }

        sealed class Executor : XunitTestFrameworkExecutor
        {
            public Executor(AssemblyName assemblyName, ISourceInformationProvider sourceInformationProvider, IMessageSink diagnosticMessageSink)
                : base(assemblyName, sourceInformationProvider, diagnosticMessageSink) { }

            protected override void RunTestCases(IEnumerable<IXunitTestCase> testCases, IMessageSink executionMessageSink, ITestFrameworkExecutionOptions executionOptions)
            {
                var thread = new Thread(() =>
                {
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    using (var runner = new XunitTestAssemblyRunner(TestAssembly, testCases, DiagnosticMessageSink, executionMessageSink, executionOptions))
                    {
                        Task run = runner.RunAsync();
                        while (!run.IsCompleted)
                        {
                            Application.DoEvents();
                            Thread.Sleep(10);
                        }
                    }
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
        }
    }
}
