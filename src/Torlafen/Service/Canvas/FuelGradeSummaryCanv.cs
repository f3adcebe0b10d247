/*
 * Page of a settings wizard for the grade-summary part of an aggregation: how moves are
 * prioritised and which matrix type is used. The host sets CurrentAggregation, then calls Init,
 * which refills both combos and selects the aggregation's stored values. ReadData validates the
 * combo selections and writes them back into that aggregation's GradeSummary only when every check
 * passes.
 */
#pragma warning disable 1591

using System.Windows.Forms;
using Torlafen.FuelAgregationDefs;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Service.Canvas
{
	internal partial class FuelGradeSummaryCanv : UserControl, ILocalizable, ICanvas
	{
		private AggregationParams mCurrentAgg = null;
		private bool mAddMode = true;

		public FuelGradeSummaryCanv()
		{
			InitializeComponent();
			Localize();
		}

		public void Localize()
		{
			if (LC.Localizer != null)
			{
				LabelMovePriority.Text = LC.Localizer["Service.LabelMovePriority"];
				LabelGradeMatrix.Text = LC.Localizer["Service.LabelGradeMatrix"];
			}
		}

		public void Init()
		{
			CBoxGradeMatrix.RefreshCombo();
			CBoxMovePriority.RefreshCombo();

			// Without an aggregation the combos are refreshed, but no stored values are selected.
			if (mCurrentAgg == null) return;
			GradeSummaryParams gsp = mCurrentAgg.Configuration.GradeSummary;
			CBoxMovePriority.SelectedType = gsp.MovePriority;
			CBoxGradeMatrix.SelectedType = gsp.Type;
		}

		/// <summary>
		/// Checks run in order and stop at the first failure. With silent true no message box is
		/// shown, so a caller can test validity quietly. Nothing is written to gsp unless all three
		/// checks pass.
		/// </summary>
		internal bool ReadData(AggregationParams agg, bool silent)
		{
			FuelAlgXMLConfig acfg = agg.Configuration;
			GradeSummaryParams gsp = acfg.GradeSummary;

			if (CBoxMovePriority.SelectedItem == null)
			{
				if (silent) return false;
				TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelMovePriorityFail"],
					LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
            }

            // Any priority other than Sale needs a move parameter from the main parameters, and a
            // MoveParamId of 0 means none is set.
            if (CBoxMovePriority.SelectedType.Value != MovePriorityType.Sale && acfg.MainParameters.MoveFilter.MoveParamId == 0)
			{
				if (silent) return false;
				TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelMovePriorityValueFail"],
                    LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}

			if (CBoxGradeMatrix.SelectedItem == null)
			{
				if (silent) return false;
				TorlafenMessageBox.Show(LC.Localizer["Service.MsgFuelGradeMatrixFail"],
					LC.Localizer["Service.MsgTitleFuelWizard"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
            }

			gsp.MovePriority = CBoxMovePriority.SelectedType.Value;
			gsp.SetMatrixType(CBoxGradeMatrix.SelectedType.Value);

			return true;
		}

		#region ICanvas Members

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

		string ICanvas.Name
		{
			get { return this.Name; }
			set { this.Name = value; }
		}

		#endregion
	}
}
#pragma warning restore 1591
