/*
 * A user control that edits three advanced fuel-aggregation parameters as text: two fractions
 * shown as percent, and a break count. Init fills the boxes from the aggregation set through
 * CurrentAggregation, or from DEFAULT-accuracy defaults when none is set. ReadData checks the
 * boxes and writes them back into the aggregation passed to it. The constructor calls Localize
 * once, so the label texts are chosen at construction.
 */
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Service;
using System.Drawing;

namespace Torlafen.Service.Canvas
{
	internal class FuelAdvParamsCanv : UserControl, ILocalizable, ICanvas
	{		
		/// <summary>
		/// Init reads from this aggregation, so set CurrentAggregation before calling Init, or the
		/// boxes show defaults.
		/// </summary>
		private AggregationParams mCurrentAgg = null; // agregacja, z której odczytywane sa parametry
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label LabelBorderRangeUnit;
		private System.Windows.Forms.TextBox TBoxBorderRange;
		private System.Windows.Forms.Label LabelBorderRange;
		private System.Windows.Forms.Label LabelCommonValueUnit;
		private System.Windows.Forms.TextBox TBoxCommonValue;
		private System.Windows.Forms.Label LabelCommonValue;
		private System.Windows.Forms.TextBox TBoxBreakCount;
		private System.Windows.Forms.Label LabelBreakCount;
		private bool mAddMode = true; // informuje czy kreator jest w trybie dodawania agregacji
		
		public FuelAdvParamsCanv()
		{			
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

			Localize();
		}

		public void Localize()
		{
			// Without a localizer the designer texts stay in place.
			if(LC.Localizer != null)
			{		
				LabelBorderRange.Text = LC.Localizer["Service.LabelBorderRange"];				
				LabelBorderRangeUnit.Text = LC.Localizer["Service.LabelPercentUnit"];
				LabelCommonValue.Text = LC.Localizer["Service.LabelCommonValue"];				
				LabelCommonValueUnit.Text = LC.Localizer["Service.LabelPercentUnit"];
				LabelBreakCount.Text = LC.Localizer["Service.LabelBreakCount"];
			}		
		}

		
		public void Init()
		{
			Torlafen.FuelAgregationDefs.AdvancedParams ap;
			// With no aggregation assigned, the fields show the defaults for DEFAULT accuracy.
			if (mCurrentAgg == null)
			{
				ap = new Torlafen.FuelAgregationDefs.AdvancedParams(FuelAgregationDefs.AggAccuracy.DEFAULT);
			}
			else
			{
				// The values come from the assigned aggregation's configuration rather than from a
				// fresh default set.
				ap = mCurrentAgg.Configuration.AdvancedParameters;
			}

			// Stored fractions are shown as percent, e.g. 0.25 shows as 25.
			TBoxBorderRange.Text = (ap.BorderTestRange * 100f).ToString();
			TBoxBreakCount.Text = ap.BreakCount.ToString();
			TBoxCommonValue.Text = (ap.CommonValue * 100f).ToString();
		}

		/// <summary>
		/// Writes into the parameters of agg, which need not be CurrentAggregation. The fields are
		/// checked in order (border range, break count, common value), and the first failure
		/// returns false at once, so only one message box appears. Returns true only when all three
		/// pass.
		/// </summary>
		internal bool ReadData(AggregationParams agg, bool silent)
		{
			Torlafen.FuelAgregationDefs.AdvancedParams ap = agg.Configuration.AdvancedParameters;

			float borderRange;
			// Accepted range is above 0 up to 100 percent. Parsing uses the current culture,
			// matching how Init formats the value.
			if (!float.TryParse(TBoxBorderRange.Text, out borderRange) || borderRange <= 0 || borderRange > 100)
			{
				// In silent mode the failure is reported only through the return value, with no
				// message box.
				if (silent)
					return false;
				
				TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelBorderRangeFail"], LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}

			int breakCount;
			// At least one break is required; zero and negative counts are rejected.
			if (!int.TryParse(TBoxBreakCount.Text, out breakCount) || breakCount < 1)
			{
				if (silent)
					return false;
				
				TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelBreakCountFail"], LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}

			float commonValue;
			// Same bounds as the border range: 0 and 100.5 are rejected, while 0.5 and 100 are
			// accepted.
			if (!float.TryParse(TBoxCommonValue.Text, out commonValue) || commonValue <= 0 || commonValue > 100)
			{
				if (silent)
					return false;
				
				TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelCommonValueFail"], LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}

			// Values are written only after all three fields pass, so a rejected entry leaves the
			// aggregation untouched. Percent is stored as a fraction, e.g. 25 becomes 0.25.
			ap.BorderTestRange = borderRange / 100f;
			ap.BreakCount = breakCount;
			// With an input of 100, CommonValue becomes 1.0, the largest value this method stores.
			ap.CommonValue = commonValue / 100f;

			return true;
		}		

		#region Wlsciwosci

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

		/// <summary>
		/// The components container is disposed only on an explicit Dispose, not during
		/// finalization. The child controls are released through base.Dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// The three text boxes take tab indexes 0 to 2, so focus moves from border range to common
		/// value to break count, whatever their order on screen.
		/// </summary>
		private void InitializeComponent()
		{
			this.LabelBorderRangeUnit = new System.Windows.Forms.Label();
			this.TBoxBorderRange = new System.Windows.Forms.TextBox();
			this.LabelBorderRange = new System.Windows.Forms.Label();
			this.LabelCommonValueUnit = new System.Windows.Forms.Label();
			this.TBoxCommonValue = new System.Windows.Forms.TextBox();
			this.LabelCommonValue = new System.Windows.Forms.Label();
			this.TBoxBreakCount = new System.Windows.Forms.TextBox();
			this.LabelBreakCount = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// LabelBorderRangeUnit
			// 
			this.LabelBorderRangeUnit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.LabelBorderRangeUnit.Location = new System.Drawing.Point(440, 24);
			this.LabelBorderRangeUnit.Name = "LabelBorderRangeUnit";
			this.LabelBorderRangeUnit.Size = new System.Drawing.Size(23, 23);
			this.LabelBorderRangeUnit.TabIndex = 210;
			this.LabelBorderRangeUnit.Text = "[%]";
			this.LabelBorderRangeUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TBoxBorderRange
			// 
			this.TBoxBorderRange.Anchor = ((AnchorStyles)(((AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TBoxBorderRange.BackColor = System.Drawing.SystemColors.Window;
			this.TBoxBorderRange.ForeColor = System.Drawing.SystemColors.WindowText;
			this.TBoxBorderRange.Location = new System.Drawing.Point(161, 26);
			this.TBoxBorderRange.MaxLength = 50;
			this.TBoxBorderRange.MinimumSize = new System.Drawing.Size(50, 4);
			this.TBoxBorderRange.Name = "TBoxBorderRange";
			this.TBoxBorderRange.Size = new System.Drawing.Size(273, 20);
			this.TBoxBorderRange.TabIndex = 0;
			this.TBoxBorderRange.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelBorderRange
			// 
			this.LabelBorderRange.Location = new System.Drawing.Point(12, 24);
			this.LabelBorderRange.Name = "LabelBorderRange";
			this.LabelBorderRange.Size = new System.Drawing.Size(143, 23);
			this.LabelBorderRange.TabIndex = 209;
			this.LabelBorderRange.Text = "Maks. odchyłka od poziou";
			this.LabelBorderRange.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelCommonValueUnit
			// 
			this.LabelCommonValueUnit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.LabelCommonValueUnit.Location = new System.Drawing.Point(440, 52);
			this.LabelCommonValueUnit.Name = "LabelCommonValueUnit";
			this.LabelCommonValueUnit.Size = new System.Drawing.Size(23, 23);
			this.LabelCommonValueUnit.TabIndex = 213;
			this.LabelCommonValueUnit.Text = "[%]";
			this.LabelCommonValueUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TBoxCommonValue
			// 
			this.TBoxCommonValue.Anchor = ((AnchorStyles)(((AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TBoxCommonValue.BackColor = System.Drawing.SystemColors.Window;
			this.TBoxCommonValue.ForeColor = System.Drawing.SystemColors.WindowText;
			this.TBoxCommonValue.Location = new System.Drawing.Point(161, 54);
			this.TBoxCommonValue.MaxLength = 50;
			this.TBoxCommonValue.MinimumSize = new System.Drawing.Size(50, 4);
			this.TBoxCommonValue.Name = "TBoxCommonValue";
			this.TBoxCommonValue.Size = new System.Drawing.Size(273, 20);
			this.TBoxCommonValue.TabIndex = 1;
			this.TBoxCommonValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelCommonValue
			// 
			this.LabelCommonValue.Location = new System.Drawing.Point(12, 52);
			this.LabelCommonValue.Name = "LabelCommonValue";
			this.LabelCommonValue.Size = new System.Drawing.Size(143, 23);
			this.LabelCommonValue.TabIndex = 212;
			this.LabelCommonValue.Text = "Maks. część wspólna";
			this.LabelCommonValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBoxBreakCount
			// 
			this.TBoxBreakCount.Anchor = ((AnchorStyles)(((AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TBoxBreakCount.BackColor = System.Drawing.SystemColors.Window;
			this.TBoxBreakCount.ForeColor = System.Drawing.SystemColors.WindowText;
			this.TBoxBreakCount.Location = new System.Drawing.Point(161, 82);
			this.TBoxBreakCount.MaxLength = 50;
			this.TBoxBreakCount.MinimumSize = new System.Drawing.Size(50, 4);
			this.TBoxBreakCount.Name = "TBoxBreakCount";
			this.TBoxBreakCount.Size = new System.Drawing.Size(273, 20);
			this.TBoxBreakCount.TabIndex = 2;
			this.TBoxBreakCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelBreakCount
			// 
			this.LabelBreakCount.Location = new System.Drawing.Point(12, 80);
			this.LabelBreakCount.Name = "LabelBreakCount";
			this.LabelBreakCount.Size = new System.Drawing.Size(143, 23);
			this.LabelBreakCount.TabIndex = 215;
			this.LabelBreakCount.Text = "Maks. przerwa (krzywe)";
			this.LabelBreakCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FuelAdvParamsCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.TBoxBreakCount);
			this.Controls.Add(this.LabelBreakCount);
			this.Controls.Add(this.LabelCommonValueUnit);
			this.Controls.Add(this.TBoxCommonValue);
			this.Controls.Add(this.LabelCommonValue);
			this.Controls.Add(this.LabelBorderRangeUnit);
			this.Controls.Add(this.TBoxBorderRange);
			this.Controls.Add(this.LabelBorderRange);
			this.Name = "FuelAdvParamsCanv";
			this.Size = new System.Drawing.Size(536, 165);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region ICanvas Members

		/// <summary>
		/// The explicit interface member forwards to the control's own Name.
		/// </summary>
		string Torlafen.Kernel.ICanvas.Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}

		#endregion
	}
}
