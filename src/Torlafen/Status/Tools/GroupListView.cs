/*
 * A checkbox table of status groups. The designer code builds three columns: a check box, an icon
 * with the group name, and an item count. RefreshGroups rebuilds the rows from SGP.StatusGroups,
 * leaves out empty groups, and stores each group in its row's Tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LT = Torlafen.LangTools;

namespace Torlafen.Status.Tools
{
    using XPTable.Models;

    internal class GroupListView : XPTable.Models.Table, LT.ILocalizable
    {
        #region Privates
        private IContainer components;
        // Deklaracja zmiennych formularza
        private XPTable.Models.ColumnModel TableColumns;
        private XPTable.Models.TableModel TableRows;
        private XPTable.Models.CheckBoxColumn ColCheck;
        private XPTable.Models.ImageColumn ColName;
        private XPTable.Models.TextColumn ColCount;
        #endregion

        public GroupListView() : base()
        {
            InitializeComponent();
            Localize();
        }

        /// <summary>
        /// Adding the control to the container means the container disposes it along with its other
        /// components.
        /// </summary>
        public GroupListView(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            Localize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        #region "Windows Forms Designer generated code"

        private void InitializeComponent()
        {
            this.TableColumns = new XPTable.Models.ColumnModel();
            this.TableRows = new XPTable.Models.TableModel();
            this.ColCheck = new XPTable.Models.CheckBoxColumn();
            this.ColName = new XPTable.Models.ImageColumn();
            this.ColCount = new XPTable.Models.TextColumn();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout(); 
            // 
            // TableColumns
            // 
            this.TableColumns.Columns.AddRange(new XPTable.Models.Column[] {
            this.ColCheck,
            this.ColName,
            this.ColCount});
            // 
            // TableRows
            // 
            this.TableRows.RowHeight = 24;
            // 
            // colCheck
            // 
            this.ColCheck.Width = 20;
            this.ColCheck.Editable = true;
            this.ColCheck.Alignment = XPTable.Models.ColumnAlignment.Center;
            // 
            // colName
            // 
            this.ColName.Text = "Grupa";
            this.ColName.Width = 170;
            this.ColName.Editable = false;
            // 
            // colCount
            // 
            this.ColCount.Text = "Il.poj.";
            this.ColCount.Width = 35;
            this.ColCount.Editable = false;
            this.ColCount.Alignment = XPTable.Models.ColumnAlignment.Right;
            // 
            // GroupListView
            // 
            this.ColumnModel = this.TableColumns;
            this.FullRowSelect = true;
            this.GridLines = XPTable.Models.GridLines.Both;
            this.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
            this.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.HideSelection = true;
            this.NoItemsText = "";
            this.TableModel = this.TableRows;
            this.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        public void Localize()
        {
            var loc = Torlafen.LangTools.LC.Localizer;
        }

        /// <summary>
        /// Odświeżenie visible grup z komend na statusowanie
        /// </summary>
        internal void RefreshGroups(EStatusForms esf)
        {
            // The rows are cleared first so repeated refreshes do not add duplicate rows.
            TableRows.Rows.Clear();

            // Icons come from the Active state list, and each group's IconIndex selects its image
            // from it.
            ImageList ilist = SGP.IconsLists.GetImageList(EIconStates.Active);

            // wszystkie robocze grupy statusowania
            foreach (var grp in SGP.StatusGroups.Values)
            {
                // Count is read once and reused for the filter and the text. A group with 0 items
                // gets no row, and 3 items shows as "3".
                int cnt = grp.Count();
                if (cnt > 0)
                {
                    Row row = new Row();
                    // The check state comes from IsChecked(esf), so the same group can appear
                    // ticked for one form and not for another.
                    row.Cells.AddRange(new Cell[]
                    {
                        new Cell("", grp.IsChecked(esf)),
                        new Cell(grp.ToString(), ilist.Images[grp.IconIndex] ),
                        new Cell(cnt.ToString())
                    });
                    // The group object is kept in Tag so code that handles a row can get back to
                    // its group.
                    row.Tag = grp;
                    row.Alignment = XPTable.Models.RowAlignment.Center;
                    TableRows.Rows.Add(row);
                  }
            }
        }

    }
}
