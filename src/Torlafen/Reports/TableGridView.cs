/*
 * A read-only grid that selects one full row at a time and has no row headers. Its columns are
 * added in code through AddTextBoxColumn instead of being generated from the data source. Data
 * errors are written to the log instead of producing the grid's default error dialog.
 */
using Torlafen.LangTools;
using DevComponents.DotNetBar.Controls;
using System;
using System.Windows.Forms;

namespace Torlafen.Reports
{
    public class TableGridView : DataGridViewX
    {
        private System.ComponentModel.IContainer components;

        #region Constructor
        public TableGridView()
        {
            InitializeComponent();
            AutoGenerateColumns = false;
            MultiSelect = false;
            ReadOnly = true;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }
        public TableGridView(System.ComponentModel.IContainer container)
        {
            // Registering with the container lets the container dispose this grid. A null
            // container throws before any setup runs.
            container.Add(this);
            InitializeComponent();
            AutoGenerateColumns = false;
            MultiSelect = false;
            ReadOnly = true;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.DataError += new DataGridViewDataErrorEventHandler(TableGridView_DataError);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The column name defaults to the data property name. The width argument -1 keeps the
        /// grid's default width, so AddTextBoxColumn("Code", "Kod") adds a column named "Code"
        /// bound to Code.
        /// </summary>
        public DataGridViewTextBoxColumn AddTextBoxColumn(string dataPropertyName, string headerText)
        {
            return AddTextBoxColumn(dataPropertyName, headerText, dataPropertyName, -1);
        }

        public DataGridViewTextBoxColumn AddTextBoxColumn(string dataPropertyName, string headerText, int minWidth)
        {
            return AddTextBoxColumn(dataPropertyName, headerText, dataPropertyName, minWidth);
        }

        public DataGridViewTextBoxColumn AddTextBoxColumn(string dataPropertyName, string headerText, string name, int minWidth)
        {
            DataGridViewTextBoxColumn columnDriver = new DataGridViewTextBoxColumn();
            columnDriver.DataPropertyName = dataPropertyName;
            columnDriver.HeaderText = headerText;
            columnDriver.Name = name;
            columnDriver.ReadOnly = true;
            // Only a positive value is applied, and it sets Width, so it is an initial width and
            // not a lower bound. With 0 or -1 the column keeps its default width.
            if (minWidth > 0)
            {
                columnDriver.Width = minWidth;
            }
            this.Columns.Add(columnDriver);

            return columnDriver;
        }
        void TableGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Logs every field of the event, including the exception message and the row and
            // column that failed, at error level.
            FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, "Cancel = {0}, ColumnIndex = {1}, Context = {2}, \n\tException = {3}, RowIndex = {4}, ThrowException = {5}", e.Cancel, e.ColumnIndex, e.Context.ToString(), e.Exception.Message, e.RowIndex, e.ThrowException);
        }
    }
}
