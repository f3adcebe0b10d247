/*
 * Lets a user map the columns of imported tabular rows to refuelling fields (fuel card,
 * registration number, date, time, amount, costs, invoice, counter state, worker, expense
 * description) and checks that mapping before it is copied into an ImportFilter. The caller sets
 * ImportValues, whose row 0 holds the column headers, and Filters, the saved schemes, and then
 * calls Init. Init trims the rows, fills every column combo with the same header list so that a
 * combo index equals a column index, and lists the schemes. Choosing a scheme reselects the combos
 * from its stored positions, and every selection change sets the shared mChanged flag, read
 * through FilterChanged. CheckFilter is the last step: it rejects missing required columns and
 * columns used twice, and only on success writes the indices and the chosen scheme into the
 * filter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
namespace Torlafen.FleetMgr.Import
{
	/// <summary>
	/// Implements ILocalizable for the label texts and ICanvas, whose Name member is forwarded to
	/// Control.Name at the end of the class.
	/// </summary>
	internal class ImportFilterCanv : UserControl, ILocalizable, ICanvas
	{
		/// <summary>
		/// Imported rows as given through ImportValues. Index 0 is the header row whose cells
		/// become the combo items, and the later rows are data. Init trims these lists in place, so
		/// the caller's lists change too.
		/// </summary>
		private List<List<string>> mValues;
		/// <summary>
		/// Saved schemes, shown after the own-schema entry in CBoxImportFilter. Init lists them
		/// only when this is not null.
		/// </summary>
		private List<ImportFilterSettings> mFilters;
		/// <summary>
		/// Set to true by every column reselection, record-filter change or value check. Nothing in
		/// this class sets it back to false, so the caller resets it through FilterChanged.
		/// </summary>
		private bool mChanged;
		/// <summary>
		/// The last scheme applied by OnFilterChanged, which can be the own-schema entry with
		/// IdFilter 0. It stays null until a scheme is chosen or the property is set.
		/// </summary>
		private ImportFilterSettings mChosenFilter;

		public ImportFilterCanv ()
		{
			// Localize must run after InitializeComponent, because it writes into the labels that
			// InitializeComponent creates.
			InitializeComponent ();
			Localize ();
		}

		#region ILocalizable Members

		public void Localize ()
		{
			// Without a localizer the labels keep their designer placeholder texts, such as
			// label1.
			if (LC.Localizer != null) {
				LabelImportFilter.Text = LC.Localizer ["FleetMgr.LabelImportFilter"];
				LabelFuelCard.Text = LC.Localizer ["FleetMgr.LabelFuelCard"];						
				LabelVehicleRegNum.Text = LC.Localizer ["FleetMgr.LabelVehicleRegNum"];
				LabelRefuelDateTime.Text = LC.Localizer ["FleetMgr.LabelRefuelDateTime"];
				LabelRefuelTime.Text = LC.Localizer ["FleetMgr.LabelRefuelTime"];
				LabelRefuelValue.Text = LC.Localizer ["FleetMgr.LabelRefuelValue"];
				LabelRefuelCosts.Text = LC.Localizer ["FleetMgr.LabelRefuelCosts"];
				LabelInvoice.Text = LC.Localizer ["FleetMgr.LabelRefuelInvoice"];
				LabelCounterState.Text = LC.Localizer ["FleetMgr.LabelCounterState"];
				LabelRecordFilter.Text = LC.Localizer ["FleetMgr.LabelRecordFilter"];
				LabelFilterValues.Text = LC.Localizer ["FleetMgr.LabelFilterValues"];
				LabelDataDesc.Text = LC.Localizer ["FleetMgr.LabelDataDesc"];
				LabelWorker.Text = LC.Localizer ["FleetMgr.LabelWorker"];
				LabelExpenseDescription.Text = LC.Localizer ["FleetMgr.LabelExpenseDescription"];
			}
		}

		#endregion

		public void Init ()
		{
			// With -1, a scheme is preselected only if a saved one carries IdFilter -1. Otherwise
			// the scheme combo is left without a selection.
			Init (-1);
		}

		/// <summary>
		/// ImportValues and Filters must be set before this call. Either one may be null, in which
		/// case its part is skipped.
		/// </summary>
		public void Init (int idDefFilter)
		{
			// Null or empty rows skip the rebuild entirely, so the column combos keep whatever
			// items they had before.
			if (mValues != null && mValues.Count > 0) {
				// ClearValue must come before SetupCombos, so that the combos show the trimmed
				// header names that SelectPos later compares with the saved names.
				ClearValue ();
				SetupCombos ();
			}
			// A scheme is preselected only when a saved one's IdFilter equals idDefFilter. The
			// own-schema entry is never matched by id. Setting the selection raises
			// OnFilterChanged at once, which maps positions against whatever the column combos
			// hold at that moment, so they are rebuilt first.
			if (mFilters != null)
				SetupFilters (idDefFilter);
		}

		private void OnFilterColumnChanged (object sender, EventArgs e)
		{
			// With no column chosen, the value list is emptied and the change is still flagged.
			if (CBoxRecordFilter.SelectedIndex == -1)	//nedefinován
			{
				CLBoxFilterValues.Items.Clear ();
				mChanged = true;
				return;
			}
			// The combo index doubles as the column index into each row, because SetupCombos
			// filled the combo from row 0 in order.
			int idx = CBoxRecordFilter.SelectedIndex;
			List<string> lst = new List<string> ();
			//setup list 
			//str hlavička přeskočena
			for (int i = 1; i < mValues.Count; i++) {
				// Collects the distinct values of that column across the data rows, in order of
				// first appearance; a column holding A, B, A gives A, B. Every data row must have
				// at least idx + 1 cells.
				List<string> lstitem = mValues [i];
				if (!lst.Contains (lstitem [idx]))
					lst.Add (lstitem [idx]);
			}
			// Replacing the items drops any checked values, so the user checks again for the newly
			// chosen column.
			CLBoxFilterValues.Items.Clear ();
			CLBoxFilterValues.Items.AddRange (lst.ToArray ());
			mChanged = true;
		}

		private void OnFilterSettingsChange (object sender, EventArgs e)
		{
			// Shared by all field combos. Any reselection, including one made by SelectPos or by
			// the Delete key, marks the mapping as changed.
			mChanged = true;
		}

		private void OnFilterItemCheck (object sender, ItemCheckEventArgs e)
		{
			// ItemCheck fires before the check state actually changes, but only the fact that a
			// change happened is recorded here.
			mChanged = true;
		}

		private void OnFilterChanged (object sender, EventArgs e)
		{
			// With no scheme selected, the column combos and ChosenFilter keep their current
			// state.
			if (CBoxImportFilter.SelectedIndex == -1)
				return;
			//změňme data, je třeba je změnit i v místní kopii filtru
			ImportFilterSettings fs = (ImportFilterSettings)CBoxImportFilter.SelectedItem;
			// Each stored position drives the combo of its type. Combos whose type has no position
			// in the scheme keep their current selection, and position types without a case are
			// ignored.
			foreach (ImportFilterPos pos in fs.Positions) {
				switch (pos.IdPosType) {
				case ImportFilterPosTypes.CounterState:
					SelectPos (CBoxCounterState, pos);
					break;
				case ImportFilterPosTypes.FuelCard:
					SelectPos (CBoxFuelCard, pos);
					break;
				case ImportFilterPosTypes.RefuelCosts:
					SelectPos (CBoxRefuelCosts, pos);
					break;
				case ImportFilterPosTypes.RefuelDate:
					SelectPos (CBoxRefuelDateTime, pos);
					break;
				case ImportFilterPosTypes.RefuelTime:
					SelectPos (CBoxRefuelTime, pos);
					break;
				case ImportFilterPosTypes.RefuelValue:
					SelectPos (CBoxRefuelValue, pos);
					break;
				case ImportFilterPosTypes.VehicleRegNr:
					SelectPos (CBoxVehicleRegNum, pos);
					break;
				case ImportFilterPosTypes.InvoiceFilter:
					SelectPos (CBoxInvoice, pos);
					break;
				case ImportFilterPosTypes.RefuelWorker:
					SelectPos (CBoxWorker, pos);
					break;
				case ImportFilterPosTypes.RefuelDescription:
					SelectPos (CBoxExpenseDescription, pos);
					break;

				}
			}
			// Recorded after the combos are set, so ChosenFilter names the scheme whose positions
			// were just applied, even if some of them did not match the file and were cleared.
			mChosenFilter = fs;
		}

		/// <summary>
		/// The combos use DropDownList, so no text can be typed. Delete is how the user unassigns a
		/// field: SelectedIndex becomes -1, which CheckFilter reads as not mapped, and the combo's
		/// SelectedIndexChanged handler runs.
		/// </summary>
		private void OnCBoxKeyUp (object sender, KeyEventArgs e)
		{
			//pokud je to delete vymazat obsah
			if (e.KeyCode == Keys.Delete) {
				((ComboBox)sender).SelectedIndex = -1;
			}
		}

		private void SetupFilters (int idDefFilter)
		{
			// The own-schema entry always sits at index 0, so the saved schemes occupy positions
			// 1..n in the order of mFilters.
			CBoxImportFilter.Items.Clear ();
			//add own
			ImportFilterSettings fs = new ImportFilterSettings ();
			fs.Name = LC.Localizer ["FleetMgr.OwnImportSchema"];
			// IdFilter 0 marks the entry that CheckFilter turns into a null CurrentSettings.
			fs.IdFilter = 0;
			CBoxImportFilter.Items.Add (fs);
			int defpos = -1;
			foreach (ImportFilterSettings curfs in mFilters) {
				// Add returns the new item's position. With idDefFilter 7 and the second saved
				// scheme having IdFilter 7, defpos becomes 2. When several schemes share the id,
				// the last one wins.
				int pos = CBoxImportFilter.Items.Add (curfs);
				if (curfs.IdFilter == idDefFilter)
					defpos = pos;
			}
			// With no match, the freshly cleared combo gets no selection, so OnFilterChanged does
			// not touch the column combos.
			if (defpos != -1)
				CBoxImportFilter.SelectedIndex = defpos;
		}

		/// <summary>
		/// Metoda v poli mValue ořezává nadbyt. vlastního filtru
		/// </summary>
		private void ClearValue ()
		{
			//současně odstraňujeme uvozovky
			List<string> lst = mValues [0];
			// Only the header decides. When its last cell is empty, the last cell is removed from
			// every row, the header included: a header Card, Date, empty becomes Card, Date, and
			// each data row loses its last cell the same way. Every row must have at least one
			// cell.
			bool clearlast = string.IsNullOrEmpty (lst [lst.Count - 1]);
			foreach (List<string> lstsub in mValues) {
				if (clearlast)
					lstsub.RemoveAt (lstsub.Count - 1);
				// Trim strips double quotes, single quotes, spaces and tabs from both ends of
				// every cell. A cell holding Datum in double quotes followed by a space becomes
				// Datum; quotes inside a cell stay.
				for (int i = 0; i < lstsub.Count; i++)
					lstsub [i] = lstsub [i].Trim ('\"', ' ', '\t', '\'');
			}
		}

		private void SetupCombos ()
		{
			// All column combos get the same header names, so item i in any combo is column i in
			// every row. CheckFilter stores these indices directly.
			string[] lstnames = mValues [0].ToArray ();
			CBoxFuelCard.Items.Clear ();
			CBoxFuelCard.Items.AddRange (lstnames);
			CBoxVehicleRegNum.Items.Clear ();
			CBoxVehicleRegNum.Items.AddRange (lstnames);
			CBoxRefuelDateTime.Items.Clear ();
			CBoxRefuelDateTime.Items.AddRange (lstnames);
			CBoxRefuelTime.Items.Clear ();
			CBoxRefuelTime.Items.AddRange (lstnames);
			CBoxRefuelValue.Items.Clear ();
			CBoxRefuelValue.Items.AddRange (lstnames);
			CBoxRefuelCosts.Items.Clear ();
			CBoxRefuelCosts.Items.AddRange (lstnames);
			CBoxInvoice.Items.Clear ();
			CBoxInvoice.Items.AddRange (lstnames);
			CBoxCounterState.Items.Clear ();
			CBoxCounterState.Items.AddRange (lstnames);
			CBoxRecordFilter.Items.Clear ();
			CBoxRecordFilter.Items.AddRange (lstnames);
			// The value list is emptied rather than filled. It is refilled only when a
			// record-filter column is picked.
			CLBoxFilterValues.Items.Clear ();
			CBoxWorker.Items.Clear ();
			CBoxWorker.Items.AddRange (lstnames);
			CBoxExpenseDescription.Items.Clear ();
			CBoxExpenseDescription.Items.AddRange (lstnames);
		}

		/// <summary>
		/// Metoda vybere položku v combu dle fs
		/// </summary>
		private void SelectPos (ComboBox combo, ImportFilterPos pos)
		{
			// A position is honoured only when its index is inside the header list and the header
			// text there equals the saved name, ignoring case under the current culture. A saved
			// Index 3 with Name DATUM matches a file whose column 3 is Datum, but a file whose
			// column 3 is Cena clears the combo to -1.
			if (pos.Index >= 0 && pos.Index < combo.Items.Count) {
				// The cast holds because SetupCombos fills the combos with strings only.
				if (((string)combo.Items [pos.Index]).Equals (pos.Name, StringComparison.CurrentCultureIgnoreCase))
					combo.SelectedIndex = pos.Index;
				else
					combo.SelectedIndex = -1;
			} else
				combo.SelectedIndex = -1;
		}

		/// <summary>
		/// Validates the current mapping and copies it into filter. Returns true only when filter
		/// was updated.
		/// </summary>
		internal bool CheckFilter (ImportFilter filter)
		{
			// Column indices already claimed by earlier fields. Each later field is checked
			// against this list, so no column can feed two fields.
			List<int> lstIdx = new List<int> ();
			// The checks run in a fixed order. The first failure shows one message and returns
			// false without writing anything into filter.
			if (CBoxFuelCard.SelectedIndex == -1 && CBoxVehicleRegNum.SelectedIndex == -1) {
				TorlafenMessageBox.Show (LC.Localizer ["FleetMgr.SelectFuelCardOrRegNr"],
					LC.Localizer ["FleetMgr.Import"], MessageBoxButtons.OK,
					MessageBoxIconA.Error);
				return false;
			}
			// Only a real index is recorded. When just the registration number is mapped, the -1
			// of the fuel card never enters the list.
			if (CBoxFuelCard.SelectedIndex >= 0)
				lstIdx.Add (CBoxFuelCard.SelectedIndex);
			// When the registration combo is at -1, this Contains finds nothing, because no -1 has
			// been added yet.
			if (lstIdx.Contains (CBoxVehicleRegNum.SelectedIndex)) {
				TorlafenMessageBox.Show (LC.Localizer ["FleetMgr.VehicleRegNumSelected"],
					LC.Localizer ["FleetMgr.Import"], MessageBoxButtons.OK,
					MessageBoxIconA.Error);
				return false;
			}
			if (CBoxVehicleRegNum.SelectedIndex >= 0)
				lstIdx.Add (CBoxVehicleRegNum.SelectedIndex);
			if (CBoxRefuelDateTime.SelectedIndex == -1) {
				TorlafenMessageBox.Show (LC.Localizer ["FleetMgr.SelectRefuelTime"],
					LC.Localizer ["FleetMgr.Import"], MessageBoxButtons.OK,
					MessageBoxIconA.Error);
				return false;
			}
			if (lstIdx.Contains (CBoxRefuelDateTime.SelectedIndex)) {
				TorlafenMessageBox.Show (LC.Localizer ["FleetMgr.RefuelDateTimeSelected"],
					LC.Localizer ["FleetMgr.Import"], MessageBoxButtons.OK,
					MessageBoxIconA.Error);
				return false;
			}
			// The date is required and was checked above, so the index added here is always 0 or
			// more.
			lstIdx.Add ((CBoxRefuelDateTime.SelectedIndex));
			// Refuel time is optional without an explicit -1 test. Up to here the list holds only
			// indices of 0 or more, so -1 passes. The -1 then added is harmless, because every
			// later Contains runs only with an index other than -1.
			if(lstIdx.Contains(CBoxRefuelTime.SelectedIndex))
			{
				TorlafenMessageBox.Show(LC.Localizer["FleetMgr.RefuelTimeSelected"], 
					LC.Localizer["FleetMgr.Import"], MessageBoxButtons.OK, 
					MessageBoxIconA.Error);
				return false;
			}
			lstIdx.Add(CBoxRefuelTime.SelectedIndex);
			// Refuel value is required. The remaining fields below are optional and are checked
			// only when set.
			if (CBoxRefuelValue.SelectedIndex == -1) {
				TorlafenMessageBox.Show (LC.Localizer ["FleetMgr.SelectRefuelValue"],
					LC.Localizer ["FleetMgr.Import"], MessageBoxButtons.OK,
					MessageBoxIconA.Error);
				return false;
			}
			if (lstIdx.Contains (CBoxRefuelValue.SelectedIndex)) {
				TorlafenMessageBox.Show (LC.Localizer ["FleetMgr.RefuelValueSelected"],
					LC.Localizer ["FleetMgr.Import"], MessageBoxButtons.OK,
					MessageBoxIconA.Error);
				return false;
			}
			lstIdx.Add ((CBoxRefuelValue.SelectedIndex));
			// Example: fuel card on column 0, date on 2, value on 4 and costs also on 4 stops here
			// with the costs message.
			if (CBoxRefuelCosts.SelectedIndex != -1) {
				if (lstIdx.Contains (CBoxRefuelCosts.SelectedIndex)) {
					TorlafenMessageBox.Show (LC.Localizer ["FleetMgr.RefuelCostsSelected"],
						LC.Localizer ["FleetMgr.Import"], MessageBoxButtons.OK,
						MessageBoxIconA.Error);
					return false;
				}
				lstIdx.Add ((CBoxRefuelCosts.SelectedIndex));
			}
			if (CBoxInvoice.SelectedIndex != -1) {
				if (lstIdx.Contains (CBoxInvoice.SelectedIndex)) {
					TorlafenMessageBox.Show (LC.Localizer ["FleetMgr.InvoiceSelected"],
						LC.Localizer ["FleetMgr.Import"], MessageBoxButtons.OK,
						MessageBoxIconA.Error);
					return false;
				}
				lstIdx.Add ((CBoxInvoice.SelectedIndex));
			}
			if (CBoxCounterState.SelectedIndex != -1) {
				if (lstIdx.Contains (CBoxCounterState.SelectedIndex)) {
					TorlafenMessageBox.Show (LC.Localizer ["FleetMgr.CounterStateSelected"],
						LC.Localizer ["FleetMgr.Import"], MessageBoxButtons.OK,
						MessageBoxIconA.Error);
					return false;
				}
				lstIdx.Add ((CBoxCounterState.SelectedIndex));
			}
			if (CBoxWorker.SelectedIndex != -1) {
				if (lstIdx.Contains (CBoxWorker.SelectedIndex)) {
					TorlafenMessageBox.Show (LC.Localizer ["FleetMgr.TankWorkerSelected"],
						LC.Localizer ["FleetMgr.Import"], MessageBoxButtons.OK,
						MessageBoxIconA.Error);
					return false;
				}
				lstIdx.Add ((CBoxWorker.SelectedIndex));
			}
			if (CBoxExpenseDescription.SelectedIndex != -1) {
				if (lstIdx.Contains (CBoxExpenseDescription.SelectedIndex)) {
					TorlafenMessageBox.Show (LC.Localizer ["FleetMgr.ExpenseDescriptionMultiSelected"],
						LC.Localizer ["FleetMgr.Import"], MessageBoxButtons.OK,
						MessageBoxIconA.Error);
					return false;
				}
				lstIdx.Add ((CBoxExpenseDescription.SelectedIndex));
			}
			//can create
			//aktuální filtr
			if (CBoxImportFilter.SelectedIndex != -1) {
				// A saved scheme is passed on, and the own-schema entry clears CurrentSettings to
				// null. With no scheme selected this block is skipped, and CurrentSettings keeps
				// its earlier value.
				ImportFilterSettings curfs = (ImportFilterSettings)CBoxImportFilter.SelectedItem;
				//pro nulovej filtr nettez ani IdFilter
				if (curfs.IdFilter != 0)
					filter.CurrentSettings = curfs;
				else
					filter.CurrentSettings = null;
			}
			// Optional fields that are not mapped are written as -1.
			filter.FuelCard = CBoxFuelCard.SelectedIndex;
			filter.VehicleRegNum = CBoxVehicleRegNum.SelectedIndex;
			filter.RefuelDateTime = CBoxRefuelDateTime.SelectedIndex;
			filter.RefuelTime = CBoxRefuelTime.SelectedIndex;
			filter.RefuelValue = CBoxRefuelValue.SelectedIndex;
			filter.RefuelCosts = CBoxRefuelCosts.SelectedIndex;
			filter.CounterState = CBoxCounterState.SelectedIndex;
			filter.Invoice = CBoxInvoice.SelectedIndex;
			filter.Worker = CBoxWorker.SelectedIndex;
			filter.ExpenseDescription = CBoxExpenseDescription.SelectedIndex;
			return true;
		}

		#region properties
		/// <summary>
		/// Must be set before Init. An empty list skips the column rebuild.
		/// </summary>
		public List<List<string>> ImportValues { get { return mValues; } set { mValues = value; } }
		/// <summary>
		/// Must be set before Init for the scheme combo to be filled.
		/// </summary>
		internal List<ImportFilterSettings> Filters { get { return mFilters; } set { mFilters = value; } }
		/// <summary>
		/// The setter lets the caller reset the flag, since this class only ever sets it to true.
		/// </summary>
		public bool FilterChanged { get { return mChanged; } set { mChanged = value; } }
		internal ImportFilterSettings ChosenFilter { get { return mChosenFilter; } set { mChosenFilter = value; } }
		#endregion

		protected override void Dispose (bool disposing)
		{
			// disposing is false when called from a finalizer, so the designer container is
			// released only on an explicit Dispose.
			if (disposing && (components != null))
				components.Dispose ();
			base.Dispose (disposing);
		}

		#region Kód vygenerovaný pomocí Návrháře komponent
		/// <summary>
		/// Vyžadována metoda pro podporu Návrháře - neupravovat
		/// obsah této metody v editoru kódu.
		/// </summary>
		private void InitializeComponent ()
		{
			// Every label and combo is created before any property is set. SuspendLayout then
			// holds back layout until ResumeLayout at the end.
			this.LabelFuelCard = new System.Windows.Forms.Label ();
			this.CBoxFuelCard = new System.Windows.Forms.ComboBox ();
			this.CBoxVehicleRegNum = new System.Windows.Forms.ComboBox ();
			this.LabelVehicleRegNum = new System.Windows.Forms.Label ();
			this.CBoxRefuelDateTime = new System.Windows.Forms.ComboBox ();
			this.LabelRefuelDateTime = new System.Windows.Forms.Label ();
			this.CBoxRefuelValue = new System.Windows.Forms.ComboBox ();
			this.LabelRefuelValue = new System.Windows.Forms.Label ();
			this.CBoxRefuelCosts = new System.Windows.Forms.ComboBox ();
			this.LabelRefuelCosts = new System.Windows.Forms.Label ();
			this.CBoxRecordFilter = new System.Windows.Forms.ComboBox ();
			this.LabelRecordFilter = new System.Windows.Forms.Label ();
			this.LabelFilterValues = new System.Windows.Forms.Label ();
			this.CLBoxFilterValues = new System.Windows.Forms.CheckedListBox ();
			this.CBoxCounterState = new System.Windows.Forms.ComboBox ();
			this.LabelCounterState = new System.Windows.Forms.Label ();
			this.LabelDataDesc = new System.Windows.Forms.Label ();
			this.CBoxImportFilter = new System.Windows.Forms.ComboBox ();
			this.LabelImportFilter = new System.Windows.Forms.Label ();
			this.CBoxRefuelTime = new System.Windows.Forms.ComboBox ();
			this.LabelRefuelTime = new System.Windows.Forms.Label ();
			this.CBoxInvoice = new System.Windows.Forms.ComboBox ();
			this.LabelInvoice = new System.Windows.Forms.Label ();
			this.LabelWorker = new System.Windows.Forms.Label ();
			this.CBoxWorker = new System.Windows.Forms.ComboBox ();
			this.LabelExpenseDescription = new System.Windows.Forms.Label ();
			this.CBoxExpenseDescription = new System.Windows.Forms.ComboBox ();
			this.SuspendLayout ();
			// 
			// LabelFuelCard
			// 
			this.LabelFuelCard.Font = new System.Drawing.Font ("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			// The bold labels mark fuel card, registration number, date and value, the fields
			// among which CheckFilter requires a column: fuel card or registration number, plus
			// date and value.
			this.LabelFuelCard.Location = new System.Drawing.Point (58, 39);
			this.LabelFuelCard.Name = "LabelFuelCard";
			this.LabelFuelCard.Size = new System.Drawing.Size (165, 23);
			this.LabelFuelCard.TabIndex = 0;
			this.LabelFuelCard.Text = "label1";
			this.LabelFuelCard.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxFuelCard
			// 
			this.CBoxFuelCard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxFuelCard.FormattingEnabled = true;
			// Each field row pairs a label at x 58 with a combo at x 229, 193 pixels wide, with
			// rows about 26 pixels apart starting below the scheme combo.
			this.CBoxFuelCard.Location = new System.Drawing.Point (229, 41);
			this.CBoxFuelCard.MaxDropDownItems = 12;
			this.CBoxFuelCard.Name = "CBoxFuelCard";
			this.CBoxFuelCard.Size = new System.Drawing.Size (193, 21);
			this.CBoxFuelCard.TabIndex = 7;
			// Every field combo shares OnFilterSettingsChange and OnCBoxKeyUp, so selecting or
			// clearing any field flags a change.
			this.CBoxFuelCard.SelectedIndexChanged += new System.EventHandler (this.OnFilterSettingsChange);
			this.CBoxFuelCard.KeyUp += new System.Windows.Forms.KeyEventHandler (this.OnCBoxKeyUp);
			// 
			// CBoxVehicleRegNum
			// 
			this.CBoxVehicleRegNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxVehicleRegNum.FormattingEnabled = true;
			this.CBoxVehicleRegNum.Location = new System.Drawing.Point (229, 67);
			this.CBoxVehicleRegNum.MaxDropDownItems = 12;
			this.CBoxVehicleRegNum.Name = "CBoxVehicleRegNum";
			this.CBoxVehicleRegNum.Size = new System.Drawing.Size (193, 21);
			this.CBoxVehicleRegNum.TabIndex = 9;
			this.CBoxVehicleRegNum.SelectedIndexChanged += new System.EventHandler (this.OnFilterSettingsChange);
			this.CBoxVehicleRegNum.KeyUp += new System.Windows.Forms.KeyEventHandler (this.OnCBoxKeyUp);
			// 
			// LabelVehicleRegNum
			// 
			this.LabelVehicleRegNum.Font = new System.Drawing.Font ("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.LabelVehicleRegNum.Location = new System.Drawing.Point (58, 65);
			this.LabelVehicleRegNum.Name = "LabelVehicleRegNum";
			this.LabelVehicleRegNum.Size = new System.Drawing.Size (165, 23);
			this.LabelVehicleRegNum.TabIndex = 8;
			this.LabelVehicleRegNum.Text = "label2";
			this.LabelVehicleRegNum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxRefuelDateTime
			// 
			this.CBoxRefuelDateTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxRefuelDateTime.FormattingEnabled = true;
			this.CBoxRefuelDateTime.Location = new System.Drawing.Point (229, 93);
			this.CBoxRefuelDateTime.MaxDropDownItems = 12;
			this.CBoxRefuelDateTime.Name = "CBoxRefuelDateTime";
			this.CBoxRefuelDateTime.Size = new System.Drawing.Size (193, 21);
			this.CBoxRefuelDateTime.TabIndex = 11;
			this.CBoxRefuelDateTime.SelectedIndexChanged += new System.EventHandler (this.OnFilterSettingsChange);
			this.CBoxRefuelDateTime.KeyUp += new System.Windows.Forms.KeyEventHandler (this.OnCBoxKeyUp);
			// 
			// LabelRefuelDateTime
			// 
			this.LabelRefuelDateTime.Font = new System.Drawing.Font ("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.LabelRefuelDateTime.Location = new System.Drawing.Point (58, 91);
			this.LabelRefuelDateTime.Name = "LabelRefuelDateTime";
			this.LabelRefuelDateTime.Size = new System.Drawing.Size (165, 23);
			this.LabelRefuelDateTime.TabIndex = 10;
			this.LabelRefuelDateTime.Text = "label3";
			this.LabelRefuelDateTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxRefuelValue
			// 
			this.CBoxRefuelValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxRefuelValue.FormattingEnabled = true;
			this.CBoxRefuelValue.Location = new System.Drawing.Point (229, 144);
			this.CBoxRefuelValue.MaxDropDownItems = 12;
			this.CBoxRefuelValue.Name = "CBoxRefuelValue";
			this.CBoxRefuelValue.Size = new System.Drawing.Size (193, 21);
			this.CBoxRefuelValue.TabIndex = 13;
			this.CBoxRefuelValue.SelectedIndexChanged += new System.EventHandler (this.OnFilterSettingsChange);
			this.CBoxRefuelValue.KeyUp += new System.Windows.Forms.KeyEventHandler (this.OnCBoxKeyUp);
			// 
			// LabelRefuelValue
			// 
			this.LabelRefuelValue.Font = new System.Drawing.Font ("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.LabelRefuelValue.Location = new System.Drawing.Point (58, 142);
			this.LabelRefuelValue.Name = "LabelRefuelValue";
			this.LabelRefuelValue.Size = new System.Drawing.Size (165, 23);
			this.LabelRefuelValue.TabIndex = 12;
			this.LabelRefuelValue.Text = "label4";
			this.LabelRefuelValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxRefuelCosts
			// 
			this.CBoxRefuelCosts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxRefuelCosts.FormattingEnabled = true;
			this.CBoxRefuelCosts.Location = new System.Drawing.Point (229, 170);
			this.CBoxRefuelCosts.MaxDropDownItems = 12;
			this.CBoxRefuelCosts.Name = "CBoxRefuelCosts";
			this.CBoxRefuelCosts.Size = new System.Drawing.Size (193, 21);
			this.CBoxRefuelCosts.TabIndex = 15;
			this.CBoxRefuelCosts.SelectedIndexChanged += new System.EventHandler (this.OnFilterSettingsChange);
			this.CBoxRefuelCosts.KeyUp += new System.Windows.Forms.KeyEventHandler (this.OnCBoxKeyUp);
			// 
			// LabelRefuelCosts
			// 
			this.LabelRefuelCosts.Location = new System.Drawing.Point (58, 168);
			this.LabelRefuelCosts.Name = "LabelRefuelCosts";
			this.LabelRefuelCosts.Size = new System.Drawing.Size (165, 23);
			this.LabelRefuelCosts.TabIndex = 14;
			this.LabelRefuelCosts.Text = "label5";
			this.LabelRefuelCosts.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxRecordFilter
			// 
			this.CBoxRecordFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxRecordFilter.FormattingEnabled = true;
			// The record-filter combo and its value list sit below the field rows, at y 304 and
			// 327.
			this.CBoxRecordFilter.Location = new System.Drawing.Point (229, 304);
			this.CBoxRecordFilter.MaxDropDownItems = 12;
			this.CBoxRecordFilter.Name = "CBoxRecordFilter";
			this.CBoxRecordFilter.Size = new System.Drawing.Size (193, 21);
			this.CBoxRecordFilter.TabIndex = 17;
			// Starts hidden, together with LabelRecordFilter, LabelFilterValues and
			// CLBoxFilterValues.
			this.CBoxRecordFilter.Visible = false;
			// Unlike the field combos, this one refills the value list when its selection changes.
			this.CBoxRecordFilter.SelectedIndexChanged += new System.EventHandler (this.OnFilterColumnChanged);
			this.CBoxRecordFilter.KeyUp += new System.Windows.Forms.KeyEventHandler (this.OnCBoxKeyUp);
			// 
			// LabelRecordFilter
			// 
			this.LabelRecordFilter.Location = new System.Drawing.Point (58, 302);
			this.LabelRecordFilter.Name = "LabelRecordFilter";
			this.LabelRecordFilter.Size = new System.Drawing.Size (165, 23);
			this.LabelRecordFilter.TabIndex = 16;
			this.LabelRecordFilter.Text = "label6";
			this.LabelRecordFilter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.LabelRecordFilter.Visible = false;
			// 
			// LabelFilterValues
			// 
			this.LabelFilterValues.Location = new System.Drawing.Point (58, 326);
			this.LabelFilterValues.Name = "LabelFilterValues";
			this.LabelFilterValues.Size = new System.Drawing.Size (165, 23);
			this.LabelFilterValues.TabIndex = 18;
			this.LabelFilterValues.Text = "label7";
			this.LabelFilterValues.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.LabelFilterValues.Visible = false;
			// 
			// CLBoxFilterValues
			// 
			this.CLBoxFilterValues.CheckOnClick = true;
			// CheckOnClick makes a single click toggle a value, and each toggle raises ItemCheck
			// and so OnFilterItemCheck.
			this.CLBoxFilterValues.FormattingEnabled = true;
			this.CLBoxFilterValues.Location = new System.Drawing.Point (229, 327);
			this.CLBoxFilterValues.Name = "CLBoxFilterValues";
			this.CLBoxFilterValues.Size = new System.Drawing.Size (193, 34);
			this.CLBoxFilterValues.TabIndex = 19;
			this.CLBoxFilterValues.Visible = false;
			this.CLBoxFilterValues.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler (this.OnFilterItemCheck);
			// 
			// CBoxCounterState
			// 
			this.CBoxCounterState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxCounterState.FormattingEnabled = true;
			this.CBoxCounterState.Location = new System.Drawing.Point (229, 223);
			this.CBoxCounterState.MaxDropDownItems = 12;
			this.CBoxCounterState.Name = "CBoxCounterState";
			this.CBoxCounterState.Size = new System.Drawing.Size (193, 21);
			this.CBoxCounterState.TabIndex = 21;
			this.CBoxCounterState.SelectedIndexChanged += new System.EventHandler (this.OnFilterSettingsChange);
			this.CBoxCounterState.KeyUp += new System.Windows.Forms.KeyEventHandler (this.OnCBoxKeyUp);
			// 
			// LabelCounterState
			// 
			this.LabelCounterState.Location = new System.Drawing.Point (58, 221);
			this.LabelCounterState.Name = "LabelCounterState";
			this.LabelCounterState.Size = new System.Drawing.Size (165, 23);
			this.LabelCounterState.TabIndex = 20;
			this.LabelCounterState.Text = "label5";
			this.LabelCounterState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelDataDesc
			// 
			this.LabelDataDesc.Location = new System.Drawing.Point (58, 368);
			this.LabelDataDesc.Name = "LabelDataDesc";
			this.LabelDataDesc.Size = new System.Drawing.Size (364, 23);
			this.LabelDataDesc.TabIndex = 22;
			this.LabelDataDesc.Text = "label7";
			this.LabelDataDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CBoxImportFilter
			// 
			this.CBoxImportFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxImportFilter.FormattingEnabled = true;
			// The scheme combo sits at the top, above the fuel-card row.
			this.CBoxImportFilter.Location = new System.Drawing.Point (229, 16);
			this.CBoxImportFilter.MaxDropDownItems = 12;
			this.CBoxImportFilter.Name = "CBoxImportFilter";
			this.CBoxImportFilter.Size = new System.Drawing.Size (193, 21);
			this.CBoxImportFilter.TabIndex = 24;
			// Only SelectedIndexChanged is wired. There is no KeyUp handler, so Delete can't clear
			// the chosen scheme.
			this.CBoxImportFilter.SelectedIndexChanged += new System.EventHandler (this.OnFilterChanged);
			// 
			// LabelImportFilter
			// 
			this.LabelImportFilter.Location = new System.Drawing.Point (58, 14);
			this.LabelImportFilter.Name = "LabelImportFilter";
			this.LabelImportFilter.Size = new System.Drawing.Size (165, 23);
			this.LabelImportFilter.TabIndex = 23;
			this.LabelImportFilter.Text = "label1";
			this.LabelImportFilter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxRefuelTime
			// 
			this.CBoxRefuelTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxRefuelTime.FormattingEnabled = true;
			this.CBoxRefuelTime.Location = new System.Drawing.Point (229, 119);
			this.CBoxRefuelTime.MaxDropDownItems = 12;
			this.CBoxRefuelTime.Name = "CBoxRefuelTime";
			this.CBoxRefuelTime.Size = new System.Drawing.Size (193, 21);
			this.CBoxRefuelTime.TabIndex = 26;
			this.CBoxRefuelTime.SelectedIndexChanged += new System.EventHandler (this.OnFilterSettingsChange);
			this.CBoxRefuelTime.KeyUp += new System.Windows.Forms.KeyEventHandler (this.OnCBoxKeyUp);
			// 
			// LabelRefuelTime
			// 
			this.LabelRefuelTime.Location = new System.Drawing.Point (58, 117);
			this.LabelRefuelTime.Name = "LabelRefuelTime";
			this.LabelRefuelTime.Size = new System.Drawing.Size (165, 23);
			this.LabelRefuelTime.TabIndex = 25;
			this.LabelRefuelTime.Text = "label5";
			this.LabelRefuelTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxInvoice
			// 
			this.CBoxInvoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxInvoice.FormattingEnabled = true;
			this.CBoxInvoice.Location = new System.Drawing.Point (229, 196);
			this.CBoxInvoice.MaxDropDownItems = 12;
			this.CBoxInvoice.Name = "CBoxInvoice";
			this.CBoxInvoice.Size = new System.Drawing.Size (193, 21);
			this.CBoxInvoice.TabIndex = 28;
			this.CBoxInvoice.SelectedIndexChanged += new System.EventHandler (this.OnFilterSettingsChange);
			this.CBoxInvoice.KeyUp += new System.Windows.Forms.KeyEventHandler (this.OnCBoxKeyUp);
			// 
			// LabelInvoice
			// 
			this.LabelInvoice.Location = new System.Drawing.Point (58, 194);
			this.LabelInvoice.Name = "LabelInvoice";
			this.LabelInvoice.Size = new System.Drawing.Size (165, 23);
			this.LabelInvoice.TabIndex = 27;
			this.LabelInvoice.Text = "label5";
			this.LabelInvoice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelWorker
			// 
			this.LabelWorker.Location = new System.Drawing.Point (58, 248);
			this.LabelWorker.Name = "LabelWorker";
			this.LabelWorker.Size = new System.Drawing.Size (165, 23);
			this.LabelWorker.TabIndex = 20;
			this.LabelWorker.Text = "LabelWorker";
			this.LabelWorker.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxWorker
			// 
			this.CBoxWorker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxWorker.FormattingEnabled = true;
			// Worker and expense description follow counter state at y 250 and 277, just above the
			// hidden record-filter row.
			this.CBoxWorker.Location = new System.Drawing.Point (229, 250);
			this.CBoxWorker.MaxDropDownItems = 12;
			this.CBoxWorker.Name = "CBoxWorker";
			this.CBoxWorker.Size = new System.Drawing.Size (193, 21);
			this.CBoxWorker.TabIndex = 21;
			this.CBoxWorker.SelectedIndexChanged += new System.EventHandler (this.OnFilterSettingsChange);
			this.CBoxWorker.KeyUp += new System.Windows.Forms.KeyEventHandler (this.OnCBoxKeyUp);
			// 
			// LabelExpenseDescription
			// 
			this.LabelExpenseDescription.Location = new System.Drawing.Point (58, 275);
			this.LabelExpenseDescription.Name = "LabelExpenseDescription";
			this.LabelExpenseDescription.Size = new System.Drawing.Size (165, 23);
			this.LabelExpenseDescription.TabIndex = 20;
			this.LabelExpenseDescription.Text = "LabelExpenseDescription";
			this.LabelExpenseDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxExpenseDescription
			// 
			this.CBoxExpenseDescription.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxExpenseDescription.FormattingEnabled = true;
			this.CBoxExpenseDescription.Location = new System.Drawing.Point (229, 277);
			this.CBoxExpenseDescription.MaxDropDownItems = 12;
			this.CBoxExpenseDescription.Name = "CBoxExpenseDescription";
			this.CBoxExpenseDescription.Size = new System.Drawing.Size (193, 21);
			this.CBoxExpenseDescription.TabIndex = 21;
			this.CBoxExpenseDescription.SelectedIndexChanged += new System.EventHandler (this.OnFilterSettingsChange);
			this.CBoxExpenseDescription.KeyUp += new System.Windows.Forms.KeyEventHandler (this.OnCBoxKeyUp);
			// 
			// ImportFilterCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			// The order of Controls.Add sets the z-order. Keyboard order comes from TabIndex
			// instead.
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add (this.CBoxInvoice);
			this.Controls.Add (this.LabelInvoice);
			this.Controls.Add (this.CBoxRefuelTime);
			this.Controls.Add (this.LabelRefuelTime);
			this.Controls.Add (this.CBoxImportFilter);
			this.Controls.Add (this.LabelImportFilter);
			this.Controls.Add (this.LabelDataDesc);
			this.Controls.Add (this.CBoxExpenseDescription);
			this.Controls.Add (this.CBoxWorker);
			this.Controls.Add (this.CBoxCounterState);
			this.Controls.Add (this.LabelExpenseDescription);
			this.Controls.Add (this.LabelWorker);
			this.Controls.Add (this.LabelCounterState);
			this.Controls.Add (this.CLBoxFilterValues);
			this.Controls.Add (this.LabelFilterValues);
			this.Controls.Add (this.CBoxRecordFilter);
			this.Controls.Add (this.LabelRecordFilter);
			this.Controls.Add (this.CBoxRefuelCosts);
			this.Controls.Add (this.LabelRefuelCosts);
			this.Controls.Add (this.CBoxRefuelValue);
			this.Controls.Add (this.LabelRefuelValue);
			this.Controls.Add (this.CBoxRefuelDateTime);
			this.Controls.Add (this.LabelRefuelDateTime);
			this.Controls.Add (this.CBoxVehicleRegNum);
			this.Controls.Add (this.LabelVehicleRegNum);
			this.Controls.Add (this.CBoxFuelCard);
			this.Controls.Add (this.LabelFuelCard);
			this.Name = "ImportFilterCanv";
			this.Size = new System.Drawing.Size (488, 406);
			this.ResumeLayout (false);
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label LabelFuelCard;
		private System.Windows.Forms.ComboBox CBoxFuelCard;
		private System.Windows.Forms.ComboBox CBoxVehicleRegNum;
		private System.Windows.Forms.Label LabelVehicleRegNum;
		private System.Windows.Forms.ComboBox CBoxRefuelDateTime;
		private System.Windows.Forms.Label LabelRefuelDateTime;
		private System.Windows.Forms.ComboBox CBoxRefuelValue;
		private System.Windows.Forms.Label LabelRefuelValue;
		private System.Windows.Forms.ComboBox CBoxRefuelCosts;
		private System.Windows.Forms.Label LabelRefuelCosts;
		private System.Windows.Forms.ComboBox CBoxRecordFilter;
		private System.Windows.Forms.Label LabelRecordFilter;
		private System.Windows.Forms.Label LabelFilterValues;
		private System.Windows.Forms.CheckedListBox CLBoxFilterValues;
		private System.Windows.Forms.ComboBox CBoxCounterState;
		private System.Windows.Forms.Label LabelCounterState;
		private System.Windows.Forms.Label LabelDataDesc;
		private System.Windows.Forms.ComboBox CBoxImportFilter;
		private System.Windows.Forms.Label LabelImportFilter;
		private System.Windows.Forms.ComboBox CBoxRefuelTime;
		private System.Windows.Forms.Label LabelRefuelTime;
		private System.Windows.Forms.ComboBox CBoxInvoice;
		private System.Windows.Forms.Label LabelInvoice;
		private System.Windows.Forms.Label LabelWorker;
		private System.Windows.Forms.ComboBox CBoxWorker;
		private System.Windows.Forms.Label LabelExpenseDescription;
		private System.Windows.Forms.ComboBox CBoxExpenseDescription;
		#endregion
		#region ICanvas Members

		/// <summary>
		/// Explicit ICanvas member that forwards to Control.Name, which InitializeComponent sets to
		/// ImportFilterCanv.
		/// </summary>
		string ICanvas.Name {
			get { return Name; }
			set { Name = value; }
		}

		#endregion
	}
}
