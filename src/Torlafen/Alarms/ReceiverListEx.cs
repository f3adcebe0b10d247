/*
 * Shows alarm receivers as a single-column XPTable list and keeps them in a separate buffer that
 * the Receivers property exposes. RefreshList, AddReceiver, Remove and ClearList change the buffer
 * and the table rows together. Each row's text is markup built from the worker-cache entry for the
 * receiver's IdUser, and the receiver itself is stored in Row.Tag. Later lookups, selection and
 * re-rendering read the receiver from that Tag. When the selection changes, the old row is redrawn
 * in the normal style and the newly selected row in the system highlight-text colour. The column
 * width is recomputed after list changes and on resize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using XPTable.Events;
using XPTable.Models;
using XPTable.Renderers;
using XPTable.Sorting;

namespace Torlafen.Alarms
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class ReceiverListEx : XPTable.Models.Table, Torlafen.LangTools.ILocalizable
    {
        #region Private Fields

        private XPTable.Models.ColumnModel ColumnModelObj;
        private XPTable.Models.TableModel TableModelObj;

        /// <summary>
        /// Receivers returns this same list instance. After RefreshList it can hold receivers that
        /// have no row, because receivers without a worker-cache entry are skipped, so its count
        /// can differ from TableModel.Rows.
        /// </summary>
        private List<AlarmReceiver> mBuffor = new List<AlarmReceiver>();

        private XPTable.Models.TextColumn textColumn1;
        private System.ComponentModel.IContainer components;
        #endregion

        public ReceiverListEx()
        {
            InitializeComponent();

            // This must come after InitializeComponent, which creates textColumn1. The renderer
            // draws the markup text that the row-building methods put in each cell.
            textColumn1.Renderer = new GTextRenderer(GTextWrapMode.NoWrapTrim);

            Localize();
        }

        public ReceiverListEx(System.ComponentModel.IContainer container)
        {
            // Registers the control with the container before the designer setup runs.
            container.Add(this);
            InitializeComponent();

            textColumn1.Renderer = new GTextRenderer(GTextWrapMode.NoWrapTrim);

            Localize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                if (mBuffor != null)
                {
                    mBuffor.Clear();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Wymagana metoda obsługi projektanta — nie należy modyfikować 
        /// zawartość tej metody z edytorem kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.ColumnModelObj = new XPTable.Models.ColumnModel();
            this.TableModelObj = new XPTable.Models.TableModel();
            this.textColumn1 = new XPTable.Models.TextColumn();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ColumnModelObj
            // 
            this.ColumnModelObj.Columns.AddRange(new XPTable.Models.Column[] {
            this.textColumn1});
            // 
            // TableModelObj
            // 
            this.TableModelObj.RowHeight = 34;
            // 
            // textColumn1
            // 
            this.textColumn1.Width = 160;
            // 
            // TableObjects
            // 
            this.ColumnModel = this.ColumnModelObj;
            this.TableModel = this.TableModelObj;
            this.Resize += new System.EventHandler(this.TableObjects_Resize);
            this.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.OnSelectionChanged);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion


        #region ILocalizable Members

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                // Only when a localizer is present is the empty-list text cleared, so an empty
                // table then shows no placeholder.
                NoItemsText = "";
            }
        }
        #endregion

        #region Public Propeties

        [Description(""),Browsable(false)]
        public List<AlarmReceiver> Receivers
        {
            get { return mBuffor; }
        }

        /// <summary>
        /// Zaznaczony wiersz.
        /// </summary>
        [Description(""), Browsable(false)]
        public int SelectedRow
        {
            get
            {
                if (DesignMode) { return -1; }
                // Returns -1 in the designer, with nothing selected, or with more than one row
                // selected. Otherwise it returns the row's index in the table model.
                if (SelectedItems.Length == 0 || SelectedItems.Length > 1) { return -1; }

                Row row = SelectedItems[0];
                if (row == null) { return -1; }
                return row.Index;
            }
        }



        /// <summary>
        /// ID zaznaczonego odbiorcy.
        /// </summary>
        [Description(""), Browsable(false)]
        public int SelectedReceiverId
        {
            get
            {
                if (DesignMode) { return -1; }
                if (SelectedItems.Length == 0 || SelectedItems.Length > 1) { return -1; }

                Row row = SelectedItems[0];
                if (row == null) { return -1; }
                // The Tag holds the AlarmReceiver assigned when the row was built.
                return ((AlarmReceiver)row.Tag).IdReceiver;
            }
            set
            {
                if (DesignMode) { return; }
                if(TableModel.Rows.Count > 0)
                {
                    // SelectCell is called on column 0 of every row whose receiver has the given
                    // id. With no match, the current selection is left unchanged.
                    foreach (Row row in TableModel.Rows)
                    {
                        if(((AlarmReceiver)row.Tag).IdReceiver == value)
                        {
                            TableModel.Selections.SelectCell(row.Index, 0);
                        }
                    }
                }
           }

        }
        #endregion

        #region Public Methods

        public void RefreshList(List<AlarmReceiver> list)
        {
            mBuffor.Clear();
            // The rows are built from this copy, so the caller's list is never sorted or changed.
            mBuffor.AddRange(list);

            BeginUpdate();
            TableModel.Clear();

            // With an empty input the table is only cleared, and the column width is not
            // recalculated on this path.
            if (mBuffor == null || mBuffor.Count <= 0)
            {
                EndUpdate();
                return;
            } 
            
            WorkersCache wCache = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
            // Without a worker cache the table stays empty while mBuffor still holds the
            // receivers.
            if (wCache == null)
            {
                EndUpdate();
                return;
            }

            // Rows follow AlarmReceiver's default ordering.
            mBuffor.Sort();
            foreach (AlarmReceiver receiver in mBuffor)
            {
                //priorytetowo szukaj w cache
                WorkerCacheObj wco = wCache.TryGetItem(receiver.IdUser);
                if (wco == null)
                {
                    // A receiver with no worker entry gets no row but stays in mBuffor.
                    continue;
                }

                Row row = new Row();
                // The markup shows the worker name in bold, normalized for markup, above a grey
                // line of delivery targets from GetMsgDest.
                row.Cells.AddRange(new Cell[] { 
                            new Cell(String.Format("<p wrap='none'><b>{0}</b><br/><font color='gray'>{1}</font></p>", GMarkupLabel.Normalize(wco.ToString()), GetMsgDest(wco, receiver.MsgType)))});
                row.Tag = receiver;
                row.Editable = false;

                TableModel.Rows.Add(row);

            }
            EndUpdate();

            // Runs after the rows exist, because whether a scrollbar is subtracted depends on the
            // row count.
            RecalcColumnSize();
        }

        /// <summary>
        /// Odświeź dane
        /// </summary>
        public void RefreshItem(Row row)
        {
            if (row == null) { return; }
            AlarmReceiver receiver = row.Tag as AlarmReceiver;

            WorkersCache wCache = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
            if (wCache == null) { return;}

            //priorytetowo szukaj w cache
            WorkerCacheObj wco = wCache.TryGetItem(receiver.IdUser);
            if (wco == null) { return; }

            // This always uses the unselected format, so calling it on the selected row drops its
            // highlight colour.
            row.Cells[0].Text = String.Format("<p wrap='none'><b>{0}</b><br/><font color='gray'>{1}</font></p>", GMarkupLabel.Normalize(wco.ToString()), GetMsgDest(wco, receiver.MsgType));
 

        }

        public void Remove(int id)
        {
            Row foundRow = null;
            foreach (Row row in TableModel.Rows)
            {
                AlarmReceiver r = row.Tag as AlarmReceiver;
                // Only rows are searched, so a buffered receiver without a row is neither matched
                // nor removed. Just the first match is taken.
                if (r.IdReceiver == id)
                {
                    foundRow = row;
                    mBuffor.Remove(r);
                    break;
                }
            }
            if (foundRow != null)
            {
                BeginUpdate();
                // The whole selection is cleared, not only the removed row's.
                TableModel.Selections.Clear();
                TableModel.Rows.Remove(foundRow);

                EndUpdate();

                RecalcColumnSize();
            }
        }

        /// <summary>
        /// Dodaj odbiorce do listy
        /// </summary>
        public void AddReceiver(AlarmReceiver r)
        {
            WorkersCache wCache = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
            if (wCache == null) { return; }

            //priorytetowo szukaj w cache
            WorkerCacheObj wco = wCache.TryGetItem(r.IdUser);
            if (wco == null) { return; }

            Row row = new Row();
            row.Cells.AddRange(new Cell[] { 
                            new Cell(String.Format("<p wrap='none'><b>{0}</b><br/><font color='gray'>{1}</font></p>", GMarkupLabel.Normalize(wco.ToString()), GetMsgDest(wco, r.MsgType)))});
            row.Tag = r;
            row.Editable = false;

            // Unlike RefreshList, the receiver enters the buffer only when its worker entry
            // exists. It is appended at the end without sorting.
            mBuffor.Add(r);
            BeginUpdate();

            TableModel.Rows.Add(row);

            EndUpdate();

            RecalcColumnSize();
        }

        /// <summary>
        /// Wyczyść listę odbiorców
        /// </summary>
        public void ClearList()
        {
            BeginUpdate(); TableModel.Clear(); EndUpdate();
            mBuffor.Clear();
        }
        #endregion

        #region Private Methods
        private void RecalcColumnSize()
        {
          if(textColumn1 != null)
          {
            // Width is the client width minus 4, but at least 160. Example: a client 300 wide and
            // 200 high gives 296; 200/34 = 5 rows fit by integer division, so with 6 rows the
            // vertical scrollbar width is also subtracted.
            textColumn1.Width = Math.Max(ClientSize.Width - 4, 160);
            if (ClientSize.Height / TableModelObj.RowHeight < TableModelObj.Rows.Count)
            {
                textColumn1.Width -= SystemInformation.VerticalScrollBarWidth;
            }
          }
        }
        #endregion

        #region Event Handlers
        private void TableObjects_Resize(object sender, EventArgs e)
        {
            RecalcColumnSize();
        }


        private string GetMsgDest(WorkerCacheObj wco, AlarmMsgType msgType)
        {
            // Joins the e-mail, the cell phone and the literal PUSH, in that order and separated
            // by ", ", for each flag set in msgType. Example: Email|Push gives the e-mail followed
            // by ", PUSH". No flags give "". An empty e-mail adds no separator before the phone.
            string msg = "";

            if((msgType & AlarmMsgType.Email) == AlarmMsgType.Email)  //składnik poczta
            {
                msg = wco.Email;
            }

            if((msgType & AlarmMsgType.Sms) == AlarmMsgType.Sms)  //składnik Sms
            {
                if(msg != "")
                {
                    msg += ", ";
                }
                msg += wco.CellPhone;
            }

            if((msgType & AlarmMsgType.Push) == AlarmMsgType.Push)  //składnik push
            {
                if(msg != "")
                {
                    msg += ", ";
                }
                msg += "PUSH";
            }
            return msg;
        }

        private void OnSelectionChanged(object sender, SelectionEventArgs e)
        {
            // The previously selected single row is rebuilt in the normal grey style.
            if (e.OldSelectedIndicies.Length == 1)
            {
                Row row = e.TableModel.Rows[e.OldSelectedIndicies[0]];
                // Returning here also skips handling of the new selection.
                if (row.Tag == null) { return; }

                AlarmReceiver r = e.TableModel.Rows[e.OldSelectedIndicies[0]].Tag as AlarmReceiver;

                // These lookups use the overload with CacheRefreshType.Default, while the other
                // methods use the single-argument GetCache.
                WorkersCache wCache = AGS.CacheMgr.GetCache(CardFiles.Workers, CacheRefreshType.Default) as WorkersCache;
                if (wCache == null) { return; }

                WorkerCacheObj wco = wCache.TryGetItem(r.IdUser);
                if (wco == null) { return; }

                row.Cells[0].Text = String.Format("<p wrap='none'><b>{0}</b><br/><font color='gray'>{1}</font></p>", GMarkupLabel.Normalize(wco.ToString()), GetMsgDest(wco, r.MsgType));
            }
            if (e.NewSelectedIndicies.Length == 1)
            {
                Row row = e.TableModel.Rows[e.NewSelectedIndicies[0]];

                if (row.Tag == null) { return; }

                AlarmReceiver r = e.TableModel.Rows[e.NewSelectedIndicies[0]].Tag as AlarmReceiver;

                WorkersCache wCache = AGS.CacheMgr.GetCache(CardFiles.Workers, CacheRefreshType.Default) as WorkersCache;
                if (wCache == null) { return; }

                WorkerCacheObj wco = wCache.TryGetItem(r.IdUser);
                if (wco == null) { return; }

                // The highlight-text colour is formatted as #RRGGBB. For example, white
                // (255,255,255) gives #FFFFFF.
                string c2 = String.Format("#{0:X2}{1:X2}{2:X2}", SystemColors.HighlightText.R, SystemColors.HighlightText.G, SystemColors.HighlightText.B);

                // The grey second line is dropped, and both lines take the highlight-text colour.
                row.Cells[0].Text = String.Format("<p wrap='none'><font color='{2}'><b>{0}</b><br/>{1}</font></p>", GMarkupLabel.Normalize(wco.ToString()), GetMsgDest(wco, r.MsgType), c2);

            }
        }
        #endregion
    }
}
