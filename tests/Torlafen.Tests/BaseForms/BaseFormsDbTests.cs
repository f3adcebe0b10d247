/*
 * Drives the base forms module's windows and the worker and vehicle list controls against a SQL
 * Server database. Rows are seeded with SQL, and results are checked both in the controls and in
 * the tables. The constructor sets up the AGS connection, cache and user, and asserts that
 * ReadUserData succeeds so that a failed login stops every test early. Dispose undoes this. Forms
 * come from MInf.ModInfo.FormFactory and are then driven by reflection: Field reads private
 * controls, and Call runs private click handlers with the form as sender. This runs the same
 * handler code a click would, without simulating input.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torlafen.BaseForms;
using Torlafen.BaseForms.Co2States;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.BaseForms
{
    /// <summary>
    /// The base forms module and the shared controls against the SQL stand-in loaded with db/:
    /// the program's state after login is set up as FormConnect and LoginUser leave it (the SQL
    /// connection string, the cache connection, the cache manager and the logged-in user read by
    /// UserInfo.ReadUserData).
    /// </summary>
    public class BaseFormsDbTests : IClassFixture<SqlServerFixture>, IDisposable
    {
        /// <summary>
        /// Used for the checking connections opened by Query.
        /// </summary>
        readonly SqlServerFixture mSql;

        public BaseFormsDbTests(SqlServerFixture sql)
        {
            mSql = sql;
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            // The user is built from the fixture's credentials before ReadUserData fills in the
            // rest of the user's data.
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
        }

        public void Dispose()
        {
            AGS.Glob.User = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
        }

        static T Field<T>(object o, string name)
        {
            // Looks only at fields declared non-public on the object's own type. A renamed field
            // makes GetField return null, and this line then throws NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        static void Call(object o, string name)
        {
            // Every handler is invoked as (sender, EventArgs.Empty) with the form as sender. A
            // handler with a different parameter count makes Invoke throw
            // TargetParameterCountException.
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { o, EventArgs.Empty });
        }

        /// <summary>
        /// Query returns the raw scalar for the decimal check, and Scalar converts it to int. The
        /// seeding batches end in SELECT 1 so each call has a value to return.
        /// </summary>
        object Query(string sql)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                return new SqlCommand(sql, c).ExecuteScalar();
            }
        }

        int Scalar(string sql)
        {
            return Convert.ToInt32(Query(sql));
        }

        static FormInfo Info(string name, object param)
        {
            // Only the form name and Params vary between tests. The name picks which form the
            // factory builds, and Params carries its argument: a dictionary helper, or an id for
            // the CO2 window.
            return new FormInfo(1, 0, name, EFormType.Regular, EGrantObjType.Forms, "", "", "", EDialogType.Modal, null) { Params = param };
        }

        /// <summary>A dictionary window from the base forms module's FormFactory.</summary>
        static Form OpenDict(IDictionaryHelper helper)
        {
            bool isNew;
            // isNew must be true, meaning a freshly built form rather than an existing one.
            var f = (Form)MInf.ModInfo.FormFactory(Info("FormDict", helper), out isNew);
            Assert.True(isNew);
            // Show raises the form's Load before the tests read its list.
            f.Show();
            return f;
        }

        static string[] Rows(ListView list)
        {
            // Column 1 holds the name, and Trim allows for padded values.
            return list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text.Trim()).ToArray();
        }

        [Fact]
        public void DictionaryListsAddsEditsAndDeletesRows()
        {
            Scalar("INSERT INTO DictEuroNorm (name) VALUES ('EURO 5'); SELECT 1");
            using (var f = OpenDict(new EuroNormHelper()))
            {
                var list = Field<ListView>(f, "ListViewDict");
                var box = Field<TextBox>(f, "TextBoxNew");
                Assert.Equal(new[] { "EURO 5" }, Rows(list));

                box.Text = "EURO 6";
                Call(f, "ButtonAdd_Click");
                // Sorted before comparing, since the list order is not part of the check.
                Assert.Equal(new[] { "EURO 5", "EURO 6" }, Rows(list).OrderBy(x => x).ToArray());

                list.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text.Trim() == "EURO 6").Selected = true;
                // Mod copies the selected row's name into the box. The next ButtonAdd_Click then
                // saves it as an edit of that row, so there are still two rows afterwards, not
                // three.
                Call(f, "MnuItemMod_Click");
                Assert.Equal("EURO 6", box.Text);
                box.Text = "EURO 6d";
                Call(f, "ButtonAdd_Click");
                Assert.Equal(new[] { "EURO 5", "EURO 6d" }, Rows(list).OrderBy(x => x).ToArray());

                list.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text.Trim() == "EURO 5").Selected = true;
                // Delete removes the selected row from both the list and the table, leaving only
                // EURO 6d.
                Call(f, "MnuItemDel_Click");
                Assert.Equal(new[] { "EURO 6d" }, Rows(list));
                Assert.Equal(1, Scalar("SELECT COUNT(*) FROM DictEuroNorm"));
            }
        }

        [Fact]
        public void EmptyNameIsRefused()
        {
            using (var f = OpenDict(new DriveTypeHelper()))
            {
                // A name of only spaces is refused: nothing is listed and nothing is stored.
                Field<TextBox>(f, "TextBoxNew").Text = "   ";
                Call(f, "ButtonAdd_Click");
                Assert.Empty(Field<ListView>(f, "ListViewDict").Items);
                Assert.Equal(0, Scalar("SELECT COUNT(*) FROM DictDriveType"));
            }
        }

        [Fact]
        public void EditSavesTheRowChosenForEditingWhenTheSelectionHasMoved()
        {
            // The finally block empties DictCarBody whatever happens, so later tests do not
            // inherit these two rows.
            Scalar("INSERT INTO DictCarBody (name) VALUES ('Izoterma'); INSERT INTO DictCarBody (name) VALUES ('Plandeka'); SELECT 1");
            try
            {
                using (var f = OpenDict(new CarBodyHelper()))
                {
                    var list = Field<ListView>(f, "ListViewDict");
                    var box = Field<TextBox>(f, "TextBoxNew");
                    list.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text.Trim() == "Izoterma").Selected = true;
                    Call(f, "MnuItemMod_Click");
                    // The selection moves to the next row, as the arrow keys move it, while the name is typed.
                    list.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text.Trim() == "Plandeka").Selected = true;
                    box.Text = "Izoterma XL";
                    // The rename lands on Izoterma, the row chosen by Mod, even though Plandeka is
                    // selected now. Plandeka keeps its name, as the next two checks show.
                    Call(f, "ButtonAdd_Click");
                    Assert.Equal(new[] { "Izoterma XL", "Plandeka" }, Rows(list).OrderBy(x => x).ToArray());
                    Assert.Equal(1, Scalar("SELECT COUNT(*) FROM DictCarBody WHERE name = 'Plandeka'"));
                }
            }
            finally
            {
                Scalar("DELETE FROM DictCarBody; SELECT 1");
            }
        }

        [Fact]
        public void WorkerListFillsFromTheDatabaseAndFilters()
        {
            // SCOPE_IDENTITY links each WorkersNew row to the Persons row inserted just before it.
            Scalar("INSERT INTO Persons (name, lastName, acronym) VALUES ('Jan', 'Kowalski', 'JK'); " +
                   "INSERT INTO WorkersNew (idUser, idAppointment, idOwner) VALUES (CAST(SCOPE_IDENTITY() AS INT), 1, 1); " +
                   "INSERT INTO Persons (name, lastName, acronym) VALUES ('Anna', 'Nowak', 'AN'); " +
                   "INSERT INTO WorkersNew (idUser, idAppointment, idOwner) VALUES (CAST(SCOPE_IDENTITY() AS INT), 1, 1); SELECT 1");
            using (var list = new WorkerList())
            {
                list.RefreshList(-1);
                // The expected count is read from the table, so workers left by other tests are
                // counted too.
                Assert.Equal(Scalar("SELECT COUNT(*) FROM WorkersNew"), list.TableModel.Rows.Count);
                // Lower-case filter text still finds the capitalised last name.
                list.Filter("nowak");
                Assert.Equal(1, list.TableModel.Rows.Count);
                Assert.Contains("Nowak", list.TableModel.Rows[0].Cells[1].Text);
            }
        }

        [Fact]
        public void Co2RatesAreReadAndSaved()
        {
            // The rate is seeded under id 7 with fuel type id 3, and the form receives 7 through
            // Params. The list shows that row with the LPG label.
            Scalar("INSERT INTO Co2Rate (idDictEnvironmentalProtection, idCo2FuelType, co2Rate) VALUES (7, 3, 0.25); SELECT 1");
            bool isNew;
            using (var f = (FormCo2States)MInf.ModInfo.FormFactory(Info("FormCo2States", 7), out isNew))
            {
                f.Show();
                var list = Field<ListView>(f, "ListViewDict");
                Assert.Single(list.Items);
                Assert.Equal(FuelTypesCo2Dict.Dict[FuelTypesCo2.LPG], list.Items[0].Text);

                Field<ComboFuelTypesCo2>(f, "comboFuelTypesCo2").SelectedType = FuelTypesCo2.CNG;
                // Formatted in the current culture so that the decimal separator matches what the
                // form reads back.
                Field<Control>(f, "TBCost").Text = (1.5m).ToString(System.Globalization.CultureInfo.CurrentCulture);
                Call(f, "ButtonAdd_Click");
                Assert.Equal(2, list.Items.Count);
                // The new CNG rate is stored with fuel type id 4.
                Assert.Equal(1.5m, Convert.ToDecimal(Query("SELECT co2Rate FROM Co2Rate WHERE idCo2FuelType = 4")));
            }
        }

        [Fact]
        public void Co2RateEditToATypeAlreadyListedIsRefusedAndTheRowKeepsItsType()
        {
            Scalar("INSERT INTO Co2Rate (idDictEnvironmentalProtection, idCo2FuelType, co2Rate) VALUES (8, 3, 0.25); " +
                   "INSERT INTO Co2Rate (idDictEnvironmentalProtection, idCo2FuelType, co2Rate) VALUES (8, 4, 0.5); SELECT 1");
            bool isNew;
            // Suppresses the refusal message boxes so that the handlers return without waiting for
            // an answer. It is reset in finally.
            TorlafenMessageBox.NoShow = true;
            try
            {
                using (var f = (FormCo2States)MInf.ModInfo.FormFactory(Info("FormCo2States", 8), out isNew))
                {
                    f.Show();
                    var list = Field<ListView>(f, "ListViewDict");
                    var combo = Field<ComboFuelTypesCo2>(f, "comboFuelTypesCo2");
                    var cost = Field<Control>(f, "TBCost");
                    list.Items.Cast<ListViewItem>().First(i => i.Text == FuelTypesCo2Dict.Dict[FuelTypesCo2.LPG]).Selected = true;
                    // The LPG row edited to CNG, which the other row has: refused.
                    combo.SelectedType = FuelTypesCo2.CNG;
                    cost.Text = (0.75m).ToString(System.Globalization.CultureInfo.CurrentCulture);
                    Call(f, "ButtonMod_Click");
                    // The LPG row still has fuel type 3 and its old rate of 0.25, so the edit
                    // wrote nothing.
                    Assert.Equal(3, Scalar("SELECT idCo2FuelType FROM Co2Rate WHERE idDictEnvironmentalProtection = 8 AND co2Rate = 0.25"));
                    // LPG is still listed, so a second LPG rate is refused too.
                    combo.SelectedType = FuelTypesCo2.LPG;
                    cost.Text = (1.5m).ToString(System.Globalization.CultureInfo.CurrentCulture);
                    Call(f, "ButtonAdd_Click");
                    // Still exactly one LPG row for id 8.
                    Assert.Equal(1, Scalar("SELECT COUNT(*) FROM Co2Rate WHERE idDictEnvironmentalProtection = 8 AND idCo2FuelType = 3"));
                }
            }
            finally
            {
                TorlafenMessageBox.NoShow = false;
            }
        }

        [Fact]
        public void VehicleListFillsFromTheDatabaseAndFilters()
        {
            // The third vehicle is seeded as archived, with archived = 1.
            Scalar("INSERT INTO MeasureObjects (name, type, archived, idOwner, refName) VALUES ('Volvo FH', 1, 0, 1, 'WX 1'); " +
                   "INSERT INTO MeasureObjects (name, type, archived, idOwner, refName) VALUES ('Scania R', 1, 0, 1, 'WX 2'); " +
                   "INSERT INTO MeasureObjects (name, type, archived, idOwner, refName) VALUES ('Old MAN', 1, 1, 1, 'WX 3'); SELECT 1");
            using (var list = new MObjectList())
            {
                // Only the two vehicles that are not archived are listed.
                list.RefreshList(1, MOTypes.Vehicles);
                Assert.Equal(2, list.TableModel.Rows.Count);
                list.Filter("scania");
                Assert.Equal(1, list.TableModel.Rows.Count);
                Assert.Contains("Scania R", list.TableModel.Rows[0].Cells[1].Text);
            }
        }

        [Fact]
        public void VehicleListDrawsTheNameInBlackAndItsNumberInGrayBelow()
        {
            Scalar("INSERT INTO MeasureObjects (name, type, archived, idOwner, refName) VALUES ('Iveco Daily', 1, 0, 1, 'WX 9'); SELECT 1");
            try
            {
                using (var form = new Form { ClientSize = new System.Drawing.Size(300, 400) })
                using (var list = new MObjectList { Dock = DockStyle.Fill })
                {
                    form.Controls.Add(list);
                    form.Show();
                    list.RefreshList(1, MOTypes.Vehicles);
                    // The row is found through the MOData in its Tag, not by its index.
                    int row = list.TableModel.Rows.Cast<global::XPTable.Models.Row>().Single(r => ((MOData)r.Tag).MOName == "Iveco Daily").Index;
                    System.Drawing.Rectangle cell = list.CellRect(row, 1);
                    using (var bmp = new System.Drawing.Bitmap(list.Width, list.Height))
                    using (var bold = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont, System.Drawing.FontStyle.Bold))
                    {
                        // Renders the list into the bitmap so that the cell's pixels can be read.
                        list.DrawToBitmap(bmp, new System.Drawing.Rectangle(System.Drawing.Point.Empty, list.Size));
                        // The lines of text (pixels at least as dark as gray text on white, the lighter
                        // grid and focus lines aside), each with its darkest value and its left and right ends.
                        var lines = new System.Collections.Generic.List<int[]>();
                        bool inLine = false;
                        for (int y = cell.Top; y < cell.Bottom; y++)
                        {
                            // A pixel counts as ink when the mean of its channels is below 150.
                            var ink = Enumerable.Range(cell.Left, cell.Width).Where(x => Gray(bmp.GetPixel(x, y)) < 150).ToList();
                            if (ink.Count == 0) { inLine = false; continue; }
                            // Each new run of inked pixel rows opens a line as {darkest 255, left
                            // int.MaxValue, right 0}, which the following Min and Max calls then
                            // narrow.
                            if (!inLine) lines.Add(new[] { 255, int.MaxValue, 0 });
                            inLine = true;
                            int[] l = lines[lines.Count - 1];
                            l[0] = Math.Min(l[0], ink.Min(x => Gray(bmp.GetPixel(x, y))));
                            l[1] = Math.Min(l[1], ink.Min());
                            l[2] = Math.Max(l[2], ink.Max());
                        }
                        // Lists every line found, to serve as the failure message for the
                        // assertions below.
                        string seen = string.Join("; ", lines.Select(l => string.Join(",", l)));
                        Assert.True(lines.Count == 2, seen);
                        // The name alone in bold black, not the markup that formats it.
                        float nameWidth = System.Windows.Forms.TextRenderer.MeasureText("Iveco Daily", bold).Width;
                        // The first line must be dark (under 60) and no wider than 1.3 times the
                        // bold name. For example, a measured width of 70 allows up to 91 pixels,
                        // so markup drawn as text would exceed it.
                        Assert.True(lines[0][0] < 60 && lines[0][2] - lines[0][1] < nameWidth * 1.3, seen);
                        // Below it the number and registration in gray, nothing as dark as the name.
                        Assert.True(lines[1][0] > 90, seen);
                    }
                }
            }
            finally
            {
                // Removes the seeded vehicle even if an assertion fails.
                Scalar("DELETE FROM MeasureObjects WHERE name = 'Iveco Daily'; SELECT 1");
            }
        }

        static int Gray(System.Drawing.Color c)
        {
            // The plain mean of the three channels: black gives 0 and white gives 255.
            return (c.R + c.G + c.B) / 3;
        }
    }
}
