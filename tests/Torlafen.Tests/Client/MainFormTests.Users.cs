using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torlafen.CardFiles;
using Torlafen.CardFiles.Canvas;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Torlafen.TorlafenClient;
using XPTable.Models;
using Xunit;

namespace Torlafen.Tests.Client
{
    // The users card (FUsers, opened as its menu item opens it after the client's login) and its
    // editor FEditUser, against the application server's stand-in, which makes and changes users
    // with the database's createDBUser / modDBUser as the server's DatabaseMgr runs them; the
    // organisation units card as the seeded administrator opens it.
    public partial class MainFormTests
    {
        /// <summary>
        /// Logs in as the client runs it, the application server's stand-in given the SQL settings
        /// of the server's DatabaseMgr (a later login finds the stand-ins), and opens the users card
        /// as its menu item does. The users made go at the end.
        /// </summary>
        void WithUsersCard(Action<FUsers, MainForm, AppServerFixture> act)
        {
            try
            {
                LoggedIn((main, app) => act((FUsers)Open(main, "FUsers"), main, app), app =>
                {
                    app.Server.SetSql(mSql.DataSource, SqlServerFixture.Login, FentaTo.PsswdSupport.Encrypt(SqlServerFixture.Password));
                    SeededServersAreTheStandIns(app);
                });
            }
            finally
            {
                Scalar("DELETE FROM Users WHERE login = 'torlafen_jan'");
            }
        }

        /// <summary>Runs the editor's save, answering Yes to each message it shows; gives their texts.</summary>
        static List<string> Save(FEditUser edit)
        {
            var texts = new List<string>();
            using (var answer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                answer.Tick += (s, e) =>
                {
                    foreach (FormMessage box in Application.OpenForms.OfType<FormMessage>().Where(b => b.Visible && b.DialogResult == DialogResult.None).ToList())
                    {
                        texts.Add(box.LabelMessage.Text);
                        box.DialogResult = DialogResult.Yes;
                    }
                };
                answer.Start();
                Get<Torlafen.CommonComp.SaveCancelLogo>(edit, "saveCancelLogo1").AcceptButton.PerformClick();
            }
            return texts;
        }

        [Fact]
        public void AUserAddedInTheUsersCard_IsListedHasItsLevelChangedAndSignsInWithItsOwnLogin()
        {
            WithUsersCard((card, main, app) =>
            {
                var list = Get<Table>(card, "UsersList");
                Assert.Equal(new[] { "CardFiles.LabelFullName", "TorlafenClient.Login", "CardFiles.LabelRLevel", "CardFiles.ECTabGrants", "CardFiles.ECTabOrgUnits" }
                    .Select(k => LC.Localizer[k]), list.ColumnModel.Columns.Cast<Column>().Select(c => c.Text));
                List<string> asked = null;
                using (WhenShown<FEditUser>(e =>
                {
                    var login = Get<PersonLoginCanv>(e, "LoginCanv");
                    login.TextBoxLogin.Text = "jan";
                    login.SecTextBoxPass.Text = login.SecTextBoxRepPass.Text = "Haslo#2024";
                    login.UserRightLevel = EUserRightLevel.Specialist;
                    asked = Save(e);
                }))
                    Get<ToolStripButton>(card, "BItemAdd").PerformClick();
                // Made without a worker, as the editor asks.
                Assert.Contains(LC.Localizer["Messages.NullWorker"], Assert.Single(asked));
                Row added = list.SelectedItems.Single();
                Assert.Equal(new[] { "jan", LC.Localizer["TorlafenClient.Specialist"] }, new[] { added.Cells[1].Text, added.Cells[2].Text });

                using (WhenShown<FEditUser>(e =>
                {
                    Get<PersonLoginCanv>(e, "LoginCanv").UserRightLevel = EUserRightLevel.Limited;
                    asked = Save(e);
                }))
                    Get<ToolStripButton>(card, "BItemMod").PerformClick();
                Assert.Empty(asked);
                Assert.Equal(LC.Localizer["TorlafenClient.AppUser"], list.SelectedItems.Single().Cells[2].Text);

                // The workers card's user item selects the user of its worker: the seeded administrator's.
                var workers = (FPersonals)Open(main, "FPersonals");
                Get<Torlafen.CommonComp.ComboTreeUnits>(workers, "CBTreeUnits").SelectedUnitId = 1;
                Get<Torlafen.CommonComp.WorkerList>(workers, "WorkerList").SelectedWorker = 1;
                Invoke(workers, "BItemGoTo_Click", workers, EventArgs.Empty);
                Assert.Equal("torlafen", list.SelectedItems.Single().Cells[1].Text);

                // The administrator logged off, the user signs in with its own login (SQL, application server, web API).
                Invoke(main, "Logoff");
                Assert.Empty(LogInAsTheClientRunsIt(main, app, Field<DevComponents.DotNetBar.ButtonItem>(main, "BMnuLogin").RaiseClick, "torlafen_jan", "Haslo#2024"));
                Assert.Equal("torlafen_jan", AGS.Glob.User.Login);
            });
        }

        [Fact]
        public void TheUserEditorRefusesANewUserWithoutALoginOrWithATakenOne_WithItsMessages()
        {
            WithUsersCard((card, main, app) =>
            {
                List<string> empty = null, taken = null;
                bool open = false;
                using (WhenShown<FEditUser>(e =>
                {
                    var login = Get<PersonLoginCanv>(e, "LoginCanv");
                    login.SecTextBoxPass.Text = login.SecTextBoxRepPass.Text = "Haslo#2024";
                    empty = Save(e);
                    // The installation administrator's login: createDBUser answers that the login exists.
                    login.TextBoxLogin.Text = "galtavanadmin";
                    taken = Save(e);
                    open = e.Visible;
                    e.Close();
                }))
                    Get<ToolStripButton>(card, "BItemAdd").PerformClick();
                Assert.True(open);
                Assert.Equal(2, empty.Count);
                Assert.Contains(LC.Localizer["Messages.NullLogin"], empty[1]);
                Assert.Equal(2, taken.Count);
                Assert.Contains(LC.Localizer["Messages.AULoginExists"], taken[1]);
            });
        }

        [Fact]
        public void TheSeededAdministratorAddsAUnitInTheOrganisationUnitsCardAndDeletesIt_ItsOpenTreeFollows()
        {
            LoggedIn((main, app) =>
            {
                var card = (FormOrgUnit)Open(main, "FormOrgUnit");
                var tree = Get<Torlafen.CommonComp.TreeControls.FilteredOrganizationUnitsTreeView>(card, "AdvTreeJO");
                PumpUntil(() => tree.SelectGroup(1));
                // The names the tree shows, at every level.
                Func<TreeNodeCollection, IEnumerable<TreeNode>> nodes = null;
                nodes = ns => ns.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(nodes(n.Nodes)));
                Func<bool> shown = () => nodes(Find<TreeView>(tree).Nodes).Any(n => n.Text == "Oddzial Radom");
                var add = Get<DevComponents.DotNetBar.ButtonItem>(card, "BItemAdd");
                Assert.True(add.Enabled);
                using (WhenShown<FormWizardJedOrg>(w =>
                {
                    Get<TextBox>(w, "TextBoxNazwaJO").Text = "Oddzial Radom";
                    Invoke(w, "WizardJO_FinishButtonClick", w, new System.ComponentModel.CancelEventArgs());
                }))
                    add.RaiseClick();
                int id = Convert.ToInt32(Scalar("SELECT idOwner FROM Owners WHERE RTRIM(name) = 'Oddzial Radom' AND idOwnerParent = 1"));
                // The server's echo of the card's own notice: the open tree shows the unit, selected in the card.
                PumpUntil(() => shown() && card.ActIndex == id);
                Assert.True(shown());
                Assert.Equal(id, card.ActIndex);

                // Deleted once confirmed: the tree drops it.
                using (WhenShown<FormMessage>(m => m.DialogResult = DialogResult.Yes))
                    Get<DevComponents.DotNetBar.ButtonItem>(card, "BItemDel").RaiseClick();
                Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM Owners WHERE idOwner = " + id)));
                PumpUntil(() => !shown());
                Assert.False(shown());
            });
        }
    }
}
