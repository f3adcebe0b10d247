/*
 * Dialog that gathers export settings for a card export: the organisation units checked in the
 * tree, the columns checked in the tag list, and a target file chosen in a save dialog, then
 * passes them all to EksportCard.SaveToFile. The caller builds it with a starting unit, a
 * delimiter and the exporter, and picks the column set with FillCarColumns or FillWorkerColumns
 * before showing it. The delimiter passed in only preselects the save dialog's filter; on OK it is
 * recomputed from the filter the user finally chose.
 */
using Torlafen.CommonComp;
using Torlafen.CommonComp.TreeControls;
using Torlafen.Kernel;
using Torlafen.LangTools;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Torlafen.CardFiles {
	public partial class FormChooseColumns: Form {

		#region Private Field

		private EksportCard mCardFiles;
		/// <summary>
		/// A value of -1, or any other value not above 0, means no unit is pre-checked when the
		/// form loads.
		/// </summary>
		private int actOrgUnit = -1;
		private char mDelimiter = ';';
		
		#endregion

		#region Ctor

		public FormChooseColumns(int orgUnit, char delimiter, EksportCard card) {
			InitializeComponent();
			this.actOrgUnit = orgUnit;
			mDelimiter = delimiter;
			// FilterIndex is 1-based: a tab delimiter preselects the first filter (xls), and any
			// other character preselects the second (csv).
			if (mDelimiter == '\t')
				this.saveFileDialog1.FilterIndex = 1;
			else
				this.saveFileDialog1.FilterIndex = 2;

			mCardFiles = card;
		}
		#endregion

		#region Public Methods

		public void FillCarColumns() {
			this.tagListView1.FillCarColumns();
		}

		public void FillWorkerColumns() {
			this.tagListView1.FillWorkerColumns();
		}
		#endregion

		#region Event handlers

		private void FormChooseColumns_Load(object sender, System.EventArgs e) {
			this.tagListView1.TopLabelVisible = false;
			this.UnitsTreeView1.Initialize(FilteredOrganizationUnitsTreeView.InitializeOption.CheckBoxesAutoCheckOff);
			// Pre-checks the caller's unit, e.g. orgUnit 5 checks group 5, while 0 or -1 leaves
			// the tree unchecked.
			if (actOrgUnit > 0)
				this.UnitsTreeView1.CheckGroups(new[] { actOrgUnit });
		}
		
		#endregion

		private void okCancelLogo1_ClickOk(object sender, System.EventArgs e) {

			int[] selOrgUnits = this.UnitsTreeView1.GetCheckedGroupsIDs().ToArray();
			if (selOrgUnits == null || selOrgUnits.Length == 0) {
				TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedUnit"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				// Setting DialogResult to None keeps the dialog open so the user can correct the
				// selection.
				this.DialogResult = DialogResult.None;
				return;
			}

			List<int> cols = this.tagListView1.CheckedItemsLst();
			if (cols.Count == 0) {
				TorlafenMessageBox.Show(LC.Localizer["CardFiles.NotSelectedColumns"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				this.DialogResult = DialogResult.None;
				return;
			}

			if (this.saveFileDialog1.ShowDialog(this) != DialogResult.OK)
				return;

			
			// The chosen filter overrides the delimiter given to the constructor: the first filter
			// (xls) writes tab-separated text, the second (csv) semicolon-separated.
			if (saveFileDialog1.FilterIndex == 1)
				mDelimiter = '\t';
			else
				mDelimiter = ';';
			string file = this.saveFileDialog1.FileName;
			try {
				mCardFiles.SaveToFile(selOrgUnits, file, this.mDelimiter, cols);
			}
			catch (System.Exception ex) {
				throw ex;
			}
		}
	}
}
