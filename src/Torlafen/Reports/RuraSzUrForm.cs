/*
 * Provides the dockable window of the user report. InitContent installs a RuraSzUrParams panel.
 * Each OnNewReport call creates a fresh RuraSzUrDataSet inside a ReportElements, registers it as
 * the active report and opens a RuraSzUrTable tab for it, then resets the panel's dates for the
 * report symbol. FillActiveRepHead builds the view header from the user name and selected report
 * name stored in that report's parameters.
 */
#region Using directives

using System;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using System.Drawing;
using System.Collections.Generic;
using Torlafen.Plugins;
#endregion

namespace Torlafen.Reports
{
	/// <summary>
    /// Raport użytkowników
	/// </summary>
	public class RuraSzUrForm : Torlafen.Reports.FBaseDockReport, ILocalizable, IFormPlugin,Torlafen.Plugins.IFormInitialize
	{
        /// <summary>
        /// Static, so every instance of this form shares the FormInfo set through Info.
        /// </summary>
        private static FormInfo mFormInfo = null;

 		private System.ComponentModel.IContainer components;



        /// <summary>
        /// The symbol "RURASZ_UR" is the same one the parameter panel uses for its default dates.
        /// </summary>
        public RuraSzUrForm()
            :base("RURASZ_UR")
        {
			InitializeComponent();
            Localize();
		}

        /// <summary>
        /// Inicjalizacja panelu parametrow
        /// </summary>
        public override bool InitContent()
        {
            // The panel must be assigned before base.InitContent runs.
            ParamPanel = new RuraSzUrParams();
            return base.InitContent();
        }

        /// <summary>
        /// Zmiana jezyka
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
                Text = Torlafen.LangTools.LC.Localizer["StdReports.RuraSzUrForm"];
        }

        #region  IFormPlugin Members


        public Torlafen.Plugins.FormInfo Info
        {
            set { mFormInfo = value; }
            get { return mFormInfo; }
        }

        public Icon FormIcon
        {
            get { return Icon; }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null;  }
        }
        #endregion

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements NewElem = new ReportElements();
            // Each new report gets its own data set, so reports opened side by side keep separate
            // parameters and rows.
            NewElem.DataSet = new RuraSzUrDataSet();
            NewElem.DataSet.Caption = Symbol;
            NewElem.DataSet.Symbol = Symbol;
            NewElem.DataSet.Title = null;
            Reports.Add(NewElem);
            // Index must be set before CreateNewDocument, because the tab text is built from it.
            NewElem.Index = LastIndex;
            ActRepData = NewElem;
            CreateNewDocument(NewElem);
            ParamPanel.SetDefaultDates(NewElem.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = NewElem.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            RuraSzUrParamsObj par = repData.DataSet.Parameters as RuraSzUrParamsObj; 
            // The header shows the localized user label, the user name and the selected report
            // name.
            string s1 = String.Format("{0}: {1}   Raport: {2}", LC.Localizer["Common.LabUser"], par.UserName, par.SelReportName);
            return new RepViewHeader(repData, s1);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            RuraSzUrTable tbl = new RuraSzUrTable(this);
            // The tab text joins the localized tab label and the report index, such as label 3 for
            // the third report.
            tbl.Text = String.Format("{0} {1}",Torlafen.LangTools.LC.Localizer["StdReports.TableTab"],rep.Index);
            tbl.ReportData = (RuraSzUrDataSet)rep.DataSet;
            tbl.InitContent();
            rep.TableView = tbl;
            tbl.Show(DocPanel);
        }

		#region Windows Form Designer generated code

		/// <summary>
		/// Disposes the designer components before base cleanup.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RuraSzUrForm));
			this.SuspendLayout();
			// 
			// ReportStatus
			// 
			this.ReportStatus.Size = new System.Drawing.Size(745, 25);
			// 
			// DocPanel
			// 
			this.DocPanel.Size = new System.Drawing.Size(745, 502);
			// 
			// RuraSzUrForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(745, 552);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "RuraSzUrForm";
			this.Text = "RuraSzUrForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
