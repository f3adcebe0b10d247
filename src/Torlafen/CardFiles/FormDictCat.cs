/*
 * Dictionary editing dialog that hands all data access to an IDictionaryHelper: the helper
 * supplies captions, fills the category combo and the list, and stores added, changed and deleted
 * values. InitializeHelper must run before the form can do anything, since every handler returns
 * early while mHelper is null. Adding and editing share the text box and the save button, switched
 * by mEditMode: the Edit menu item loads the selected row into the box, and the next save modifies
 * that row by its Tag id instead of adding a new one. After a successful change the list is
 * cleared and refilled from the helper.
 */
using Torlafen.BaseForms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Torlafen.CardFiles {
	/// <summary>
	/// Formularz służący do dodawania o wyboru stanowisk roboczych
	/// </summary>
	public partial class FormDictCat : Form, ILocalizable {

		#region Private Fields

		private IDictionaryHelper mHelper;
		/// <summary>
		/// True while the text box holds a value loaded through the Edit menu item, so that saving
		/// modifies the selected record rather than adding a new one.
		/// </summary>
		private bool mEditMode = false;

		private string mSavedValue = "";
		#endregion

		#region Public Properties
		/// <summary>
		/// Last value the helper accepted through SaveValue or ModValue; it stays empty if nothing
		/// was saved while the form was open.
		/// </summary>
		public string LastValue { get { return mSavedValue; } }
		#endregion	

		#region Ctor
		/// <summary>
		/// Konstruktor formularza
		/// </summary>
		public FormDictCat() {
			InitializeComponent();
			this.Localize();
			this.AcceptButton = this.okCancelLogo1.AcceptButton;
			this.CancelButton = this.okCancelLogo1.CancelButton;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Wykonuje lokalizację formularza
		/// </summary>
		public void Localize() {
			// Without a localizer the designer captions are kept.
			if (LC.Localizer == null)
				return;

			this.Text = LC.Localizer["CardFiles.DictTitle"];
			this.BLineCaption.Text = LC.Localizer["CardFiles.DictionaryTitle"];
			this.ButtonAdd.Text = LC.Localizer["Common.Button_Save"];
			this.MnuItemMod.Text = LC.Localizer["Common.Button_Mod"];
			this.MnuItemDel.Text = LC.Localizer["Common.Button_Del"];
			this.ColumnLp.Text = LC.Localizer["Common.Lp"];
			this.ColumnValue.Text = LC.Localizer["Common.Value"];
			this.LabelCat.Text = LC.Localizer["Common.Category"];
		}

		/// <summary>
		/// Inicjalizuje helper i wypełnia formę parametrami
		/// </summary>
		/// <param name="helper">Helpter służący do wypełniania dostarczający zawartości słownika</param>
		/// <returns>Prawdę jeśli inicjalizacja zakończy się sukcesem</returns>
		public bool InitializeHelper(IDictionaryHelper helper) {
			// Null is the only input rejected here, and it is reported as ArgumentException rather
			// than ArgumentNullException.
			if (helper == null) {
				throw new ArgumentException("Argument \"helper\" is not a IDictionaryHelper");
			}

			mHelper = helper;

			// These helper captions replace the ones Localize set in the constructor.
			this.Text = this.mHelper.DictionaryTitle;
			this.BLineCaption.Text = this.mHelper.ListTitle;
			this.ColumnLp.Text = this.mHelper.ColumnLp;
			this.ColumnValue.Text = this.mHelper.Column1Value;
			this.TextBoxNew.CharacterCasing = this.mHelper.CharacterCasing;
			this.TextBoxNew.MaxLength = this.mHelper.MaxLength;
			this.LabelCat.Text = mHelper.CategoryLabel;


			if (this.ListViewDict.Items.Count > 0)
				this.ListViewDict.Items.Clear();

			this.GetCategories();
			this.GetAllRecords();

			return true;
		}

		#endregion

		#region Event Handlers

		#region ContextMenuLV events

		private void ContextMenuLV_Opening(object sender, CancelEventArgs e) {
		}

		private void MnuItemMod_Click(object sender, EventArgs e) {
			if (mHelper != null) {
				if (this.ListViewDict.SelectedItems.Count < 1)
					return;

				// Sub-item 1 holds the value; sub-item 0 holds the ordinal number.
				this.TextBoxNew.Text = this.ListViewDict.SelectedItems[0].SubItems[1].Text.Trim();
				this.TextBoxNew.Focus();
				this.mEditMode = true;
			}
		}

		private void MnuItemDel_Click(object sender, EventArgs e) {
			if (mHelper != null) {
				if (this.ListViewDict.SelectedItems.Count < 1)
					return;

				// Each list item's Tag must hold an int record id put there by the helper's
				// FillList; any other type makes this cast throw.
				int recordId = (int)this.ListViewDict.SelectedItems[0].Tag;
				if (mHelper.DelValue(recordId)) {
					if (this.ListViewDict.Items.Count > 0)
						this.ListViewDict.Items.Clear();
					this.GetAllRecords();
				}
			}
		}
		#endregion

		private void ListViewDict_MouseDown(object sender, MouseEventArgs e) {
			// Any click in the list abandons a pending edit, so a row picked afterwards is not
			// modified with the old text.
			if (this.mEditMode) {
				this.mEditMode = false;
				this.TextBoxNew.Text = "";
			}
			// The menu opens only when the right click lands on an item, at the click point
			// converted to screen coordinates.
			if (e.Button == MouseButtons.Right && this.ListViewDict.GetItemAt(e.X, e.Y) != null) {
				System.Drawing.Point p = this.ListViewDict.PointToScreen(new System.Drawing.Point(e.X, e.Y));
				this.ContextMenuLV.Show(p);
			}

		}

		private void FormDict_Load(object sender, EventArgs e) {

		}

		private void GetAllRecords() {
			if (mHelper != null)
				mHelper.FillList(this.ListViewDict);
		}

		private void GetCategories() {
			if (mHelper != null)
				mHelper.FillCategories(this.ComboBoxCat);
		}
		private void ButtonAdd_Click(object sender, EventArgs e) {
			if (this.mHelper == null)
				return;
			string recordValue = this.TextBoxNew.Text.Trim();
			if (recordValue.Length < 1)
				return;
			// In edit mode the target record is the currently selected row; with no selection the
			// method returns and both the text and edit mode are kept.
			if (this.mEditMode) {
				if (this.ListViewDict.SelectedItems.Count < 1)
					return;

				int recordId = (int)this.ListViewDict.SelectedItems[0].Tag;
				if (mHelper.ModValue(recordId, recordValue)) {
					this.mSavedValue = recordValue;
				}
				// Edit mode ends and the list is reloaded even when ModValue reports failure.
				this.mEditMode = false;
				this.TextBoxNew.Text ="";
				if (this.ListViewDict.Items.Count > 0)
					this.ListViewDict.Items.Clear();
				this.GetAllRecords();
			}
			else {
				if (mHelper.SaveValue(recordValue)) {
					mSavedValue =  recordValue;
					if (this.ListViewDict.Items.Count > 0)
						this.ListViewDict.Items.Clear();
					this.GetAllRecords();
				}


			}
			
		}

		private void ComboBoxCat_SelectedIndexChanged(object sender, EventArgs e) {
			// SelectedIndex is -1 while no category is selected, so no reload happens then.
			if (this.ComboBoxCat.SelectedIndex < 0 )
				return;
			this.GetAllRecords();
		}

	

		#endregion


	}
}
