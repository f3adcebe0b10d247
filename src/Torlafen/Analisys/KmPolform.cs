/*
 * Provides a docked report form whose parameter panel and report table keep their column settings
 * in step in both directions. InitContent builds the panel, and each new report gets its own table
 * document, which becomes the current one. Column changes flow from the panel to the current table
 * and back through two event handlers. Parameters are saved after each report generation and again
 * when the form closes. ReadToRepKmPol loads a worker's person and appointment details from the
 * database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using FentaTo.Log;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.ResData.Properties;
using Torlafen.Reports;

namespace Torlafen.Analisys
{
	public class KmPolForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
	{
		/// <summary>
		/// Static, so the FormInfo set through Info is shared by every instance of this form.
		/// </summary>
		private static FormInfo mFormInfo;

		/// <summary>
		/// Refers to the most recently created table only, so panel column changes reach just that
		/// table.
		/// </summary>
		private KmPolTable mKmPolTable;
		private KmPolParams mKmPolParams;
		private System.ComponentModel.IContainer components;

		public KmPolForm() : base("KM_POL")
		{
			InitializeComponent();
			Localize();
			base.Icon = Resources.money16ico;
			// XOR clears the options bit from the full mask, leaving every other toolbar button
			// enabled.
			base.ButtonsMask = EToolbarItems.btnAll ^ EToolbarItems.btnOptions;
		}

		//---------------------------------------------------------------
		public override bool InitContent()
		{
			base.ParamPanel = new KmPolParams();

			// The event hookup and mKmPolParams happen only if the panel read back is a
			// KmPolParams.
			KmPolParams kmPolParams = base.ParamPanel as KmPolParams;
			if (kmPolParams != null) {
				kmPolParams.OnColExpenseDefine += 
					new ColExpenseDefDelegate(Params_OnColExpenseDefine);
				mKmPolParams = kmPolParams;
			}

			return base.InitContent();
		}

		//---------------------------------------------------------------
		private void Params_OnColExpenseDefine(object sender, int colNr, bool colVisible, string colName)
		{
			// The panel can raise column definitions before any report has created a table, and
			// those calls are ignored.
			if (mKmPolTable != null) {
				mKmPolTable.SetColumnParams(colNr, colVisible, colName);
			}
		}

		//---------------------------------------------------------------
		public override void Localize()
		{
			base.Localize();

			if (LC.Localizer != null) {
				Text = LC.Localizer["Analisys.KM_POL_Title"];
			}
		}

		//---------------------------------------------------------------
		public FormInfo Info
		{
			get { return mFormInfo; }
			set { mFormInfo = value; }
		}

		//-------------------------------------------------------------
		public System.Drawing.Icon FormIcon
		{
			get { return Icon; }
		}

		//-------------------------------------------------------------
		public Dictionary<EFormImage, System.Drawing.Image> FormImages
		{
			get { return null; }
		}

		//-------------------------------------------------------------
		protected override void OnNewReport(object sender, EventArgs e)
		{
			ReportElements prep = new ReportElements();
			prep.DataSet = new KmPolDataSet();
			prep.DataSet.Caption = Symbol;
			prep.DataSet.Symbol = Symbol;
			prep.DataSet.Title = null;

			Reports.Add(prep);
			// Index is taken from LastIndex after the report is added, and it must be set before
			// CreateNewDocument because the tab title uses it.
			prep.Index = LastIndex;
			ActRepData = prep;

			CreateNewDocument(prep);

			// Default dates are chosen by the report symbol, which is the form's own Symbol.
			ParamPanel.SetDefaultDates(prep.DataSet.Symbol);
			ReportStatus.LabelCodeName.Text = prep.DataSet.Symbol;
			base.OnNewReport(sender, e);
		}
		
		//-------------------------------------------------------------
		KmUserData ReadToRepKmPol(int idUser)
		{
			SqlConnection conn = AGS.SqlConn;
			SqlStmt stmt = null;

			KmUserData userData = new KmUserData();
			try {
				stmt = new SqlStmt(conn);
				stmt.InitQuery();

				stmt.Append("SELECT RTRIM(b.name), RTRIM(b.lastName), ");
				stmt.Append("       RTRIM(b.city), RTRIM(b.postCode), RTRIM(b.post), ");
				stmt.Append("       RTRIM(b.streetAddr),   RTRIM(f.name) ");
				stmt.Append("FROM Workers a JOIN Persons b ON a.idUser = b.idUser ");
				stmt.Append("JOIN Appointments f ON f.idAppointment = a.idAppointment ");
				stmt.Append("WHERE a.idUser = @idUser ");

				stmt.AddParameter("@idUser", SqlDbType.Int);

				stmt.PrepareQuery();

				// Index 0 is @idUser, the only parameter added.
				stmt.SetValue(0, idUser);

				stmt.Execute();
				// Only the first matching row is read.
				if (stmt.Read()) {
					userData.Name = stmt.GetString(0);
					userData.LastName = stmt.GetString(1);
					// Address and appointment fields fall back to an empty string, while name and
					// last name use the overload without a default.
					userData.City = stmt.GetString(2, "");
					userData.PostCode = stmt.GetString(3, "");
					userData.Post = stmt.GetString(4, "");
					userData.StreetAddr = stmt.GetString(5, "");
					userData.Appointment = stmt.GetString(6, "");
				}

				stmt.Close();
			} catch (SqlException e) {
				stmt.Close();
				Logs.Log(Logs.LogLevel.Warning, e);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
					LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
				return null;
			} finally {
				if (stmt != null)
					stmt.Close();

				AGS.SqlConnMgr.Unlock(conn);
			}

			return userData;
		}

		//-------------------------------------------------------------
		protected override void CreateNewDocument(ReportElements rep)
		{
			KmPolTable table = new KmPolTable(this);
			// The localized tab label is joined with the report index, so report 2 gets "<label>
			// 2".
			table.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
			table.ReportData = (KmPolDataSet)rep.DataSet;
			// Column changes made in the table are pushed back into the panel through
			// Table_OnColumnStateChanged.
			table.OnColumnStateChanged += new ColumnStateChangedDelegate(Table_OnColumnStateChanged);

			table.InitContent();
			rep.TableView = table;
			mKmPolTable = table;
			table.Show(DocPanel);
		}

		//-------------------------------------------------------------
		protected override void OnGenerateReport(object sender, System.EventArgs e)
		{
			base.OnGenerateReport(sender, e);

			// Saved only after the base generation has run.
			mKmPolParams.SaveParams();
		}

		//-------------------------------------------------------------
		private void Table_OnColumnStateChanged(int nr, bool visible)
		{
			mKmPolParams.SetExpenseCtrls(nr, visible);
		}

		//-------------------------------------------------------------
		private void KmPolForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Also saved on close, so panel edits made without generating a report are kept.
			mKmPolParams.SaveParams();
		}

		//-------------------------------------------------------------
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//-------------------------------------------------------------
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
			this.SuspendLayout();
			// 
			// ReportStatus
			// 
			this.ReportStatus.Size = new System.Drawing.Size(776, 25);
			// 
			// ToolBar
			// 
			this.ToolBar.Size = new System.Drawing.Size(776, 25);
			// 
			// DocPanel
			// 
			this.DocPanel.Size = new System.Drawing.Size(776, 502);
			// 
			// KmPolForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(776, 552);
			this.Name = "KmPolForm";
			this.Text = "KmPolForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.KmPolForm_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
