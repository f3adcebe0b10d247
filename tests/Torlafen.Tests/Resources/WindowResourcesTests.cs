using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;

namespace Torlafen.Tests.Resources
{
    public class WindowResourcesTests
    {
        private readonly ITestOutputHelper mOutput;

        public WindowResourcesTests(ITestOutputHelper output)
        {
            mOutput = output;
            // As Program.Main before any window: the localizer, which the modules' registrations (MInf) read
            // once for the whole process.
            Torlafen.LangTools.LC.Localizer = new Torlafen.LangTools.TorlafenLocalizer(System.IO.Path.Combine(Torlafen.Tests.Kernel.RepoFiles.ClientDir, "lng"), "Polish");
        }

        /// <summary>
        /// Every window of Torlafen.dll finds the resources its Designer code reads (ComponentResourceManager),
        /// and every Properties.Resources class (Torlafen.ResData's and the modules') finds its embedded
        /// .resources and each key it reads. Other failures of a window's constructor belong to other
        /// parts: they are only listed in the output.
        /// </summary>
        [Fact]
        public void EveryWindowAndResourceClassFindsItsResources()
        {
            Assembly asm = typeof(Torlafen.ResData.Properties.Resources).Assembly;
            Type[] types;
            try { types = asm.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }

            List<string> missing = new List<string>();
            List<string> other = new List<string>();

            foreach (Type t in types.Where(t => t.Name == "Resources" && t.Namespace != null && t.Namespace.EndsWith(".Properties")))
            {
                foreach (PropertyInfo p in t.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (p.PropertyType == typeof(ResourceManager) || p.PropertyType == typeof(System.Globalization.CultureInfo) || p.PropertyType == typeof(byte[]))
                        continue;
                    try
                    {
                        if (p.GetValue(null) == null)
                            missing.Add(t.FullName + "." + p.Name + ": no such key");
                    }
                    catch (Exception e)
                    {
                        missing.Add(t.FullName + "." + p.Name + ": " + Inner(e).Message);
                    }
                }
            }

            int built = 0;
            string hung = null;
            // A constructor that reports an error (no database here) must not wait on a modal message box.
            bool noShow = Torlafen.Kernel.TorlafenMessageBox.NoShow;
            Torlafen.Kernel.TorlafenMessageBox.NoShow = true;
            foreach (Type t in types.Where(t => !t.IsAbstract && !t.ContainsGenericParameters
                && (typeof(Form).IsAssignableFrom(t) || typeof(UserControl).IsAssignableFrom(t))
                && t.GetConstructor(Type.EmptyTypes) != null).OrderBy(t => t.FullName))
            {
                Exception error = null;
                Thread thread = new Thread(() =>
                {
                    try
                    {
                        using ((Control)Activator.CreateInstance(t)) { }
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
                if (!thread.Join(TimeSpan.FromSeconds(60)))
                {
                    // A constructor stuck in the toolkit holds it for the windows after it too: stop here, and fail.
                    hung = t.FullName;
                    break;
                }
                built++;
                if (error == null)
                    continue;
                if (Chain(error).Any(e => e is MissingManifestResourceException))
                    missing.Add(t.FullName + ": " + Chain(error).First(e => e is MissingManifestResourceException).Message);
                else
                    other.Add(t.FullName + ": " + Inner(error).GetType().Name + ": " + Inner(error).Message);
            }

            Torlafen.Kernel.TorlafenMessageBox.NoShow = noShow;
            mOutput.WriteLine("windows constructed: " + built + "; failures that are not about resources (other issues): " + other.Count);
            foreach (string s in other)
                mOutput.WriteLine("  " + s);
            Assert.True(hung == null, hung + ": constructor did not return within 60 s; the windows after it are not checked");
            Assert.True(missing.Count == 0, "missing resources:\n" + string.Join("\n", missing));
        }

        private static IEnumerable<Exception> Chain(Exception e)
        {
            for (; e != null; e = e.InnerException)
                yield return e;
        }

        private static Exception Inner(Exception e)
        {
            return Chain(e).Last();
        }
    }
}
