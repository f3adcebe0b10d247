/*
 * Shows the rows of the AppObjects table and lets the user insert a new row. Each row is a group,
 * a module or a module object. GetAllRecords reloads every row into both a ListView and a
 * BrwsTable, numbering rows from 1. It runs when the form loads and again after each successful
 * insert. ButtonAdd_Click checks the type, numeric ID, unique name and full name, then inserts the
 * row inside a transaction. ModuleInfo.FormFactory creates the form, sets Info and removes it from
 * its cache when the form closes.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.CommonComp;
using XPTable.Models;


namespace Torlafen.ConfigTools
{
    /// <summary>
    /// Formularz obsługujący tworzenie listy modułów zainstalowanych w systemie.
    /// </summary>
    public partial class ModList : Form, IFormPlugin, ILocalizable
    {
        #region Pola składowe

        /// <summary>
        /// Informacje o formularzu.
        /// </summary>
        private FormInfo mInfo;

        #endregion
        
        #region Konstruktor

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public ModList() {
            // Must run first, because Localize and the setup below use controls that
            // InitializeComponent creates.
            InitializeComponent();

            // If no localizer is set, the Polish texts from the designer stay in place. The
            // brwsTable headers below are always set from fixed text.
            Localize();

            // The combo box shows each item through GrantLevelCB.ToString, so the user sees
            // "Group", "Module" or "Object". The item also carries the EGrantLevel value the
            // insert needs.
            ComboBoxModType.Items.Add(new GrantLevelCB(EGrantLevel.Group, "Group"));
            ComboBoxModType.Items.Add(new GrantLevelCB(EGrantLevel.Module, "Module"));
            ComboBoxModType.Items.Add(new GrantLevelCB(EGrantLevel.ModuleObject, "Object"));

            // Tworzenie tabeli danych
            brwsTable.ColumnModel.HeaderHeight = 25;
            // Column order here must match the cell order built in GetAllRecords: number, type,
            // ID, unique name, full name, description.
            brwsTable.AddColumn(new TextColumn("Lp.", 30));
            brwsTable.AddColumn(new TextColumn("Typ", 55));
            brwsTable.AddColumn(new TextColumn("ID obiektu", 60)).Alignment = ColumnAlignment.Right;
            brwsTable.AddColumn(new TextColumn("Unikalna nazwa", 120)).Alignment = ColumnAlignment.Right;
            brwsTable.AddColumn(new TextColumn("Pełna nazwa", 120));
            brwsTable.AddColumn(new TextColumn("Opis", 180));
        }

        #endregion

        #region Metody prywatne

        /// <summary>
        /// Metoda obsługująca zdarzenie naciśnięcia przycisku "Dodaj".
        /// </summary>
        /// <param name="sender">Obiekt wysyłający zdarzenie.</param>
        /// <param name="e">Argumenty zdarzenia.</param>
        private void ButtonAdd_Click(object sender, EventArgs e) {
            // The combo box is a drop-down list with no default selection, so the user must pick a
            // type before anything else is checked.
            if (ComboBoxModType.SelectedItem == null) {
                TorlafenMessageBox.Show(LC.Localizer["Messages.TextBoxError"] + LC.Localizer["Common.LabelType"],
                    LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }
            EGrantLevel grantLevel = ((GrantLevelCB)ComboBoxModType.SelectedItem).GrantLevel;
            // sprawdzamy poprawność danych
            UInt16 idObject;
            try {
                // Text comes without prompt characters, so an empty box gives "" and Parse throws
                // FormatException. The mask allows five digits, so "70000" is above
                // UInt16.MaxValue and throws OverflowException. Both are caught below.
                idObject = UInt16.Parse(TextBoxObjID.Text);
            }
            catch (Exception) {
                TorlafenMessageBox.Show(LC.Localizer["Messages.TextBoxError"] + LC.Localizer["ConfigTools.ModLstIdObj"],
                    LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }

            String uniqName;
            // Only an empty string is refused. A value of spaces passes.
            if ((uniqName = TextBoxUniqName.Text).Length == 0) {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullUniqName"],
                    LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }
            String name;
            if ((name = TextBoxName.Text).Length == 0) {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullModName"],
                    LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }
            // The description may be empty; in that case the insert stores NULL instead of an
            // empty string.
            String info = TextBoxInfo.Text;

            /// Dodajemy nowy rekord do bazy danych
            SqlStmt stmt = null;
            try {
                // The statement text is assembled piece by piece. Each single quote in a text
                // value is doubled so the value stays one SQL literal: for example O'Brien is
                // written as 'O''Brien'.
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append("INSERT INTO AppObjects(idObject, uniqName, grantLevel, name, info)");
                // The grant level is written as its byte value. GetAllRecords reads it back with
                // GetInt8 and casts it to EGrantLevel.
                stmt.AppendFormat("VALUES({0},'{1}',{2},", idObject, uniqName.Replace("'", "''"), (byte)grantLevel);
                stmt.AppendFormat("'{0}',", name.Replace("'", "''"));
                // For example, info "abc" becomes 'abc' and an empty info becomes NULL, which
                // closes the VALUES list.
                stmt.AppendFormat("{0})", (info.Length > 0) ? String.Format("'{0}'", info.Replace("'", "''")) : "NULL");
                // Execute and commit only after the transaction has been opened here.
                stmt.PrepareQueryAndBeginTransaction();
                stmt.ExecuteNonQuery();
                stmt.Close();
                stmt.Commit();
            } catch (System.Data.SqlClient.SqlException ex) {
                // Only SqlException is handled. The statement is closed and rolled back, the error
                // is shown, and the method returns without reloading the lists.
                if (stmt != null)
                    stmt.Close();
                if (stmt != null)
                    stmt.Rollback();
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }

            // Reached only after a successful commit, so the new row appears in both lists.
            GetAllRecords();
        }

        /// <summary>
        /// Metoda odczytująca wszystki rekordy z bazy danych.
        /// </summary>
        private void GetAllRecords() {
            // Both views are emptied before reading, so rows from an earlier load are not shown
            // twice.
            if (ListViewModules.Items.Count > 0) {
                ListViewModules.Items.Clear();
            }
            brwsTable.TableModel.Rows.Clear();
            SqlStmt sql = null;
            try {
                sql = new SqlStmt(AGS.SqlConn);
                // Column indexes used below: 0 idObject, 1 trimmed uniqName, 2 grantLevel, 3
                // trimmed name, 4 info. The display order differs: type, ID, unique name, name,
                // info.
                sql.Query = "SELECT idObject, RTRIM(uniqName), grantLevel, RTRIM(name), info FROM AppObjects";
                sql.PrepareQuery();
                sql.Execute();
                Int32 i = 1;
                while (sql.Read()) {
                    ListViewItem item = ListViewModules.Items.Add(new ListViewItem(i.ToString()));
                    // The stored byte is cast to EGrantLevel and shown by its enum name, for
                    // example "Module".
                    item.SubItems.Add(((EGrantLevel)sql.GetInt8(2)).ToString());
                    item.SubItems.Add(sql.GetInt16(0).ToString());
                    item.SubItems.Add(sql.GetString(1));
                    item.SubItems.Add(sql.GetString(3));
                    // Passes "" as the second argument for info, the column that is NULL when no
                    // description was entered.
                    item.SubItems.Add(sql.GetString(4, ""));

                    // drugi sposób
                    Row row = brwsTable.AddRow(new Row());
                    // Fills brwsTable with the same values as the ListView row above, in the same
                    // column order.
                    row.Cells.AddRange(new Cell[] {
                        new Cell(i.ToString()), 
                        new Cell(((EGrantLevel)sql.GetInt8(2)).ToString()),
                        new Cell(sql.GetInt16(0).ToString()),
                        new Cell(sql.GetString(1)),
                        new Cell(sql.GetString(3)),
                        new Cell(sql.GetString(4, ""))
                    });
                    ++i;
                }
            } catch (System.Data.SqlClient.SqlException) {
                // A read error is only reported. Any rows already added stay in the views.
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"], LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
            finally {
                // Runs on success and on failure, so the statement is always closed.
                if (sql != null) {
                    sql.Close();
                }
            }
        }

        #endregion

        #region Metody i zdarzenia formularza

        /// <summary>
        /// Metoda lokalizująca formularz.
        /// </summary>
        public void Localize() {
            // Skips every text change when the localizer is not set.
            if (LC.Localizer != null) {
                this.Text = LC.Localizer["ConfigTools.ModLst"];
                bevelLine1.Text = LC.Localizer["ConfigTools.ModLstBevel"];
                label1.Text = LC.Localizer["Common.LabelType"];
                label2.Text = LC.Localizer["ConfigTools.ModLstIdObj"];
                label3.Text = LC.Localizer["ConfigTools.ModLstUniqName"];
                label4.Text = LC.Localizer["ConfigTools.ModLstName"];
                label5.Text = LC.Localizer["Common.LabelDesc"];
                groupBox1.Text = LC.Localizer["ConfigTools.ModLstNewMod"];
                columnHeader1.Text = LC.Localizer["Common.Lp"];
                columnHeader2.Text = LC.Localizer["Common.LabelType"];
                columnHeader3.Text = LC.Localizer["ConfigTools.ModLstIdObj"];
                columnHeader4.Text = LC.Localizer["ConfigTools.ModLstUniqName"];
                columnHeader5.Text = LC.Localizer["ConfigTools.ModLstName"];
                columnHeader6.Text = LC.Localizer["Common.LabelDesc"];
                ButtonAdd.Text = LC.Localizer["Common.Button_Add"];
            }
        }

        /// <summary>
        /// Metoda obsługująca zdarzenie wczytywania okna.
        /// </summary>
        /// <param name="sender">Obiekt wysyłający zdarzenie.</param>
        /// <param name="e">Argumenty zdarzenia.</param>
        private void ModList_Load(object sender, EventArgs e) {
            // Fills the lists when the form first loads.
            GetAllRecords();
        }

        #endregion
        
        #region Właściwości

        /// <summary>
        /// ModuleInfo.FormFactory sets this and marks it open. ModuleInfo.FormClosed reads it to
        /// mark the form closed and drop it from the cache.
        /// </summary>
        public FormInfo Info {
            get { return mInfo; }
            set { mInfo = value; }
        }

        /// <summary>
        /// No icon of its own is returned.
        /// </summary>
        public Icon FormIcon {
            get { return null; }
        }

        /// <summary>
        /// No images of its own are returned.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages {
            get { return null; }
        }

        #endregion
    }

    /// <summary>
    /// Klasa służąca do umieszczenia w ComboBoxie.
    /// </summary>
    class GrantLevelCB
    {
        /// <summary>
        /// The level stored in the grantLevel column when this item is chosen.
        /// </summary>
        public Torlafen.Kernel.EGrantLevel GrantLevel;
        public String TypeName;

        public GrantLevelCB(Torlafen.Kernel.EGrantLevel level, String name) {
            GrantLevel = level;
            TypeName = name;
        }

        /// <summary>
        /// The text the combo box shows for this item.
        /// </summary>
        public override string ToString() {
            return TypeName;
        }
    }
}
