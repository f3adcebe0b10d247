/*
 * A dialog that collects a new device parameter (sensor, type, own name, unit and optional
 * subtype) and saves it under the given MOID. The constructor stores the device id, device type
 * and MOID, then localizes the labels. InitContent fills the sensor, type, subtype and unit
 * combos, and CheckData later reads their selections. On Save, CheckData validates the inputs and
 * copies them into a BaseParamSave, which is saved under mMOID. If a sensor was chosen, a
 * device-change message is posted, and the dialog closes with OK.
 */
using Torlafen.Kernel;
using Torlafen.DataTypes;

namespace Torlafen.Devices
{
    using System;
    using System.Drawing;
    using System.Data.SqlTypes;
    using System.Windows.Forms;
    using Torlafen.DBTools;
    using Torlafen.LangTools;
    using Shared.Communication3;
    using Torlafen.Plugins;
    using Torlafen.BaseForms;
    using FentaTo;
	public class FAddParam : CFBaseForm, ILocalizable, IFormInitialize
	{
		/// <summary>
		/// Sent with the device-change message after a successful save.
		/// </summary>
		private DeviceType mActDevType;
		#region mDevID
		/// <summary>
		/// Stays -1 until the constructor sets it; it selects which sensors are loaded and goes
		/// into the change packet.
		/// </summary>
		private int _mDevID = -1;
		private int mDevID
		{
			get { return _mDevID; }
			set { _mDevID = value; }
		}
		
		#endregion
		#region mMOID
		/// <summary>
		/// Stays -1 until the constructor sets it; passed to BaseParamSave.Save as the owner of the
		/// new parameter.
		/// </summary>
		private int _mMOID = -1;
		private int mMOID
		{
			get { return _mMOID; }
			set { _mMOID = value; }
		}
		
		#endregion
		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#endregion
		#region IContainer components

		private System.ComponentModel.IContainer components;
		#endregion
		#region LabelSensor

		private Label LabelSensor;
		#endregion
		#region ComboParamType

		private DevComponents.DotNetBar.Controls.ComboBoxEx ComboParamType;
		#endregion
		#region LabelParamType

		private Label LabelParamType;
		#endregion
		#region panel2

		private Panel panel2;
		#endregion
		#region TextBoxParamName

		private TextBox TextBoxParamName;
		#endregion
		#region LabelJM

		private Label LabelJM;
		#endregion
		#region LabelParamName

		private Label LabelParamName;
		#endregion
		#region saveCancelLogo1

		private Torlafen.CommonComp.SaveCancelLogo saveCancelLogo1;
		#endregion
        #region SensorsCombo

		private DevSensorsCombo SensorsCombo;
		#endregion
		#region ComboJM1

		private Torlafen.CommonComp.ComboJM ComboJM1;
		#endregion
        #region LabelSubtype

        private Label LabelSubtype;
        #endregion
        #region ComboBoxSubtypes

        private DevComponents.DotNetBar.Controls.ComboBoxEx ComboBoxSubtypes;
        #endregion
        #region -- P U B L I C S ------------------------------------------------------------

        /// <summary>
        /// InitializeComponent must run before Localize, because Localize writes to labels that it
        /// creates.
        /// </summary>
        public FAddParam(int devID, Torlafen.DataTypes.DeviceType type, int moID)
			: base()
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
            mDevID = devID;
            mMOID = moID;
			//Add any initialization after the InitializeComponent() call
			mActDevType = type;
			Localize();
		}
        #region Localize
        public void Localize()
		{
			Text = LC.Localizer["Devices.AddParamTitle"];
			LabelSensor.Text = LC.Localizer["Devices.LabelSensor"];
			LabelParamType.Text = LC.Localizer["Devices.LabelParamType"];
			LabelParamName.Text = LC.Localizer["Devices.LabelParamName"];
			LabelJM.Text = LC.Localizer["Devices.LabelJM"];
            LabelSubtype.Text = LC.Localizer["Devices.LabelParSubtype"];
		}
		#endregion
		#region InitContent
        public bool InitContent()
        {
            // Loads only the sensors belonging to mDevID.
            SensorsCombo.RefreshSensors(mDevID);

            // zaladuj combo zawierajace typy parametrów
            FillComboParamTypes();

            FillComboSubtypes();

            // Combo Jendnost Miary
            ComboJM1.RefreshCombo();
            return true;
        }
        private void FillComboParamTypes()
        {
            ParamTypItem tItem;
            // Adds one item per dictionary key; the combo has Sorted set, so the items appear
            // ordered by their display text.
            foreach (ParamTypes item in MOParamTypes.Dict.Keys)
            {
                tItem = new ParamTypItem(item, MOParamTypes.Dict[item]);
                this.ComboParamType.Items.Add(tItem);
            }
        }
        private void FillComboSubtypes()
        {
            // If the cache is missing or has another type, the method returns with an empty combo
            // and no selection, so CheckData later stops with the subtype warning.
            ParamSubtypesCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.ParamSubtypes) as ParamSubtypesCache;
            if (cache == null) return;

            foreach (ParamSubtypeObj item in cache.Items)
            {
                ComboBoxSubtypes.Items.Add(item);
            }
            // Setting Sorted true and then false sorts the loaded items once and switches sorting
            // off, so the empty entry inserted next stays at index 0.
            ComboBoxSubtypes.Sorted = true;
            ComboBoxSubtypes.Sorted = false;
            // Index 0 marks "no subtype"; CheckData turns it into SqlInt32.Null.
            ParamSubtypeObj nullitem = new ParamSubtypeObj();
            nullitem.Index = 0;
            nullitem.Name = LC.Localizer["Devices.EmptySubtype"];
            ComboBoxSubtypes.Items.Insert(0, nullitem);

            // Preselects the empty entry, so the subtype is optional by default.
            ComboBoxSubtypes.SelectedIndex = 0;

        }
        #endregion
        #region CheckData
        /// <summary>
        /// Checks the name, then the type, then the subtype. The first failure shows a message and
        /// returns false, and fields copied before it stay set in dat.
        /// </summary>
        bool CheckData(ref BaseParamSave dat)
        {
            // A name of only spaces, for example "   ", trims to length 0 and is rejected.
            if (TextBoxParamName.Text.Trim().Length <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullParamName"],
                                     LC.Localizer["Messages.Error"],
                                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            dat.ParamName = TextBoxParamName.Text.Trim();
            ParamTypItem ptyp = ComboParamType.SelectedItem as ParamTypItem;
            if (ptyp == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullParamType"],
                                     LC.Localizer["Messages.Error"],
                                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            dat.IdParamType = (int)ptyp.ParTyp;

            if (ComboBoxSubtypes.SelectedIndex == -1)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullParamSubtype"],
                                     LC.Localizer["Messages.Warning"],
                                        MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            ParamSubtypeObj o = (ParamSubtypeObj)ComboBoxSubtypes.SelectedItem;
            // For example, the preselected empty entry has Index 0 and stores a null subtype,
            // while an entry with Index 5 stores 5.
            if (o.Index == 0)
                dat.IdParamSubtype = SqlInt32.Null;
            else
                dat.IdParamSubtype = o.Index;

            // With no unit selected, IdJM is left as BaseParamSave had it.
            int? jm = ComboJM1.SelectedID;
            if (jm != null)
                dat.IdJM = (int)jm;

            // The sensor is not checked here; a null id only skips the change message after
            // saving.
            dat.IdSensor = SensorsCombo.SelectedSensorID;

            return true;
        }
        #endregion
        #region saveCancelLogo1_ClickSave
        private void saveCancelLogo1_ClickSave(object sender, System.EventArgs e)
        {
            BaseParamSave AddedParam = new BaseParamSave();

            // On a validation failure the dialog stays open so the user can correct the input.
            if (CheckData(ref AddedParam) == false) return;

            // A result equal to SqlStmt.NullInt counts as a failed save; the form then stays open
            // and shows no message from this method.
            if (AddedParam.Save(mMOID) != SqlStmt.NullInt)
            {
                // The device-change message is posted only when the parameter is bound to a
                // sensor.
                if (!AddedParam.IdSensor.IsNull)
                    AGS.CliConn.PostMsg(new MSG_DeviceChangePacket(mDevID, mActDevType), typeof(MSG_DeviceChangeReply));
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }
        #endregion
		#region OnHelpClick

		/// <summary>
		/// Opens the help topic keyed "FAddParam".
		/// </summary>
		private void OnHelpClick(System.Object sender, System.EventArgs e)
		{
			AGS.ShowHelp(this, "FAddParam");
		}
		#endregion
		#endregion
		#region InitializeComponent
        #region Initialize Component

		/// <summary>
		/// Besides the layout, this wires the save and help events of saveCancelLogo1 to this
		/// form's handlers.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            LabelSensor = new System.Windows.Forms.Label();
			ComboParamType = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			LabelParamType = new System.Windows.Forms.Label();
			panel2 = new System.Windows.Forms.Panel();
			ComboJM1 = new Torlafen.CommonComp.ComboJM();
            SensorsCombo = new DevSensorsCombo();
			TextBoxParamName = new System.Windows.Forms.TextBox();
			LabelJM = new System.Windows.Forms.Label();
			LabelParamName = new System.Windows.Forms.Label();
			saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
            LabelSubtype = new System.Windows.Forms.Label();
            ComboBoxSubtypes = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			panel2.SuspendLayout();
			this.SuspendLayout();
			//
			//LabelSensor
			//
			LabelSensor.AutoSize = true;
			LabelSensor.Location = new System.Drawing.Point(32, 50);
			LabelSensor.Name = "LabelSensor";
			LabelSensor.Size = new System.Drawing.Size(41, 13);
			LabelSensor.TabIndex = 1;
			LabelSensor.Text = "Czujnik";
            //
            //ComboParamType
            //
			ComboParamType.DisplayMember = "Text";
			ComboParamType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			ComboParamType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			ComboParamType.FormattingEnabled = true;
			ComboParamType.ItemHeight = 14;
			ComboParamType.Location = new System.Drawing.Point(124, 80);
			ComboParamType.Name = "ComboParamType";
			ComboParamType.Size = new System.Drawing.Size(232, 20);
			ComboParamType.Sorted = true;
			ComboParamType.TabIndex = 1;
            //
            //LabelParamType
            //
			LabelParamType.AutoSize = true;
			LabelParamType.Location = new System.Drawing.Point(31, 85);
			LabelParamType.Name = "LabelParamType";
			LabelParamType.Size = new System.Drawing.Size(75, 13);
			LabelParamType.TabIndex = 1;
			LabelParamType.Text = "Typ parametru";
            //
            //panel2
            //
            panel2.Controls.Add(LabelSubtype);
            panel2.Controls.Add(ComboBoxSubtypes);
			panel2.Controls.Add(ComboJM1);
			panel2.Controls.Add(SensorsCombo);
			panel2.Controls.Add(TextBoxParamName);
			panel2.Controls.Add(ComboParamType);
			panel2.Controls.Add(LabelSensor);
			panel2.Controls.Add(LabelJM);
			panel2.Controls.Add(LabelParamName);
			panel2.Controls.Add(LabelParamType);
			panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			panel2.Location = new System.Drawing.Point(0, 0);
			panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(388, 240);
			panel2.TabIndex = 3;
            //
            //ComboJM1
            //
            ComboJM1.DisplayMember = "Text";
			ComboJM1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			ComboJM1.DropDownHeight = 150;
			ComboJM1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			ComboJM1.FormattingEnabled = true;
			ComboJM1.IntegralHeight = false;
			ComboJM1.ItemHeight = 14;
			ComboJM1.Location = new System.Drawing.Point(162, 145);
			ComboJM1.MaxDropDownItems = 25;
			ComboJM1.Name = "ComboJM1";
			ComboJM1.SelectedID = null;
			ComboJM1.SelectedUnit = BradeZaWebApi.Application.Shared.VehicleExpenses.MeasureUnits.Aperture;
			ComboJM1.Size = new System.Drawing.Size(194, 20);
			ComboJM1.Sorted = true;
			ComboJM1.TabIndex = 3;
            //
            //SensorsCombo
            //
			SensorsCombo.BackColor = System.Drawing.SystemColors.Window;
			SensorsCombo.BackgroundStyle.Class = "TextBoxBorder";
			SensorsCombo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			SensorsCombo.ButtonDropDown.Visible = true;
            SensorsCombo.GridLinesColor = System.Drawing.Color.Silver;
			SensorsCombo.LicenseKey = "YOUR-LICENSE-KEY";
			SensorsCombo.Location = new System.Drawing.Point(79, 46);
			SensorsCombo.Name = "SensorsCombo";
			SensorsCombo.Size = new System.Drawing.Size(277, 23);
			SensorsCombo.TabIndex = 0;
            //
            //TextBoxParamName
            //
            TextBoxParamName.Location = new System.Drawing.Point(162, 111);
			TextBoxParamName.Name = "TextBoxParamName";
			TextBoxParamName.Size = new System.Drawing.Size(194, 20);
			TextBoxParamName.TabIndex = 2;
            //
            //LabelJM
            //
			LabelJM.AutoSize = true;
			LabelJM.Location = new System.Drawing.Point(44, 149);
			LabelJM.Name = "LabelJM";
			LabelJM.Size = new System.Drawing.Size(112, 13);
			LabelJM.TabIndex = 1;
			LabelJM.Text = "Jendnostka parametru";
            //
            //LabelParamName
            //
			LabelParamName.AutoSize = true;
			LabelParamName.Location = new System.Drawing.Point(31, 115);
			LabelParamName.Name = "LabelParamName";
			LabelParamName.Size = new System.Drawing.Size(128, 13);
			LabelParamName.TabIndex = 1;
			LabelParamName.Text = "Nazwa własna parametru";
            //
            //saveCancelLogo1
            //
			saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
			saveCancelLogo1.Location = new System.Drawing.Point(0, 240);
			saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
			saveCancelLogo1.Name = "saveCancelLogo1";
			saveCancelLogo1.Size = new System.Drawing.Size(388, 48);
			saveCancelLogo1.TabIndex = 5;
			saveCancelLogo1.ClickSave += saveCancelLogo1_ClickSave;
			saveCancelLogo1.ClickHelp += OnHelpClick;
            //
            //LabelSubtype
            //
            LabelSubtype.Location = new System.Drawing.Point(26, 182);
            LabelSubtype.Name = "LabelSubtype";
            LabelSubtype.Size = new System.Drawing.Size(133, 13);
            LabelSubtype.TabIndex = 10;
            LabelSubtype.Text = "Podtyp parametru";
            LabelSubtype.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            //ComboBoxSubtypes
            //
            ComboBoxSubtypes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ;
            ComboBoxSubtypes.DisplayMember = "Text";
            ComboBoxSubtypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            ComboBoxSubtypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ComboBoxSubtypes.FormattingEnabled = true;
            ComboBoxSubtypes.ItemHeight = 16;
            ComboBoxSubtypes.Location = new System.Drawing.Point(162, 177);
            ComboBoxSubtypes.MaxDropDownItems = 12;
            ComboBoxSubtypes.Name = "ComboBoxSubtypes";
            ComboBoxSubtypes.Size = new System.Drawing.Size(194, 22);
            ComboBoxSubtypes.TabIndex = 4;
            //
			//FAddParam
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(388, 288);
			Controls.Add(panel2);
			Controls.Add(saveCancelLogo1);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FAddParam";
			ShowIcon = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "FAddParam";
			panel2.ResumeLayout(false);
			panel2.PerformLayout();
			ResumeLayout(false);
		}
		#endregion
		#endregion
	}
}
