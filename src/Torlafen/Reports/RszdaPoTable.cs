/*
 * Shows one vehicle's events as a table below a header that holds the vehicle name and the date
 * range. InitContent defines the columns and clears the view. SetContent then casts the parameters
 * to RszdaPoParamsObj, fills the header and adds rows from the ReportData entry table, so
 * ReportData must be assigned before SetContent runs. The title is rebuilt from the localized
 * label and the vehicle name each time either method runs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Torlafen.LangTools;
using Torlafen.Kernel;

using Torlafen.CommonComp;

using Torlafen.DataTypes;

using XPTable.Editors;
using XPTable.Events;
using XPTable.Models;

namespace Torlafen.Reports
{
	public class RszdaPoTable : ReportContent, ILocalizable, Torlafen.Plugins.IFormInitialize
	{
		private System.ComponentModel.IContainer components = null;

		private RszdaPoParamsObj mParams = null;

		private RepHeader RszdaPoHead;
		private BrwsTableDs TableView;

		private RszdaPoDataSet mReportData = null;

		public RszdaPoTable()
		{
			// InitializeComponent creates RszdaPoHead, so Header can only be assigned after it.
			// Localize then replaces the designer's fixed description text with the localized one.
			InitializeComponent();
			Header = RszdaPoHead;
			Localize();
		}

		public RszdaPoTable(FBaseDockReport parent)
			: base(parent, ContentType.Table)
		{
			InitializeComponent();
			Header = RszdaPoHead;
			Localize();
		}

		public RszdaPoDataSet ReportData
		{
			get { return mReportData; }
			set { mReportData = value; }
		}

		public RszdaPoParamsObj Params
		{
			get { return mParams; }
			set { mParams = value; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region /* --- Component Designer generated code --- */

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.RszdaPoHead = new RepHeader();
			this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
			((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
			this.SuspendLayout();
			// 
			// RszdaPoHead
			// 
			this.RszdaPoHead.BackColor = System.Drawing.Color.White;
			this.RszdaPoHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.RszdaPoHead.Location = new System.Drawing.Point(0, 0);
			this.RszdaPoHead.MainDescName = "Pojazd";
			this.RszdaPoHead.Name = "RszdaPoHead";
			this.RszdaPoHead.Size = new System.Drawing.Size(567, 79);
			this.RszdaPoHead.TabIndex = 5;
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
			// RszdaPoTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(567, 554);
			this.Controls.Add(this.TableView);
			this.Controls.Add(this.RszdaPoHead);
			this.DoubleBuffered = true;
			this.Name = "RszdaPoTable";
			((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
			this.ResumeLayout(false);
			
		}

		#endregion /* --- Component Designer generated code --- */

		public override bool InitContent()
		{
			BrwsTable = TableView;
			TableView.ColumnModel.HeaderHeight = 32;
			Header = this.RszdaPoHead;

			// Each column is bound to the row property named in the second argument. The event
			// name column is 22 * 8 = 176 wide.
			AddColumn(new TextColumn(LC.Localizer["StdReports.ColEventName"], 22 * 8), "EventName");
			AddColumn(new TextColumn(LC.Localizer["StdReports.ColEventStart"], 130), "StartTimeTxt");
			AddColumn(new TextColumn(LC.Localizer["StdReports.ColEventStop"], 130), "StopTimeTxt");
			Column TimeCol = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColEventTime"], 85), "EventTime", true);
			TimeCol.Alignment = ColumnAlignment.Right;

			this.TableView.IndexNames.Add("idEvent");

			ReportElements.SetTableStyle(BrwsTable);
			SetReportTitle();
			ClearContent();
			InitBrwsTableColumnsHints();
			return true;
		}

		public override void Localize()
		{
			if (LC.Localizer != null)
			{
				RszdaPoHead.MainDescName = LC.Localizer["StdReports.Vehicle"];
			}
		}

		public override void ClearContent()
		{
			RszdaPoHead.ClearContent();
			TableView.BeginUpdate();
			TableView.ClearRows();
			TableView.EndUpdate();
		}

		public override void SetContent(IReportParameters param)
		{
			// An argument of any other type throws InvalidCastException. The header dates are
			// converted to local time for display.
			mParams = (RszdaPoParamsObj)param;

			RszdaPoHead.DateFrom = mParams.DateStart.ToLocalTime();
			RszdaPoHead.DateTo = mParams.DateStop.ToLocalTime();
			RszdaPoHead.MainName = mParams.VehicleName;

			TableView.BeginUpdate();
			// Adding rows between BeginUpdate and EndUpdate lets the table redraw once. This
			// method does not clear earlier rows itself; ClearContent does that.
			TableView.AddRows(mReportData.EntryTable);
			TableView.EndUpdate();

			SetReportTitle();
		}

		public override IReportParameters GetParameters(string symbol, object index)
		{
			return base.GetParameters(symbol, index);
		}

		#region /* ------ PRIVATE SECTION ------ */

		private void SetReportTitle()
		{
			// mParams is null until SetContent runs, so the title is then just the label followed
			// by a space.
			this.ReportTitle = String.Format("{0} {1}", LC.Localizer["StdReports.RSZDA_PO_Label"], mParams != null ? mParams.VehicleName : "");
		}



		#endregion

	}
}
