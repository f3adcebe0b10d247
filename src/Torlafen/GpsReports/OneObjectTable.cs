namespace Torlafen.GpsReports
{
    using Torlafen.CommonComp;
    using Torlafen.Kernel;
    using Torlafen.LangTools;
    using Torlafen.Plugins;
    using Torlafen.Reports;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;

    /// <summary>
    /// Table view of a report on one object (a vehicle, a worker, a trailer) for a period: the header
    /// with the object and the period over the report's result rows. The columns, the object's name,
    /// the title and the rows are the report's own (RspGpsPoTable, RslotPoTable, RslotNTable).
    /// </summary>
    public abstract class OneObjectTable : ReportContent, ILocalizable, IFormInitialize
    {
        private IContainer components;
        protected RepHeader Head;
        protected BrwsTableDs TableView;

        protected OneObjectTable()
        {
            InitializeComponent();
            Header = Head;
        }

        protected OneObjectTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();
            Header = Head;
        }

        /// <summary>Adds the report's columns (and its menu items) to the table.</summary>
        protected abstract void AddColumns();

        /// <summary>The object's name in the header and the title ("" before the first report).</summary>
        protected abstract string MainName { get; }

        /// <summary>The language key of the report's title.</summary>
        protected abstract string TitleKey { get; }

        /// <summary>The rows shown: the report's result table.</summary>
        protected abstract DataTable Rows { get; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            Head = new RepHeader();
            TableView = new BrwsTableDs(components);
            ((ISupportInitialize)(TableView)).BeginInit();
            SuspendLayout();
            Head.BackColor = System.Drawing.Color.White;
            Head.Dock = DockStyle.Top;
            Head.MainDescName = "Pojazd";
            Head.Name = "Head";
            Head.Size = new System.Drawing.Size(568, 79);
            TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            TableView.Dock = DockStyle.Fill;
            TableView.FullRowSelect = true;
            TableView.GridLines = XPTable.Models.GridLines.Both;
            TableView.IndexCol = -1;
            TableView.MultiSelect = true;
            TableView.Name = "TableView";
            TableView.NoItemsText = "";
            TableView.ShowSummary = true;
            TableView.KeyDown += new KeyEventHandler(TableView_KeyDown);
            ClientSize = new System.Drawing.Size(568, 554);
            Controls.Add(TableView);
            Controls.Add(Head);
            DoubleBuffered = true;
            Name = GetType().Name;
            ((ISupportInitialize)(TableView)).EndInit();
            ResumeLayout(false);
        }

        public override bool InitContent()
        {
            BrwsTable = TableView;
            TableView.ColumnModel.HeaderHeight = 0x20;
            Header = Head;
            AddColumns();
            TableView.TableModel.RowHeight = AGS.IsMapsModuleLoaded ? 0x10 * (AGS.Config.GetValue("/Main/Degeocode/HTMLLines", 4) + 1) : 0x20;
            TableView.ContextMenuStrip = ContextPopMenu;
            ReportElements.SetTableStyle(BrwsTable);
            SetReportTitle();
            ClearContent();
            InitBrwsTableColumnsHints();
            return true;
        }

        public override void ClearContent()
        {
            Head.ClearContent();
            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();
        }

        /// <summary>The report's subclass keeps its parameters first, then calls this.</summary>
        public override void SetContent(IReportParameters param)
        {
            Head.DateFrom = param.DateStart.ToLocalTime();
            Head.DateTo = param.DateStop.ToLocalTime();
            Head.MainName = MainName;
            TableView.BeginUpdate();
            TableView.AddRows(Rows);
            TableView.EndUpdate();
            SetReportTitle();
        }

        private void TableView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && (e.KeyCode == Keys.A))
                BrwsTable.SelectAllRows();
        }

        private void SetReportTitle()
        {
            ReportTitle = string.Format("{0} {1}", LC.Localizer[TitleKey], MainName);
        }
    }
}
