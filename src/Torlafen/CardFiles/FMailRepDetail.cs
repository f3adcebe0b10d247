/*
 * Shows the generated reports of one worker for one mail report in a read-only table. The
 * constructor copies the worker and report ids and names from the parameters. On load the caption
 * is set and FillList reads the reports, clears the table model and adds one row per report. Each
 * row takes its worker name from the workers cache and keeps its report object in Tag. OK closes
 * the dialog with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using XPTable.Editors;
using XPTable.Events;
using XPTable.Models;
using XPTable.Renderers;
using XPTable.Sorting;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;


using Torlafen.Kernel;
using Torlafen.BaseForms;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using FentaTo;
using Torlafen.CommonComp;

namespace Torlafen.CardFiles
{
	public class FMailRepDetail : Torlafen.BaseForms.CFBaseForm, Torlafen.LangTools.ILocalizable
	{
		private int mIdWorker;
		private int mIdMailReport;
		private string mRepName;
		private string mWorkerName;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#region Windows Form Designer generated code

		OkCancelLogo okCancelLogo1;
		XPTable.Models.Table TabXP;
		XPTable.Models.ColumnModel ColModel1;
		XPTable.Models.TextColumn ColWorkerName;
		XPTable.Models.TextColumn ColGenDate;
		XPTable.Models.TableModel TabModel1;
		XPTable.Models.TextColumn ColGenTime;
		XPTable.Models.TextColumn ColRangeStart;
		XPTable.Models.TextColumn ColRangeStop;
		XPTable.Models.ImageColumn ColImage;

		#endregion

		public FMailRepDetail(AutoRepParams par)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			Localize();
			
			mIdWorker     = par.IdWorker;
			mIdMailReport = par.IdMailReport;
			mRepName      = par.RepName;
			mWorkerName   = par.WorkerName;
		}
		
		public void Localize()
		{
		}

		private void FMailRepDetail_Load(object sender, EventArgs e)
		{
			// The caption is the worker name, a comma and a space, then the report name.
			Text = mWorkerName + ", " + mRepName;
			
			FillList();
		}

		private void okCancelLogo1_ClickOk(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}
		
		private void FillList()
		{
			List<BaseGeneratedReport> repList = BaseGeneratedReport.ReadWorkerReports(mIdWorker, mIdMailReport);
			
			// Clearing comes before the null check, so a null list leaves an empty table rather
			// than rows from an earlier fill.
			TabModel1.Clear();
			
			if (repList == null) return;
			
			// Declared outside the loop: when the workers cache is null, every row gets an empty
			// worker name.
			string workerName = "";
			WorkersCache Workers = Torlafen.Kernel.AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Workers, FentaTo.CacheRefreshType.WhenNeeded) as WorkersCache;

			// BeginUpdate and EndUpdate hold off repainting until all rows are added.
			TabXP.BeginUpdate();
			
			foreach (var item in repList) 
			{
				if (Workers != null)
					workerName = Workers.GetItem(item.IdWorker).ToString();

				Row r = new Row();
				
				// The cell order must match the column order in ColModel1: image, worker, range
				// start, range stop, generation date, generation time.
				r.Cells.AddRange(
					new Cell[] {
						new Cell("", Torlafen.ResData.Properties.Resources.Mail16),
						new Cell(workerName),
						new Cell(item.RangeStart), 
						new Cell(item.RangeStop), 
						new Cell(item.GenDate), 
						new Cell(AGS.TimeSpanFormat(item.GenTime, true, false))});
				
				// Tag keeps the report object so code that gets the row can reach the report.
				r.Tag = item;
				
				r.Editable = false;
					
				TabModel1.Rows.Add(r);
			}

			TabXP.EndUpdate();
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
			this.TabXP     = new XPTable.Models.Table();
			this.ColModel1 = new XPTable.Models.ColumnModel();
			this.ColImage = new XPTable.Models.ImageColumn();
			this.ColWorkerName  = new XPTable.Models.TextColumn();
			this.ColRangeStart  = new XPTable.Models.TextColumn();
			this.ColRangeStop  = new XPTable.Models.TextColumn();
			this.ColGenDate    = new XPTable.Models.TextColumn();
			this.ColGenTime    = new XPTable.Models.TextColumn();
			this.TabModel1 = new XPTable.Models.TableModel();
			
			((System.ComponentModel.ISupportInitialize)(this.TabXP)).BeginInit();
			this.SuspendLayout();
			
			this.okCancelLogo1.Dock = DockStyle.Bottom;
			this.okCancelLogo1.Location = new System.Drawing.Point(0, 554);
			this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
			this.okCancelLogo1.Name = "okCancelLogo1";
			this.okCancelLogo1.Size = new System.Drawing.Size(683, 48);
			this.okCancelLogo1.TabIndex = 1;
			this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
			
			this.TabXP.AlternatingRowColor = System.Drawing.Color.Empty;
			this.TabXP.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
			            | AnchorStyles.Left) 
			            | AnchorStyles.Right));
			this.TabXP.ColumnModel = this.ColModel1;
			this.TabXP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.TabXP.FullRowSelect = true;
			this.TabXP.GridLines = XPTable.Models.GridLines.Both;
			this.TabXP.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.TabXP.Location = new System.Drawing.Point(12, 12);
			this.TabXP.MinimumSize = new System.Drawing.Size(100, 100);
			this.TabXP.MultiSelect = true;
			this.TabXP.Name = "TabXP";
			this.TabXP.NoItemsText = "";
			this.TabXP.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
			this.TabXP.Size = new System.Drawing.Size(659, 536);
			this.TabXP.TabIndex = 182;
			this.TabXP.TableModel = this.TabModel1;
			this.TabXP.Text = "table1";
			this.ColModel1.Columns.AddRange(new XPTable.Models.Column[] {
									this.ColImage,
									this.ColWorkerName,
									this.ColRangeStart,
									this.ColRangeStop,
									this.ColGenDate,
									this.ColGenTime});
			this.ColModel1.HeaderHeight = 36;
			this.ColImage.Alignment = ColumnAlignment.Center;
			this.ColImage.Width = 25;
			this.ColWorkerName.Text = "Pracownik";
			this.ColWorkerName.Width = 140;
			this.ColRangeStart.Text = "Od";
			this.ColRangeStart.Width = 120;
			this.ColRangeStop.Text = "Do";
			this.ColRangeStop.Width = 120;
			this.ColGenDate.Text = "Data wygenerowania";
			this.ColGenDate.Width = 120;
			this.ColGenTime.Alignment = XPTable.Models.ColumnAlignment.Right;
			this.ColGenTime.Text = "Czas generowania";
			this.ColGenTime.Width = 80;
			this.TabModel1.RowHeight = 22;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(683, 602);
			this.Controls.Add(this.TabXP);
			this.Controls.Add(this.okCancelLogo1);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(500, 500);
			this.Name = "FMailRepDetail";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "FMailRepDetail1";
			this.Load += new System.EventHandler(this.FMailRepDetail_Load);
			((System.ComponentModel.ISupportInitialize)(this.TabXP)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
