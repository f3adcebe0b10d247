/*
 * Toolbar strip of ten report action buttons (new, table, chart, preview, print, PDF, Excel,
 * generate, cancel, help) built by InitializeComponent. It exposes the buttons as fields so the
 * hosting code can attach their handlers.
 */
using System.ComponentModel;

namespace Torlafen.Reports {
	/// <summary>
	/// BItemNew is public, and the other nine buttons are internal to this assembly.
	/// </summary>
	public class MainRepToolBar : DevComponents.DotNetBar.Bar {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		public DevComponents.DotNetBar.ButtonItem BItemNew;
		internal DevComponents.DotNetBar.ButtonItem BItemTable;
		internal DevComponents.DotNetBar.ButtonItem BItemChart;
		internal DevComponents.DotNetBar.ButtonItem BItemPreview;
		internal DevComponents.DotNetBar.ButtonItem BItemPrint;
		internal DevComponents.DotNetBar.ButtonItem BItemPdf;
		internal DevComponents.DotNetBar.ButtonItem BItemExcel;
		internal DevComponents.DotNetBar.ButtonItem BItemGenerate;
		internal DevComponents.DotNetBar.ButtonItem BItemCancel;
		internal DevComponents.DotNetBar.ButtonItem BItemHelp;

		#region .ctor, Dispose
		/// <summary>
		/// Konstruktor
		/// </summary>
		public MainRepToolBar() {
			InitializeComponent();
		}//ctor
		/// <summary>
		/// Adds itself to the given container first, so the container disposes it along with its
		/// other components.
		/// </summary>
		public MainRepToolBar (IContainer container) {
			container.Add(this);
			InitializeComponent();
		}
		/// <summary>
		/// Dtor
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// components is never assigned in this class, so only the base Bar cleanup takes
			// effect.
			if( disposing ) {
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.BItemNew = new DevComponents.DotNetBar.ButtonItem();
			this.BItemTable = new DevComponents.DotNetBar.ButtonItem();
			this.BItemChart = new DevComponents.DotNetBar.ButtonItem();
			this.BItemPreview = new DevComponents.DotNetBar.ButtonItem();
			this.BItemPrint = new DevComponents.DotNetBar.ButtonItem();
			this.BItemPdf = new DevComponents.DotNetBar.ButtonItem();
			this.BItemExcel = new DevComponents.DotNetBar.ButtonItem();
			this.BItemGenerate = new DevComponents.DotNetBar.ButtonItem();
			this.BItemCancel = new DevComponents.DotNetBar.ButtonItem();
			this.BItemHelp = new DevComponents.DotNetBar.ButtonItem();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// BItemNew
			// 
			this.BItemNew.Image = global::Torlafen.Reports.Properties.Resources.DocumentNew16;
			this.BItemNew.Name = "BItemNew";
			this.BItemNew.Text = "buttonItem1";
			// 
			// BItemTable
			// 
			this.BItemTable.BeginGroup = true;
			this.BItemTable.Image = global::Torlafen.Reports.Properties.Resources.Table16;
			this.BItemTable.Name = "BItemTable";
			this.BItemTable.Text = "Tabelka";
			// 
			// BItemChart
			// 
			this.BItemChart.Image = global::Torlafen.Reports.Properties.Resources.BarGraph16;
			this.BItemChart.Name = "BItemChart";
			this.BItemChart.Text = "buttonItem2";
			// 
			// BItemPreview
			// 
			this.BItemPreview.BeginGroup = true;
			this.BItemPreview.Image = global::Torlafen.Reports.Properties.Resources.Preview16;
			this.BItemPreview.Name = "BItemPreview";
			this.BItemPreview.Text = "buttonItem3";
			// 
			// BItemPrint
			// 
			this.BItemPrint.Image = global::Torlafen.Reports.Properties.Resources.Printer16;
			this.BItemPrint.Name = "BItemPrint";
			this.BItemPrint.Text = "buttonItem4";
			// 
			// BItemPdf
			// 
			this.BItemPdf.BeginGroup = true;
			this.BItemPdf.Image = global::Torlafen.Reports.Properties.Resources.exportpdf16;
			this.BItemPdf.Name = "BItemPdf";
			this.BItemPdf.Text = "buttonItem5";
			// 
			// BItemExcel
			// 
			this.BItemExcel.Image = global::Torlafen.Reports.Properties.Resources.ExcelExport16;
			this.BItemExcel.Name = "BItemExcel";
			this.BItemExcel.Text = "buttonItem6";
			// 
			// BItemGenerate
			// 
			this.BItemGenerate.BeginGroup = true;
			this.BItemGenerate.Image = global::Torlafen.Reports.Properties.Resources.Generate16;
			this.BItemGenerate.Name = "BItemGenerate";
			this.BItemGenerate.Text = "buttonItem7";
			// 
			// BItemCancel
			// 
			this.BItemCancel.Image = global::Torlafen.Reports.Properties.Resources.GenCancel16;
			this.BItemCancel.Name = "BItemCancel";
			this.BItemCancel.Text = "buttonItem8";
			// 
			// BItemHelp
			// 
			this.BItemHelp.Image = global::Torlafen.Reports.Properties.Resources.Info16;
			this.BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
			this.BItemHelp.Name = "BItemHelp";
			this.BItemHelp.Text = "buttonItem10";
			// 
			// MainRepToolBar
			// 
			this.AccessibleDescription = "RepToolBar (RepToolBar)";
			this.AccessibleName = "RepToolBar";
			this.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
			this.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemNew,
            this.BItemTable,
            this.BItemChart,
            this.BItemPreview,
            this.BItemPrint,
            this.BItemPdf,
            this.BItemExcel,
            this.BItemGenerate,
            this.BItemCancel,
            this.BItemHelp});
			this.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.Text = "TB1";
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}//InitializeComponent
		#endregion
	}//class MainRepToolBar
}//namespace Torlafen.Reports
