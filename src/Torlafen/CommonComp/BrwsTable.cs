/*
 * Presets an XPTable Table with full-row selection, grid lines on both axes, WhiteSmoke
 * alternating rows and a transparent sorted-column background, and gives it empty column and table
 * models. Both constructors create those models only after InitializeComponent. AddColumn and
 * AddRow append to them and return the same object they were given.
 */
using System.ComponentModel;
using System.Drawing;
using XPTable.Models;
using XPTable.Sorting;

namespace Torlafen.CommonComp
{
	public class BrwsTable : Table
	{
		private System.ComponentModel.IContainer components;

		#region Constructors
		public BrwsTable()
			: base()
		{
			InitializeComponent();
			ColumnModel = new ColumnModel();
			TableModel = new TableModel();
		}

		public BrwsTable(IContainer container)
			:
			base()
		{
			/// Required for Windows.Forms Class Composition Designer support
			container.Add(this);

			InitializeComponent();
			ColumnModel = new ColumnModel();
			TableModel = new TableModel();
		}
		#endregion

		#region Component Designer generated code

		/// Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// Methods below must be modified in code editor only, Do not use Windows.Forms Designer
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// BrwsTable
			this.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
			this.FullRowSelect = true;
			this.GridLines = XPTable.Models.GridLines.Both;
			this.SortedColumnBackColor = System.Drawing.Color.Transparent;
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Returning the argument lets a caller create and add a column in one expression and keep
		/// a reference to it.
		/// </summary>
		public Column AddColumn(Column col)
		{
			ColumnModel.Columns.Add(col);
			return col;
		}

		public Row AddRow(Row row)
		{
			TableModel.Rows.Add(row);
			return row;
		}
	}
}
