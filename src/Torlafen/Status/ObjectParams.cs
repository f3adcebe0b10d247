/*
 * Shows the current parameter readings of one monitored object in a dockable panel. The top has a
 * picture label and a markup label for the location text, and below it is a three-column table of
 * name, time and value. The caller sets SelectedIndex and must call InitContent once after
 * construction; that call adds the columns and starts a one-second timer. On each tick, while the
 * parent form is active, RefreshData reads the object from SGP.StatusEngine.MOList under
 * StatusWorker.StatusLocker and updates the table in place. Resize and header-paint events
 * recompute the width of the date column, the row height and the header height.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Torlafen.Plugins;
using Torlafen.Kernel;
using Torlafen.BaseForms;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.MapInterface;
using Torlafen.MapControl;
using Torlafen.Reports;


using XPTable.Editors;
using XPTable.Models;
using WeifenLuo.WinFormsUI.Docking;

using DevComponents.Editors;
using DevComponents.DotNetBar;
using Torlafen.Maps;


namespace Torlafen.Status
{
    /// <summary>
    /// Docked through the WeifenLuo docking library: it has no close button and may float or dock
    /// on any side.
    /// </summary>
    public class ObjectParams : DockContent, IFormInitialize, ILocalizable
    {
        public PanelEx BackPanel;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Key into SGP.StatusEngine.MOList, set from outside with no notification. RefreshData
        /// notices a change on the next timer tick, so a new selection shows up within about a
        /// second.
        /// </summary>
        public int SelectedIndex = -1;
        private XPTable.Models.Table BrwsTable;
        private XPTable.Models.ColumnModel TableColumns;
        private XPTable.Models.TableModel TableRows;
        private CFBaseForm mParentForm;
        private bool mExpandableSplitterRefresh = false;
        private System.Windows.Forms.Timer RefreshTimer;
        private bool mOnTop;
        /// <summary>
        /// Last valid coordinate read for the selected object. RefreshData resets it to null on a
        /// selection change and when no valid location is found.
        /// </summary>
        private PositionPoint LastPosition = null;
        CellStyle mCsn = new CellStyle();
        CellStyle mCsv = new CellStyle();
        /// <summary>
        /// Starts equal to SelectedIndex, so the first tick clears nothing until the selection
        /// actually changes.
        /// </summary>
        private int LastSelectedIndex = -1;
        public PanelEx TopPanel;
        private GMarkupLabel LabelInfo;
        private DevComponents.DotNetBar.LabelX LabelFoto;
        /// <summary>
        /// InitContent is not called here, so the table has no columns and the timer stays stopped
        /// until the caller invokes it.
        /// </summary>
        public ObjectParams(CFBaseForm pform)
        {
            InitializeComponent();
            Localize();
            mParentForm = pform;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each call adds the three columns again and restarts the timer.
        /// </summary>
        public virtual bool InitContent()
        {
            AddColumns();

            mCsn.WordWrap = true;
            mCsv.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.0F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, 238);
            mCsv.ForeColor = System.Drawing.Color.Navy;
            // Replaces the IgnitionOff image set in InitializeComponent.
            LabelFoto.Image = Torlafen.Status.Properties.Resources.picturevehiclewhite60;


            // The timer is started last, so the first tick finds the columns already added.
            RefreshTimer.Start();
            return true;
        }



    
        /// <summary>
        /// Sets only the panel title. Column captions are read in AddColumns, so a later call does
        /// not rename them.
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["StatusMod.FObjectParamsTitle"];
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectParams));
            this.BackPanel = new PanelEx();
            this.BrwsTable = new XPTable.Models.Table();
            this.TableColumns = new XPTable.Models.ColumnModel();
            this.TableRows = new XPTable.Models.TableModel();
            this.RefreshTimer = new System.Windows.Forms.Timer(this.components);
            this.TopPanel = new PanelEx();
            this.LabelInfo = new GMarkupLabel();
            this.LabelFoto = new DevComponents.DotNetBar.LabelX();
            this.BackPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BrwsTable)).BeginInit();
            this.TopPanel.SuspendLayout();
            this.SuspendLayout();
            // BackPanel
            this.BackPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.BackPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.BackPanel.Controls.Add(this.BrwsTable);
            this.BackPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BackPanel.Location = new System.Drawing.Point(0, 77);
            this.BackPanel.Name = "BackPanel";
            this.BackPanel.Size = new System.Drawing.Size(427, 525);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanel.Style.GradientAngle = 90;
            this.BackPanel.TabIndex = 1;
            // BrwsTable
            this.BrwsTable.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.BrwsTable.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.BrwsTable.ColumnModel = this.TableColumns;
            this.BrwsTable.FullRowSelect = true;
            this.BrwsTable.GridLines = XPTable.Models.GridLines.Rows;
            this.BrwsTable.Location = new System.Drawing.Point(3, 5);
            this.BrwsTable.Name = "BrwsTable";
            this.BrwsTable.NoItemsText = "";
            this.BrwsTable.Size = new System.Drawing.Size(421, 513);
            this.BrwsTable.TabIndex = 3;
            this.BrwsTable.TableModel = this.TableRows;
            this.BrwsTable.Text = "table1";
            this.BrwsTable.AfterPaintHeader += new XPTable.Events.PaintHeaderEventHandler(this.BrwsTable_AfterPaintHeader);
            this.BrwsTable.Resize += new System.EventHandler(this.BrwsTable_Resize);
            // TableColumns
            this.TableColumns.HeaderHeight = 32;
            // TableRows
            this.TableRows.RowHeight = 20;
            // RefreshTimer
            this.RefreshTimer.Interval = 1000;
            this.RefreshTimer.Tick += new System.EventHandler(this.RefreshTimer_Tick);
            // TopPanel
            this.TopPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.TopPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.TopPanel.Controls.Add(this.LabelInfo);
            this.TopPanel.Controls.Add(this.LabelFoto);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopPanel.Location = new System.Drawing.Point(0, 0);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new System.Drawing.Size(427, 77);
            this.TopPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.TopPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.TopPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.TopPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.TopPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.TopPanel.Style.GradientAngle = 90;
            this.TopPanel.TabIndex = 5;
            // LabelInfo
            this.LabelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.LabelInfo.BackColor = System.Drawing.Color.Azure;
            this.LabelInfo.Location = new System.Drawing.Point(74, 3);
            this.LabelInfo.Name = "LabelInfo";
            this.LabelInfo.Padding = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.LabelInfo.Size = new System.Drawing.Size(347, 68);
            this.LabelInfo.TabIndex = 2;
            // LabelFoto
            this.LabelFoto.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelFoto.BackgroundStyle.BorderBottomWidth = 1;
            this.LabelFoto.BackgroundStyle.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.LabelFoto.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelFoto.BackgroundStyle.BorderLeftWidth = 1;
            this.LabelFoto.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelFoto.BackgroundStyle.BorderRightWidth = 1;
            this.LabelFoto.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelFoto.BackgroundStyle.BorderTopWidth = 1;
            this.LabelFoto.BackgroundStyle.Class = "";
            this.LabelFoto.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelFoto.Image = Torlafen.Status.Properties.Resources.IgnitionOff;
            this.LabelFoto.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.LabelFoto.Location = new System.Drawing.Point(3, 3);
            this.LabelFoto.Name = "LabelFoto";
            this.LabelFoto.PaddingTop = 3;
            this.LabelFoto.Size = new System.Drawing.Size(64, 68);
            this.LabelFoto.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.LabelFoto.TabIndex = 4;
            this.LabelFoto.TextAlignment = System.Drawing.StringAlignment.Center;
            // ObjectParams
            this.AutoHidePortion = 270D;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.ClientSize = new System.Drawing.Size(427, 602);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this.BackPanel);
            this.Controls.Add(this.TopPanel);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ObjectParams";
            this.ShowInTaskbar = false;
            this.Text = "StatusParams";
            this.BackPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BrwsTable)).EndInit();
            this.TopPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Hiding TopPanel lets BackPanel, which is docked with Fill, take the freed height.
        /// </summary>
        public bool HeaderVisible
        {
            get
            {
                return TopPanel.Visible;
            }
            set
            {
                TopPanel.Visible = value;
            }
        }


        /// <summary>
        /// Setting false only stores the flag; nothing is activated.
        /// </summary>
        public bool IsOnTop
        {
            set
            {
                mOnTop = value;
                if (mOnTop)
                {
                    // The parent is activated after this panel so that it ends up active, which
                    // the refresh timer requires.
                    Activate();
                    mParentForm.Activate();
                }
            }
            get { return mOnTop; }
        }




        /// <summary>
        /// Keeps the columns and the picture image. LastPosition is reset by RefreshData, not here.
        /// </summary>
        public void ClearContent()
        {
            LabelInfo.Text = "";
            this.BrwsTable.TableModel.Rows.Clear();
            LabelFoto.Text = "";
        }


        /// <summary>
        /// Captions come from the localizer. When LC.Localizer is null, no columns are added at
        /// all. The starting widths are 160, 60 and 70, and RecalcColumnSize later overwrites the
        /// widths of columns 1 and 2.
        /// </summary>
        private void AddColumns()
        {
            TableRows.RowHeight = 32;
            if (LC.Localizer != null)
            {
                Column col = new XPTable.Models.TextColumn(LC.Localizer["StatusMod.ColStParamName"], 160);
                col.Sortable = false;
                col.Editable = false;
                TableColumns.Columns.Add(col);

                col = new XPTable.Models.UTCColumn(LC.Localizer["StatusMod.ColStDate"], 60);
                col.Sortable = false;
                col.Format = "yyyy-MM-dd HH:mm:ss";
                col.Editable = false;
                TableColumns.Columns.Add(col);

                col = new XPTable.Models.TextColumn(LC.Localizer["StatusMod.ColStValue"], 70);
                col.Sortable = false;
                col.Alignment = ColumnAlignment.Right;
                col.Editable = false;
                TableColumns.Columns.Add(col);
            }
        }

        public void RefreshData()
        {
            // The panel is cleared only on the first tick after the selection changes, not on
            // every tick. An index of zero or less means no vehicle is selected.
            if (this.SelectedIndex != LastSelectedIndex)
            {
                LastSelectedIndex = this.SelectedIndex;
                this.LastPosition = null;
                ClearContent();
            }
            if (SelectedIndex <= 0)
                return;

            PositionPoint PP = null;

            // StatusWorker.StatusLocker guards the shared MOList and its parameter lists while
            // they are read here; the table is filled inside the lock so that it shows one
            // consistent snapshot.
            lock (StatusWorker.StatusLocker)
            {
                MOInfo mo;
                // An unknown key adds nothing, so the table keeps whatever rows it held before.
                if (!SGP.StatusEngine.MOList.TryGetValue(SelectedIndex, out mo))
                    mo = null;

                if (mo != null)
                {
                    List<Parameter> prms = new List<Parameter>();
                    // If several location parameters exist, the last one in ParamList order sets
                    // LabelInfo. PP keeps the last valid coordinate among them.
                    foreach (Parameter prm in mo.ParamList.Values)
                    {
                        // The location reading feeds the header label rather than the table. Only
                        // coordinates accepted by LonLat.CorectCoordinate become a position, so a
                        // bad fix leaves PP null.
                        if (prm.ParamType == ParamTypes.PT_LOCATION)
                        {
                            ParameterLocation prmL = (ParameterLocation)prm;
                            LabelInfo.Text = prmL.ToHtml2();
                            if (prmL.Location != null && LonLat.CorectCoordinate(prmL.Location))
                            {
                                PP = new PositionPoint(prmL.Location.Longitude, prmL.Location.Latitude);
                            }
                        }
                        else
                            if (prm.ParamType != ParamTypes.PT_ODOMETER &&
                                prm.ParamType != ParamTypes.PT_WORKTIMER &&
                                prm.ParamType != ParamTypes.PT_FUELSTAT)
                            {
                                prms.Add(prm);
                            }
                    }

                    if (mo.Odometer.Parameter != null && mo.Odometer.Parameter.Initialized)
                        prms.Add(mo.Odometer.Parameter);
                    if (mo.WorkTimer.Parameter != null && mo.WorkTimer.Parameter.Initialized)
                        prms.Add(mo.WorkTimer.Parameter);
                    // Rows are ordered by name so that reused rows keep a stable order between
                    // ticks. Name must not be null.
                    prms.Sort(delegate(Parameter par1, Parameter par2) { return par1.Name.CompareTo(par2.Name); });

                    // One style object is shared by every cell created in this pass. Rows that are
                    // overwritten keep their old cells and styles.
                    CellStyle cs = new CellStyle();
                    cs.WordWrap = true;
                    cs.Padding = new CellPadding(1, 1, 1, 1);

                    // Existing rows are overwritten in place, missing rows are appended, and
                    // surplus rows are removed from the end. This avoids rebuilding the table
                    // every second.
                    BrwsTable.BeginUpdate();
                    {   // refresh
                        int i = 0;
                        int j = 0;
                        // Example: with 5 parameters and 3 existing rows, this loop overwrites 3
                        // rows (i = j = 3), the add loop appends 2 (j = 5) and the delete loop
                        // removes none. With 2 parameters and 4 rows, 2 are overwritten and rows 3
                        // and then 2 are removed.
                        while ((i < prms.Count) && (j < TableRows.Rows.Count))
                        {
                            Parameter prm = prms[i++];
                            string name = prm.Name;
                            // With a name of "Speed" and a unit of "km/h" the caption becomes
                            // "Speed [km/h]". An empty or null unit leaves the bare name.
                            if (prm.Unit != null && prm.Unit.Length > 0)
                            {
                                name = String.Format("{0} [{1}]", prm.Name, prm.Unit);
                            }
                            Row trstatus = TableRows.Rows[j];
                            trstatus.Cells[0].Text = name;

                            // DateTime.MinValue stands for "no time", and such a reading shows an
                            // empty date cell.
                            if (prm.Time > DateTime.MinValue)
                            {
                                trstatus.Cells[1].Data = prm.Time;
                            }
                            else
                            {
                                trstatus.Cells[1].Data = null;
                            }

                            // The value column shows the parameter's own ToString text, so
                            // formatting and units of the value come from the Parameter subclass.
                            trstatus.Cells[2].Text = prm.ToString();

                            j++;
                        }
                        // add
                        while (i < prms.Count)
                        {
                            Parameter prm = prms[i++];
                            string name = prm.Name;
                            if (prm.Unit != null && prm.Unit.Length > 0)
                            {
                                name = String.Format("{0} [{1}]", prm.Name, prm.Unit);
                            }

                            Row trstatus = new Row();
                            trstatus.Editable = false;
                            // The row is attached to the model before its cells are added. The
                            // cell order must match the columns: name, time, value.
                            TableRows.Rows.Add(trstatus);
                            trstatus.Cells.Add(new Cell(name, cs));
                            if (prm.Time > DateTime.MinValue)
                            {
                                trstatus.Cells.Add(new Cell(prm.Time, cs));
                            }
                            else
                            {
                                // The cast selects the string overload of the Cell constructor for
                                // an empty date cell.
                                trstatus.Cells.Add(new Cell((string)null, cs));
                            }
                            trstatus.Cells.Add(new Cell(prm.ToString(), cs));

                            j++;
                        }
                        // delete
                        while (TableRows.Rows.Count > j)
                            TableRows.Rows.RemoveAt(TableRows.Rows.Count - 1);
                    }
                    BrwsTable.EndUpdate();
                }
            }

            // Runs outside the lock because it uses only the local PP and this panel's own field.
            if (PP != null)
            {
                // LastPosition changes only when a coordinate differs, and it drops to null when
                // no valid position was read.
                if (LastPosition == null || LastPosition.Latitude != PP.Latitude
                    || LastPosition.Longitude != PP.Longitude)
                {
                    LastPosition = PP;
                }
            }
            else
                LastPosition = PP;
        }



        private void RecalcColumnSize()
        {
            // Column 1 is the date column, which takes the width left over by the name and value
            // columns.
            XPTable.Models.Column InfoCol = TableColumns.Columns[1];
            if (InfoCol != null)
            {
                // For example, a client width of 421 with column 0 at 160 and column 2 at 80 gives
                // 421 - 160 - 24 - 80 = 157, then + 10 = 167. Because of the floor of 60, the
                // width is never below 70.
                InfoCol.Width = Math.Max(BrwsTable.ClientSize.Width - TableColumns.Columns[0].Width - 24 -
                    TableColumns.Columns[2].Width, 60) + 10;
                // With a wider date column the timestamp fits on one line, so rows get shorter: 22
                // above 110 pixels, otherwise 32.
                if (InfoCol.Width > 110)
                {
                    TableRows.RowHeight = 22;
                }
                else
                {
                    TableRows.RowHeight = 32;
                }

                // Column 2 is resized after its old width has been used above, so a first resize
                // still works with its initial 70.
                if (TableColumns.Columns.Count > 2)
                {
                    TableColumns.Columns[2].Width = 80;
                }
            }
        }




        /// <summary>
        /// The column widths are recomputed first, then the header height from the panel width.
        /// </summary>
        private void BrwsTable_Resize(object sender, EventArgs e)
        {
            RecalcColumnSize();
            RecalcHeaderHeight();
        }

        private void BrwsTable_AfterPaintHeader(object sender, XPTable.Events.PaintHeaderEventArgs e)
        {
            // This runs on every header paint, so its row heights (20/30) override those set in
            // RecalcColumnSize (22/32).
            if (e.ColumnIndex == 1)
            {
                // Uses a threshold of 105 on the painted width of column 1, slightly below the 110
                // used in RecalcColumnSize.
                if (e.Column.Width > 105)
                {
                    TableRows.RowHeight = 20;
                }
                else
                {
                    TableRows.RowHeight = 30;
                }
            }

            RecalcHeaderHeight();
        }


        /// <summary>
        /// Uses the width of the whole panel, not the table's client width: above 400 pixels the
        /// header is 20 high, otherwise 32.
        /// </summary>
        private void RecalcHeaderHeight()
        {
            // A narrow panel gets a taller header so that the captions have room to wrap.
            if (this.Width > 400)
            {
                TableColumns.HeaderHeight = 20;
            }
            else
            {
                TableColumns.HeaderHeight = 32;
            }
        }
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so RefreshData can touch controls
        /// directly. Only the shared status data needs the lock.
        /// </summary>
        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            // Refreshing pauses while the main window is inactive.
            if (!mParentForm.IsActive)
                return;
            RefreshData();
        }

    }


}
