/*
 * Shows a property handover protocol in a ReportViewer. SetContent passes the document and vehicle
 * to a PrintHelper, which fills and refreshes the report, and OK opens the viewer's print dialog.
 */
using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using Microsoft.Reporting.WinForms;

namespace Torlafen.FleetMgr
{
    public partial class FPrintPreview : Form
    {
        PrintHelper mHelper;
        public FPrintPreview()
        {
            InitializeComponent();
            mHelper = new PrintHelper(PrnViewer);
        }

        public void SetContent(BasePropertyDoc doc, BaseVehicle veh)
        {
            mHelper.PrintDoc(doc, veh);
        }

        private void okCancelLogo1_ClickOk(object sender, EventArgs e)
        {
            PrnViewer.PrintDialog();
            
        }
    }
}
