/*
 * Shows a vehicle report as a header with the vehicle name and date range above a table whose
 * columns come from the report's parameter list. InitContent prepares the table once with a time
 * column, styling, a "time" index and a map menu item. SetContent then takes the parameters, fills
 * the header, rebuilds the columns through AddColumsBrws and loads rows from
 * ReportData.ResultTable, so ReportData has to be set first. GetParameters turns the first
 * selected row into map data, and the column-list overrides pad their lists up to index 8.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Data;

using XPTable.Models;

using Torlafen.Reports;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.Maps;
using Torlafen.LangTools;
using FentaTo;
using Torlafen.Plugins;

namespace Torlafen.Analisys
{
    public class AspPoTable : ReportContent, ILocalizable, IFormInitialize
    {
        private IContainer components;
        private AspPoParamsObj mParams = null;
        private RepHeader AspPoHead;
        private BrwsTableDs TableView;

        // konstruktory
        public AspPoTable()
            : base()
        {
            InitializeComponent();
            Header = AspPoHead;

            // Localize runs after InitializeComponent because it writes to AspPoHead; if no
            // localizer exists, the designer's header label stays.
            Localize();
        }

        public AspPoTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();
            Header = AspPoHead;

            Localize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Properties

        /// <summary>
        /// Filled from outside; SetContent reads its ResultTable, so it must be set before
        /// SetContent is called.
        /// </summary>
        AspPoDataSet mReportData;
        public AspPoDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        public AspPoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AspPoHead = new RepHeader();
            this.TableView = new BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            base.SuspendLayout();
            // 
            // AspPoHead
            // 
            this.AspPoHead.BackColor = System.Drawing.Color.White;
            this.AspPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.AspPoHead.Location = new System.Drawing.Point(0, 0);
            this.AspPoHead.MainDescName = "Pojazd";
            this.AspPoHead.Name = "AspPoHead";
            this.AspPoHead.Size = new System.Drawing.Size(561, 79);
            this.AspPoHead.TabIndex = 5;
            // 
            // TableView
            // 
            this.TableView.AlternatingRowColor = System.Drawing.Color.Azure;
            this.TableView.BackSummary = System.Drawing.Color.Beige;
            this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
            this.TableView.FullRowSelect = true;
            this.TableView.GridLines = XPTable.Models.GridLines.Both;
            this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.IndexCol = -1;
            this.TableView.IndexNameCol = null;
            this.TableView.Location = new System.Drawing.Point(0, 79);
            this.TableView.Name = "TableView";
            this.TableView.NoItemsText = "";
            this.TableView.ShowSummary = false;
            this.TableView.Size = new System.Drawing.Size(561, 475);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTable1";
            // 
            // AspPoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(561, 554);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.AspPoHead);
            this.DoubleBuffered = true;
            this.Name = "AspPoTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            base.ResumeLayout(false);
        }

        #endregion

        #region Implementace IReportContent

        public override bool InitContent()
        {
            BrwsTable = TableView;
            Header = AspPoHead;

            ReportElements.SetTableStyle(BrwsTable);

            // This time column lasts only until the first SetContent, which clears all columns and
            // lets AddColumsBrws add time again as the first column.
            TableView.AddColumn(new UTCColumn(LC.Localizer["Analisys.Time"], 140), "time", "G").Alignment = ColumnAlignment.Left;             // Datum

            // The symbol added here is the one GetParameters answers, so the map entry exists only
            // when the maps module is loaded.
            if (AGS.IsMapsModuleLoaded)
                AddItemMenu("FormReportsMap", true);

            // zdvojeni kontextoveho menu
            TableView.ContextMenuStrip = ContextPopMenu;

            TableView.IndexNames.Add("time");

            ReportElements.SetTableStyle(BrwsTable);

            // No parameters exist yet here, so the title gets the label with an empty vehicle
            // name.
            SetReportTitle();
            ClearContent();
            InitBrwsTableColumnsHints();
            mCopyColumnsNames = true;
            return true;
        }

        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                AspPoHead.MainDescName = LC.Localizer["StdReports.Vehicle"];
            }
        }


        public override void ClearContent()
        {
            AspPoHead.ClearContent();

            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();
        }

        public override void SetContent(IReportParameters param)
        {
            // Throws InvalidCastException if the parameters are not AspPoParamsObj; the cast value
            // is also kept for GetParameters and the title.
            mParams = (AspPoParamsObj)param;

            AspPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            AspPoHead.DateTo = mParams.DateStop.ToLocalTime();
            AspPoHead.MainName = mParams.VehicleName;

            // Rows and then columns are cleared so the column set always matches the current
            // parameter list rather than the previous report's.
            TableView.TableModel.Rows.Clear();
            TableView.ClearColumns();
            // display report data table
            AddColumsBrws(mParams);

            TableView.BeginUpdate();
            TableView.AddRows(mReportData.ResultTable);
            TableView.EndUpdate();

            SetReportTitle();
        }

        public override Object GetParameters(string symbol, Row[] rows)
        {
            if (symbol == "FormReportsMap")
            {
                if (rows.Length == 0)
                    return null;

                // The first selected row's Tag is used as an IList whose element 0 is that row's
                // DateTime; this time is the only input to the location lookup.
                object obj = rows[0].Tag;

                LocationPoint loc = new LocationPoint();
                loc.DateTimeIn = (DateTime)((System.Collections.IList)obj)[0];

                // GetLonLat fills loc by reference for this vehicle; when it reports failure the
                // user sees a message and no map data is returned.
                if (!ValuesLocation.GetLonLat(mParams.MOID, ref loc))
                {
                    TorlafenMessageBox.Show(LC.Localizer["Analisys.NoLocation"], "BradeZa");
                    return null;
                }

                AspPoMapData data = new AspPoMapData();
                data.MOID = mParams.MOID;

                MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
                // Without a measure-object cache the reference name stays unset; the rest of the
                // map data is still filled.
                if(moCache != null)
                {
                    MeasureObjectObj mo = moCache.GetItem(mParams.MOID);
                    data.VehicleRefNr = mo.RefName;
                }

                data.VehicleName = mParams.VehicleName;
                data.LPoint.SetValues(loc);
                return data;
            }
            return base.GetParameters(symbol, rows);
        }
        #endregion

        #region private functions

        /// <summary>
        /// Prida do tabulky sloupec casu a sloupce podle typu jednotlivych parametru
        /// </summary>
        /// <param name="par">Parametry reportu</param>
        private void AddColumsBrws(AspPoParamsObj par)
        {
            // Time is always the first column, followed by each parameter's columns in list order.
            TableView.AddColumn(new UTCColumn(LC.Localizer["Analisys.Time"], 140), "time", "G").Alignment = ColumnAlignment.Left;             // Datum

            List<DataColumn> cols = null;
            foreach (ParameterObjExt p in par.ParamList)
            {
                // cols holds the data columns a parameter contributes; most types bind only
                // cols[0], while UsageIntervalTime uses two and Accel three, so those parameters
                // must supply that many.
                cols = p.GetParamColumns();
                switch (p.ParamType)
                {
                    case ParamTypes.Binary:
                    case ParamTypes.DigitalInput:
                    case ParamTypes.MarconiDI:
                        {
                            // Binary-like inputs show as a centred boolean column with fixed on
                            // and off texts instead of raw values.
                            BoolColumn col = (BoolColumn)TableView.AddColumn(new BoolColumn(p.Name, 80), cols[0].ColumnName);
                            col.OnValue = "Zał.";
                            col.OffValue = "Wył.";
                            col.Alignment = ColumnAlignment.Center;
                        }
                        break;
                    case ParamTypes.Frequency:
                    case ParamTypes.TemperatureLocal:
                    case ParamTypes.TemperatureAmbient:
                        Column col1 = TableView.AddColumn(new NumberColumn(p.Name, 80), cols[0].ColumnName);
                        col1.Alignment = ColumnAlignment.Center;
                        break;
                    case ParamTypes.Adapter1Wire:
                        TableView.AddColumn(new TextColumn(p.Name, 150), cols[0].ColumnName);
                        break;
                    case ParamTypes.UsageIntervalTime:
                        // This type is shown as two coordinate columns, longitude from cols[0] and
                        // latitude from cols[1], each with nine decimals and localized headers
                        // instead of the parameter name.
                        Column coltime = TableView.AddColumn(new DoubleColumn(LC.Localizer["Analisys.Lon"], 80), cols[0].ColumnName, "F9");
                        coltime.Alignment = ColumnAlignment.Center;
                        coltime = TableView.AddColumn(new DoubleColumn(LC.Localizer["Analisys.Lat"], 80), cols[1].ColumnName, "F9");
                        coltime.Alignment = ColumnAlignment.Center;
                        break;
                    case ParamTypes.Accel:
                        // Acceleration yields three whole-number columns (F0) from cols[0] to
                        // cols[2], each with a localized header.
                        Column col2 = TableView.AddColumn(new NumberColumn(LC.Localizer["Analisys.maxAccelerating"], 90), cols[0].ColumnName, "F0");
                        col2.Alignment = ColumnAlignment.Center;
                        col2 = TableView.AddColumn(new NumberColumn(LC.Localizer["Analisys.maxDecelerating"], 90), cols[1].ColumnName, "F0");
                        col2.Alignment = ColumnAlignment.Center;
                        col2 = TableView.AddColumn(new NumberColumn(LC.Localizer["Analisys.maxAccelTurn"], 90), cols[2].ColumnName, "F0");
                        col2.Alignment = ColumnAlignment.Center;
                        break;
                    default:
                        Column col3 = TableView.AddColumn(new DoubleColumn(p.Name, 80), cols[0].ColumnName, "F3");
                        col3.Alignment = ColumnAlignment.Center;
                        break;
                }
            }
        }

        #endregion

        #region virtual functions

        /// <summary>
        /// Vrací seznamy skrytých sloupců a názvů sloupců protože v reportu jsou připojovány dodatečné sloupce
        /// Které tu jsou nedostupné
        /// </summary>
        /// <param name="lst"></param>
        public override void GetHiddenColumns(ref List<int> lst)
        {
            // After the base entries, indexes from the current column count up to 8 are reported
            // as hidden; with 4 columns that adds 4, 5, 6, 7 and 8, and with more than 8 columns
            // nothing is added.
            base.GetHiddenColumns(ref lst);

            // doplnit o ostatní sloupce tabulky které tu nejsou
            for (int i = BrwsTable.ColumnCount; i <= 8; i++)
            {
                lst.Add(i);
            }
        }

        public override void GetColumnNames(ref List<string> cNames)
        {
            base.GetColumnNames(ref cNames);

            // doplnit o ostatní sloupce tabulky které tu nejsou
            for (int i = BrwsTable.ColumnCount; i <= 8; i++)
            {
                cNames.Add("");
            }
        }

        /// <summary>
        /// Nastavuje nazev reportu
        /// </summary>
        private void SetReportTitle()
        {
            // Label followed by the vehicle name, or by an empty name while no parameters have
            // been set.
            ReportTitle = String.Format("{0} {1}", LC.Localizer["Analisys.ASP_PO_Label"], this.mParams != null ? this.mParams.VehicleName : "");
        }

        #endregion
    }
}
