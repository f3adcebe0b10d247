/*
 * Shows the trailers of one organisational unit from the trailers cache in an XPTable. Each row
 * has an icon and a markup cell with the name in bold, the index padded to five digits and the
 * RFID. RefreshList rebuilds the rows and keeps them in mBuffor, and Filter re-adds buffered rows
 * whose name contains a mask, so filtering never rereads the cache. The Selected properties read
 * the TrailerData kept in the Tag of the single selected row. Column widths are recomputed after
 * each rebuild and filter and on every resize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using System.Drawing;
using Torlafen.ResData;
using FentaTo;
using XPTable.Events;
using Torlafen.LangTools;
using XPTable.Models;
using FentaTo.Log;

namespace Torlafen.CommonComp
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	public class TrailersList : XPTable.Models.Table, ILocalizable
    {
        /// <summary>
        /// Per-row data stored in Row.Tag, which every Selected property reads back.
        /// </summary>
        private class TrailerData
        {
            public Int32 IdOwner;
            public Int32 IdTrailer;
            public String Name;
            public long? RFID;
            public bool Archived;
        }

        bool mShowArchived;
        private System.ComponentModel.IContainer components;
        private XPTable.Models.TableModel TableModelObj;
        private XPTable.Models.ColumnModel ColumnModelObj;
        private XPTable.Models.ImageColumn imageColumn1;
        private XPTable.Models.TextColumn textColumn1;
        private System.Windows.Forms.ImageList TrailersImageList;
        /// <summary>
        /// Holds every row built by the last RefreshList, so Filter can restore rows that a
        /// previous mask removed.
        /// </summary>
        private List<Row> mBuffor = new List<Row>(50);

        #region CLASS: TrailersList
        public TrailersList()
        {
            this.InitializeComponent();
            this.textColumn1.Renderer = new GTextRenderer(GTextWrapMode.None);
            this.EnableWordWrap = true;
            // The images are added in this order so that index 0 is the unknown icon and index 1
            // is the trailer icon used by GetImage(1).
            this.TrailersImageList.Images.Add(Properties.Resources.Unknown16);
            this.TrailersImageList.Images.Add(Torlafen.ResData.Properties.Resources.Trailer16);
            // Removes the placeholder row that InitializeComponent adds to the table model.
            this.TableModel.Clear();
            Localize() ;

        }

        #region ILOCALIZABLE Members

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                this.NoItemsText = LC.Localizer["Common.NoItemsText"];
            }
        }

        #endregion





        [Description("")]
        [System.ComponentModel.Browsable(false)]
        public int SelectedRow
        {
            get
            {
                if (DesignMode) { return -1; }
                // Returns -1 unless exactly one row is selected; design mode also gives -1.
                if ((this.SelectedItems.Length == 0) || (this.SelectedItems.Length > 1))
                {
                    return -1;
                }
                Row r = this.SelectedItems[0];
                if (r == null)
                    return -1;

                return r.Index;
            }
        }

        [Description("")]
        [System.ComponentModel.Browsable(false)]
        public int SelectedTrailer
        {
            get
            {
                if (DesignMode) { return -1; }
                if ((this.SelectedItems.Length == 0) || (this.SelectedItems.Length > 1))
                    return -1;

                Row r = this.SelectedItems[0];
                if (r == null)
                    return -1;

                TrailerData m = r.Tag as TrailerData;
                if (m != null)
                    return m.IdTrailer;
                return -1;
            }
            set
            {
                if (DesignMode) return;
                // Selects the text cell of the row whose trailer has this id; an unknown id leaves
                // the selection as it is.
                if (this.TableModel.Rows.Count > 0)
                {
                    foreach (Row r in this.TableModel.Rows)
                    {
                        TrailerData m = r.Tag as TrailerData;
                        if ((m != null) && (m.IdTrailer == value))
                        {
                            this.TableModel.Selections.SelectCell(r.Index, 1);
                        }
                    }
                }
            }
        }


        [Description("")]
        [System.ComponentModel.Browsable(false)]
        public String SelectedTrailerName
        {
            get
            {
                if (DesignMode) { return ""; }
                if ((this.SelectedItems.Length == 0) || (this.SelectedItems.Length > 1))
                    return "";

                Row r = this.SelectedItems[0];
                if (r == null)
                    return "";

                TrailerData m = r.Tag as TrailerData;
                if (m != null)
                    return m.Name;
                return "";
            }
        }


        [Description("")]
        [System.ComponentModel.Browsable(false)]
        public Int64 SelectedTrailerRFID
        {
            get
            {
                if (DesignMode) { return 0; }
                if ((this.SelectedItems.Length == 0) || (this.SelectedItems.Length > 1))
                    return 0;

                Row r = this.SelectedItems[0];
                if (r == null)
                    return 0;

                TrailerData m = r.Tag as TrailerData;
                // A trailer without an RFID yields 0, the same as no selection.
                if (m != null && m.RFID.HasValue)
                    return m.RFID.Value;
                return 0;
            }
        }


        [Description("")]
        [System.ComponentModel.Browsable(false)]
        public int SelectedTrailerOwnerID
        {
            get
            {
                if (DesignMode) { return -1; }
                if ((this.SelectedItems.Length == 0) || (this.SelectedItems.Length > 1))
                    return -1;

                Row r = this.SelectedItems[0];
                if (r == null)
                    return -1;

                TrailerData m = r.Tag as TrailerData;
                if (m != null)
                    return m.IdOwner;
                return -1;
            }
        }


        [Description("")]
        [System.ComponentModel.Browsable(false)]
        public String SelectedTrailerOwnerName
        {
            get
            {
                if (DesignMode) { return ""; }
                if ((this.SelectedItems.Length == 0) || (this.SelectedItems.Length > 1))
                    return "";

                Row r = this.SelectedItems[0];
                if (r == null)
                    return "";

                TrailerData m = r.Tag as TrailerData;
                if (m != null)
                {
                    // Looks up the owner's name through the org-unit cache by the stored owner id.
                    OrgUnitCache ouc = Torlafen.Kernel.AGS.CacheMgr.GetCache(CardFiles.OrgUnit) as OrgUnitCache;
                    if (ouc == null) return "";
                    return ouc.GetItem(m.IdOwner).Name;
                }
                return "";
            }
        }

        [Description("")]
        [System.ComponentModel.Browsable(false)]
        public bool ShowArchived
        {
            get
            {
                return mShowArchived;
            }
            set { mShowArchived = value; }
        }


        public void RefreshList(int orgUnit)
        {
            // Negative unit ids return at once, before the current rows are cleared.
            if (orgUnit < 0) return;

            this.BeginUpdate();
            this.TableModel.Clear();
            mBuffor.Clear();

            try
            {
                CellStyle stl = new CellStyle();
                stl.WordWrap = true;

                TrailersCache tc = Torlafen.Kernel.AGS.CacheMgr.GetCache(CardFiles.Trailers) as TrailersCache;

                foreach (TrailerObj to in tc.Items)
                {
                    // The two checks make the archive flag exclusive: false shows only trailers
                    // that are not archived, and true shows only archived ones.
                    if (!mShowArchived && to.Archived) continue; //nie pokazywac archiwalnych jak nie trzeba
                    else if (mShowArchived && !to.Archived) continue; //pokazywac tylko archiwalne

                    if (to.IdOwner != orgUnit) continue;

                    TrailerData td = new TrailerData();
                    td.Name = to.Name;
                    td.IdTrailer = to.Index;
                    td.IdOwner = to.IdOwner;
                    td.RFID = to.RFID;
                    Row row = new Row();
                    // For index 42 the second line reads "#00042: RFID" followed by the RFID
                    // value.
                    row.Cells.AddRange(
                    new Cell[] {
                        new Cell("",
                            GetImage(1)),
                        new Cell( String.Format(
                            "<p wrap='none'><b>{2}</b><br/><font color='gray'>{1}: RFID {0}</font></p>",
                            to.RFID,
                            String.Format("#{0:00000}", to.Index),
                            GMarkupLabel.Normalize(to.Name)
                        ),stl)
                                });
                    row.Tag = td;
                    row.Editable = false;
                    TableModel.Rows.Add(row);
                    mBuffor.Add(row);
                }
            }
            catch (Exception ex)
            {
                // Any exception during the build is logged as a fatal error; rows added before it
                // stay in the table and the buffer.
                Logs.Log(Logs.LogLevel.FatalError, ex);
            }
            finally
            {
                // EndUpdate and the width recalculation run even when the build fails.
                this.EndUpdate();
                RecalcColumnSize();
            }
        }

        private Image GetImage(int p)
        {
            // p + 1 <= Count means index p exists; otherwise the image at index 0 is used. With
            // the two images added in the constructor, GetImage(1) returns the trailer icon.
            if (p + 1 <= TrailersImageList.Images.Count)
                return TrailersImageList.Images[p];

            return TrailersImageList.Images[0];
        }

        public void ClearList()
        {
            this.BeginUpdate();
            this.TableModel.Clear();
            // The buffer is emptied too, so a later Filter has nothing to restore until
            // RefreshList runs again.
            mBuffor.Clear();
            this.EndUpdate();
        }

        public void Filter(string mask)
        {
            this.BeginUpdate();
            this.TableModel.Clear();
            if (mask.Length > 0)
            {
                foreach (Row row in mBuffor)
                {
                    // The lower-cased markup is split on the bold tags, so the piece at index 1 is
                    // the name. The mask is lower-cased as well, which makes the match
                    // case-insensitive.
                    string[] nt = row.Cells[1].Text.ToLower().Split(new string[] { "<b>", "</b>" }, StringSplitOptions.RemoveEmptyEntries);
                    if (nt[1].Contains(mask.ToLower()))
                        TableModel.Rows.Add(row);
                }
            }
            else
            {
                // An empty mask restores every buffered row in its original order.
                foreach (Row row in mBuffor) TableModel.Rows.Add(row);
            }

            this.EndUpdate();
            RecalcColumnSize();
        }


        private void RecalcColumnSize()
        {
            if (this.textColumn1 == null) return;
            // The text column takes the client width minus the 20-pixel image column and 4 pixels,
            // but never less than 170; at the designed width of 244 this gives 220.
            this.textColumn1.Width = Math.Max(this.ClientSize.Width - this.imageColumn1.Width - 4, 170);

            //sprawdzenie czy jest wartość graniczna dla rozmieru scrollbar
            int rh = this.ClientSize.Height / this.TableModelObj.RowHeight;
            // When there are more rows than fit, the scrollbar width is subtracted so that the
            // text column does not sit under the vertical scrollbar.
            if (rh < this.TableModelObj.Rows.Count)
                this.textColumn1.Width -= SystemInformation.VerticalScrollBarWidth;
        }

        private void TableObjects_Resize( object sender, EventArgs e )
        {
            RecalcColumnSize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            XPTable.Models.Row row1 = new XPTable.Models.Row();
            this.ColumnModelObj = new XPTable.Models.ColumnModel();
            this.imageColumn1 = new XPTable.Models.ImageColumn();
            this.textColumn1 = new XPTable.Models.TextColumn();
            this.TableModelObj = new XPTable.Models.TableModel();
            this.TrailersImageList = new System.Windows.Forms.ImageList(this.components);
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
            this.TableModelObj.RowHeight = 32;
            row1.ChildIndex = 0;
            row1.Sortable = true;
            this.TableModelObj.Rows.AddRange(new XPTable.Models.Row[] {
            row1});
            // 
            // TrailersImageList
            // 
            this.TrailersImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.TrailersImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.TrailersImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // TrailersList
            // 
            this.AlternatingRowColor = System.Drawing.Color.FromArgb(244, 244, 244);
            this.ColumnModel = this.ColumnModelObj;
            this.EnableWordWrap = true;
            this.FullRowSelect = true;
            this.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.Size = new System.Drawing.Size(244, 369);
            this.TableModel = this.TableModelObj;
            this.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.Resize += new System.EventHandler(this.TableObjects_Resize);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
