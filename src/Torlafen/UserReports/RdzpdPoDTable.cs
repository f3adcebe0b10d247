/*
 * Shows a per-day fuel table for one vehicle inside a report window, and turns selected rows into
 * parameters for follow-up reports or a map. InitContent runs once to build the columns, the
 * computed per-distance and per-hour columns, the context-menu items and the index names.
 * SetContent then takes the parameters object and the data set assigned through ReportData, fills
 * the header and appends the rows. When a menu item is chosen, the two GetParameters overloads
 * read the selected day or rows and build a parameters object for the named report. They use the
 * vehicle id from the stored parameters and the shared caches, so ReportData and the parameters
 * must be set first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using XPTable.Models;

namespace Torlafen.UserReports
{
	/// <summary>
	/// Report content of table type: a header docked at the top and a browse table filling the
	/// rest, wired into the base report through the Header and BrwsTable properties.
	/// </summary>
	public class RdzpdPoDTable : ReportContent, ILocalizable, IFormInitialize
	{
		private IContainer components;
		/// <summary>
		/// Parameters of the current report, set by SetContent or Params; GetParameters and the
		/// title read the vehicle id and name from here, so it must be non-null before
		/// GetParameters runs.
		/// </summary>
		private RdzpdPoDParamsObj mParams;
		private RepHeader RdzpdPoDHead;
		private Torlafen.CommonComp.BrwsTableDs TableView;
		/// <summary>
		/// Data set whose ResultTable SetContent loads into the grid; it must be assigned through
		/// ReportData before SetContent, or that call fails.
		/// </summary>
		private RdzpdPoDDataSet mReportData;

		public RdzpdPoDTable()
		{
			InitializeComponent();
			// Header can only be assigned after InitializeComponent, because that is where
			// RdzpdPoDHead is created.
			Header = RdzpdPoDHead;
			// Replaces the designer's default MainDescName with the localized text when a
			// localizer is available.
			Localize();
		}

		public RdzpdPoDTable(FBaseDockReport parent) : base(parent, ContentType.Table)
		{
			InitializeComponent();

			Header = RdzpdPoDHead;
			Localize();
		}		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The container exists only after InitializeComponent; the null check covers disposal
			// of a control whose designer setup did not finish.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        public RdzpdPoDDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

		public RdzpdPoDParamsObj Params
		{
			get 
			{ 
				return mParams; 
			}
			set 
			{ 
				mParams = value; 
			}
		}

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.RdzpdPoDHead = new Torlafen.Reports.RepHeader();
			this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
			((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
			this.SuspendLayout();
			// 
			// RdzpdPoDHead
			// 
			this.RdzpdPoDHead.BackColor = System.Drawing.Color.White;
			this.RdzpdPoDHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.RdzpdPoDHead.Location = new System.Drawing.Point(0, 0);
			this.RdzpdPoDHead.MainDescName = "Pojazd";
			this.RdzpdPoDHead.Name = "RdzpdPoDHead";
			this.RdzpdPoDHead.Size = new System.Drawing.Size(563, 79);
			this.RdzpdPoDHead.TabIndex = 5;
			// 
			// TableView
			// 
			this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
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
			this.TableView.MultiSelect = true;
			this.TableView.Name = "TableView";
			this.TableView.NoItemsText = "";
			this.TableView.ShowSummary = true;
			this.TableView.Size = new System.Drawing.Size(563, 519);
			this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
			this.TableView.TabIndex = 6;
			this.TableView.Text = "brwsTableDs1";
			// 
			// RdzpdPoDTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(563, 598);
			this.Controls.Add(this.TableView);
			this.Controls.Add(this.RdzpdPoDHead);
			this.DoubleBuffered = true;
			this.Name = "RdzpdPoDTable";
			this.Text = "RdzpdPoDTable";
			((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		#region IReportContent Members

		/// <summary>
		/// Initializes report content before first using in report client. 
		/// </summary>
		/// <returns>True is content was initialized successfully, false otherwise.</returns>
		public override bool InitContent()
		{
			// Hands the designer-created controls to the base class before any AddColumn or
			// AddItemMenu call, which work on them.
			BrwsTable = TableView;
			Header = RdzpdPoDHead;

			// Each column is bound to a result-table field by name; the format strings set the
			// display, e.g. "F1" shows 12.345 as 12.3 and "F0" shows it as 12.
			Column col = AddColumn(new UTCColumn(LC.Localizer["StdReports.ColDate"], 66), "TankDay", "MM-dd - ddd");
			col = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelSumGPS"], 66), "FuelSum", true, "F1");
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelSumD"], 100), "FuelSumD", true, "F1");
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColDifference"], 66), "Difference", true, "F1");
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColTankTime"], 70), "TankTime", true);
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColNumeratorGps"], 100), "NumeratorGps", false, "F0");
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColNumeratorDistrib"], 100), "NumeratorDistrib", false, "F0");
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColNumeratorsDif"], 100), "NumeratorsDif", false, "F0");
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColLenFromTank"], 100), "LenFromTank", true, "F1");
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColFuelUsage"], 100), "FuelUsage", true, "F1");
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColAvgUsedFuel"], 110), "AvgUsedFuel", true, "F1");
			col.Alignment = ColumnAlignment.Center;
			// Computed column in postfix order: FuelUsage divided by LenFromTank, times 100. For
			// example, FuelUsage 30 and LenFromTank 400 give 30 / 400 * 100 = 7.5.
			TableView.ColumnAlgorithm(col, "100 FuelUsage LenFromTank / *");
			col = AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColAvgUsedFuelDystr"], 100), "AvgUsedFuelDystr", true, "F1");
			col.Alignment = ColumnAlignment.Center;
			// Same formula as the column above, but with the dispenser-side FuelSumD as the
			// numerator.
			TableView.ColumnAlgorithm(col, "100 FuelSumD LenFromTank / *");
            col = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColWorkTimeMO"], 70), "WTimeFromTank", true);
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColAvgUsedFuelPH"], 110), "AvgUsedFuelPH", true, "F1");
			col.Alignment = ColumnAlignment.Center;
			// Postfix order: FuelUsage divided by WTimeFromTank, times 3600. For example, 12 over
			// 7200 gives 12 / 7200 * 3600 = 6.
			TableView.ColumnAlgorithm(col, "3600 FuelUsage WTimeFromTank / *");
			col = AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColAvgUsedFuelDystrPH"], 100), "AvgUsedFuelDystrPH", true, "F1");
			col.Alignment = ColumnAlignment.Center;
			TableView.ColumnAlgorithm(col, "3600 FuelSumD WTimeFromTank / *");

			// The symbols added here are the ones GetParameters checks for when a menu entry is
			// chosen.
			AddItemMenu("ASP_PO", true);
			AddItemMenu("RZZIP_PO", false);
			AddItemMenu("RSLT_PO", false);
			// The map entry is offered only when the maps module is loaded, so the FormReportsMap
			// branch of GetParameters is reached only in that case.
			if (Torlafen.Kernel.AGS.IsMapsModuleLoaded) 
				AddItemMenu("FormReportsMap", false);

			TableView.ContextMenuStrip = this.ContextPopMenu;
			// Four index names in this order: TankDay, Longitude, Latitude, FuelSum. The row-based
			// GetParameters reads Tag positions 0 to 3 with these same meanings.
			TableView.IndexNames.Add("TankDay");
			TableView.IndexNames.Add("Longitude");
			TableView.IndexNames.Add("Latitude");
			TableView.IndexNames.Add("FuelSum");

			Torlafen.Reports.ReportElements.SetTableStyle(BrwsTable);
			SetReportTitle();
			// Leaves the header and table empty after setup, so nothing shows until SetContent
			// runs.
			ClearContent();
			InitBrwsTableColumnsHints();
			// return true if initialized successfully
			return true;
		}

		/// <summary>
		/// Localizes all controls and form texts.  
		/// </summary>
		public override void Localize()
		{
			// Localize is called from the constructors, possibly before a localizer exists;
			// without one the designer text stays.
			if (LC.Localizer != null)
			{
				RdzpdPoDHead.MainDescName = LC.Localizer["StdReports.Vehicle"];
			}
		}

		/// <summary>
		/// Clears report content.
		/// </summary>
		public override void ClearContent()
		{
			RdzpdPoDHead.ClearContent();
			// BeginUpdate and EndUpdate bracket the row change so the grid is redrawn once, not
			// once per change.
			TableView.BeginUpdate();
			TableView.TableModel.Rows.Clear();
			TableView.EndUpdate();
		}

		/// <summary>
		/// Sets report content.
		/// </summary>
		public override void SetContent(Torlafen.Kernel.IReportParameters param)
		{
			// The cast throws if the caller passes a different parameters type.
			mParams = (RdzpdPoDParamsObj)param;
			// Parameter dates are held in UTC and shown in local time; GetParameters converts back
			// with ToUniversalTime.
			RdzpdPoDHead.DateFrom = mParams.DateStart.ToLocalTime();
			RdzpdPoDHead.DateTo = mParams.DateStop.ToLocalTime();
			RdzpdPoDHead.MainName = mParams.VehicleName;
			TableView.BeginUpdate();
			// Rows are appended to whatever the table holds; ClearContent is what empties it.
			TableView.AddRows(mReportData.ResultTable);
			TableView.EndUpdate();
			// Called again here because the title includes the vehicle name, which is known only
			// once mParams is set.
			SetReportTitle();
		}

        /// <summary>
        /// Builds the parameters for a follow-up report for one selected day. index must be an
        /// IList whose first item is that day's DateTime; symbols other than the three handled here
        /// go to the base class.
        /// </summary>
        public override Torlafen.Kernel.IReportParameters GetParameters(string symbol, object index)
        {
            if (symbol == "ASP_PO")
            {
                if (!(index is System.Collections.IList))
                {
                    throw new ArgumentException("Parameter \"index\" is not a IList type.");
                }
                Torlafen.Kernel.AspPoParamsObj oRepParams = new Torlafen.Kernel.AspPoParamsObj();
                oRepParams.DateStart = ((DateTime)((System.Collections.IList)index)[0]).ToUniversalTime();
                // Adds 86399 seconds, so a day starting at 00:00:00 ends at 23:59:59 of the same
                // day.
                oRepParams.DateStop = oRepParams.DateStart.AddSeconds(0x1517f);
                oRepParams.MOID = mParams.MOID;
                Torlafen.Kernel.MeasureObjectsCache moCache = Torlafen.Kernel.AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.MeasureObject) as Torlafen.Kernel.MeasureObjectsCache;
                // If a cache is missing, null is returned and no report parameters are produced.
                if (moCache == null)
                {
                    return null;
                }
                oRepParams.VehicleName = moCache.GetItem(oRepParams.MOID).ToString();
                Torlafen.Kernel.ParametersCache parCache = Torlafen.Kernel.AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Parameter) as Torlafen.Kernel.ParametersCache;
                if (parCache == null)
                {
                    return null;
                }
                // Keeps only integer, decimal and word parameters that belong to this vehicle,
                // each wrapped in ParameterObjExt; InitializeParamsLst then runs on the finished
                // list.
                oRepParams.ParamList = new List<Torlafen.Kernel.ParameterObjExt>();
                foreach (Torlafen.Kernel.ParameterObj par in parCache.Items)
                {
                    if (par.IdMObject == oRepParams.MOID)
                    {
                        if ((par.ParamType == Torlafen.DataTypes.ParamTypes.IntParam) || (par.ParamType == Torlafen.DataTypes.ParamTypes.DecParam) ||
                            (par.ParamType == Torlafen.DataTypes.ParamTypes.WordParam))
                        {
                            oRepParams.ParamList.Add(new Torlafen.Kernel.ParameterObjExt(par));
                        }
                    }
                }
                oRepParams.InitializeParamsLst();
                return oRepParams;
            }
            else if (symbol == "RZZIP_PO")
            {
                if (!(index is System.Collections.IList))
                {
                    throw new ArgumentException("Parameter \"index\" is not a IList type.");
                }
                Reports.RzzipPoParamsObj oRepParams = new Torlafen.Reports.RzzipPoParamsObj();
                oRepParams.DateStart = ((DateTime)((System.Collections.IList)index)[0]).ToUniversalTime();
                oRepParams.DateStop = oRepParams.DateStart.AddSeconds(0x1517f);
                Torlafen.Kernel.MeasureObjectsCache moCache = Torlafen.Kernel.AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.MeasureObject) as Torlafen.Kernel.MeasureObjectsCache;
                if (moCache == null)
                {
                    return null;
                }
                oRepParams.VehicleName = moCache.GetItem(mParams.MOID).ToString();
                Torlafen.Kernel.ParametersCache parCache = Torlafen.Kernel.AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Parameter) as Torlafen.Kernel.ParametersCache;
                if (parCache == null)
                {
                    return null;
                }
                // Unlike ASP_PO, this list keeps the parameter objects as they are and accepts
                // only integer parameters of the vehicle.
                oRepParams.ParamList = new List<Torlafen.Kernel.ParameterObj>();
                foreach (Torlafen.Kernel.ParameterObj par in parCache.Items)
                {
                    if ((par.ParamType == Torlafen.DataTypes.ParamTypes.IntParam) &&
                        (par.IdMObject == mParams.MOID))
                    {
                        oRepParams.ParamList.Add(par);
                    }
                }
                return oRepParams;
            }
            else if (symbol == "RSLT_PO")
            {
                if (!(index is System.Collections.IList))
                {
                    throw new ArgumentException("Parameter \"index\" is not a IList type.");
                }
                System.Collections.IList indexLst = (System.Collections.IList)index;
                Reports.RsltPoParamsObj oRepParams = new Torlafen.Reports.RsltPoParamsObj();
                oRepParams.DateStart = ((DateTime)indexLst[0]).ToUniversalTime();
                oRepParams.DateStop = oRepParams.DateStart.AddSeconds(86399d);
                oRepParams.MOID = mParams.MOID;
                // Asks only for the main tank, with no extra view options, over the same one-day
                // window.
                oRepParams.MainTank = true;
                oRepParams.OtherTank = false;
                oRepParams.ViewOptions = FuelViewOptions.None;
                Torlafen.Kernel.MeasureObjectsCache moCache = Torlafen.Kernel.AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.MeasureObject) as Torlafen.Kernel.MeasureObjectsCache;
                if (moCache == null)
                {
                    return null;
                }
                oRepParams.VehicleName = moCache.GetItem(mParams.MOID).ToString();
                return oRepParams;
            }
            else
            {
                return base.GetParameters(symbol, index);
            }
        }

        /// <summary>
        /// Builds map data from the selected rows for the FormReportsMap entry; other symbols go to
        /// the base class.
        /// </summary>
        public override object GetParameters(string symbol, Row[] rows)
        {
            if (symbol == "FormReportsMap")
            {
                Torlafen.Maps.RsltPoMapData rptData = new Torlafen.Maps.RsltPoMapData();
                int nIgnored = 0;
                foreach (XPTable.Models.Row oRow in rows)
                {
                    // Rows without a Tag are skipped.
                    if (oRow.Tag != null)
                    {
                        System.Collections.IList lst = (System.Collections.IList)oRow.Tag;
                        // A row without longitude or latitude cannot be placed on the map, so it
                        // is left out.
                        if ((lst[1] == DBNull.Value) || (lst[2] == DBNull.Value))
                        {
                            nIgnored++;
                            continue;
                        }
                        Torlafen.Maps.OneFuelChangeParams parOne = new Torlafen.Maps.OneFuelChangeParams();
                        parOne.Start = ((DateTime)lst[0]).ToUniversalTime();
                        // Start and Stop take the same date, so each map point marks one day's
                        // refuelling rather than a time span.
                        parOne.Stop = ((DateTime)lst[0]).ToUniversalTime();
                        parOne.Value = (double)lst[3];
                        parOne.LonLat.Latitude = (double)lst[2];
                        parOne.LonLat.Longitude = (double)lst[1];
                        parOne.PointName = string.Format(Torlafen.LangTools.LC.Localizer["StdReports.FuelDayVal"], parOne.Value);
                        parOne.PointDesc = string.Format(Torlafen.LangTools.LC.Localizer["StdReports.TankDayF"], parOne.Start.ToLocalTime().ToString("yyyy-MM-dd"));
                        rptData.ChangeData.Add(parOne);
                    }
                }
                // Returns null when no selected row had coordinates, e.g. when every selection
                // lacked a position.
                if (rptData.ChangeData.Count == 0)
                {
                    return null;
                }
                rptData.MOID = mParams.MOID;
                rptData.VehicleName = mParams.VehicleName;
                Torlafen.Kernel.MeasureObjectsCache moCache = Torlafen.Kernel.AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.MeasureObject) as Torlafen.Kernel.MeasureObjectsCache;
                if (moCache == null)
                {
                    return null;
                }
                // The vehicle's reference name comes from the measure-object cache, not from the
                // stored parameters.
                Torlafen.Kernel.MeasureObjectObj moObj = moCache.GetItem(rptData.MOID);
                rptData.VehicleRefNr = moObj.RefName;
                return rptData;
            }
            else
            {
                return base.GetParameters(symbol, rows);
            }
        }

        private void SetReportTitle()
        {
            // Before parameters are set, the title is the localized label followed by a space and
            // an empty name.
            ReportTitle = string.Format("{0} {1}", Torlafen.LangTools.LC.Localizer["UserReports.RDZPD_POD_Label"], mParams != null ? mParams.VehicleName : "");
        }

        #endregion

    }

}
