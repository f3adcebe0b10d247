using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.Editors;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.RoutePlanning;
using Torlafen.Tests.Kernel;
using Xunit;

namespace Torlafen.Tests.RoutePlanning
{
    /// <summary>
    /// The planner settings page as the options window gets it (MInf.ModInfo.ConfigCanvas): saved
    /// into AGS.Config by GetContent and read back by SetContent.
    /// </summary>
    public class RoutePlanningSettingsTests : IDisposable
    {
        readonly Configuration mConfig = AGS.Config;

        /// <summary>The module as MainForm registers it: MInf.ModInfo, reached through IModulePlugin
        /// (so this file builds while MInf is still kept out of the default build).</summary>
        internal static IModulePlugin Module(string field = "ModInfo")
        {
            return (IModulePlugin)typeof(RPlanDataSource).Assembly.GetType("Torlafen.RoutePlanning.MInf", true).GetField(field).GetValue(null);
        }

        public RoutePlanningSettingsTests()
        {
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            AGS.Config = new Configuration();
        }

        public void Dispose()
        {
            AGS.Config = mConfig;
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        [Fact]
        public void PlannerSettingsAreSavedAndABadDaysCountFallsBackToTwo()
        {
            var page = (RoutePlannerCfgCanv)Module().ConfigCanvas.Single();
            page.InitContent();
            page.SetContent();
            // Defaults: 15 hours a route, 15 minutes a stop, 2 days of routes listed.
            Assert.Equal(15, Field<IntegerInput>(page, "InputRouteTime").Value);
            Assert.Equal("2", Field<TextBox>(page, "TBShowRoutesDays").Text);

            Field<IntegerInput>(page, "InputRouteTime").Value = 9;
            Field<IntegerInput>(page, "InputBreakTime").Value = 20;
            Field<CheckBox>(page, "CheckOrder").Checked = true;
            Field<TextBox>(page, "TBShowRoutesDays").Text = "-3";
            Assert.True(page.GetContent());

            Assert.Equal(9, AGS.Config.GetValue("/Main/RoutePlan/RouteTime", 0));
            Assert.Equal(20, AGS.Config.GetValue("/Main/RoutePlan/BreakTime", 0));
            Assert.True(AGS.Config.GetValue("/Main/RoutePlan/CheckOrder", false));
            Assert.Equal(2, AGS.Config.GetValue("/Main/RoutePlan/ShowRoutesDays", -1));

            Field<TextBox>(page, "TBShowRoutesDays").Text = "0";
            page.GetContent();
            page.SetContent();
            Assert.Equal("0", Field<TextBox>(page, "TBShowRoutesDays").Text);
            Assert.Equal(9, Field<IntegerInput>(page, "InputRouteTime").Value);
        }
    }
}
