/*
 * Edits the name, unit and subtype of one BaseParameter in a modal dialog. The constructor keeps
 * the caller's parameter and localizes the labels. InitContent fills the unit and subtype combos
 * and selects the parameter's current values. On OK, CheckData validates the inputs and writes
 * them straight into that same parameter object, and BaseParameter.ModParam then saves them. Edits
 * that CheckData has already written stay in the caller's object even if a later check or the save
 * fails.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.BaseForms;
using System.Data.SqlTypes;
using Torlafen.DataTypes;
using FentaTo;
using Torlafen.Plugins;

namespace Torlafen.Devices
{
	/// <summary>
	/// Dialog that edits a parameter's name, unit and subtype; InitContent must run before it is
	/// shown.
	/// </summary>
	public class FEditParam : CFBaseForm,  ILocalizable, IFormInitialize
	{
		private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
		private Torlafen.CommonComp.ComboJM ComboJM1;
		private DevComponents.DotNetBar.Controls.ComboBoxEx ComboBoxSubtypes;
		private System.Windows.Forms.TextBox TextBoxParamName;
		private System.Windows.Forms.Label LabelJM;
		private System.Windows.Forms.Label LabelParamName;
		private System.Windows.Forms.Label LabelParamType;
		private System.Windows.Forms.Label LabelSubtype;
		private System.Windows.Forms.TextBox TBoxParamType;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The caller's parameter instance; InitContent reads the starting values from it and
		/// CheckData overwrites its fields in place.
		/// </summary>
		BaseParameter mBaseParam;

		public FEditParam(BaseParameter p)
		{
			InitializeComponent();
			mBaseParam = p;
			// Runs after InitializeComponent because it sets Text on labels created there; before
			// that call the label fields are still null.
			Localize();
		}

		public void Localize()
		{
				this.Text = LC.Localizer["Devices.EditParamTitle"];	
				LabelParamType.Text = LC.Localizer["Devices.LabelParamType"];
				LabelParamName.Text = LC.Localizer["Devices.LabelParamName"];
                LabelJM.Text = LC.Localizer["Devices.LabelJM"];
                LabelSubtype.Text = LC.Localizer["Devices.LabelParSubtype"];
		}

		public bool InitContent()
		{
            // Loads the unit list before the current unit is selected further down in this method.
            this.ComboJM1.RefreshCombo();

			// fil parameters subtype combo
			this.FillComboSubtypes();

			// init combo with current jm
			if (!mBaseParam.IdJM.IsNull)
				this.ComboJM1.SelectedID = mBaseParam.IdJM.Value;

			this.TextBoxParamName.Text = mBaseParam.ParamName;
    		// The type is shown only for reading: TBoxParamType is created disabled, and CheckData
    		// never reads it back.
    		this.TBoxParamType.Text = mBaseParam.ParamTypeName;

			// init combo with current subtype
			if (!mBaseParam.IdParamSubtype.IsNull)
			{
				// If the stored subtype id is not in the cache, the selection stays on the "no
				// subtype" entry chosen by FillComboSubtypes.
				for (int i = 0; i < this.ComboBoxSubtypes.Items.Count ; i++)
				{
					// The cast holds because FillComboSubtypes adds only ParamSubtypeObj items.
					// Example: a stored subtype 5 sitting at position 3 after sorting gives
					// SelectedIndex 3.
					if ( ((ParamSubtypeObj)ComboBoxSubtypes.Items[i]).Index == mBaseParam.IdParamSubtype.Value)
					{
						// On this branch Enabled is never changed, so a parameter that already has
						// a subtype keeps the combo at its designer default.
						this.ComboBoxSubtypes.SelectedIndex = i;
						break;
					}
				}
			}
			else		// none subtype defined
			{
				// Reached only when the parameter has no subtype; IdParamType must be non-null
				// here, or reading Value throws.
				int pTyp = mBaseParam.IdParamType.Value;

				// The subtype combo stays enabled only for these parameter type ids; for any other
				// type the parameter keeps no subtype.
				switch (pTyp)
				{
					case 6:
					case 7:
					case 9:
					case 10:
					case 13:
					case 14:
					case 15:
					case 23:
						this.ComboBoxSubtypes.Enabled = true;
						break;
					default:
						// Disabling only blocks the user; index 0 stays selected, so CheckData
						// saves a null subtype.
						this.ComboBoxSubtypes.Enabled = false;
						break;
				}

			}

			// Always true; a failure here surfaces as an exception, not as false.
			return true;
		}

		private void FillComboSubtypes()
		{
			// The `as` cast yields null when the cache is missing or is of another type, and the
			// check below handles both cases.
			ParamSubtypesCache cache = Torlafen.Kernel.AGS.CacheMgr.GetCache(DataTypes.CardFiles.P_PARAMSUBTYPES) as ParamSubtypesCache;

			// With no cache the combo stays empty, so CheckData later rejects the form because
			// nothing is selected.
			if (cache == null)
				return;

			foreach (ParamSubtypeObj pSubtypeObj in cache.Items)
				this.ComboBoxSubtypes.Items.Add(pSubtypeObj);

			this.ComboBoxSubtypes.Sorted = true;
			// Setting Sorted true sorts the loaded subtypes once; turning it off again lets the
			// "no subtype" entry be inserted at index 0 without being re-sorted into place.
			this.ComboBoxSubtypes.Sorted = false;

			// Index 0 is the "no subtype" marker, which CheckData turns back into SqlInt32.Null
			// when saving.
			ParamSubtypeObj nullSub = new ParamSubtypeObj();
			nullSub.Index = 0;
			nullSub.Name = LC.Localizer["Devices.EmptySubtype"];

			this.ComboBoxSubtypes.Items.Insert(0 ,nullSub);
			// Makes the empty entry the default, so a parameter with no subtype, or with one
			// absent from the cache, shows it.
			this.ComboBoxSubtypes.SelectedIndex = 0;
		}


		private void okCancelLogo1_ClickOk(object sender, EventArgs e)
		{
			// CheckData writes the edited values into mBaseParam first, and ModParam reads them
			// back from it; on a failed save the dialog stays open.
			if ( CheckData(mBaseParam) && BaseParameter.ModParam(mBaseParam.IdParameter, mBaseParam.IdJM, mBaseParam.IdParamSubtype, mBaseParam.ParamName) )
			{
				this.DialogResult = DialogResult.OK;
				Close();
			}
		}

		private bool CheckData(BaseParameter dat)
		{
			// Trim rejects whitespace-only input, so "   " has length 0 and is refused.
			if (TextBoxParamName.Text.Trim().Length <= 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["Messages.NullParamName"],
					LC.Localizer["Messages.Warning"],
					MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			// The name is written before the subtype check, so a false return below still leaves
			// the trimmed name in dat.
			dat.ParamName = this.TextBoxParamName.Text.Trim();

			// With a drop-down list, -1 happens only when FillComboSubtypes returned early and the
			// combo is empty.
			if (ComboBoxSubtypes.SelectedIndex == -1)
			{
				TorlafenMessageBox.Show(LC.Localizer["Messages.NullParamSubtype"],
					LC.Localizer["Messages.Warning"],
					MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}

			ParamSubtypeObj subtObj = (ParamSubtypeObj)this.ComboBoxSubtypes.SelectedItem;

			// Example: the empty entry (Index 0) saves as null; a subtype with Index 12 saves as
			// 12.
			if (subtObj.Index == 0)
				dat.IdParamSubtype = SqlInt32.Null;
			else
				dat.IdParamSubtype = subtObj.Index;

			// jada moze byc nullem
			int? idJM = ComboJM1.SelectedID;
			// A null SelectedID leaves the parameter's current unit unchanged, while 0 clears it.
			if (idJM != null)
			{
				// Example: 0 clears the unit to null; 4 stores unit 4.
				if ((int)idJM == 0)
					dat.IdJM = SqlInt32.Null;
				else
					dat.IdJM = (int)idJM;
			}			

			return true;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// This check matters here because InitializeComponent never assigns components, so
				// it stays null.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
//============================================================================
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.ComboJM1 = new Torlafen.CommonComp.ComboJM();
            this.ComboBoxSubtypes = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.TextBoxParamName = new System.Windows.Forms.TextBox();
            this.LabelJM = new System.Windows.Forms.Label();
            this.LabelParamName = new System.Windows.Forms.Label();
            this.LabelParamType = new System.Windows.Forms.Label();
            this.LabelSubtype = new System.Windows.Forms.Label();
            this.TBoxParamType = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 197);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(401, 48);
            this.okCancelLogo1.TabIndex = 1;
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            // 
            // ComboJM1
            // 
            this.ComboJM1.DisplayMember = "Text";
            this.ComboJM1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboJM1.DropDownHeight = 150;
            this.ComboJM1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboJM1.FormattingEnabled = true;
            this.ComboJM1.IntegralHeight = false;
            this.ComboJM1.ItemHeight = 14;
            this.ComboJM1.Location = new System.Drawing.Point(154, 111);
            this.ComboJM1.MaxDropDownItems = 25;
            this.ComboJM1.Name = "ComboJM1";
            this.ComboJM1.SelectedID = null;
            this.ComboJM1.SelectedUnit = BradeZaWebApi.Application.Shared.VehicleExpenses.MeasureUnits.Undefined;
            this.ComboJM1.Size = new System.Drawing.Size(194, 20);
            this.ComboJM1.Sorted = true;
            this.ComboJM1.TabIndex = 2;
            // 
            // ComboBoxSubtypes
            // 
            this.ComboBoxSubtypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ComboBoxSubtypes.DisplayMember = "Text";
            this.ComboBoxSubtypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboBoxSubtypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxSubtypes.FormattingEnabled = true;
            this.ComboBoxSubtypes.ItemHeight = 16;
            this.ComboBoxSubtypes.Location = new System.Drawing.Point(154, 142);
            this.ComboBoxSubtypes.MaxDropDownItems = 12;
            this.ComboBoxSubtypes.Name = "ComboBoxSubtypes";
            this.ComboBoxSubtypes.Size = new System.Drawing.Size(194, 22);
            this.ComboBoxSubtypes.TabIndex = 3;
            // 
            // TextBoxParamName
            // 
            this.TextBoxParamName.Location = new System.Drawing.Point(154, 80);
            this.TextBoxParamName.Name = "TextBoxParamName";
            this.TextBoxParamName.Size = new System.Drawing.Size(194, 20);
            this.TextBoxParamName.TabIndex = 1;
            // 
            // LabelJM
            // 
            this.LabelJM.Location = new System.Drawing.Point(18, 115);
            this.LabelJM.Name = "LabelJM";
            this.LabelJM.Size = new System.Drawing.Size(133, 13);
            this.LabelJM.TabIndex = 4;
            this.LabelJM.Text = "Jendnostka parametru";
            this.LabelJM.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelParamName
            // 
            this.LabelParamName.Location = new System.Drawing.Point(18, 84);
            this.LabelParamName.Name = "LabelParamName";
            this.LabelParamName.Size = new System.Drawing.Size(133, 13);
            this.LabelParamName.TabIndex = 3;
            this.LabelParamName.Text = "Nazwa własna parametru";
            this.LabelParamName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelParamType
            // 
            this.LabelParamType.Location = new System.Drawing.Point(18, 53);
            this.LabelParamType.Name = "LabelParamType";
            this.LabelParamType.Size = new System.Drawing.Size(133, 13);
            this.LabelParamType.TabIndex = 6;
            this.LabelParamType.Text = "Typ parametru";
            this.LabelParamType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelSubtype
            // 
            this.LabelSubtype.Location = new System.Drawing.Point(18, 147);
            this.LabelSubtype.Name = "LabelSubtype";
            this.LabelSubtype.Size = new System.Drawing.Size(133, 13);
            this.LabelSubtype.TabIndex = 8;
            this.LabelSubtype.Text = "Podtyp parametru";
            this.LabelSubtype.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxParamType
            // 
            this.TBoxParamType.Enabled = false;
            this.TBoxParamType.Location = new System.Drawing.Point(154, 49);
            this.TBoxParamType.Name = "TBoxParamType";
            this.TBoxParamType.Size = new System.Drawing.Size(194, 20);
            this.TBoxParamType.TabIndex = 0;
            // 
            // FEditParam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(401, 245);
            this.Controls.Add(this.LabelParamType);
            this.Controls.Add(this.TBoxParamType);
            this.Controls.Add(this.TextBoxParamName);
            this.Controls.Add(this.LabelSubtype);
            this.Controls.Add(this.LabelJM);
            this.Controls.Add(this.LabelParamName);
            this.Controls.Add(this.ComboBoxSubtypes);
            this.Controls.Add(this.ComboJM1);
            this.Controls.Add(this.okCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FEditParam";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FEditParam";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
