/*
 * Shows a per-shift table of one vehicle's work, with a report header above a grid that fills the
 * rest of the panel. InitContent defines the columns, the drill-down menu item and the index
 * columns, then clears the grid. SetContent takes the report parameters, fills the header and
 * appends the rows of ReportData.ResultTable to the grid. ReportData must be set before SetContent
 * runs. GetParameters turns a selected row into parameters for the RSLOT_PO drill-down for the
 * same vehicle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using XPTable.Models;
using Torlafen.DataTypes;
using FentaTo.Log;

namespace Torlafen.Reports
{
	public class RzmpPoTable: ReportContent, ILocalizable, IFormInitialize {
		#region Constructors and destructor

		/// <summary>
		/// Used when there is no parent report; builds the designer controls, makes RzmpPoHead the
		/// Header and applies localized header text.
		/// </summary>
		public RzmpPoTable() {
			InitializeComponent();
			Header = RzmpPoHead;
			Localize();
		}

		/// <summary>
		/// Passes the owning report and ContentType.Table to the base, then does the same setup as
		/// the parameterless constructor.
		/// </summary>
		public RzmpPoTable(FBaseDockReport parent) : base(parent, ContentType.Table) {
			InitializeComponent();
			Header = RzmpPoHead;
			Localize();
		}

		#endregion

		#region Public properties

		/// <summary>
		/// SetContent copies this data set's ResultTable into the grid and dereferences it there,
		/// so it must be assigned first.
		/// </summary>
		public RzmpPoDataSet ReportData {
			get { return this.mReportData; }
			set { this.mReportData = value; }
		}

		/// <summary>
		/// GetParameters reads MOID from these parameters; SetReportTitle uses an empty vehicle
		/// name while they are null.
		/// </summary>
		public RzmpPoParamsObj Params {
			get { return this.mParams; }
			set { this.mParams = value; }
		}

		#endregion
		
		#region Protected methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.RzmpPoHead = new Torlafen.Reports.RepHeader();
			this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
			((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
			this.SuspendLayout();
			// 
			// RzmpPoHead
			// 
			this.RzmpPoHead.BackColor = System.Drawing.Color.White;
			this.RzmpPoHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.RzmpPoHead.Location = new System.Drawing.Point(0, 0);
			this.RzmpPoHead.MainDescName = "Pojazd";
			this.RzmpPoHead.Name = "RzmpPoHead";
			this.RzmpPoHead.Size = new System.Drawing.Size(567, 79);
			this.RzmpPoHead.TabIndex = 5;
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
			// 
			// RzmpPoTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(567, 554);
			this.Controls.Add(this.TableView);
			this.Controls.Add(this.RzmpPoHead);
			this.DoubleBuffered = true;
			this.Name = "RzmpPoTable";
			((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region RzmpPoTable Members
		private IContainer components;
		private RzmpPoParamsObj mParams;
		private RepHeader RzmpPoHead;
		private CommonComp.BrwsTableDs TableView;
		private RzmpPoDataSet mReportData;

		/// <summary>
		/// Initializes interface elements of ReportForm
		/// </summary>
		/// <returns>True if success; otherwise throws an exception</returns>
		public override bool InitContent() {
			// Registers TableView as the base BrwsTable and assigns Header again, so base report
			// operations act on this panel's controls.
			BrwsTable = TableView;
			TableView.ColumnModel.HeaderHeight = 32;
			Header = RzmpPoHead;
			// Each AddColumn binds a localized caption and width to a data column name; dates are
			// formatted as yyyy-MM-dd plus the day name, clock times as HH:mm:ss, numbers as F1
			// and efficiency as P0.
			Column col = AddColumn(new DateTimeColumn(LC.Localizer["StdReports.ColDate"], 100),
														 "WrkDay", false, "yyyy-MM-dd  ddd");
			col = AddColumn(new TextColumn(LC.Localizer["StdReports.ColShift"], 50), "ShiftName");
			col = AddColumn(new UTCColumn(LC.Localizer["StdReports.ColBeginWrkTime"], 90), "StartTime", false, "HH:mm:ss");
			col = AddColumn(new UTCColumn(LC.Localizer["StdReports.ColEndWrkTime"], 90), "StopTime", false, "HH:mm:ss");
			col = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColWorkTimeByRoutes"], 85), "WorkTimeByRoutes", true);
			col.Alignment = ColumnAlignment.Center;
			
			col = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColDistance"], 85), "Distance", true, "F1");
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColAvSpeed"], 85), "AvSpeed", true, "F1");
			col.Alignment = ColumnAlignment.Center;
			// Derives AvSpeed from an expression over the Distance and WorkTime data names, so
			// these strings must match the names passed to AddColumn.
			TableView.ColumnAlgorithm(col, "Distance WorkTime 3600 / /");
			col = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColDriveTime"], 85), "WorkTime", true);
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColBreaksTime"], 85), "BreaksTime", true);
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColWorkTimeMO"], 85), "WorkTimeMO", true);
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColEffectTime"], 85), "EffectTime", true);
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColEffWork"], 80), "EffectWork", true, "P0");
			col.Alignment = ColumnAlignment.Center;
			TableView.ColumnAlgorithm(col, "EffectTime WorkTimeMo /");
			col = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelStart"], 80), "FuelStart", false, "F1");
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelStop"], 80), "FuelStop", false, "F1");
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelUse"], 60), "FuelUsage", true, "F1");
			col.Alignment = ColumnAlignment.Center;
			col = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelAvgUse"], 100), "FUsagePH", true, "F1");
			col.Alignment = ColumnAlignment.Center;
			TableView.ColumnAlgorithm(col, "FuelUsage WorkTime 3600 / /");
			col = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelAvgUseKm"], 100), "FUsageKM", true, "F1");
			col.Alignment = ColumnAlignment.Center;
			TableView.ColumnAlgorithm(col, "FuelUsage 100 * Distance /");
			col = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelTank"], 80), "FuelTank", true, "F1");
			col.Alignment = ColumnAlignment.Center;
			
			// Adds the RSLOT_PO item to the context menu; GetParameters answers for this same
			// symbol.
			AddItemMenu("RSLOT_PO", true);
			TableView.ContextMenuStrip = ContextPopMenu;

			// The order matters, because GetParameters reads positions 2 and 3 of the index list
			// as StartTime and StopTime.
			TableView.IndexNames.Add("WrkDay");
			TableView.IndexNames.Add("Shift");
			TableView.IndexNames.Add("StartTime");
			TableView.IndexNames.Add("StopTime");
			
			ReportElements.SetTableStyle(BrwsTable);

			// No parameters exist yet, so the title shows only the label until SetContent sets it
			// again.
			SetReportTitle();
			ClearContent();
			this.InitBrwsTableColumnsHints();
			return true;
		}

		/// <summary>
		/// Localize all strings stored in this form
		/// </summary>
		public override void Localize() {
			// Without a localizer, the header keeps its designer-set text.
			if (LC.Localizer == null) return;
			RzmpPoHead.MainDescName = LC.Localizer["StdReports.Vehicle"];
		}

		/// <summary>
		/// Clear all records in table
		/// </summary>
		public override void ClearContent() {
			// Clears the header values as well as the rows; BeginUpdate and EndUpdate group the
			// row removal into one refresh.
			RzmpPoHead.ClearContent();
			TableView.BeginUpdate();
			TableView.ClearRows();
			TableView.EndUpdate();
		}

		/// <summary>
		/// Sets the parameters
		/// </summary>
		/// <param name="param">ReportParameters parameters</param>
		public override void SetContent(IReportParameters param) {
			// Throws InvalidCastException when param is not an RzmpPoParamsObj.
			mParams = (RzmpPoParamsObj)param;
			// Converts to local time for display; ToLocalTime treats an Unspecified-kind value as
			// UTC.
			RzmpPoHead.DateFrom = mParams.DateStart.ToLocalTime();
			RzmpPoHead.DateTo = mParams.DateStop.ToLocalTime();
			RzmpPoHead.MainName = mParams.VehicleName;

			TableView.BeginUpdate();
			// Rows are appended, not replaced, so ClearContent has to run first when this panel is
			// refilled.
			TableView.AddRows(mReportData.ResultTable);
			TableView.EndUpdate();
			SetReportTitle();
		}

		/// <summary>
		/// Gets the report parameters.
		/// </summary>
		/// <param name="symbol">Symbol.</param>
		/// <returns>ReportParameters parameters.</returns>
		public override IReportParameters GetParameters(string symbol, object index) {
			// Any other symbol falls through to the base implementation.
			if(symbol=="RSLOT_PO") {
				if (!(index is IList)) {
					throw new ArgumentException("Parameter \"index\" is not a IList type.");
				}
				var rows = (IList) index;
				// The drill-down keeps the vehicle (MOID) and narrows the period to the row's
				// span. For example, a row from 06:10 to 13:40 gives those values as DateStart and
				// DateStop.
				RslotPoParamsObj res = new RslotPoParamsObj {
					DateStart = (DateTime) rows[2], 
					DateStop = (DateTime) rows[3], 
					MOID = mParams.MOID
				};
				MeasureObjectsCache cache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.TableMeasureObjects) as MeasureObjectsCache;
				// Without the vehicle cache the method returns null rather than parameters with no
				// VehicleName.
				if (cache == null) return null;
				res.VehicleName = cache.GetItem(mParams.MOID).ToString();
				return res;
			}
			return base.GetParameters(symbol,index);
		}

		private void SetReportTitle() {
			// With mParams null the title is the label followed by a space and an empty name.
			this.ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.RZMP_PO_Label"], (mParams!=null?mParams.VehicleName:""));
		}
		#endregion
	}
}
