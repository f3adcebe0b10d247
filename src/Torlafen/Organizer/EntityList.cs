/*
 * Shows schedule entities (organisational units from Owners, workers and measure objects) as rows
 * of an XPTable grid, each with a 16-pixel type icon and a markup cell that puts the bold name
 * above a gray id and type code. Either RefreshList overload rebuilds the rows from one SQL query
 * and stores each row both in the table model and in mBuffor. Filter then shows a subset of
 * mBuffor without querying again, so it has nothing to show until RefreshList has run. Each row's
 * Tag holds an EntityData, which the Selected* properties read back when exactly one row is
 * selected. RecalcColumnSize keeps the text column sized to the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using XPTable.Models;
using XPTable.Renderers;

using FentaTo.Log;

using FentaTo;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Organizer.Properties;

namespace Torlafen.Organizer
{
    public class EntityList : XPTable.Models.Table, ILocalizable
    {
        /// <summary>
        /// Per-row payload kept in Row.Tag, filled from the query's columns: Entity from id and
        /// type, IdOwner from column 1, and Name as the trimmed plain name without markup.
        /// </summary>
        private class EntityData
        {
            public Entity Entity;
            public int IdOwner;
            public string Name;
        }

        /// <summary>
        /// Holds every row from the last RefreshList, so Filter can put rows back into the table
        /// after hiding them; both refresh methods clear it together with the table model.
        /// </summary>
        private List<XPTable.Models.Row> mBuffor = new List<Row>(50);
        private bool mShowArchived;

        private System.ComponentModel.IContainer components;
        private XPTable.Models.TableModel TableModelObj;
        private XPTable.Models.ColumnModel ColumnModelObj;
        private XPTable.Models.ImageColumn imageColumn1;
        private XPTable.Models.TextColumn textColumn1;
        private System.Windows.Forms.ImageList ImageListVehicles;

        /// <summary>
        /// Images are added in a fixed order (Unknown, OrgUnit, Worker, MObject) so their indexes 0
        /// to 3 match the entityType codes the queries return: type 1 maps to OrgUnit16, 2 to
        /// Worker16 and 3 to MObject16.
        /// </summary>
        public EntityList()
        {
            this.InitializeComponent();
            this.textColumn1.Renderer = new GTextRenderer(GTextWrapMode.None);
            this.EnableWordWrap = true;
            this.ImageListVehicles.Images.Add(Resources.Unknown16);
            this.ImageListVehicles.Images.Add(Resources.OrgUnit16);
            this.ImageListVehicles.Images.Add(Resources.Worker16);
            this.ImageListVehicles.Images.Add(Resources.MObject16);
            // Removes the placeholder row that InitializeComponent adds to TableModelObj, so the
            // control starts empty.
            this.TableModel.Clear();
            this.Localize();
        }

        /// <summary>
        /// Leaves NoItemsText at its default when no localizer is set.
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                this.NoItemsText = LC.Localizer["Common.NoItemsText"];
            }
        }

        [Description("Zwraca obiekt wybrany przez użytkownika na liście w kontrolce."), Browsable(false)]
        public Entity SelectedVehicle
        {
            get
            {
                // Null means nothing is selected, more than one row is selected, or the control is
                // in the designer.
                if (this.DesignMode || this.SelectedItems.Length == 0 || this.SelectedItems.Length > 1)
                {
                    return null;
                }
                XPTable.Models.Row row = this.SelectedItems[0];
                if (row == null)
                {
                    return null;
                }
                EntityData mObj = row.Tag as EntityData;
                if (mObj == null)
                {
                    return null;
                }
                return mObj.Entity;
            }
            set
            {
                EntityData mObj;

                if (this.DesignMode)
                {
                    return;
                }

                // Every row whose Entity compares equal to value with == gets SelectCell on column
                // 1, the text column; nothing happens in the designer or when no row matches.
                if (this.TableModel.Rows.Count > 0)
                {
                    foreach (Row obj in this.TableModel.Rows)
                    {
                        mObj = obj.Tag as EntityData;
                        if ((mObj != null) && (mObj.Entity == value))
                        {
                            this.TableModel.Selections.SelectCell(obj.Index, 1);
                        }
                    }
                }
            }
        }

        [Description("Zwraca nazwe obiektu wybrana przez użytkownika na liście w kontrolce."), Browsable(false)]
        public string SelectedMOName
        {
            get
            {
                // Returns the plain trimmed name stored in EntityData, not the markup shown in the
                // cell; empty string when not exactly one row is selected.
                if (this.DesignMode || this.SelectedItems.Length == 0 || this.SelectedItems.Length > 1)
                {
                    return "";
                }
                XPTable.Models.Row row = this.SelectedItems[0];
                if (row == null)
                {
                    return "";
                }
                EntityData mObj = row.Tag as EntityData;
                if (mObj == null)
                {
                    return "";
                }
                return mObj.Name;
            }
        }

        [Description("Zwraca id właściciela wybranego na liście pojazdu."), Browsable(false)]
        public int SelectedOwnerID
        {
            get
            {
                // -1 when not exactly one row is selected or the row carries no EntityData.
                if (this.DesignMode || (this.SelectedItems.Length == 0) || (this.SelectedItems.Length > 1))
                {
                    return -1;
                }
                XPTable.Models.Row objectSelected = this.SelectedItems[0];
                if (objectSelected == null)
                {
                    return -1;
                }
                EntityData vehicle = objectSelected.Tag as EntityData;
                if (vehicle == null)
                {
                    return -1;
                }
                return vehicle.IdOwner;
            }
        }

        [Description("Zwraca nazwę właściciela wybranego na liście pojazdu."), Browsable(false)]
        public string SelectedOwnerName
        {
            get
            {
                if (this.DesignMode || (this.SelectedItems.Length == 0) || (this.SelectedItems.Length > 1))
                {
                    return "";
                }
                XPTable.Models.Row objectSelected = this.SelectedItems[0];
                if (objectSelected == null)
                {
                    return "";
                }
                EntityData vehicle = objectSelected.Tag as EntityData;
                if (vehicle == null)
                {
                    return "";
                }
                // Looks the owner's name up in the OrganizationUnits cache by IdOwner; returns an
                // empty string if that cache is not an OrgUnitCache.
                OrgUnitCache ougCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.OrganizationUnits) as OrgUnitCache;
                if (ougCache == null)
                {
                    return "";
                }
                else
                {
                    return ougCache.GetItem(vehicle.IdOwner).Name;
                }
            }
        }

        [Description("Zwraca lub ustawia wartość czy wyświetlać items archiwalne."), Browsable(false)]
        public bool ShowArchived
        {
            get { return this.mShowArchived; }
            set { this.mShowArchived = value; }
        }

        /// <summary>
        /// Loads all three entity kinds at once; output columns are 0 id, 1 owner, 2 name and 3
        /// entityType, and the row builder below reads them by these indexes.
        /// </summary>
        public void RefreshList()
        {
            // BeginUpdate is paired with EndUpdate in finally, so the table leaves update mode
            // even when the query fails.
            this.BeginUpdate();
            this.TableModel.Clear();
            mBuffor.Clear();

            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append("SELECT idMeasureObject AS idScheduleEntity, idOwner, name, 3 AS entityType ");
                stmt.Append("FROM ScheduleEntities a JOIN MeasureObjects b ON b.idMeasureObject = a.idScheduleEntity ");
                stmt.Append("WHERE a.entityType = 3 ");
                stmt.Append("UNION ALL ");
                // For org units the parent unit (idOwnerParent) is returned in the owner column,
                // so IdOwner of an org unit row is its parent.
                stmt.Append("SELECT idOwner AS idScheduleEntity, idOwnerParent AS idOwner, name, 1 AS entityType ");
                stmt.Append("FROM ScheduleEntities a JOIN Owners b ON b.idOwner = a.idScheduleEntity ");
                stmt.Append("WHERE a.entityType = 1 ");
                stmt.Append("UNION ALL ");
                // Worker names are built as last name, a space, then first name, each
                // right-trimmed.
                stmt.Append("SELECT b.idUser AS idScheduleEntity, idOwner, (RTRIM(c.lastName) + ' ' + RTRIM(c.name)) AS name, 2 AS entityType ");
                stmt.Append("FROM ScheduleEntities a JOIN Workers b ON b.idUser = a.idScheduleEntity ");
                stmt.Append("JOIN Persons c ON c.idUser = b.idUser ");
                stmt.Append("WHERE a.entityType = 2; ");
                stmt.PrepareQuery();

                stmt.Execute();
                Row obj = null;
                EntityData mObj = null;

                CellStyle cstyle = new CellStyle();
                cstyle.WordWrap = true;

                // Example row id 42, name "Anna", type 2: the icon is image 2 (Worker16) and the
                // text cell becomes a bold "Anna" over a gray "#00042: 2".
                while (stmt.Read())
                {
                    mObj = new EntityData();
                    obj = new Row();
                    obj.Cells.AddRange(new Cell[] {
							new Cell("", ImageListVehicles.Images[stmt.GetInt32(3)]),
                            new Cell(string.Format("<p wrap='none'><b>{0}</b><br/><font color='gray'>{1}: {2}</font></p>", 
                                GMarkupLabel.Normalize(stmt.GetString(2).Trim()), string.Format("#{0:00000}", stmt.GetInt32(0)), stmt.GetInt32(3)), cstyle)
                        });

                    mObj.Name = stmt.GetString(2).Trim();
                    // The entityType column is narrowed to short for the Entity constructor.
                    mObj.Entity = new Entity(stmt.GetInt32(0), (short) stmt.GetInt32(3));
                    mObj.IdOwner = stmt.GetInt32(1, SqlStmt.NullInt);

                    obj.Tag = mObj;
                    obj.Editable = false;
                    // The same Row object goes into both the table and mBuffor, so Filter re-adds
                    // these instances rather than copies.
                    this.TableModel.Rows.Add(obj);
                    mBuffor.Add(obj);
                }

                stmt.Close();
            }
            catch (SqlException exp)
            {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, exp);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + exp.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
                this.EndUpdate();
                this.RecalcColumnSize();
            }
        }

        /// <summary>
        /// Loads a single entity kind. Vehicle selects measure objects, OrgUnit selects org units,
        /// and any other etype selects workers. A positive orgUnit narrows the rows to that owner;
        /// zero or less loads all rows of the kind.
        /// </summary>
        public void RefreshList(int orgUnit, EntityTypes etype)
        {
            this.BeginUpdate();
            this.TableModel.Clear();
            mBuffor.Clear();
            
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();

                if (etype == EntityTypes.Vehicle)
                {
                    stmt.Append("SELECT idMeasureObject AS idScheduleEntity, idOwner, name, 3 AS entityType ");
                    stmt.Append("FROM ScheduleEntities a JOIN MeasureObjects b ON b.idMeasureObject = a.idScheduleEntity ");
                    stmt.Append("WHERE a.entityType = 3 ");
                    if (orgUnit > 0)
                    {
                        // Example: orgUnit 7 adds " AND b.idOwner = 7 "; orgUnit is an int, so
                        // only a number is formatted in.
                        stmt.AppendFormat(" AND b.idOwner = {0} ", orgUnit);
                    }
                }
                else if (etype == EntityTypes.OrgUnit)
                {
                    stmt.Append("SELECT idOwner AS idScheduleEntity, idOwnerParent AS idOwner, name, 1 AS entityType ");
                    stmt.Append("FROM ScheduleEntities a JOIN Owners b ON b.idOwner = a.idScheduleEntity ");
                    stmt.Append("WHERE a.entityType = 1 ");
                    if (orgUnit > 0)
                    {
                        // For org units the filter is on the parent column, so the rows are the
                        // direct child units of orgUnit.
                        stmt.AppendFormat(" AND b.idOwnerParent = {0} ", orgUnit);
                    }
                }
                else
                {
                    stmt.Append("SELECT b.idUser AS idScheduleEntity, idOwner, (RTRIM(c.lastName) + ' ' + RTRIM(c.name)) AS name, 2 AS entityType ");
                    stmt.Append("FROM ScheduleEntities a JOIN Workers b ON b.idUser = a.idScheduleEntity ");
                    stmt.Append("JOIN Persons c ON c.idUser = b.idUser ");
                    stmt.Append("WHERE a.entityType = 2 ");
                    if (orgUnit > 0)
                    {
                        stmt.AppendFormat(" AND b.idOwner = {0} ", orgUnit);
                    }
                }
                stmt.PrepareQuery();

                stmt.Execute();
                Row obj = null;
                EntityData mObj = null;

                CellStyle cstyle = new CellStyle();
                cstyle.WordWrap = true;

                // Rows are built exactly as in the parameterless overload, so Filter and the
                // Selected* properties treat both the same.
                while (stmt.Read())
                {
                    mObj = new EntityData();
                    obj = new Row();
                    obj.Cells.AddRange(new Cell[] {
							new Cell("", ImageListVehicles.Images[stmt.GetInt32(3)]),
                            new Cell(string.Format("<p wrap='none'><b>{0}</b><br/><font color='gray'>{1}: {2}</font></p>", 
                                GMarkupLabel.Normalize(stmt.GetString(2).Trim()), string.Format("#{0:00000}", stmt.GetInt32(0)), stmt.GetInt32(3)), cstyle)
                        });

                    mObj.Name = stmt.GetString(2).Trim();
                    mObj.Entity = new Entity(stmt.GetInt32(0), (short)stmt.GetInt32(3));
                    mObj.IdOwner = stmt.GetInt32(1, SqlStmt.NullInt);

                    obj.Tag = mObj;
                    obj.Editable = false;
                    this.TableModel.Rows.Add(obj);
                    mBuffor.Add(obj);
                }

                stmt.Close();
            }
            catch (SqlException exp)
            {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, exp);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + exp.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
                this.EndUpdate();
                this.RecalcColumnSize();
            }
        }

        /// <summary>
        /// Rebuilds the visible rows from mBuffor, comparing the mask against the lowercased text
        /// between &lt;b&gt; and &lt;/b&gt;. The mask is lowercased too, so matching ignores
        /// case. An empty mask restores every buffered row, and a null mask
        /// throws.
        /// </summary>
        public void Filter(string mask)
        {
            this.BeginUpdate();
            // Clears only the visible rows; mBuffor keeps all of them.
            this.TableModel.Clear();
            if (mask.Length > 0)
            {
                foreach (XPTable.Models.Row row in mBuffor)
                {
                    // Example cell text "<p wrap='none'><b>anna</b><br/>..." splits into "<p
                    // wrap='none'>", "anna", "<br/>...", so index 1 is the bold name.
                    if (row.Cells[1].Text.ToLower().Split(new string[] { "<b>", "</b>" }, StringSplitOptions.RemoveEmptyEntries)[1].Contains(mask.ToLower()))
                    {
                        this.TableModel.Rows.Add(row);
                    }
                }
            }
            else
            {
                foreach (XPTable.Models.Row row in mBuffor)
                {
                    this.TableModel.Rows.Add(row);
                }
            }
            this.EndUpdate();
            this.RecalcColumnSize();
        }

        /// <summary>
        /// Width is the client width minus the 20-pixel image column and 4 pixels, at least 170.
        /// Example: client width 244 gives 220. If the rows that fit (client height / RowHeight,
        /// integer division, e.g. 369 / 30 = 12) are fewer than the row count, the vertical
        /// scrollbar width is also subtracted.
        /// </summary>
        private void RecalcColumnSize()
        {
            if (this.textColumn1 != null)
            {
                textColumn1.Width = Math.Max(this.ClientSize.Width - this.imageColumn1.Width - 4, 170);
                if ((this.ClientSize.Height / this.TableModelObj.RowHeight) < this.TableModelObj.Rows.Count)
                {
                    textColumn1.Width -= SystemInformation.VerticalScrollBarWidth;
                }
            }
        }

        /// <summary>
        /// Hooked to Resize in InitializeComponent, so the text column follows the control's width.
        /// </summary>
        private void TableObjects_Resize(object sender, EventArgs e)
        {
            this.RecalcColumnSize();
        }

        /// <summary>
        /// components owns ImageListVehicles, so disposing it releases the image list too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: two columns (20-pixel image, 175-pixel text), 30-pixel rows that
        /// RecalcColumnSize uses, no header, full-row selection, and one placeholder row that the
        /// constructor clears.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            XPTable.Models.Row row1 = new XPTable.Models.Row();
            this.ColumnModelObj = new XPTable.Models.ColumnModel();
            this.imageColumn1 = new XPTable.Models.ImageColumn();
            this.textColumn1 = new XPTable.Models.TextColumn();
            this.TableModelObj = new XPTable.Models.TableModel();
            this.ImageListVehicles = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ColumnModelObj
            // 
            this.ColumnModelObj.Columns.AddRange(new XPTable.Models.Column[] {
            this.imageColumn1,
            this.textColumn1});
            // 
            // imageColumn1
            // 
            this.imageColumn1.Alignment = XPTable.Models.ColumnAlignment.Center;
            this.imageColumn1.DrawText = false;
            this.imageColumn1.Width = 20;
            // 
            // textColumn1
            // 
            this.textColumn1.Width = 175;
            // 
            // TableModelObj
            // 
            this.TableModelObj.RowHeight = 30;
            row1.ChildIndex = 0;
            this.TableModelObj.Rows.AddRange(new XPTable.Models.Row[] {
            row1});
            // 
            // ImageListVehicles
            // 
            this.ImageListVehicles.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ImageListVehicles.ImageSize = new System.Drawing.Size(16, 16);
            this.ImageListVehicles.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // EntityList
            // 
            this.AlternatingRowColor = System.Drawing.Color.FromArgb(244, 244, 244);
            this.ColumnModel = this.ColumnModelObj;
            this.EnableWordWrap = true;
            this.FullRowSelect = true;
            this.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.Size = new System.Drawing.Size(244, 369);
            this.TableModel = this.TableModelObj;
            this.Resize += new System.EventHandler(this.TableObjects_Resize);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
