using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Service.Canvas;

namespace Torlafen.Service
{
	/// <summary>
	/// The ContiPressure tire positions a frame reports: the position grid (ContiPressureControl)
	/// with the reported keys marked, and the keys as the grid codes them ("03,13").
	/// </summary>
	public class FRMContiPressure : Form
	{
		private ContiPressureControl CpGrid;
		private TextBox TBoxKeys;

		public FRMContiPressure(List<byte> keys)
		{
			InitializeComponent();
			CpGrid.SelectedValues = keys ?? new List<byte>();
			TBoxKeys.Text = CpGrid.GetSelectedValuesHEX();
		}

		private void InitializeComponent()
		{
			this.CpGrid = new ContiPressureControl();
			this.TBoxKeys = new TextBox();
			this.SuspendLayout();
			this.CpGrid.Dock = DockStyle.Fill;
			this.CpGrid.Name = "CpGrid";
			this.TBoxKeys.Dock = DockStyle.Bottom;
			this.TBoxKeys.ReadOnly = true;
			this.TBoxKeys.Name = "TBoxKeys";
			this.ClientSize = new Size(220, 300);
			this.Controls.Add(this.CpGrid);
			this.Controls.Add(this.TBoxKeys);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "FRMContiPressure";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Conti Pressure";
			this.ResumeLayout(false);
		}
	}
}
