using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using Microsoft.CSharp;
using Torlafen.Kernel;
using Torlafen.PluginInterface;
using Xunit;

namespace Torlafen.Tests.Vocab
{
    public class HolidaysPluginTests
    {
        /// <summary>
        /// As the client does it: HolidaysPlugin.dll (part 024) lies in the Plugins folder,
        /// PluginServices creates every public type that implements ITorlafenPlugin, and
        /// DayCalendar asks the one named Torlafen.HolidaysPlugin.HolidayPlugin, as an
        /// IHolidaysPlugin, for the free days of a year. The library is built here from 024's
        /// source against this Torlafen.dll.
        /// </summary>
        [Fact]
        public void PluginFromPluginsFolderGivesPolishHolidaysWithEaster()
        {
            string pluginsDir = Path.Combine(Path.GetTempPath(), "vocab-plugins-" + Guid.NewGuid());
            Directory.CreateDirectory(pluginsDir);
            PluginServices plugins = new PluginServices();
            try
            {
                CompilerParameters options = new CompilerParameters(new[] { "System.dll", typeof(ITorlafenPlugin).Assembly.Location });
                options.OutputAssembly = Path.Combine(pluginsDir, "HolidaysPlugin.dll");
                CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromFile(options, HolidayPluginSource());
                Assert.False(built.Errors.HasErrors);

                plugins.LoadPlugins(pluginsDir);

                Assert.Null(plugins.GetPlugin("Torlafen.PluginInterface.IHolidaysPlugin"));
                IHolidaysPlugin holidays = plugins.GetPlugin("Torlafen.HolidaysPlugin.HolidayPlugin") as IHolidaysPlugin;
                Assert.NotNull(holidays);
                Dictionary<DateTime, string> days = holidays.GetHolidays(2024, "pl");
                Assert.Equal(13, days.Count);
                Assert.True(days.ContainsKey(new DateTime(2024, 4, 1)));   // Easter Monday
                Assert.True(days.ContainsKey(new DateTime(2024, 5, 30)));  // Corpus Christi
                Assert.Empty(holidays.GetHolidays(2024, "de"));
            }
            finally
            {
                plugins.ClosePlugins();
                try { Directory.Delete(pluginsDir, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
            }
        }

        private static string HolidayPluginSource()
        {
            return Path.Combine(Torlafen.Tests.Kernel.RepoFiles.Root, "src", "Torlafen", "HolidaysPlugin", "HolidayPlugin.cs");
        }
    }
}
