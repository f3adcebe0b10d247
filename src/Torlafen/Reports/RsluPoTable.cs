/*
 * Shows one vehicle's fuel-change rows in a table under a header, and turns the selected rows into
 * parameters for follow-up reports or a map. InitContent builds the columns, context menu, row
 * height and event hooks. SetContent then fills the header from the parameters and loads rows from
 * ReportData.EntryTable, so ReportData must be set before it runs. Each row's Tag is a list read
 * by position in the menu, map and appearance code. The accept and discard items write the new
 * state back into that Tag and the row colour once the database call succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevComponents.DotNetBar.Controls;

using Torlafen.CommonComp;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo;
using Torlafen.Plugins;

using XPTable.Models;

using FentaTo.Log;

using TorlafenGps = Torlafen.Kernel.AGS;
using Torlafen.Utils;
using Torlafen.ResData.Properties;
using System.Linq;

namespace Torlafen.Reports
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	/// <summary>
	/// Summary description for RsluPoTable.
	/// </summary>
	public class RsluPoTable : ReportContent, Torlafen.LangTools.ILocalizable, Torlafen.Plugins.IFormInitialize
	{
        private System.ComponentModel.IContainer components;

#region Private variables
		/// <summary>
		/// Parameters of the displayed report. Null until SetContent runs; until then the title
		/// shows an empty vehicle name.
		/// </summary>
		private RsluPoParamsObj mParams = null;
		/// <summary>
		/// Data set whose EntryTable SetContent loads into the table. It must be assigned before
		/// SetContent is called.
		/// </summary>
		private RsluPoDataSet mReportData = null;
#endregion

#region WinDesign Controls
		private Torlafen.Reports.RepHeader RsluPoHead;
		private Torlafen.CommonComp.BrwsTableDs TableView;
#endregion

		public RsluPoTable()
		{
			InitializeComponent();
			// The header can only be bound after InitializeComponent, because that call creates
			// RsluPoHead.
			Header = RsluPoHead;

            Localize();
		}

		/// <summary>
		/// Used when the table is hosted in a report window. Passes the parent and the table
		/// content type to the base class.
		/// </summary>
		public RsluPoTable(FBaseDockReport parent):base(parent, ContentType.Table)
		{
			InitializeComponent();
			Header = RsluPoHead;

			Localize();
		}

        public RsluPoDataSet ReportData
		{
			get{ return mReportData; }
			set{ mReportData = value; }
		}

		public RsluPoParamsObj Params
		{
			get{ return mParams; }
			set{ mParams = value; }
		}

		#region Component Designer generated code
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
            components = new System.ComponentModel.Container();
            this.RsluPoHead = new RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.SuspendLayout();
            // 
            // RsluPoHead
            // 
            this.RsluPoHead.BackColor = System.Drawing.Color.White;
            this.RsluPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RsluPoHead.Location = new System.Drawing.Point(0, 0);
            this.RsluPoHead.MainDescName = "Pojazd";
            this.RsluPoHead.Name = "RsluPoHead";
            this.RsluPoHead.Size = new System.Drawing.Size(567, 79);
            this.RsluPoHead.TabIndex = 5;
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
            this.TableView.Name = "TableView";
            this.TableView.NoItemsText = "";
            this.TableView.ShowSummary = true;
            this.TableView.Size = new System.Drawing.Size(567, 475);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTableDs1";
            this.TableView.TableModel.RowHeight = 50;
            this.TableView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TableView_KeyDown);
            // 
            // RsluPoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(567, 554);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.RsluPoHead);
            this.DoubleBuffered = true;
            this.Name = "RsluPoTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		// Initalization
		// ------------------------------------------------------------------
		/// <summary>
		/// Initialize Browse Table columns
		/// </summary>
		/// <returns></returns>
		public override bool InitContent()
		{
			// Binds the base class to this table and header, so the shared AddColumn, menu and
			// style helpers used below act on them.
			BrwsTable = TableView;
			Header = RsluPoHead;

            bool needToShowMap = false;

            Column tempCol;
			// The worker column is rendered as wrapping HTML text. Each of its cells gets a
			// tooltip from SetDriverHint.
			tempCol = AddColumn(new TextColumn( LC.Localizer["StdReports.ColWorker"], 180), "WrkNameHtml");
		    tempCol.Renderer = new Torlafen.Kernel.GTextRenderer(true, Torlafen.Kernel.GTextWrapMode.AutoChange);
            TableView.ColumnCustomCell(tempCol, SetDriverHint);

            tempCol = AddColumn(new TextColumn(LC.Localizer["StdReports.ColFuelName"], 100), "ParamName");
            tempCol = AddColumn(new UTCColumn( LC.Localizer["StdReports.ColDataStart"], 100), "start", false);
			tempCol.Alignment = ColumnAlignment.Center;
			tempCol = AddColumn(new DoubleColumn( LC.Localizer["StdReports.ColFuelOnStart"], 100), "levelStart", false, "F1");
			tempCol.Alignment = ColumnAlignment.Center;
			tempCol = AddColumn(new DoubleColumn( LC.Localizer["StdReports.ColFuelLossVal"], 100), "changeVal", true, "F1");
			tempCol.Alignment = ColumnAlignment.Center;
			tempCol = AddColumn(new UTCColumn( LC.Localizer["StdReports.ColDataStop"], 100), "stop", false);
			tempCol.Alignment = ColumnAlignment.Center;
			tempCol = AddColumn(new DoubleColumn( LC.Localizer["StdReports.ColFuelOnStop"], 100), "levelStop", false, "F1");
			tempCol.Alignment = ColumnAlignment.Center;
			// Boolean columns display the literal OnValue and OffValue strings assigned right
			// after each column is added.
			tempCol = AddColumn(new BoolColumn( LC.Localizer["StdReports.ColWorkState"], 100), "CntEvent", false);
			tempCol.Alignment = ColumnAlignment.Center;
			((BoolColumn)tempCol).OnValue = "Tak";
			((BoolColumn)tempCol).OffValue = "Nie";

			tempCol = AddColumn(new BoolColumn( LC.Localizer["StdReports.ColAccepted"], 100), "accepted", false);
            tempCol.Alignment = ColumnAlignment.Center;

			((BoolColumn)tempCol).OnValue = "Tak";
			((BoolColumn)tempCol).OffValue = "Nie";

            tempCol = AddColumn(new TextColumn(Torlafen.LangTools.LC.Localizer["GpsReports.ColPozHtml"], 180), "LocationHtml");
            tempCol.Alignment = ColumnAlignment.Left;
            tempCol.Renderer = new Torlafen.Kernel.GTextRenderer(true, Torlafen.Kernel.GTextWrapMode.AutoChange);

            // needToShowMap follows the location column's visibility as AddColumn left it. Only a
            // visible location column makes rows tall enough for the multi-line address.
            if (tempCol.Visible)
            {
                needToShowMap = true;
            }

            // The two follow-up report items are added for every user. The map item is added only
            // when the maps module is loaded.
            AddItemMenu("ASP_PO", true);
            AddItemMenu("RZZIP_PO", false);
            if (AGS.IsMapsModuleLoaded)
                AddItemMenu("FormReportsMap", false);


            // menu items for privileged users to accept or discard a fuel change
            if (TorlafenGps.Glob.User.UserLevel == EUserRightLevel.Admin
                || TorlafenGps.Glob.User.UserLevel == EUserRightLevel.SecAnalyst
                || TorlafenGps.Glob.User.UserLevel == EUserRightLevel.Operator)
            {

                // The menu item tags carry the enum values that AfterMenuClik receives as special.
                // Automatic selects accept, and any other value selects discard.
                AddItemMenu("AcceptChange", LC.Localizer["StdReports.LabelItemAcceptFuelTheft"], (int)Torlafen.FuelAgregationDefs.AcceptFuelChange.Automatic, Resources.OKCircle16);
                AddItemMenu("DiscardChange", LC.Localizer["StdReports.LabelItemDiscardFuelTheft"], (int)Torlafen.FuelAgregationDefs.AcceptFuelChange.NotOwnerAction, Resources.ErrorCircle16);
            }

#region Setting rows height
            // With the maps module loaded and the location column visible, HTMLLines is read once
            // from configuration (default 4) and cached on AGS. Each row gets one extra line of 16
            // pixels. Example: 4 lines gives 16 * 5 = 80 pixels. In every other case rows are 32
            // pixels.
            if (TorlafenGps.IsMapsModuleLoaded && needToShowMap)
            {
                if (TorlafenGps.HTMLLines == 0)
                {
                    TorlafenGps.HTMLLines = TorlafenGps.Config.GetValue("/Main/Degeocode/HTMLLines", 4);
                }

                int lines = TorlafenGps.HTMLLines + 1;
                TableView.TableModel.RowHeight = 16 * lines;
            }
            else
                TableView.TableModel.RowHeight = 32;

#endregion

            TableView.ContextMenuStrip = ContextPopMenu;

            // The positions read from a row's Tag elsewhere follow this order: 0 measure object
            // id, 1 start, 2 stop, 3 change value, 4 latitude, 5 longitude, 6 accepted state, 7
            // fuel change id. Inserting or reordering names here would shift every one of those
            // reads.
            TableView.IndexNames.Add("idMeasureObject");
            TableView.IndexNames.Add("start");
            TableView.IndexNames.Add("stop");
            TableView.IndexNames.Add("changeVal");
            TableView.IndexNames.Add("latitude");
            TableView.IndexNames.Add("longitude");
            TableView.IndexNames.Add("accepted");
            TableView.IndexNames.Add("idFuelChange");

            ReportElements.SetTableStyle(BrwsTable);

            // These handlers are attached with +=, so calling InitContent a second time would
            // attach them twice.
            TableView.RowApperance += OnRowApperance;

            ContextPopMenu.Opening += OnPopupMenuOpening;

            SetReportTitle();
            // The view starts with an empty header and no rows until SetContent is called.
            ClearContent();

            InitBrwsTableColumnsHints();

            return true;
        }

        /// <summary>
        /// Sets the cell tooltip to the localized name of the row's driver source type. Rows with a
        /// null sourceType are left unchanged.
        /// </summary>
        void SetDriverHint(DataRow row, Cell cell)
        {
            if (row["sourceType"] != DBNull.Value)
            {
                cell.ToolTipText = Torlafen.Kernel.EnumNames.LocalDescription((EDriverSourceType)row["sourceType"]);
            }
        }


        /// <summary>
        /// Localize content form
        /// </summary>
		public override void Localize()
		{
			// Skips localizing when no localizer is loaded, which leaves the designer text in the
			// header.
			if(LC.Localizer!=null)
			{
				RsluPoHead.MainDescName = LC.Localizer["StdReports.Vehicle"];
			}
		}

        /// <summary>
        /// Clear report data from form controls
        /// </summary>
        public override void ClearContent()
        {
            // Clears the header and all rows. BeginUpdate and EndUpdate bracket the row change, as
            // they do in SetContent.
            RsluPoHead.ClearContent();

            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();
        }

        /// <summary>
        /// Set report parameters to a form
        /// </summary>
        public override void SetContent(IReportParameters param)
        {
            // The cast throws if the parameters are of another type. Both dates pass through
            // ToLocalTime before the header shows them.
            mParams = (RsluPoParamsObj)param;

            RsluPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RsluPoHead.DateTo = mParams.DateStop.ToLocalTime();
            RsluPoHead.MainName = mParams.VehicleName;

            // Browse Table

            TableView.BeginUpdate();
            // Rows come from ReportData, not from param, so the data set must already be read and
            // assigned.
            TableView.AddRows(mReportData.EntryTable);
            TableView.EndUpdate();

            // Refreshes the title now that the vehicle name is known.
            SetReportTitle();
		}

        /// <summary>
        /// Return Report parameters
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public override IReportParameters GetParameters(string symbol, object index)
        {
            // For the follow-up fuel report, index must be the Tag list of the chosen row. The
            // window is widened by 60 minutes on each side. Example: a change from 10:00 to 10:15
            // gives 09:00 to 11:15.
            if (symbol == "ASP_PO")
            {
                if (!(index is IList))
                    throw new ArgumentException("Parameter \"index\" is not a IList type.");

                var Params = new AspPoParamsObj();

                Params.DateStart = ((DateTime)((IList)index)[1]).AddMinutes(-60.0);
                Params.DateStop = ((DateTime)((IList)index)[2]).AddMinutes(60.0);
                Params.MOID = (int)((IList)index)[0];

                // Returns null, not an exception, when either cache is unavailable.
                MeasureObjectsCache vehCache = TorlafenGps.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
                if (vehCache == null) return null;
                Params.VehicleName = vehCache.GetItem(Params.MOID).ToString();

                ParametersCache parMngr = TorlafenGps.CacheMgr.GetCache(CardFiles.Parameters) as ParametersCache;
                if (parMngr == null) return null;

                Params.ParamList = new List<ParameterObjExt>();
                // Keeps only this vehicle's parameters of the three fuel types, each wrapped as a
                // ParameterObjExt.
                foreach (ParameterObj par in parMngr.Items)
                {
                    if (par.IdMObject != Params.MOID)
                        continue;
                        
                    if(par.ParamType == ParamTypes.Fuel || par.ParamType == ParamTypes.FuelFrequency || par.ParamType == ParamTypes.FuelLiterValue)
                        Params.ParamList.Add(new ParameterObjExt(par));
                }
                Params.InitializeParamsLst();

                // Position 7 of the row list is the fuel change id.
                Params.IdFuelChange = (int)((IList)index)[7];

                return Params;
            }
            else if (symbol == "RZZIP_PO")
            {
                if (!(index is IList))
                    throw new ArgumentException("Parameter \"index\" is not a IList type.");

                var Params = new RzzipPoParamsObj();

                // The window is widened by 20 minutes on each side. Example: 10:00 to 10:15
                // becomes 09:40 to 10:35.
                Params.DateStart = ((DateTime)((IList)index)[1]).AddMinutes(-20.0);
                Params.DateStop = ((DateTime)((IList)index)[2]).AddMinutes(20.0);

                MeasureObjectsCache vehCache = TorlafenGps.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
                if (vehCache == null) return null;
                Params.VehicleName = vehCache.GetItem((int)((IList)index)[0]).ToString();

                ParametersCache parMngr = TorlafenGps.CacheMgr.GetCache(CardFiles.Parameters) as ParametersCache;
                if (parMngr == null) return null;
                Params.ParamList = new List<ParameterObj>();
                // Takes only the first plain Fuel parameter of the vehicle, because the loop stops
                // at the first match. The list stays empty if none exists.
                foreach (ParameterObj par in parMngr.Items)
                {
                    if (par.ParamType == ParamTypes.Fuel && par.IdMObject == (int)((IList)index)[0])
                    {
                        Params.ParamList.Add(par);
                        break;
                    }
                }

                return Params;
            }
            else
                return base.GetParameters(symbol, index);
        }

        /// <summary>
        /// Return Report parameters
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public override object GetParameters(string symbol, Row[] rows)
        {
            // Builds map points from the selected rows. Rows without a Tag are skipped. Rows
            // missing latitude or longitude are counted and reported in one message after the
            // loop.
            if (symbol == "FormReportsMap")
            {
                //--- Pobranie wspólrzêdnych do tego samochodu
                Maps.RsltPoMapData mapParam = new Maps.RsltPoMapData();

                int notLocalizeRowsCount = 0;
                foreach (Row r in rows)
                {
                    if (r.Tag != null)
                    {
                        IList data = (IList)r.Tag;

                        if (data[4] == DBNull.Value || data[5] == DBNull.Value)
                        {
                            notLocalizeRowsCount++;
                            continue;
                        }

                        var ptData = new Maps.OneFuelChangeParams();
                        ptData.Start = (DateTime)data[1];
                        ptData.Stop = (DateTime)data[2];
                        // The change value must be boxed as a float for this unboxing cast to
                        // succeed.
                        ptData.Value = (float)data[3];

                        ptData.LonLat.Latitude = (double)data[4];
                        ptData.LonLat.Longitude = (double)data[5];

                        // The point name is the localized format filled with the value. The
                        // description is the local start time, to the minute.
                        ptData.PointName = String.Format(LC.Localizer["StdReports.FuelCavityVal"], ptData.Value);
                        ptData.PointDesc = ptData.Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm");

                        mapParam.ChangeData.Add(ptData);
					}
				}

                if (notLocalizeRowsCount > 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["StdReports.EmptyLocalizationForFuel"],
                                           LC.Localizer["StdReports.RSLT_PO_Label"]);
                }

				// Returns null when no row has coordinates. Otherwise the vehicle id and name come
				// from mParams, set by SetContent, rather than from the rows.
				if (mapParam.ChangeData.Count == 0)
					return null;

				//--- Opis samochodu
				mapParam.MOID = mParams.MOID;
				mapParam.VehicleName = mParams.VehicleName;

				//--- Pobierz RefName samochodu
				MeasureObjectsCache vehCache = TorlafenGps.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
				if (vehCache == null) return null;
				MeasureObjectObj veh = vehCache.GetItem(mapParam.MOID);

				mapParam.VehicleRefNr = veh.RefName;

				return mapParam;
			}

			else
				return base.GetParameters(symbol, rows);
		}

		/// <summary>
		/// Runs after the accept or discard menu item and acts only when exactly one row with a Tag
		/// is selected. It calls BaseFuelChange.Accept when special equals Automatic and Discard
		/// for any other value. Only on success does it update Tag[6] and recolour the row, so the
		/// menu state and row colour match the database without a reload.
		/// </summary>
		public override void AfterMenuClik(object special)
		{
        	if(TableView.TableModel.Selections.SelectedItems.Length != 1)
        		return;
        	
        	var row = TableView.TableModel.Selections.SelectedItems[0];
        	
        	IList itemTags = (IList)row.Tag;
        	if(itemTags == null)
        		return;
        	
        	int fuelChangeId = (int)itemTags[7];
        	
        	if((int)special == (int)Torlafen.FuelAgregationDefs.AcceptFuelChange.Automatic)
        	{
        		if(BaseFuelChange.Accept(fuelChangeId))
        		{
        			itemTags[6] = (byte)FuelAgregationDefs.AcceptFuelChange.Automatic;
					row.ForeColor = SystemColors.WindowText;
				}
			}
			else
			{
				if(BaseFuelChange.Discard(fuelChangeId))
				{
        			itemTags[6] = (byte)FuelAgregationDefs.AcceptFuelChange.NotOwnerAction;
					row.ForeColor = Color.OrangeRed;
				}
			}
        }

		/// <summary>
		/// Generate a report title for given parameters
		/// </summary>
		private void SetReportTitle()
		{
			ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.RSLU_PO_Label"], (mParams != null ? mParams.VehicleName : ""));
		}

		#region event handlers

		/// <summary>
		/// Enables Accept only for a single selected row that is currently discarded, and Discard
		/// only for one that is not. With no rows or several rows selected, or a row without a Tag,
		/// both are disabled. Other menu items are left untouched.
		/// </summary>
		private void OnPopupMenuOpening(object sender, CancelEventArgs e)
		{
			bool oneRowSelected = (TableView.TableModel.Selections.SelectedItems.Length == 1);
			bool acceptedFound = true;
			
			if(oneRowSelected)
			{
				var itemTags = ((IList)TableView.TableModel.Selections.SelectedItems[0].Tag);
				if(itemTags != null)
				{
					// Position 6 of the Tag holds the acceptance state, which must be boxed as a
					// byte for this cast to succeed.
					var state = (FuelAgregationDefs.AcceptFuelChange)((byte)itemTags[6]);
					acceptedFound = state != FuelAgregationDefs.AcceptFuelChange.NotOwnerAction && (int)state != -1;
				}
				else
					oneRowSelected = false;
			}
			
			foreach(ToolStripItem toolItem in ContextPopMenu.Items)
			{
				if(toolItem.Name == "AcceptChange")
				{
					toolItem.Enabled = oneRowSelected && !acceptedFound;
				}
				else if(toolItem.Name == "DiscardChange")
				{
					toolItem.Enabled = oneRowSelected && acceptedFound;
				}
			}
		}

		/// <summary>
		/// Ctrl+A selects every row through BrwsTable, which InitContent points at this table.
		/// </summary>
		private void TableView_KeyDown(object sender, KeyEventArgs e)
		{
            if (e.Control && e.KeyCode == Keys.A)
            {
                BrwsTable.SelectAllRows();
            }
		}
		#endregion

        /// <summary>
        /// Colours discarded fuel changes OrangeRed. Other rows keep their colour, and rows without
        /// a Tag are ignored.
        /// </summary>
        void OnRowApperance(Row r)
        {
            if (r.Tag == null)
                return;

            var state= (FuelAgregationDefs.AcceptFuelChange)((byte)((IList)r.Tag)[6]);
            if (state == FuelAgregationDefs.AcceptFuelChange.NotOwnerAction || (int)state == -1)
            {
        		r.ForeColor = Color.OrangeRed;
        	}
        }
    }
}
