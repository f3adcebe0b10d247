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
    // with the database's createDBUser / modDBUser as the server's DatabaseMgr runs them.
    public partial class MainFormTests
    {
        /// <summary>
        /// Logs in as the client runs it, the application server's stand-in given the SQL settings
        /// of the server's DatabaseMgr, and opens the users card (and others) as their menu items
        /// do. The users made go at the end.
        /// </summary>
        void WithUsersCard(Action<FUsers, Func<string, Form>> act)
        {
            try
            {
                LoggedIn((main, app) => act((FUsers)Open(main, "FUsers"), name => Open(main, name)),
                    app => app.Server.SetSql(mSql.DataSource, SqlServerFixture.Login, FentaTo.PsswdSupport.Encrypt(SqlServerFixture.Password)));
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
        public void AUserAddedInTheUsersCard_IsListedLogsInWithItsOwnLoginAndHasItsLevelChanged()
        {
            WithUsersCard((card, open) =>
            {
                var list = Get<Table>(card, "UsersList");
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
                var workers = (FPersonals)open("FPersonals");
                Get<Torlafen.CommonComp.ComboTreeUnits>(workers, "CBTreeUnits").SelectedUnitId = 1;
                Get<Torlafen.CommonComp.WorkerList>(workers, "WorkerList").SelectedWorker = 1;
                Invoke(workers, "BItemGoTo_Click", workers, EventArgs.Empty);
                Assert.Equal("torlafen", list.SelectedItems.Single().Cells[1].Text);

                // Its own login, as FormConnect's first step signs in.
                using (var connect = NewConnect("Haslo#2024"))
                {
                    connect.Login = "torlafen_jan";
                    Assert.True((bool)Invoke(connect, "ConnectToSql"), connect.ErrorMesssage);
                }
            });
        }

        [Fact]
        public void TheUserEditorRefusesANewUserWithoutALoginOrWithATakenOne_WithItsMessages()
        {
            WithUsersCard((card, _) =>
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
    }
}
