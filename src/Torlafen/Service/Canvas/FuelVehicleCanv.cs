/*
 * Edits a fuel aggregation's measurement interval and tank capacity. Init copies both values from
 * CurrentAggregation's main parameters into the text boxes. ReadData validates the text and writes
 * it into the main parameters of the aggregation passed to it.
 */
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.FuelAgregationDefs;
using Torlafen.LangTools;

namespace Torlafen.Service.Canvas
{
	internal class FuelVehicleCanv : UserControl, ILocalizable, ICanvas
	{
		AggregationParams mCurrentAgg = null;
		bool mAddMode = true;

		private System.ComponentModel.IContainer components = null;
		private Label LabelCapacityUnit;
		private Label LabelIntervalUnit;
		private TextBox TBoxMeasInterval;
		private Label LabelMeasInterval;
		private TextBox TBoxCapacity;
		private Label LabelCapacity;

		public FuelVehicleCanv()
		{
			InitializeComponent();
			Localize();
		}

		public void Localize()
		{
			// Without a localizer, the designer's default label texts stay.
			if (LC.Localizer != null)
			{
				LabelMeasInterval.Text = LC.Localizer["Service.LabelMeasInterval"];
				LabelCapacity.Text = LC.Localizer["Service.LabelCapacity"];
				LabelIntervalUnit.Text = LC.Localizer["Service.LabelIntervalUnit"];
				LabelCapacityUnit.Text = LC.Localizer["Service.LabelFuelUnit"];
			}
		}

		public void Init()
		{
			// With no aggregation set, the boxes keep whatever text they already hold.
			if (mCurrentAgg != null)
			{
				MainParams m = mCurrentAgg.Configuration.MainParameters;

				TBoxCapacity.Text = m.Capacity.ToString();
				TBoxMeasInterval.Text = m.MeasureInterval.ToString();
			}
		}

		internal bool ReadData(AggregationParams agg, bool silent)
		{
			int MeasInterval = 0;
			// The interval is checked first: text that is not a whole number, or is below 1,
			// fails. If both fields are bad, only the interval warning appears.
			if (!int.TryParse(TBoxMeasInterval.Text, out MeasInterval) || MeasInterval < 1)
			{
				// silent skips the warning box but still returns false.
				if (!silent)
				{
					TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelMeasIntervalFail"], LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				}
				return false;
			}

			float Capacity = 0;
			// Capacity must parse as a float of at least 10. Nothing is written to agg unless both
			// checks pass.
			if (!float.TryParse(TBoxCapacity.Text, out Capacity) || Capacity < 10)
			{
				if (!silent)
				{
					TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelCapacityFail"], LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				}
				return false;
			}


			FuelAlgXMLConfig x = agg.Configuration;
			MainParams p = x.MainParameters;
			p.MeasureInterval = MeasInterval;
			p.Capacity = Capacity;

			return true;
		}

		#region ICanvas Members

		string ICanvas.Name
		{
			get { return this.Name; }
			set { this.Name = value; }
		}

		public AggregationParams CurrentAggregation
		{
			get { return mCurrentAgg; }
			set { mCurrentAgg = value; }
		}

		public bool AddMode
		{
			get { return mAddMode; }
			set { mAddMode = value; }
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.LabelCapacityUnit = new Label();
			this.LabelIntervalUnit = new Label();
			this.TBoxMeasInterval = new TextBox();
			this.LabelMeasInterval = new Label();
			this.TBoxCapacity = new TextBox();
			this.LabelCapacity = new Label();
			this.SuspendLayout();
			// 
			// LabelCapacityUnit
			// 
			this.LabelCapacityUnit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.LabelCapacityUnit.Location = new Point(440, 54);
			this.LabelCapacityUnit.Name = "LabelCapacityUnit";
			this.LabelCapacityUnit.Size = new Size(23, 23);
			this.LabelCapacityUnit.TabIndex = 176;
			this.LabelCapacityUnit.Text = "[l]";
			this.LabelCapacityUnit.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// LabelIntervalUnit
			// 
			this.LabelIntervalUnit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.LabelIntervalUnit.Location = new Point(440, 24);
			this.LabelIntervalUnit.Name = "LabelIntervalUnit";
			this.LabelIntervalUnit.Size = new Size(23, 23);
			this.LabelIntervalUnit.TabIndex = 175;
			this.LabelIntervalUnit.Text = "[s]";
			this.LabelIntervalUnit.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// TBoxMeasInterval
			// 
			this.TBoxMeasInterval.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.TBoxMeasInterval.BackColor = SystemColors.Window;
			this.TBoxMeasInterval.ForeColor = SystemColors.WindowText;
			this.TBoxMeasInterval.Location = new Point(161, 26);
			this.TBoxMeasInterval.MaxLength = 50;
			this.TBoxMeasInterval.MinimumSize = new Size(50, 4);
			this.TBoxMeasInterval.Name = "TBoxMeasInterval";
			this.TBoxMeasInterval.Size = new Size(273, 20);
			this.TBoxMeasInterval.TabIndex = 0;
			this.TBoxMeasInterval.TextAlign = HorizontalAlignment.Right;
			// 
			// LabelMeasInterval
			// 
			this.LabelMeasInterval.Location = new Point(12, 24);
			this.LabelMeasInterval.Name = "LabelMeasInterval";
			this.LabelMeasInterval.Size = new Size(143, 23);
			this.LabelMeasInterval.TabIndex = 174;
			this.LabelMeasInterval.Text = "Interwał pomiarowy";
			this.LabelMeasInterval.TextAlign = ContentAlignment.MiddleRight;
			// 
			// TBoxCapacity
			// 
			this.TBoxCapacity.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.TBoxCapacity.BackColor = SystemColors.Window;
			this.TBoxCapacity.ForeColor = SystemColors.WindowText;
			this.TBoxCapacity.Location = new Point(161, 54);
			this.TBoxCapacity.MaxLength = 50;
			this.TBoxCapacity.MinimumSize = new Size(50, 4);
			this.TBoxCapacity.Name = "TBoxCapacity";
			this.TBoxCapacity.Size = new Size(273, 20);
			this.TBoxCapacity.TabIndex = 1;
			this.TBoxCapacity.TextAlign = HorizontalAlignment.Right;
			// 
			// LabelCapacity
			// 
			this.LabelCapacity.Location = new Point(12, 52);
			this.LabelCapacity.Name = "LabelCapacity";
			this.LabelCapacity.Size = new Size(143, 23);
			this.LabelCapacity.TabIndex = 172;
			this.LabelCapacity.Text = "Pojemność zbiornika";
			this.LabelCapacity.TextAlign = ContentAlignment.MiddleRight;
			// 
			// FuelVehicleCanv
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.LabelCapacityUnit);
			this.Controls.Add(this.LabelIntervalUnit);
			this.Controls.Add(this.TBoxMeasInterval);
			this.Controls.Add(this.LabelMeasInterval);
			this.Controls.Add(this.TBoxCapacity);
			this.Controls.Add(this.LabelCapacity);
			this.Name = "FuelVehicleCanv";
			this.Size = new Size(536, 165);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
