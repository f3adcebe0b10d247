/*
 * Checks the reports module's registration and its mail settings page without a database. The
 * constructor sets the localizer, replaces AGS.Config with a new Configuration while keeping the
 * old one in mConfig, and silences message boxes; Dispose restores both. One test compares the
 * module's list of report windows with ERegisteredForms. The other fills the mail page's private
 * text boxes by reflection and calls GetContent, which writes the settings to AGS.Config only when
 * the SMTP server settings are complete.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.Tests.Kernel;
using Xunit;

namespace Torlafen.Tests.Reports
{
    /// <summary>
    /// The reports module as MainForm registers it (its report windows and the configuration pages
    /// FormConfig hosts), with the localizer and a fresh configuration.
    /// </summary>
    public class ReportsSettingsTests : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so this captures the configuration
        /// in place before it is replaced.
        /// </summary>
        readonly Configuration mConfig = AGS.Config;

        public ReportsSettingsTests()
        {
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            AGS.Config = new Configuration();
            TorlafenMessageBox.NoShow = true;
        }

        public void Dispose()
        {
            TorlafenMessageBox.NoShow = false;
            AGS.Config = mConfig;
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        [Fact]
        public void ModuleListsEveryReportWindowUnderItsModule()
        {
            var reports = new ModuleInfo();
            // One FormInfo for each ERegisteredForms value.
            Assert.Equal(Enum.GetValues(typeof(ERegisteredForms)).Length, reports.Forms.Count);
            FormInfo rscp = reports.Forms.First(f => f.UniqName == "RSCP_KPO");
            // A window's IdObject is its ERegisteredForms value.
            Assert.Equal((ushort)ERegisteredForms.RSCP_KPO, rscp.IdObject);
            // The main form opens a report through the module its IdModule names.
            Assert.Equal(ERegisteredModules.modReports, rscp.IdModule);
            // No two windows share an IdForm.
            Assert.Equal(reports.Forms.Count, reports.Forms.Select(f => f.IdForm).Distinct().Count());
        }

        [Fact]
        public void MailSettingsAreSavedAndAnIncompleteServerIsRefused()
        {
            var page = new ModuleInfo().ConfigCanvas.OfType<RepMailCfgCanv>().Single();
            // Loads the page from the new, empty configuration before the test overwrites its
            // fields.
            page.SetContent();
            Field<TextBox>(page, "TBAdr1").Text = "fleet@example.test";
            Field<CheckBox>(page, "CheckXls").Checked = true;
            Field<CheckBox>(page, "ChBoxUseDefault").Checked = false;
            Field<TextBox>(page, "TBoxAddrSMTP").Text = "127.0.0.1";
            Field<TextBox>(page, "TBoxLoginSMTP").Text = "";
            Field<TextBox>(page, "TBoxPsswdSMTP").Text = "secret";
            Field<TextBox>(page, "TBoxReplyAddr").Text = "reply@example.test";
            Field<TextBox>(page, "TBoxPortSMTP").Text = "2525";

            // Without a login nothing is saved.
            Assert.False(page.GetContent());
            // The new configuration starts empty, so an empty Adr1 proves the refused call wrote
            // nothing.
            Assert.Equal("", AGS.Config.GetValue("/Main/StdReports/Mail/Adr1", ""));

            Field<TextBox>(page, "TBoxLoginSMTP").Text = " reports ";
            // A login padded with spaces is accepted.
            Assert.True(page.GetContent());
            Assert.Equal("fleet@example.test", AGS.Config.GetValue("/Main/StdReports/Mail/Adr1", ""));
            Assert.True(AGS.Config.GetValue("/Main/StdReports/Mail/AttachXls", false));
            // The login is stored trimmed, and the port text is stored as the number 2525.
            Assert.Equal("reports", AGS.Config.SMTPServer.Login);
            Assert.Equal(2525, AGS.Config.SMTPServer.Port);
        }
    }
}
