/*
 * Shows event conditions in an XPTable grid inside a dockable panel, one row per condition, and
 * keeps those rows current as aggregation status messages arrive. InitContent loads the two state
 * icons and calls SetupContent, which reads the conditions, rebuilds every row and reselects the
 * condition that was selected before. RefreshStatus stores each incoming status in a buffer keyed
 * by aggregation id, so rows built later start from the latest known status, and then patches the
 * matching visible row in place. Selection changes and removals are passed on to the parent form
 * when it is an FEventAggStatus. The mCanRefresh flag stops in-place row updates until
 * initialisation ends and while a rebuild runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;
using XPTable.Events;
using XPTable.Models;
using XPTable.Renderers;

using Torlafen.BaseForms;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Service.Properties;
using Shared.Communication3;

namespace Torlafen.Service
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class EventStatusContent : WeifenLuo.WinFormsUI.Docking.DockContent, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Parent form. ParentDock exposes it, and it receives RefreshStatus calls only when it is
        /// an FEventAggStatus.
        /// </summary>
        private CFBaseForm mParentForm = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Each row's Tag holds the EventCondition it shows. Every lookup from a row back to a
        /// condition id goes through that Tag.
        /// </summary>
        private XPTable.Models.Table BrwsTable;
        private XPTable.Models.ColumnModel TableColumns;
        private XPTable.Models.TableModel TableRows;
        /// <summary>
        /// False until InitContent finishes and again while SetupContent runs. While it is false,
        /// RefreshStatus still buffers the status but leaves the rows alone.
        /// </summary>
        private Boolean mCanRefresh = false;
        /// <summary>
        /// Passed to BaseEventCondition.Read to choose which conditions are loaded. A change made
        /// through Archived takes effect only on the next SetupContent.
        /// </summary>
        private Boolean mArchived = false;
        /// <summary>
        /// Last successfully read list. FilterChange rebuilds rows from it without reading again.
        /// It is null after a failed read and during a rebuild.
        /// </summary>
        private List<EventCondition> mCurrentView = null;

        /// <summary>
        /// Image 0 is the "on" icon and image 1 the "off" icon. Rows choose an icon by index, so
        /// the order of the adds in InitContent matters.
        /// </summary>
        private ImageList mImageListObj = new ImageList();
        /// <summary>
        /// Word-wrapping cell style used for the vehicle column.
        /// </summary>
        private CellStyle mCsn = new CellStyle();
        /// <summary>
        /// Trimmed, upper-cased filter text. It is empty when there is no filter or the typed text
        /// is shorter than three characters.
        /// </summary>
        private string mFilterText = "";
        /// <summary>
        /// Latest status per aggregation id. A newer message overwrites the older one, and no shown
        /// code clears the buffer.
        /// </summary>
        private Dictionary<Int32, MSG_AggregObjSatus> mStatusBuff = new Dictionary<int,MSG_AggregObjSatus>();

        /// <summary>
        /// The constructor only builds the columns. Rows appear once InitContent has run.
        /// </summary>
        public EventStatusContent(CFBaseForm pform)
        {
            mParentForm = pform;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //load localizable texts
            Localize();

            // Must come after InitializeComponent, which creates TableColumns and TableRows.
            AddColumns();
        }

        [Browsable(false)]
        public WeifenLuo.WinFormsUI.Docking.DockContent ParentDock
        {
            // The cast goes through object so the compiler accepts the conversion between the two
            // form types.
            get { return (WeifenLuo.WinFormsUI.Docking.DockContent)(object)mParentForm; }
            private set { mParentForm = (Torlafen.BaseForms.CFBaseForm)(object)value; }
        }

        public virtual void Localize()
        {
        }

        /// <summary>
        /// Inicializuje tento objekt
        /// </summary>
        public virtual bool InitContent()
        {
            // Must run before any rows are built, because SetupList and RefreshRecord index into
            // this image list.
            mImageListObj.ColorDepth = ColorDepth.Depth32Bit;
            mImageListObj.ImageSize = new Size(32, 32);

            mImageListObj.Images.Add(Resources.AggregationOn);
            mImageListObj.Images.Add(Resources.AggregationOff);
            mCsn.WordWrap = true;

            SetupContent();

            mCanRefresh = true;
            return true;
        }

        public void SetupContent()
        {
            // Stop RefreshStatus from touching rows while they are being replaced.
            mCanRefresh = false;
            BrwsTable.BeginUpdate();

            // Remember the selected condition's id so it can be reselected after the rebuild. The
            // value -1 means nothing is restored, which includes the multi-selection case.
            Int32 selectId = -1;
            if (BrwsTable.TableModel.Selections.SelectedItems.Length == 1)
            {
                Row selRow = BrwsTable.TableModel.Selections.SelectedItems[0];
                if (selRow.Tag != null)
                {
                    selectId = ((EventCondition)selRow.Tag).IdEventCondition.Value;
                }
            }

            SetupList();

            // Only positive ids are restored. The scan does not stop early, so every row with that
            // id gets selected.
            if (selectId > 0)
            {
                foreach (Row item in TableRows.Rows)
                {
                    if (item.Tag != null && ((EventCondition)item.Tag).IdEventCondition.Value == selectId)
                    {
                        // Column 1 is selected. With FullRowSelect set in InitializeComponent,
                        // this highlights the whole row.
                        TableRows.Selections.SelectCell(item.Index, 1);
                    }
                }
            }

            BrwsTable.EndUpdate();
            mCanRefresh = true;
        }

        public void RefreshStatus(MSG_AggregObjSatus status)
        {
            // The buffer is updated first, so even a status that cannot be shown now (refresh
            // blocked, row filtered out) is applied when SetupList next builds that condition's
            // row.
            if (mStatusBuff.ContainsKey(status.S_AggregID))
            {
                mStatusBuff[status.S_AggregID] = status;
            }
            else
            {
                mStatusBuff.Add(status.S_AggregID, status);
            }

            if (!mCanRefresh)
                return;

            // Id of the single selected condition, or -1. The parent's detail view is refreshed
            // only when the updated row is the selected one.
            int selectedIdAgg = -1;
            if (BrwsTable.TableModel.Selections.SelectedItems.Length == 1)
            {
                Row selRow = BrwsTable.TableModel.Selections.SelectedItems[0];
                if (selRow.Tag != null)
                {
                    selectedIdAgg = ((EventCondition)selRow.Tag).IdEventCondition.Value;
                }
            }

            // Linear scan that returns after the first row whose condition id matches the status.
            foreach (Row row in TableRows.Rows)
            {
                if (row.Tag != null)
                {
                    EventCondition item = (EventCondition)row.Tag;
                    if (item.IdEventCondition.Value == status.S_AggregID)
                    {
                        RefreshRecord(row, item, status);
                        // Repaint so the changed cell data becomes visible.
                        BrwsTable.Refresh();

                        if (selectedIdAgg == item.IdEventCondition.Value)
                        {
                            if (mParentForm != null && mParentForm is FEventAggStatus)
                            {
                                ((FEventAggStatus)mParentForm).RefreshStatus(item);
                            }
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the row of one aggregation. If it is the single selected row, the row is removed
        /// directly and the parent's detail view is cleared with null; otherwise the rows are
        /// searched.
        /// </summary>
        public void RemoveAggregation(Int32 idAgg)
        {
            int selectedIdAgg = -1;
            if (BrwsTable.TableModel.Selections.SelectedItems.Length == 1)
            {
                Row selRow = BrwsTable.TableModel.Selections.SelectedItems[0];
                if (selRow.Tag != null)
                {
                    selectedIdAgg = ((EventCondition)selRow.Tag).IdEventCondition.Value;
                }

                // This check is reached only when exactly one row is selected.
                if (selectedIdAgg == idAgg)
                {
                    TableRows.Rows.Remove(selRow);
                    if (mParentForm != null && mParentForm is FEventAggStatus)
                    {
                        ((FEventAggStatus)mParentForm).RefreshStatus(null);
                    }
                    return;
                }
            }

            // Only the first matching row is removed. If no row matches, nothing changes.
            Row aggRow = null;
            foreach (Row row in TableRows.Rows)
            {
                if (row.Tag != null
                 && ((EventCondition)row.Tag).IdEventCondition.Value == idAgg)
                {
                    aggRow = row;
                    break;
                }
            }

            if (aggRow != null)
            {
                TableRows.Rows.Remove(aggRow);
            }
        }

        /// <summary>
        /// Example: "  ab " becomes "AB", which is shorter than three characters and so clears the
        /// filter, while " truck" becomes "TRUCK". An unchanged filter does not rebuild anything.
        /// </summary>
        public void FilterChange(string filter)
        {
            filter = filter.Trim().ToUpper();
            if (filter.Length < 3)
            {
                filter = "";
            }

            if (mFilterText.Equals(filter))
                return;

            mFilterText = filter;

            // Rows are rebuilt from mCurrentView without a new read and without restoring the
            // selection. If the last read failed, the table stays empty.
            TableClearRows();
            if (mCurrentView != null)
            {
                SetupList(mCurrentView);
            }
        }

        /// <summary>
        /// Wired to SelectionChanged in InitializeComponent. No selection, several selected rows or
        /// a row without a Tag all clear the parent's detail view with null.
        /// </summary>
        private void OnAggSelectionChanged(object sender, SelectionEventArgs e)
        {
            if (mParentForm != null && mParentForm is FEventAggStatus)
            {
                FEventAggStatus f = (FEventAggStatus)mParentForm;
                if (BrwsTable.TableModel.Selections.SelectedItems.Length != 1)
                {
                    f.RefreshStatus(null);
                    return;
                }

                Row selRow = BrwsTable.TableModel.Selections.SelectedItems[0];
                if (selRow.Tag == null)
                {
                    f.RefreshStatus(null);
                    return;
                }

                EventCondition item = (EventCondition)selRow.Tag;
                f.RefreshStatus(item);
            }
        }

        #region TABLE

        /// <summary>
        /// Column order sets the cell indexes that RefreshRecord(Row, …) relies on: 0 is the icon,
        /// 6 the start time, 7 the stop time, 8 the last point and 9 the progress bar.
        /// </summary>
        private void AddColumns()
        {
            TableColumns.HeaderHeight = 32;
            TableRows.RowHeight = 38;

            // Without a localizer no columns are added at all.
            if (LC.Localizer != null)
            {
                Column col = new ImageColumn("", 40);
                col.Alignment = ColumnAlignment.Center;
                ((ImageColumn)col).DrawText = false;
                col.Sortable = false;
                TableColumns.Columns.Add(col);

                col = new TextColumn(LC.Localizer["Service.ColVehicleName"], 220);
                // The wrapping markup renderer draws the HTML-like text built by GetMeasureObject.
                col.Renderer = new GTextRenderer(GTextWrapMode.WordWrap);
                TableColumns.Columns.Add(col);

                col = new TextColumn(LC.Localizer["Service.ColAggName"], 100);
                TableColumns.Columns.Add(col);

                col = new TextColumn(LC.Localizer["Service.ColAggParamName"], 100);
                TableColumns.Columns.Add(col);

                col = new TextColumn(LC.Localizer["Service.ColEventSign"], 100);
                TableColumns.Columns.Add(col);

                col = new TextColumn(LC.Localizer["Service.ColEventThreshold"], 100);
                TableColumns.Columns.Add(col);

                col = new UTCColumn(LC.Localizer["Service.ColAggStartDate"], 70);
                col.Alignment = ColumnAlignment.Center;
                ((UTCColumn)col).Format = "yyyy-MM-dd HH:mm:ss";
                TableColumns.Columns.Add(col);

                col = new UTCColumn(LC.Localizer["Service.ColAggStopDate"], 70);
                col.Alignment = ColumnAlignment.Center;
                ((UTCColumn)col).Format = "yyyy-MM-dd HH:mm:ss";
                TableColumns.Columns.Add(col);

                col = new UTCColumn(LC.Localizer["Service.ColAggLastPoint"], 70);
                col.Alignment = ColumnAlignment.Center;
                ((UTCColumn)col).Format = "yyyy-MM-dd HH:mm:ss";
                TableColumns.Columns.Add(col);

                // Progress column, last and optional. A row carries its cell only while the
                // aggregation is on and has a last point.
                col = new ProgressBarColumn(LC.Localizer["Service.ColAggProgress"], 120);
                col.Alignment = ColumnAlignment.Left;
                col.Sortable = false;
                ((ProgressBarColumn)col).DrawPercentageText = true;
                TableColumns.Columns.Add(col);
            }
        }

        /// <summary>
        /// Full rebuild: clears the view, then reads the conditions. After a failed read the table
        /// stays empty and mCurrentView stays null.
        /// </summary>
        private void SetupList()
        {
            mCurrentView = null;
            TableClearRows();

            BaseEventCondition list = new BaseEventCondition();
            if (!list.Read(mArchived))
            {
                return;
            }

            // Requests the measure-object and parameter caches before the row loop. FilteredOut,
            // GetMeasureObject and GetThreshold request the same caches for each row.
            AGS.CacheMgr.GetCache(CardFiles.MeasureObjects, CacheRefreshType.PreferCached);
            AGS.CacheMgr.GetCache(CardFiles.Parameters, CacheRefreshType.PreferCached);

            SetupList(list.Conditions);
            // Set only after the rows are built, so a rebuild interrupted by an exception leaves
            // mCurrentView null.
            mCurrentView = list.Conditions;
        }

        private void SetupList(List<EventCondition> list)
        {
            foreach (EventCondition item in list)
            {
                // Filtering applies only when a filter of three or more characters is active.
                if (mFilterText.Length > 0 && FilteredOut(item.IdMeasureObject.Value))
                    continue;

                // A buffered status overrides the values that were read, so rebuilt rows show the
                // latest known state.
                if (mStatusBuff.ContainsKey(item.IdEventCondition.Value))
                {
                    RefreshRecord(item, mStatusBuff[item.IdEventCondition.Value]);
                }

                Row row = new Row();

                // A condition that is off gets image 1, otherwise image 0.
                Image icon =  item.Off.Value ? mImageListObj.Images[1] : mImageListObj.Images[0];
                row.Cells.Add(new Cell("", icon));

                // Cell order here must match the column order set in AddColumns.
                row.Cells.Add(new Cell(GetMeasureObject(item.IdMeasureObject.Value), mCsn));
                row.Cells.Add(new Cell(item.AggregationName));
                row.Cells.Add(new Cell(item.ParamName.Value));
                row.Cells.Add(new Cell(GetSing(item.Sign)));
                row.Cells.Add(new Cell(GetThreshold(item.Threshold, item.IdParameter.Value)));
                row.Cells.Add(new Cell(item.StartTime.Value));
                // A missing stop time or last point leaves that cell empty.
                row.Cells.Add(new Cell(item.StopTime.HasValue ? (object)item.StopTime.Value : null));
                row.Cells.Add(new Cell(item.LastPoint.HasValue ? (object)item.LastPoint.Value : null));
                // The progress cell is added only for an active condition with a last point, so a
                // row has nine or ten cells. RefreshRecord uses this count to tell whether the
                // cell exists.
                if (item.Off == false && item.LastPoint.HasValue)
                {
                    row.Cells.Add(new Cell(item.Progress));
                }

                row.Tag = item;
                row.Editable = false;
                row.Alignment = RowAlignment.Center;
                TableRows.Rows.Add(row);
            }
        }

        /// <summary>
        /// Copies a status onto a condition that has no row yet. DateTime.MinValue in the stop or
        /// last-record time means "not set" and becomes null.
        /// </summary>
        private void RefreshRecord(EventCondition agg, MSG_AggregObjSatus status)
        {
            agg.Off = status.S_Off;
            agg.StartTime = status.S_StartTime;
            if (status.S_StopTime != DateTime.MinValue)
            {
                agg.StopTime = status.S_StopTime;
            }
            else
            {
                agg.StopTime = null;
            }

            if (status.S_LastRecordTime != DateTime.MinValue)
            {
                agg.LastPoint = status.S_LastRecordTime;
            }
            else
            {
                agg.LastPoint = null;
            }
        }

        /// <summary>
        /// Refresh row values from record values
        /// </summary>
        /// <param name="r">Table row</param>
        /// <param name="agg">Record shown in the row</param>
        private void RefreshRecord(Row r, EventCondition agg, MSG_AggregObjSatus status)
        {
            // Updates the condition and its row cells together, using the fixed cell indexes set
            // by AddColumns.
            agg.Off = status.S_Off;
            Image icon = agg.Off.Value ? mImageListObj.Images[1] : mImageListObj.Images[0];
            r.Cells[0].Image = icon;

            agg.StartTime = status.S_StartTime;
            r.Cells[6].Data = status.S_StartTime;
            if (status.S_StopTime != DateTime.MinValue)
            {
                agg.StopTime = status.S_StopTime;
                r.Cells[7].Data = status.S_StopTime;
            }
            else
            {
                agg.StopTime = null;
                r.Cells[7].Data = null;
            }

            if (status.S_LastRecordTime != DateTime.MinValue)
            {
                agg.LastPoint = status.S_LastRecordTime;
                r.Cells[8].Data = status.S_LastRecordTime;
            }
            else
            {
                agg.LastPoint = null;
                r.Cells[8].Data = null;
            }

            // Example: a row that was on with a last point has 10 cells. When a status switches it
            // off, cell 9 is removed, leaving 9 cells. When it comes back on, a new progress cell
            // is appended.
            if (agg.Off == true || !agg.LastPoint.HasValue)
            {
                if (r.Cells.Count == 10)
                {
                    r.Cells.RemoveAt(9);
                }
            }
            else
            {
                if (r.Cells.Count == 10)
                {
                    r.Cells[9].Data = agg.Progress;
                }
                else
                {
                    r.Cells.Add(new Cell(agg.Progress));
                }
            }

            // Local time of the last in-place update. Only this overload sets it.
            agg.RefreshTime = DateTime.Now;
        }

        /// <summary>
        /// The null check allows a call before InitializeComponent has created the model.
        /// </summary>
        private void TableClearRows()
        {
            if (TableRows != null)
            {
                TableRows.Clear();
            }
        }

        #endregion

        #region Get Values

        /// <summary>
        /// Returns true only when the cache and the item are both found and the upper-cased name
        /// does not contain the filter. Example: filter "TRU" keeps "Truck 12". A missing cache or
        /// item keeps the row visible.
        /// </summary>
        private bool FilteredOut(int idMObject)
        {
            MeasureObjectsCache cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects, CacheRefreshType.PreferCached) as MeasureObjectsCache;
            if (cache == null)
                return false;
            MeasureObjectObj obj = cache.TryGetItem(idMObject);
            if (obj == null)
                return false;
            if (obj.Name.ToUpper().IndexOf(mFilterText) >= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds markup with the bold name on top and a gray line below holding the id padded to
        /// five digits plus the reference name. Example: id 42 gives "#00042". Any exception from
        /// the lookup or the formatting yields the "#Err" markup instead.
        /// </summary>
        private string GetMeasureObject(int idMObject)
        {
            MeasureObjectsCache cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects, CacheRefreshType.PreferCached) as MeasureObjectsCache;
            try
            {
                MeasureObjectObj obj = cache.GetItem(idMObject);
                return string.Format("<p wrap='none'><b>{2}</b><br/><font color='gray'>{1}: {0}</font></p>",
                    GMarkupLabel.Normalize(obj.RefName), String.Format("#{0:00000}", idMObject), GMarkupLabel.Normalize(obj.Name));
            }
            catch
            {
                return "<p><font color='#0078af'>#Err</font></p>";
            }
        }

        /// <summary>
        /// Returns the parameter name from the cache, or "#Error" if the lookup throws.
        /// </summary>
        private string GetParamName(int idParameter)
        {
            ParametersCache cache = AGS.CacheMgr.GetCache(CardFiles.Parameters, CacheRefreshType.PreferCached) as ParametersCache;
            try
            {
                ParameterObj obj = cache.GetItem(idParameter);
                return obj.Name;
            }
            catch
            {
                return "#Error";
            }
        }

        /// <summary>
        /// How the threshold is shown depends on the parameter type. For an area parameter, 0 shows
        /// the all-areas label and other values the area name, falling back to the number. For
        /// binary types, 0 shows the off label and anything else the on label, so 3 on a digital
        /// input reads as "on". An unknown parameter gives an empty string.
        /// </summary>
        private string GetThreshold(decimal value, int idParam)
        {
            ParametersCache cache = AGS.CacheMgr.GetCache(CardFiles.Parameters, CacheRefreshType.PreferCached) as ParametersCache;
            ParameterObj param = cache.TryGetItem(idParam);
            if (param != null)
            {
                switch (param.ParamType)
                {
                    case ParamTypes.IDarea:
                        if (value == 0)
                        {
                            return LC.Localizer["Service.LabelEventAggAllAreas"];
                        }
                        else
                        {
                            AreaCache aCache = AGS.CacheMgr.GetCache(CardFiles.Areas) as AreaCache;
                            // decimal.ToInt32 drops any fractional part before the area lookup.
                            AreaObj zObj = aCache.TryGetItem(decimal.ToInt32(value));
                            if (zObj != null)
                            {
                                return zObj.Name;
                            }
                            return value.ToString();
                        }
                    case ParamTypes.DigitalInput:
                    case ParamTypes.Allarme:
                    case ParamTypes.IgnitionOn:
                        if (value == 0)
                        {
                            return LC.Localizer["Service.LabelEventAggBinaryOff"];
                        }
                        else
                        {
                            return LC.Localizer["Service.LabelEventAggBinaryOn"];
                        }
                    default:
                        return value.ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Maps comparison signs to symbols and the in-area and not-in-area signs to localized
        /// labels. An unmapped value shows as an empty string.
        /// </summary>
        private string GetSing(BoolSign sign)
        {
            switch (sign)
            {
                case BoolSign.Equal:
                    return "=";
                case BoolSign.Greater:
                    return ">";
                case BoolSign.GreaterOrEqual:
                    return ">=";
                case BoolSign.Less:
                    return "<";
                case BoolSign.LessOrEqual:
                    return "<=";
                case BoolSign.NotEqual:
                    return "<>";
                case BoolSign.In:
                    return LC.Localizer["Service.LabelEventSignInArea"];
                case BoolSign.NotIn:
                    return LC.Localizer["Service.LabelEventSignNotInArea"];
                default:
                    return "";
            }
        }
        #endregion

        /// <summary>
        /// Takes effect only on the next SetupContent, because the value is read in SetupList.
        /// </summary>
        public Boolean Archived
        {
            get { return mArchived; }
            set { mArchived = value; }
        }

        /// <summary>
        /// Disposes the designer container before the base class disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.BrwsTable = new XPTable.Models.Table();
            this.TableColumns = new XPTable.Models.ColumnModel();
            this.TableRows = new XPTable.Models.TableModel();
            ((System.ComponentModel.ISupportInitialize)(this.BrwsTable)).BeginInit();
            this.SuspendLayout();
            // 
            // BrwsTable
            // 
            this.BrwsTable.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.BrwsTable.ColumnModel = this.TableColumns;
            this.BrwsTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BrwsTable.EnableToolTips = true;
            this.BrwsTable.FullRowSelect = true;
            this.BrwsTable.GridLines = XPTable.Models.GridLines.Both;
            this.BrwsTable.Location = new System.Drawing.Point(0, 0);
            this.BrwsTable.Name = "BrwsTable";
            this.BrwsTable.NoItemsText = "";
            this.BrwsTable.Size = new System.Drawing.Size(704, 525);
            this.BrwsTable.TabIndex = 2;
            this.BrwsTable.TableModel = this.TableRows;
            this.BrwsTable.Text = "table1";
            this.BrwsTable.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.OnAggSelectionChanged);
            // 
            // EventStatusContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(704, 525);
            this.Controls.Add(this.BrwsTable);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "EventStatusContent";
            this.Text = "EventStatusContent";
            ((System.ComponentModel.ISupportInitialize)(this.BrwsTable)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
