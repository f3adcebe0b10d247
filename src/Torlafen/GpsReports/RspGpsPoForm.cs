/*
 * Hosts the GPS position report in a docked window under the symbol RSPGPS_PO. InitContent
 * installs the RspGpsPoParams panel before the base setup runs. Each new report gets its own
 * RspGpsPoDataSet, is added to Reports and is shown in DocPanel as an RspGpsPoTable bound to that
 * data set. Only a table view is produced, since CreateNewChart does nothing.
 */
using System;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.CommonComp;
using System.Collections.Generic;

namespace Torlafen.GpsReports
{

    public class RspGpsPoForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize {
        #region Members
        /// <summary>
        /// The field is static, so every instance of the form shares one FormInfo through Info.
        /// </summary>
        private static FormInfo mFormInfo; 
        private IContainer components;
        #endregion
        #region Constructors
        public RspGpsPoForm() : base("RSPGPS_PO") {
            InitializeComponent();
            this.Icon = Torlafen.Reports.Properties.Resources.ReportGPS16ico;
            Localize();
            // Keeps every toolbar flag except Export, by clearing that bit from All.
            ButtonsMask = EToolbarItems.All & ~EToolbarItems.Export;
        }
        public override bool InitContent()
            {
            ParamPanel = new RspGpsPoParams();
            return base.InitContent();
            }
        #endregion
        #region Procedures
        public override void Localize() {
            base.Localize();
            if ( LC.Localizer != null ) {
                Text = LC.Localizer["StdReports.RspGpsPoForm"];
            }
        }
        #endregion
        #region Properties
        public FormInfo Info
            {
            get
                {
                return mFormInfo;
                }
            set
                {
                mFormInfo = value;
                }
            }
        public Icon FormIcon {
            get { return this.Icon; }
        }
        public Dictionary< EFormImage , Image > FormImages {
            get { return null; }
        }
        #endregion
        #region Overrides
        protected override void OnNewReport( object sender , EventArgs e )
            {
            ReportElements repData = new ReportElements();
            repData.DataSet = new RspGpsPoDataSet();
            repData.DataSet.Caption = Symbol;
            repData.DataSet.Symbol = Symbol;
            repData.DataSet.Title = null;
            Reports.Add( repData );
            // Index is set before CreateNewDocument, which puts it in the tab text as the
            // localized table label followed by the index.
            repData.Index = LastIndex;
            ActRepData = repData;
            CreateNewDocument( repData );
            // The parameter panel gets its default dates for the data set's symbol.
            ParamPanel.SetDefaultDates( repData.DataSet.Symbol );

            ReportStatus.LabelCodeName.Text = repData.DataSet.Symbol;
            base.OnNewReport( sender , e );
            }

        protected override RepViewHeader FillActiveRepHead( ReportElements repData )
            {
            // The header shows the localized vehicle label followed by the vehicle name from the
            // data set's parameters.
            RspGpsPoParamsObj parameters = repData.DataSet.Parameters as RspGpsPoParamsObj;
            return new RepViewHeader( repData , LC.Localizer[ "StdReports.Vehicle__" ] + parameters.VehicleName );
            }

        protected override void CreateNewDocument( ReportElements rep )
            {
            RspGpsPoTable table = new RspGpsPoTable( this );
            table.Text = string.Format( "{0} {1}" , LC.Localizer[ "StdReports.TableTab" ] , rep.Index  );
            // The data set is assigned before InitContent, and the table is stored in
            // rep.TableView before it is shown in DocPanel.
            table.ReportData = ( RspGpsPoDataSet ) rep.DataSet;
            table.InitContent();
            rep.TableView = table;
            table.Show( DocPanel );
            }

        protected override void CreateNewChart( ReportElements rep )
            {
            }
        #endregion
        #region Dispose & Component Designer generated code
        protected override void Dispose(bool disposing) {
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(759, 25);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(759, 502);
            // 
            // RspGpsPoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(759, 552);
            this.Name = "RspGpsPoForm";
            this.Text = "RspGpsPoForm";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
