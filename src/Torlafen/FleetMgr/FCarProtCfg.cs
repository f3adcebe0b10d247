/*
 * A dialog for editing a vehicle handover protocol setup that is held in one ProtocolCfg instance.
 * InitContent loads the stored setup, fills the owner type combo with four fixed entries and
 * refreshes the unit tree, then copies each setup value into a control. The OK handler copies the
 * control values back into the same object and calls SaveCfg, which no other method here calls.
 * The selected owner type decides whether the unit tree combo is enabled. The constructor builds
 * and localizes the controls but reads no setup, so InitContent must run before the dialog shows
 * stored values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.FleetMgr {
	public class FCarProtCfg : Form, IFormPlugin, ILocalizable, IFormInitialize {
		#region Constructors and destructors
		//=========================
		public FCarProtCfg() {
			InitializeComponent();
			// Runs after InitializeComponent because it writes the Text of controls created there;
			// those fields are null until then.
			Localize();
		} // constructor

		#endregion

		#region IFormPlugin Members
		//=========================
		public FormInfo Info { get { return mFormInfo; } set { mFormInfo = value; } }
		public System.Drawing.Icon FormIcon { get { return Icon; } }
		/// <summary>
		/// The form supplies no images, so callers get null here.
		/// </summary>
		public Dictionary<EFormImage, System.Drawing.Image> FormImages { get { return null; } }
		#endregion

		#region ILocalizable Members
		//=========================
		public void Localize() {
			// With no localizer the designer texts stay. Some controls, such as ChBEvidenceNr,
			// ChBFuelLevel, MpkCheckBox, CHBCarSchema and bevelLine1, are never relabelled here
			// and keep their designer text.
			if (LC.Localizer != null) {
				Text = LC.Localizer["FleetMgr.FCarProtCfg"];
				ChBCarNr.Text = LC.Localizer["FleetMgr.ColVehicleRegNumTitle"];
				ChBMark.Text = LC.Localizer["CardFiles.CatModel"];
				ChBModel.Text = LC.Localizer["CardFiles.LabelModel"];
				ChBVin.Text = LC.Localizer["CardFiles.LabelVin"];
				ChBEngineNr.Text = LC.Localizer["CardFiles.LabelEngineNr"];
				ChBGuaranteeCard.Text = LC.Localizer["FleetMgr.GuarCard"];
				ChBDestiny.Text = LC.Localizer["FleetMgr.Destiny"];
				ChBFuelCard.Text = LC.Localizer["FleetMgr.FuelCard"];
				ChBCounter.Text = LC.Localizer["FleetMgr.Counter"];
				ChBEquipment.Text = LC.Localizer["FleetMgr.FpdLabelEquipment"];
				BLineVehicle.Text = LC.Localizer["FleetMgr.MaineParams"];
				BLineOtherInfoOut.Text = LC.Localizer["FleetMgr.GiveVehOtherInfo"];
				BLineOtherInfoIn.Text = LC.Localizer["FleetMgr.TakeVehOtherInfo"];
				BLineReceivers.Text = LC.Localizer["FleetMgr.Persons"];
				BLineOtherCfg.Text = LC.Localizer["FleetMgr.Other"];
				LabelFormSymbol.Text = LC.Localizer["FleetMgr.FormSymbol"];
				LabelOwnerType.Text = LC.Localizer["FleetMgr.ChooseMeasureUnit"];
				ChBAutoNr.Text = LC.Localizer["FleetMgr.AutoNumber"];
				LabelCity.Text = LC.Localizer["FleetMgr.FpdLabelPlace"];
			}
		} // Localize()
		#endregion

		#region IFormInitialize Members
		//================================
		public bool InitContent() {
			// Order matters: Initialize loads the setup and adds the combo items that FillMembers
			// searches. If FillMembers ran first, the owner type loop would find an empty combo.
			Initialize();
			FillMembers();
			// Always returns true.
			return true;
		} // InitContent()
		#endregion

		#region My methods
		//===============
		private void FillMembers() {
			ChBCarNr.Checked = mProtocolCfg.CarNr;
			ChBMark.Checked = mProtocolCfg.Mark;
			ChBModel.Checked = mProtocolCfg.Model;
			ChBVin.Checked = mProtocolCfg.Vin;
			ChBEngineNr.Checked = mProtocolCfg.EngineNr;
			ChBGuaranteeCard.Checked = mProtocolCfg.GuaranteeCard;
			ChBFuelCard.Checked = mProtocolCfg.FuelCard;
			ChBCounter.Checked = mProtocolCfg.Counter;
			ChBDestiny.Checked = mProtocolCfg.Destiny;
			ChBEquipment.Checked = mProtocolCfg.Equipment;
			ChBEvidenceNr.Checked = mProtocolCfg.NrEvidence;
			ChBEngCapacity.Checked = mProtocolCfg.EngineCapacity;
			ChBInsuranceNr.Checked = mProtocolCfg.InsuranceNr;
			ChBFuelLevel.Checked = mProtocolCfg.FuelLevel;
			MpkCheckBox.Checked = mProtocolCfg.Mpk;
			
			// Searches for the item whose Type equals the stored owner type. For a stored
			// FormVehicle it selects index 2. If nothing matches, index 0 from Initialize stays.
			// Each change of SelectedIndex raises OnSelectedOwnerTypeChange, which sets whether
			// the tree combo is enabled.
			for (Int32 i = 0; i < CBoxOwnerType.Items.Count; ++i) {
				if (((OwnerTypeInfo)CBoxOwnerType.Items[i]).Type == mProtocolCfg.OwnerType) {
					CBoxOwnerType.SelectedIndex = i;
					break;
				}
			}
			// The unit id is restored even when the chosen owner type leaves the tree disabled.
			CBoxTreeUnits.SelectedUnitId = mProtocolCfg.IdOwner;

			TBoxOtherOut.Lines = mProtocolCfg.OtherListOut.ToArray();
			TBoxOtherIn.Lines = mProtocolCfg.OtherListIn.ToArray();
			TBoxReceivers.Lines = mProtocolCfg.ReceiversList.ToArray();

			// When the stored receivers list is empty, three default receiver lines are shown
			// instead. They reach the setup only if OK is pressed.
			if (TBoxReceivers.Lines.Length == 0) {
				TBoxReceivers.Lines = new String[] { "Przyjmujący / Zdający",
													 "Zarządzający mieniem",
													 "Dział Finansowo-Księgowy" };
			}
			TBCity.Text = mProtocolCfg.City;
			TBFormSymbol.Text = mProtocolCfg.FormNumber;
			ChBAutoNr.Checked = mProtocolCfg.AutoNumber;

			TBoxWorkerStatement.Text = mProtocolCfg.WorkerStatement;
			CHBCarSchema.Checked = mProtocolCfg.ShowCarSchema;
		} // FillMembers()
		//================================================================
		private void Initialize() {
			// Reads the stored values into mProtocolCfg before any control reads them.
			mProtocolCfg.LoadCfg();
			CBoxOwnerType.Items.Clear();
			// The add order fixes the item indices 0 to 3 that FillMembers maps stored types onto.
			// These display texts are not localized.
			CBoxOwnerType.Items.Add(new OwnerTypeInfo(ProtocolCfg.OwnerTypes.FromSupervisor, "Dla nadzorującego"));
			CBoxOwnerType.Items.Add(new OwnerTypeInfo(ProtocolCfg.OwnerTypes.FromWorker, "Dla pracownika"));
			CBoxOwnerType.Items.Add(new OwnerTypeInfo(ProtocolCfg.OwnerTypes.FormVehicle, "Dla pojazdu"));
			CBoxOwnerType.Items.Add(new OwnerTypeInfo(ProtocolCfg.OwnerTypes.Other, "Inna"));
			// Selecting a default makes sure an item is selected even if the stored type matches
			// none.
			CBoxOwnerType.SelectedIndex = 0;
			CBoxTreeUnits.RefreshTree();
		} // Initialize()
		#endregion

		#region Buttons events
		//====================
		private void ChBAutoNr_CheckedChanged(Object sender, EventArgs e) {
		} // ChBAutoNr_CheckedChanged()
		//==========================================================
		private void okCancelLogo1_ClickOk(Object sender, EventArgs e) {
			mProtocolCfg.CarNr = ChBCarNr.Checked;
			mProtocolCfg.Mark = ChBMark.Checked;
			mProtocolCfg.Model = ChBModel.Checked;
			mProtocolCfg.Vin = ChBVin.Checked;
			mProtocolCfg.EngineNr = ChBEngineNr.Checked;
			mProtocolCfg.GuaranteeCard = ChBGuaranteeCard.Checked;
			mProtocolCfg.FuelCard = ChBFuelCard.Checked;
			mProtocolCfg.Counter = ChBCounter.Checked;
			mProtocolCfg.Destiny = ChBDestiny.Checked;
			mProtocolCfg.Equipment = ChBEquipment.Checked;
			mProtocolCfg.NrEvidence = ChBEvidenceNr.Checked;
			mProtocolCfg.EngineCapacity = ChBEngCapacity.Checked;
			mProtocolCfg.InsuranceNr = ChBInsuranceNr.Checked;
			mProtocolCfg.FuelLevel = ChBFuelLevel.Checked;
			mProtocolCfg.Mpk = MpkCheckBox.Checked;

			// Owner type and unit id are written only when an item is selected. That selection is
			// missing only if InitContent never filled the combo. The unit id is saved even while
			// the tree combo is disabled.
			if (CBoxOwnerType.SelectedIndex != -1) {
				OwnerTypeInfo owInfo = (OwnerTypeInfo) CBoxOwnerType.SelectedItem;
				mProtocolCfg.OwnerType = owInfo.Type;
				mProtocolCfg.IdOwner = CBoxTreeUnits.SelectedUnitId;
			}
			// Each list is cleared and refilled in place, so the config keeps the same list
			// objects. Blank text box lines become empty entries.
			mProtocolCfg.OtherListOut.Clear();
			mProtocolCfg.OtherListOut.AddRange(TBoxOtherOut.Lines);
			mProtocolCfg.OtherListIn.Clear();
			mProtocolCfg.OtherListIn.AddRange(TBoxOtherIn.Lines);
			mProtocolCfg.ReceiversList.Clear();
			mProtocolCfg.ReceiversList.AddRange(TBoxReceivers.Lines);
			mProtocolCfg.City = TBCity.Text;
			mProtocolCfg.FormNumber = TBFormSymbol.Text;
			mProtocolCfg.AutoNumber = ChBAutoNr.Checked;

			mProtocolCfg.WorkerStatement = TBoxWorkerStatement.Text;
			mProtocolCfg.ShowCarSchema = CHBCarSchema.Checked;

			// The database name is trimmed and lowercased before the check. For example, "
			// Diagnosis_Main" becomes "diagnosis_main", which matches, so the fixed ten-item
			// damage list replaces any earlier one. Any other name leaves the damage list empty.
			var isDiagnosis = AGS.CurrentDBName.ToLower().Trim().Contains("diagnosis");
			if (isDiagnosis) {
				mProtocolCfg.DamageList = new List<string>() {
					"Uszkodzenia/otarcia elementów karoserii (wymienić jakie i na jakim elemencie",
					"Pęknięcia/obicia szyb/lusterek",
					"Braki widoczne na zewnątrz pojazdu",
					"Uszkodzenia wewnątrz pojazdu (tapicerki, deski rozdzielczej)",
					"Braki widoczne wewnątrz pojazdu",
					"Szkody zgłoszone nienaprawione",
					"Uwagi dotyczące stanu technicznego",
					"Czystość na zewnątrz pojazdu",
					"Czystość wewnątrz pojazdu",
					"Inne uwagi",
				};
			} else {
				mProtocolCfg.DamageList.Clear();
			}
			// Runs last, so every field copied above is included in the save.
			mProtocolCfg.SaveCfg();
		} // okCancelLogo1_ClickOk()
		//=================================================================
		private void OnSelectedOwnerTypeChange(Object sender, EventArgs e) {
			// The event can fire with no selection, for example after the items are cleared in
			// Initialize. Returning early avoids casting a null SelectedItem.
			if (CBoxOwnerType.SelectedIndex == -1) {
				return;
			}
			OwnerTypeInfo owInfo = (OwnerTypeInfo) CBoxOwnerType.SelectedItem;
			// The unit picker is usable only for Other. Choosing FromWorker, for example, disables
			// it while keeping its current id.
			CBoxTreeUnits.Enabled = owInfo.Type == ProtocolCfg.OwnerTypes.Other;
		} // OnSelectedOwnerTypeChange()
		#endregion

		#region Clean up
		/// <summary>
		/// components owns CBoxTreeUnits, which was built with this container, so disposing it
		/// releases that control together with the form.
		/// </summary>
		protected override void Dispose(Boolean disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		} // Dispose()
		#endregion
		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout. It wires only three handlers: ClickOk on okCancelLogo1, ChBAutoNr
		/// CheckedChanged and CBoxOwnerType SelectedIndexChanged.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.MpkCheckBox = new System.Windows.Forms.CheckBox();
			this.BLineVehicle = new Torlafen.Kernel.BevelLine();
			this.ChBCarNr = new System.Windows.Forms.CheckBox();
			this.ChBMark = new System.Windows.Forms.CheckBox();
			this.ChBModel = new System.Windows.Forms.CheckBox();
			this.ChBVin = new System.Windows.Forms.CheckBox();
			this.ChBEngineNr = new System.Windows.Forms.CheckBox();
			this.ChBGuaranteeCard = new System.Windows.Forms.CheckBox();
			this.ChBDestiny = new System.Windows.Forms.CheckBox();
			this.ChBFuelCard = new System.Windows.Forms.CheckBox();
			this.ChBCounter = new System.Windows.Forms.CheckBox();
			this.ChBEquipment = new System.Windows.Forms.CheckBox();
			this.BLineOtherInfoOut = new Torlafen.Kernel.BevelLine();
			this.TBoxOtherOut = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
			this.TBoxReceivers = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.BLineReceivers = new Torlafen.Kernel.BevelLine();
			this.BLineOtherCfg = new Torlafen.Kernel.BevelLine();
			this.TBCity = new System.Windows.Forms.TextBox();
			this.LabelCity = new System.Windows.Forms.Label();
			this.TBFormSymbol = new System.Windows.Forms.TextBox();
			this.LabelFormSymbol = new System.Windows.Forms.Label();
			this.ChBAutoNr = new System.Windows.Forms.CheckBox();
			this.BLineOtherInfoIn = new Torlafen.Kernel.BevelLine();
			this.TBoxOtherIn = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.CBoxOwnerType = new System.Windows.Forms.ComboBox();
			this.LabelOwnerType = new System.Windows.Forms.Label();
			this.CBoxTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
			this.CHBCarSchema = new System.Windows.Forms.CheckBox();
			this.TBoxWorkerStatement = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.bevelLine1 = new Torlafen.Kernel.BevelLine();
			this.ChBEvidenceNr = new System.Windows.Forms.CheckBox();
			this.ChBEngCapacity = new System.Windows.Forms.CheckBox();
			this.ChBInsuranceNr = new System.Windows.Forms.CheckBox();
			this.ChBFuelLevel = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// BLineVehicle
			// 
			this.BLineVehicle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.BLineVehicle.Angle = 90;
			this.BLineVehicle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLineVehicle.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLineVehicle.Location = new System.Drawing.Point(1, 3);
			this.BLineVehicle.Name = "BLineVehicle";
			this.BLineVehicle.Size = new System.Drawing.Size(588, 18);
			this.BLineVehicle.TabIndex = 172;
			this.BLineVehicle.Text = "Parametry podstawowe pojazdu";
			// 
			// ChBCarNr
			// 
			this.ChBCarNr.AutoSize = true;
			this.ChBCarNr.Location = new System.Drawing.Point(36, 36);
			this.ChBCarNr.Name = "ChBCarNr";
			this.ChBCarNr.Size = new System.Drawing.Size(98, 17);
			this.ChBCarNr.TabIndex = 0;
			this.ChBCarNr.Text = "Nr rejestracyjny";
			this.ChBCarNr.UseVisualStyleBackColor = true;
			// 
			// ChBMark
			// 
			this.ChBMark.AutoSize = true;
			this.ChBMark.Location = new System.Drawing.Point(36, 53);
			this.ChBMark.Name = "ChBMark";
			this.ChBMark.Size = new System.Drawing.Size(56, 17);
			this.ChBMark.TabIndex = 1;
			this.ChBMark.Text = "Marka";
			this.ChBMark.UseVisualStyleBackColor = true;
			// 
			// ChBModel
			// 
			this.ChBModel.AutoSize = true;
			this.ChBModel.Location = new System.Drawing.Point(36, 70);
			this.ChBModel.Name = "ChBModel";
			this.ChBModel.Size = new System.Drawing.Size(55, 17);
			this.ChBModel.TabIndex = 2;
			this.ChBModel.Text = "Model";
			this.ChBModel.UseVisualStyleBackColor = true;
			// 
			// ChBVin
			// 
			this.ChBVin.AutoSize = true;
			this.ChBVin.Location = new System.Drawing.Point(36, 87);
			this.ChBVin.Name = "ChBVin";
			this.ChBVin.Size = new System.Drawing.Size(112, 17);
			this.ChBVin.TabIndex = 3;
			this.ChBVin.Text = "Nr nadwozia (VIN)";
			this.ChBVin.UseVisualStyleBackColor = true;
			// 
			// ChBEngineNr
			// 
			this.ChBEngineNr.AutoSize = true;
			this.ChBEngineNr.Location = new System.Drawing.Point(36, 103);
			this.ChBEngineNr.Name = "ChBEngineNr";
			this.ChBEngineNr.Size = new System.Drawing.Size(69, 17);
			this.ChBEngineNr.TabIndex = 4;
			this.ChBEngineNr.Text = "Nr silnika";
			this.ChBEngineNr.UseVisualStyleBackColor = true;
			// 
			// ChBGuaranteeCard
			// 
			this.ChBGuaranteeCard.AutoSize = true;
			this.ChBGuaranteeCard.Location = new System.Drawing.Point(209, 36);
			this.ChBGuaranteeCard.Name = "ChBGuaranteeCard";
			this.ChBGuaranteeCard.Size = new System.Drawing.Size(128, 17);
			this.ChBGuaranteeCard.TabIndex = 5;
			this.ChBGuaranteeCard.Text = "Nr karty gwarancyjnej";
			this.ChBGuaranteeCard.UseVisualStyleBackColor = true;
			// 
			// ChBDestiny
			// 
			this.ChBDestiny.AutoSize = true;
			this.ChBDestiny.Location = new System.Drawing.Point(209, 53);
			this.ChBDestiny.Name = "ChBDestiny";
			this.ChBDestiny.Size = new System.Drawing.Size(95, 17);
			this.ChBDestiny.TabIndex = 6;
			this.ChBDestiny.Text = "Przeznaczenie";
			this.ChBDestiny.UseVisualStyleBackColor = true;
			// 
			// ChBFuelCard
			// 
			this.ChBFuelCard.AutoSize = true;
			this.ChBFuelCard.Location = new System.Drawing.Point(209, 70);
			this.ChBFuelCard.Name = "ChBFuelCard";
			this.ChBFuelCard.Size = new System.Drawing.Size(112, 17);
			this.ChBFuelCard.TabIndex = 7;
			this.ChBFuelCard.Text = "Nr karty paliwowej";
			this.ChBFuelCard.UseVisualStyleBackColor = true;
			// 
			// ChBCounter
			// 
			this.ChBCounter.AutoSize = true;
			this.ChBCounter.Location = new System.Drawing.Point(209, 87);
			this.ChBCounter.Name = "ChBCounter";
			this.ChBCounter.Size = new System.Drawing.Size(86, 17);
			this.ChBCounter.TabIndex = 8;
			this.ChBCounter.Text = "Stan licznika";
			this.ChBCounter.UseVisualStyleBackColor = true;
			// 
			// ChBEquipment
			// 
			this.ChBEquipment.AutoSize = true;
			this.ChBEquipment.Location = new System.Drawing.Point(209, 103);
			this.ChBEquipment.Name = "ChBEquipment";
			this.ChBEquipment.Size = new System.Drawing.Size(90, 17);
			this.ChBEquipment.TabIndex = 9;
			this.ChBEquipment.Text = "Wyposażenie";
			this.ChBEquipment.UseVisualStyleBackColor = true;
			// 
			// BLineOtherInfoOut
			// 
			this.BLineOtherInfoOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.BLineOtherInfoOut.Angle = 90;
			this.BLineOtherInfoOut.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLineOtherInfoOut.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLineOtherInfoOut.Location = new System.Drawing.Point(1, 133);
			this.BLineOtherInfoOut.Name = "BLineOtherInfoOut";
			this.BLineOtherInfoOut.Size = new System.Drawing.Size(588, 18);
			this.BLineOtherInfoOut.TabIndex = 172;
			this.BLineOtherInfoOut.Text = "Dodatkowe informacje przy wydawaniu pojazdu";
			// 
			// TBoxOtherOut
			// 
			this.TBoxOtherOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			// 
			// 
			// 
			this.TBoxOtherOut.Border.Class = "TextBoxBorder";
			this.TBoxOtherOut.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.TBoxOtherOut.Location = new System.Drawing.Point(12, 157);
			this.TBoxOtherOut.Multiline = true;
			this.TBoxOtherOut.Name = "TBoxOtherOut";
			this.TBoxOtherOut.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.TBoxOtherOut.Size = new System.Drawing.Size(566, 54);
			this.TBoxOtherOut.TabIndex = 10;
			// 
			// okCancelLogo1
			// 
			this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.okCancelLogo1.Location = new System.Drawing.Point(0, 556);
			this.okCancelLogo1.LogoVisible = true;
			this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
			this.okCancelLogo1.Name = "okCancelLogo1";
			this.okCancelLogo1.Size = new System.Drawing.Size(590, 48);
			this.okCancelLogo1.TabIndex = 16;
			this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
			// 
			// TBoxReceivers
			// 
			this.TBoxReceivers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			// 
			// 
			// 
			this.TBoxReceivers.Border.Class = "TextBoxBorder";
			this.TBoxReceivers.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.TBoxReceivers.Location = new System.Drawing.Point(12, 319);
			this.TBoxReceivers.Multiline = true;
			this.TBoxReceivers.Name = "TBoxReceivers";
			this.TBoxReceivers.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.TBoxReceivers.Size = new System.Drawing.Size(566, 43);
			this.TBoxReceivers.TabIndex = 12;
			// 
			// BLineReceivers
			// 
			this.BLineReceivers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.BLineReceivers.Angle = 90;
			this.BLineReceivers.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLineReceivers.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLineReceivers.Location = new System.Drawing.Point(1, 295);
			this.BLineReceivers.Name = "BLineReceivers";
			this.BLineReceivers.Size = new System.Drawing.Size(588, 18);
			this.BLineReceivers.TabIndex = 172;
			this.BLineReceivers.Text = "Protokół otrzymują";
			// 
			// BLineOtherCfg
			// 
			this.BLineOtherCfg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.BLineOtherCfg.Angle = 90;
			this.BLineOtherCfg.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLineOtherCfg.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLineOtherCfg.Location = new System.Drawing.Point(2, 451);
			this.BLineOtherCfg.Name = "BLineOtherCfg";
			this.BLineOtherCfg.Size = new System.Drawing.Size(588, 18);
			this.BLineOtherCfg.TabIndex = 172;
			this.BLineOtherCfg.Text = "Inne";
			// 
			// TBCity
			// 
			this.TBCity.Location = new System.Drawing.Point(107, 471);
			this.TBCity.Name = "TBCity";
			this.TBCity.Size = new System.Drawing.Size(161, 20);
			this.TBCity.TabIndex = 13;
			// 
			// LabelCity
			// 
			this.LabelCity.Location = new System.Drawing.Point(2, 474);
			this.LabelCity.Name = "LabelCity";
			this.LabelCity.Size = new System.Drawing.Size(101, 13);
			this.LabelCity.TabIndex = 179;
			this.LabelCity.Text = "Miejscowość";
			this.LabelCity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBFormSymbol
			// 
			this.TBFormSymbol.Location = new System.Drawing.Point(107, 493);
			this.TBFormSymbol.Name = "TBFormSymbol";
			this.TBFormSymbol.Size = new System.Drawing.Size(161, 20);
			this.TBFormSymbol.TabIndex = 14;
			// 
			// LabelFormSymbol
			// 
			this.LabelFormSymbol.Location = new System.Drawing.Point(2, 496);
			this.LabelFormSymbol.Name = "LabelFormSymbol";
			this.LabelFormSymbol.Size = new System.Drawing.Size(101, 13);
			this.LabelFormSymbol.TabIndex = 179;
			this.LabelFormSymbol.Text = "Symbol formularza";
			this.LabelFormSymbol.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ChBAutoNr
			// 
			this.ChBAutoNr.AutoSize = true;
			this.ChBAutoNr.Location = new System.Drawing.Point(26, 519);
			this.ChBAutoNr.Name = "ChBAutoNr";
			this.ChBAutoNr.Size = new System.Drawing.Size(179, 17);
			this.ChBAutoNr.TabIndex = 15;
			this.ChBAutoNr.Text = "Automatycznie numer protokołu ";
			this.ChBAutoNr.UseVisualStyleBackColor = true;
			this.ChBAutoNr.CheckedChanged += new System.EventHandler(this.ChBAutoNr_CheckedChanged);
			// 
			// BLineOtherInfoIn
			// 
			this.BLineOtherInfoIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.BLineOtherInfoIn.Angle = 90;
			this.BLineOtherInfoIn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLineOtherInfoIn.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLineOtherInfoIn.Location = new System.Drawing.Point(1, 214);
			this.BLineOtherInfoIn.Name = "BLineOtherInfoIn";
			this.BLineOtherInfoIn.Size = new System.Drawing.Size(588, 18);
			this.BLineOtherInfoIn.TabIndex = 172;
			this.BLineOtherInfoIn.Text = "Dodatkowe informacje przy odbiorze pojazdu";
			// 
			// TBoxOtherIn
			// 
			this.TBoxOtherIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			// 
			// 
			// 
			this.TBoxOtherIn.Border.Class = "TextBoxBorder";
			this.TBoxOtherIn.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.TBoxOtherIn.Location = new System.Drawing.Point(12, 238);
			this.TBoxOtherIn.Multiline = true;
			this.TBoxOtherIn.Name = "TBoxOtherIn";
			this.TBoxOtherIn.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.TBoxOtherIn.Size = new System.Drawing.Size(566, 54);
			this.TBoxOtherIn.TabIndex = 11;
			// 
			// CBoxOwnerType
			// 
			this.CBoxOwnerType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.CBoxOwnerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxOwnerType.FormattingEnabled = true;
			this.CBoxOwnerType.Location = new System.Drawing.Point(394, 470);
			this.CBoxOwnerType.Name = "CBoxOwnerType";
			this.CBoxOwnerType.Size = new System.Drawing.Size(184, 21);
			this.CBoxOwnerType.TabIndex = 184;
			this.CBoxOwnerType.SelectedIndexChanged += new System.EventHandler(this.OnSelectedOwnerTypeChange);
			// 
			// LabelOwnerType
			// 
			this.LabelOwnerType.Location = new System.Drawing.Point(289, 474);
			this.LabelOwnerType.Name = "LabelOwnerType";
			this.LabelOwnerType.Size = new System.Drawing.Size(101, 13);
			this.LabelOwnerType.TabIndex = 185;
			this.LabelOwnerType.Text = "Wybór jednostki";
			this.LabelOwnerType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CBoxTreeUnits
			// 
			this.CBoxTreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.CBoxTreeUnits.BackColor = System.Drawing.SystemColors.Window;
			// 
			// 
			// 
			this.CBoxTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
			this.CBoxTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.CBoxTreeUnits.ButtonDropDown.Visible = true;
			this.CBoxTreeUnits.ImageIndex = 0;
			this.CBoxTreeUnits.LicenseKey = "<LICENSE-KEY>";
			this.CBoxTreeUnits.Location = new System.Drawing.Point(394, 494);
			this.CBoxTreeUnits.Name = "CBoxTreeUnits";
			// 
			// 
			// 
			this.CBoxTreeUnits.SelectedUnit = null;
			this.CBoxTreeUnits.SelectedUnitId = -1;
			this.CBoxTreeUnits.Size = new System.Drawing.Size(184, 23);
			this.CBoxTreeUnits.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.CBoxTreeUnits.TabIndex = 183;
			// 
			// CHBCarSchema
			// 
			this.CHBCarSchema.AutoSize = true;
			this.CHBCarSchema.Location = new System.Drawing.Point(26, 537);
			this.CHBCarSchema.Name = "CHBCarSchema";
			this.CHBCarSchema.Size = new System.Drawing.Size(271, 17);
			this.CHBCarSchema.TabIndex = 186;
			this.CHBCarSchema.Text = "Dodaj schemat pojazdu do zaznaczania uszkodzeń ";
			this.CHBCarSchema.UseVisualStyleBackColor = true;
			// 
			// TBoxWorkerStatement
			// 
			this.TBoxWorkerStatement.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			// 
			// 
			// 
			this.TBoxWorkerStatement.Border.Class = "TextBoxBorder";
			this.TBoxWorkerStatement.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.TBoxWorkerStatement.Location = new System.Drawing.Point(12, 394);
			this.TBoxWorkerStatement.Multiline = true;
			this.TBoxWorkerStatement.Name = "TBoxWorkerStatement";
			this.TBoxWorkerStatement.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.TBoxWorkerStatement.Size = new System.Drawing.Size(566, 54);
			this.TBoxWorkerStatement.TabIndex = 187;
			// 
			// bevelLine1
			// 
			this.bevelLine1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.bevelLine1.Angle = 90;
			this.bevelLine1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.bevelLine1.ForeColor = System.Drawing.Color.DarkBlue;
			this.bevelLine1.Location = new System.Drawing.Point(1, 370);
			this.bevelLine1.Name = "bevelLine1";
			this.bevelLine1.Size = new System.Drawing.Size(588, 18);
			this.bevelLine1.TabIndex = 188;
			this.bevelLine1.Text = "Oświadczenie pracownika przy wydawaniu pojazdu";
			// 
			// ChBEvidenceNr
			// 
			this.ChBEvidenceNr.AutoSize = true;
			this.ChBEvidenceNr.Location = new System.Drawing.Point(424, 36);
			this.ChBEvidenceNr.Name = "ChBEvidenceNr";
			this.ChBEvidenceNr.Size = new System.Drawing.Size(152, 17);
			this.ChBEvidenceNr.TabIndex = 189;
			this.ChBEvidenceNr.Text = "Nr dowodu rejestracyjnego";
			this.ChBEvidenceNr.UseVisualStyleBackColor = true;
			// 
			// ChBEngCapacity
			// 
			this.ChBEngCapacity.AutoSize = true;
			this.ChBEngCapacity.Location = new System.Drawing.Point(424, 53);
			this.ChBEngCapacity.Name = "ChBEngCapacity";
			this.ChBEngCapacity.Size = new System.Drawing.Size(110, 17);
			this.ChBEngCapacity.TabIndex = 190;
			this.ChBEngCapacity.Text = "Pojemność silnika";
			this.ChBEngCapacity.UseVisualStyleBackColor = true;
			// 
			// ChBInsuranceNr
			// 
			this.ChBInsuranceNr.AutoSize = true;
			this.ChBInsuranceNr.Location = new System.Drawing.Point(424, 70);
			this.ChBInsuranceNr.Name = "ChBInsuranceNr";
			this.ChBInsuranceNr.Size = new System.Drawing.Size(66, 17);
			this.ChBInsuranceNr.TabIndex = 191;
			this.ChBInsuranceNr.Text = "Nr polisy";
			this.ChBInsuranceNr.UseVisualStyleBackColor = true;
			// 
			// ChBFuelLevel
			// 
			this.ChBFuelLevel.AutoSize = true;
			this.ChBFuelLevel.Location = new System.Drawing.Point(424, 87);
			this.ChBFuelLevel.Name = "ChBFuelLevel";
			this.ChBFuelLevel.Size = new System.Drawing.Size(93, 17);
			this.ChBFuelLevel.TabIndex = 191;
			this.ChBFuelLevel.Text = "Poziom paliwa";
			this.ChBFuelLevel.UseVisualStyleBackColor = true;
			// 
			// MpkCheckBox
			// 
			this.MpkCheckBox.AutoSize = true;
			this.MpkCheckBox.Location = new System.Drawing.Point(424, 103);
			this.MpkCheckBox.Name = "MpkCheckBox";
			this.MpkCheckBox.Size = new System.Drawing.Size(49, 17);
			this.MpkCheckBox.TabIndex = 192;
			this.MpkCheckBox.Text = "MPK";
			this.MpkCheckBox.UseVisualStyleBackColor = true;
			// 
			// FCarProtCfg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(590, 604);
			this.Controls.Add(this.MpkCheckBox);
			this.Controls.Add(this.ChBFuelLevel);
			this.Controls.Add(this.ChBInsuranceNr);
			this.Controls.Add(this.ChBEngCapacity);
			this.Controls.Add(this.ChBEvidenceNr);
			this.Controls.Add(this.bevelLine1);
			this.Controls.Add(this.TBoxWorkerStatement);
			this.Controls.Add(this.CHBCarSchema);
			this.Controls.Add(this.LabelOwnerType);
			this.Controls.Add(this.CBoxOwnerType);
			this.Controls.Add(this.CBoxTreeUnits);
			this.Controls.Add(this.LabelFormSymbol);
			this.Controls.Add(this.TBFormSymbol);
			this.Controls.Add(this.LabelCity);
			this.Controls.Add(this.TBCity);
			this.Controls.Add(this.okCancelLogo1);
			this.Controls.Add(this.TBoxReceivers);
			this.Controls.Add(this.TBoxOtherIn);
			this.Controls.Add(this.TBoxOtherOut);
			this.Controls.Add(this.ChBAutoNr);
			this.Controls.Add(this.ChBEquipment);
			this.Controls.Add(this.ChBCounter);
			this.Controls.Add(this.ChBFuelCard);
			this.Controls.Add(this.ChBDestiny);
			this.Controls.Add(this.ChBGuaranteeCard);
			this.Controls.Add(this.ChBEngineNr);
			this.Controls.Add(this.ChBVin);
			this.Controls.Add(this.ChBModel);
			this.Controls.Add(this.ChBMark);
			this.Controls.Add(this.BLineOtherCfg);
			this.Controls.Add(this.BLineReceivers);
			this.Controls.Add(this.BLineOtherInfoIn);
			this.Controls.Add(this.ChBCarNr);
			this.Controls.Add(this.BLineOtherInfoOut);
			this.Controls.Add(this.BLineVehicle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FCarProtCfg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Konfiguracja protokołu przekazania pojazdu";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// The container is passed to the CBoxTreeUnits constructor and is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.CheckBox MpkCheckBox;
		private Torlafen.Kernel.BevelLine BLineVehicle;
		private System.Windows.Forms.CheckBox ChBCarNr;
		private System.Windows.Forms.CheckBox ChBMark;
		private System.Windows.Forms.CheckBox ChBModel;
		private System.Windows.Forms.CheckBox ChBVin;
		private System.Windows.Forms.CheckBox ChBEngineNr;
		private System.Windows.Forms.CheckBox ChBGuaranteeCard;
		private System.Windows.Forms.CheckBox ChBDestiny;
		private System.Windows.Forms.CheckBox ChBFuelCard;
		private System.Windows.Forms.CheckBox ChBCounter;
		private System.Windows.Forms.CheckBox ChBEquipment;
		private Torlafen.Kernel.BevelLine BLineOtherInfoOut;
		private DevComponents.DotNetBar.Controls.TextBoxX TBoxOtherOut;
		private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
		private DevComponents.DotNetBar.Controls.TextBoxX TBoxReceivers;
		private Torlafen.Kernel.BevelLine BLineReceivers;
		private Torlafen.Kernel.BevelLine BLineOtherCfg;
		private System.Windows.Forms.TextBox TBCity;
		private System.Windows.Forms.Label LabelCity;
		private System.Windows.Forms.TextBox TBFormSymbol;
		private System.Windows.Forms.Label LabelFormSymbol;
		private System.Windows.Forms.CheckBox ChBAutoNr;
		private Torlafen.Kernel.BevelLine BLineOtherInfoIn;
		private DevComponents.DotNetBar.Controls.TextBoxX TBoxOtherIn;
		private Torlafen.CommonComp.ComboTreeUnits CBoxTreeUnits;
		private System.Windows.Forms.ComboBox CBoxOwnerType;
		private System.Windows.Forms.Label LabelOwnerType;
		private System.Windows.Forms.CheckBox CHBCarSchema;
		private DevComponents.DotNetBar.Controls.TextBoxX TBoxWorkerStatement;
		private Torlafen.Kernel.BevelLine bevelLine1;
		private System.Windows.Forms.CheckBox ChBEvidenceNr;
		private System.Windows.Forms.CheckBox ChBEngCapacity;
		private System.Windows.Forms.CheckBox ChBInsuranceNr;
		private System.Windows.Forms.CheckBox ChBFuelLevel;
		#endregion

		#region My variables
		//=================
		private FormInfo mFormInfo = null;
		/// <summary>
		/// The one setup object is created with the form. FillMembers reads it and the OK handler
		/// writes and saves it, so both work on the same state.
		/// </summary>
		private ProtocolCfg mProtocolCfg = new ProtocolCfg();
		#endregion
	} // FCarProtCfg{}
} // FleetMgr
