/*
 * Shows a dialog for storing a vehicle's fuel aggregation parameters in the fuel knowledge base.
 * The caller first runs InitContent, which loads the measure object and its vehicle data and tags
 * from the cache and BaseVehiclesRead, reads device and sensor information, and looks for an
 * existing knowledge base entry before handing off to SetupContent. The fields it fills are shared
 * state for the later save. On Save, the form validates the inputs and asks before overwriting an
 * existing entry. It then asks whether changed vehicle data should also be written, and passes
 * everything to a new BaseFuelKnowledgeBase, closing with DialogResult.OK only when Save returns
 * true.
 */
namespace Torlafen.Service
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Torlafen.CommonComp;
    using Torlafen.DataTypes;
    using Torlafen.Devices;
    using Torlafen.Kernel;
    using Torlafen.LangTools;
    using Torlafen.Plugins;

    using DInfo = Torlafen.CommonComp.DevTypes;

    using FentaTo.Log;

    #endregion

    /// <summary>
    /// Form adding fuel aggregation parameters of a vehicle to the fuel knowledge base.
    /// </summary>
    internal partial class FAddToFKB : Form, ILocalizable, IFormPlugin
    {
        #region Consts, Variables, Constructors

        /// <summary>
        /// Initialize a new instance of the <see cref="FAddToFKB"/> class.
        /// </summary>
        public FAddToFKB()
        {
            // Localize must run after InitializeComponent because it writes into the controls that
            // method creates.
            this.InitializeComponent();
            this.Localize();
        }

        /// <summary>
        /// Filled by InitContent and read by the save path. mIdAgg stays 0 when no knowledge base
        /// entry exists yet, and OnBtnSaveClick uses that 0 to skip the overwrite question.
        /// </summary>
        private MeasureObjectObj mMO;
        private BaseVehiclesRead mMOData;
        private AggregationParams mAggParams;
        private FuelParams mParams;
        private BaseFuelParams mFuelData;
        private DeviceType mDevType;
        private int mSubtype;
        private SensorTypes mSensorType;
        private int mIdAgg;

        #endregion

        #region Public properties

        #region IFormPlugin Members

        /// <summary>
        /// Gets or sets form info.
        /// </summary>
        public FormInfo Info { get; set; }

        /// <summary>
        /// Gets form icon.
        /// </summary>
        public System.Drawing.Icon FormIcon
        {
            // The plugin host gets no icon from this form.
            get { return null; }
        }

        /// <summary>
        /// Gets form images.
        /// </summary>
        public Dictionary<EFormImage, System.Drawing.Image> FormImages
        {
            // No images are supplied to the plugin host either.
            get { return null; }
        }

        #endregion        
        
        #endregion

        #region Public methods

        /// <summary>
        /// Inits the content of this form.
        /// </summary>
        /// <param name="agg">The agg.</param>
        /// <param name="par">The par.</param>
        /// <param name="data">The data.</param>
        public bool InitContent(AggregationParams agg, FuelParams par, BaseFuelParams data)
        {
            // Each early false below means the form has not been set up and should not be shown.
            // Note that mMO and mMOData may already be assigned when a later step fails.
            var cacheMo = (MeasureObjectsCache)(AGS.CacheMgr.GetCache(CardFiles.MeasureObjects));
            if (cacheMo == null)
            {
                return false;
            }

            // Nullable .Value throws when IdMeasureObject has no value, so the caller must pass
            // data with that id set. The same applies to par.IdFuelParameter below.
            this.mMO = cacheMo.TryGetItem(data.IdMeasureObject.Value);
            if (this.mMO == null)
            {
                return false;
            }

            this.mMOData = new BaseVehiclesRead();
            if (!this.mMOData.Read(this.mMO.Index))
            {
                return false;
            }

            // ReadTags fills VehicleTags, which SelectVehicleTypes and VehicleTypeDiff compare
            // against the checked list.
            if (!this.mMOData.ReadTags(this.mMO.Index))
            {
                return false;
            }

            bool isCompaund;

            var fkb = new BaseFuelKnowledgeBase();
            // MObject is set before GetDeviceInfo and Exists are called on the same instance.
            // GetDeviceInfo fills mDevType, mSensorType and isCompaund through out parameters.
            fkb.MObject = this.mMOData;
            fkb.GetDeviceInfo(par.IdFuelParameter.Value, out this.mDevType, out this.mSensorType, out isCompaund);

            // Exists returns a tri-state result: null aborts initialisation, true means an entry
            // exists, and false means a new one will be created.
            var contains = fkb.Exists();
            if (contains == null)
            {
                return false;
            }

            if (contains.Value)
            {
                // A non-zero mIdAgg makes the save path ask before overwriting and is passed on as
                // kb.IdAgg. The stored comment pre-fills the description box.
                this.mIdAgg = fkb.IdAgg;
                this.TBoxDesc.Text = fkb.Comment;
            }

            this.CHBoxCompound.Checked = isCompaund;

            // The caller's objects are stored only after every check has passed, just before
            // SetupContent, which may read them.
            this.mAggParams = agg;
            this.mParams = par;
            this.mFuelData = data;

            this.SetupContent();
            return true;
        }

        /// <summary>
        /// Rozpoczyna obsługę lokalizacji.
        /// </summary>
        public void Localize()
        {
            // Without a localizer, the designer's placeholder texts stay on the controls.
            if (LangTools.LC.Localizer != null)
            {
                this.Text = LangTools.LC.Localizer["Service.FAddToFKBTitle"];
                this.LabelCapacity.Text = LangTools.LC.Localizer["Service.LabelCapacity"];
                this.LabelComment.Text = LangTools.LC.Localizer["CardFiles.LabelInfo"];
                this.LabelDeviceType.Text = LangTools.LC.Localizer["Devices.LabelDevType"];
                this.LabelInterval.Text = LangTools.LC.Localizer["Service.LabelMeasInterval"];
                this.LabelModel.Text = LangTools.LC.Localizer["CardFiles.LabelModel"];
                this.LabelProdYear.Text = LangTools.LC.Localizer["CardFiles.LProdYear"];
                this.LabelMOName.Text = LangTools.LC.Localizer["Common.LabVehicle"];
                this.LabelSensorType.Text = LangTools.LC.Localizer["Devices.LabelESensorType"];
                this.LabelTradeMark.Text = LangTools.LC.Localizer["CardFiles.LabelTradeMark"];
                this.LabelVehicleTypes.Text = LangTools.LC.Localizer["Common.LabelVehicleType"];
                this.CHBoxCompound.Text = LangTools.LC.Localizer["Service.LabelCompound"];
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Handles the SelectedIndexChangedTradeMark event of the CBoxTradeMark control.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnTradeMarkChange(object sender, EventArgs e)
        {
            // Clearing the trade mark also empties the model list, so a model can never stay
            // selected without its trade mark.
            if (this.CBoxTradeMark.SelectedIndex == -1)
            {
                this.CBoxModels.Items.Clear();
            }
            else
            {
                var tradeMark = (TradeMarkObj)this.CBoxTradeMark.SelectedItem;
                // SetupModels clears and refills the model list, so any earlier model selection is
                // lost on every trade mark change.
                this.SetupModels(tradeMark.Index);
            }
        }

        /// <summary>
        /// Handles the Click event of the BtnHelp control.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnBtnHelpClick(object sender, EventArgs e)
        {
            AGS.ShowHelp(this, "FuelAggregParams");
        }

        /// <summary>
        /// Handles the Click event of the BtnSave control.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnBtnSaveClick(object sender, EventArgs e)
        {
            // The order matters. Validation and the overwrite question come before StoreChanges,
            // so a refusal at any stage leaves nothing saved and the dialog open.
            if (!this.TestData())
            {
                return;
            }

            if (mIdAgg != 0 && TorlafenMessageBox.Show(LangTools.LC.Localizer["Service.MsgParamsExistsQuery"], LangTools.LC.Localizer["Service.MsgTitleFuelAggregation"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes)
            {
                return;
            }

            // A null result means the user chose Cancel on the vehicle-data question, so the whole
            // save is abandoned.
            var changes = this.StoreChanges();
            if (changes == null)
            {
                return;
            }

            var kb = new BaseFuelKnowledgeBase();
            kb.MObject = this.mMOData;
            kb.Params = this.mAggParams;
            kb.SensorType = this.GetSelectedSensor();
            kb.DevType = this.mDevType;
            kb.Types = this.GetCheckedTypes();
            kb.TradeMark = this.GetSelectedTradeMark();
            kb.ProdYear = this.GetProdYear();
            kb.Model = this.GetSelectedModel();
            // The comment is trimmed; an empty box gives an empty string, not null.
            kb.Comment = this.TBoxDesc.Text.Trim();
            kb.IdAgg = this.mIdAgg;
            // True only when vehicle data differs and the user agreed to write those changes as
            // well.
            kb.SaveChanges = changes.Value;

            try
            {
                // When Save returns false, the dialog stays open and no message is shown here.
                if (kb.Save())
                {
                    DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // Any exception from Save is logged at FatalError level and its message shown, and
                // the dialog stays open for another try.
                Logs.Log(Logs.LogLevel.FatalError, ex);
                TorlafenMessageBox.Show(
                    ex.Message,
                    LangTools.LC.Localizer["Service.MsgTitleFuelAggregation"],
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Error);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Setups the vehicle types.
        /// </summary>
        private void SetupVehicleTypes()
        {
            var loader = new BaseFuelKnowledgeBase();
            // A null result leaves the checked list empty.
            var addedTypes = loader.LoadVehicleTypes();
            if (addedTypes != null)
            {
                foreach (VehicleTypeObj vehicleType in addedTypes)
                {
                    this.CLBoxVehicleTypes.Items.Add(vehicleType);
                }
            }
        }

        /// <summary>
        /// Gets the device type.
        /// </summary>
        /// <returns>Device type as <see cref="String"/>.</returns>
        private string GetDeviceType()
        {
            // The device type name comes from DInfo.GetTypeName, which combines mDevType with
            // mSubtype.
            return DInfo.GetTypeName(this.mDevType, this.mSubtype);
        }

        /// <summary>
        /// Setups the type of the sensor.
        /// </summary>
        private void SetupSensorTypes()
        {
            // Exactly three fixed sensor types are offered. Because the combo box is Sorted, the
            // shown order follows the items' text rather than the order they are added in.
            this.CBoxSensorType.Items.Add(new SensorTypeInfo(FuelSensorType.CAN, "CAN"));
            this.CBoxSensorType.Items.Add(new SensorTypeInfo(FuelSensorType.Probe, "Sonda"));
            this.CBoxSensorType.Items.Add(new SensorTypeInfo(FuelSensorType.Swimmer, "Pływak"));
        }

        /// <summary>
        /// Setups the trade marks.
        /// </summary>
        private void SetupTradeMarks()
        {
            // Without the trade mark cache, the combo stays empty, and only the confirmation in
            // TestData lets a save go through without a trade mark.
            var cache = (TradeMarksCache)(AGS.CacheMgr.GetCache(CardFiles.TradeMarks));
            if (cache == null)
            {
                return;
            }

            foreach (var item in cache.Items)
            {
                this.CBoxTradeMark.Items.Add(item);
            }
        }

        /// <summary>
        /// Setups the models.
        /// </summary>
        /// <param name="idMark">The id mark.</param>
        private void SetupModels(int idMark)
        {
            this.CBoxModels.Items.Clear();
            var cache = (VehicleModelsCache)(AGS.CacheMgr.GetCache(CardFiles.VehicleModels));
            if (cache == null)
            {
                return;
            }

            // Every cached model is scanned, and only those whose IdMark matches the chosen trade
            // mark are kept.
            foreach (var item in cache.Items)
            {
                if (item.IdMark == idMark)
                {
                    this.CBoxModels.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Selects the trade mark.
        /// </summary>
        /// <param name="idMark">The id mark.</param>
        private void SelectTradeMark(int idMark)
        {
            // The first item with a matching Index is selected. When nothing matches, the current
            // selection is kept. Changing SelectedIndex raises OnTradeMarkChange, which rebuilds
            // the model list.
            for (int i = 0; i < this.CBoxTradeMark.Items.Count; i++)
            {
                if (((TradeMarkObj)this.CBoxTradeMark.Items[i]).Index == idMark)
                {
                    this.CBoxTradeMark.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Selects the model.
        /// </summary>
        /// <param name="idModel">The id model.</param>
        private void SelectModel(int idModel)
        {
            // This can only find a model after the list has been filled for its trade mark by
            // SelectTradeMark or a trade mark change.
            for (int i = 0; i < this.CBoxModels.Items.Count; i++)
            {
                if (((VehicleModelObj)this.CBoxModels.Items[i]).Index == idModel)
                {
                    this.CBoxModels.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Selects the vehicle types.
        /// </summary>
        private void SelectVehicleTypes()
        {
            // Each tag checks the first list item with the same Name. Tags with no matching item
            // are ignored, and no item is ever unchecked here.
            foreach (var item in this.mMOData.VehicleTags)
            {
                for (int i = 0; i < this.CLBoxVehicleTypes.Items.Count; i++)
                {
                    if (((VehicleTypeObj)this.CLBoxVehicleTypes.Items[i]).Name == item)
                    {
                        this.CLBoxVehicleTypes.SetItemChecked(i, true);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Selects the type of the sensor.
        /// </summary>
        /// <param name="type">The type.</param>
        private void SelectSensorType(FuelSensorType type)
        {
            // The first entry whose Type matches is selected; an unmatched type leaves the combo
            // unselected, which TestData later rejects.
            for (int i = 0; i < this.CBoxSensorType.Items.Count; i++)
            {
                if (((SensorTypeInfo)this.CBoxSensorType.Items[i]).Type == type)
                {
                    this.CBoxSensorType.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Tests the data.
        /// </summary>
        private bool TestData()
        {
            // Checks run in order and stop at the first failure. The name and a parseable year are
            // hard requirements, while a missing trade mark and model, or no vehicle types, only
            // need the user's confirmation.
            if (string.IsNullOrEmpty(this.TBoxMOName.Text.Trim()))
            {
                TorlafenMessageBox.Show(
                    LangTools.LC.Localizer["Service.MsgNoVehicleData"],
                    LangTools.LC.Localizer["Service.MsgTitleFuelAggregation"],
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Error);
                return false;
            }

            int prodYear;
            // The year is optional, but a non-empty value must parse as an int. For example,
            // "2015" passes, while "20x5" or "   " is rejected. This check is what keeps int.Parse
            // in GetProdYear from failing.
            if (!string.IsNullOrEmpty(this.TBoxProdYear.Text) && !int.TryParse(this.TBoxProdYear.Text, out prodYear))
            {
                TorlafenMessageBox.Show(
                    LangTools.LC.Localizer["Service.MsgProdYearFail"],
                    LangTools.LC.Localizer["Service.MsgTitleFuelAggregation"],
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Error);
                return false;
            }
            
            if (this.CBoxSensorType.SelectedIndex == -1)
            {
                TorlafenMessageBox.Show(
                    LangTools.LC.Localizer["Service.MsgNoFuelSensorType"],
                    LangTools.LC.Localizer["Service.MsgTitleFuelAggregation"],
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Error);
                return false;
            }
            
            // The prompt appears only when both combos are empty; selecting either one skips it.
            if (this.CBoxTradeMark.SelectedIndex == -1 && this.CBoxModels.SelectedIndex == -1)
            {
                if (TorlafenMessageBox.Show(LangTools.LC.Localizer["Service.MsgNoTradeMarkAndModels"], LangTools.LC.Localizer["Service.MsgTitleFuelAggregation"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes)
                {
                    return false;
                }
            }

            if (this.CLBoxVehicleTypes.CheckedIndices.Count == 0)
            {
                if (TorlafenMessageBox.Show(LangTools.LC.Localizer["Service.MsgNoVehicleType"], LangTools.LC.Localizer["Service.MsgTitleFuelAggregation"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets saveChanges.
        /// </summary>
        /// <returns>Save changes parameter as <see cref="bool?"/>.</returns>
        private bool? StoreChanges()
        {
            // The checks run one after another and stop at the first difference found. For
            // example, if ProdYearDiff is true, the other three are not evaluated.
            bool changes = this.ProdYearDiff();
            if (!changes)
            {
                changes = this.TradeMarkDiff();
            }

            if (!changes)
            {
                changes = this.ModelDiff();
            }

            if (!changes)
            {
                changes = this.VehicleTypeDiff();
            }

            if (changes)
            {
                // Yes returns true. No returns false, so saving goes on without the vehicle-data
                // changes. Cancel returns null, which aborts the save. With no difference, no
                // question is asked and false is returned.
                var query = TorlafenMessageBox.Show(LangTools.LC.Localizer["Service.MsgVehicleDataChangeQuery"], LangTools.LC.Localizer["Service.MsgTitleFuelAggregation"], MessageBoxButtons.YesNoCancel, MessageBoxIconA.Question);
                if (query != DialogResult.Yes)
                {
                    changes = false;
                }

                if (query == DialogResult.Cancel)
                {
                    return null;
                }
            }

            return changes;
        }

        /// <summary>
        /// Determines whether [is vehicle type diff].
        /// </summary>
        /// <returns>Is vehicle different as <see cref="Bool"/>.</returns>
        private bool VehicleTypeDiff()
        {
            // Only newly checked types count. A tag the vehicle already has but that is now
            // unchecked is not treated as a difference.
            foreach (VehicleTypeObj item in this.CLBoxVehicleTypes.CheckedItems)
            {
                if (!this.mMOData.VehicleTags.Contains(item.Name))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets checked types.
        /// </summary>
        /// <returns>Checked types as <see cref="List{VehicleTypeObj}"/>.</returns>
        private List<VehicleTypeObj> GetCheckedTypes()
        {
            // With nothing checked, null is returned rather than an empty list, and kb.Types
            // receives null.
            if (this.CLBoxVehicleTypes.CheckedIndices.Count == 0)
            {
                return null;
            }

            var checkedTypes = new List<VehicleTypeObj>();
            foreach (var item in this.CLBoxVehicleTypes.CheckedItems)
            {
                checkedTypes.Add((VehicleTypeObj)item);
            }

            return checkedTypes;
        }

        /// <summary>
        /// Gets the selected trade mark.
        /// </summary>
        /// <returns>Selected trade mark as <see cref="TradeMarkObj"/>.</returns>
        private TradeMarkObj GetSelectedTradeMark()
        {
            if (this.CBoxTradeMark.SelectedIndex == -1)
            {
                return null;
            }

            return (TradeMarkObj)this.CBoxTradeMark.SelectedItem;
        }

        /// <summary>
        /// Gets prod year.
        /// </summary>
        /// <returns>Prod year as <see cref="int?"/>.</returns>
        private int? GetProdYear()
        {
            int? prodYear = null;
            if (!string.IsNullOrEmpty(this.TBoxProdYear.Text))
            {
                // Relies on TestData having accepted the text, with the same IsNullOrEmpty test on
                // untrimmed text, so a value that reaches this point parses.
                prodYear = int.Parse(this.TBoxProdYear.Text);
            }

            return prodYear;
        }

        /// <summary>
        /// Gets the selected model.
        /// </summary>
        /// <returns>Selected model as <see cref="VehicleModelObj"/>.</returns>
        private VehicleModelObj GetSelectedModel()
        {
            if (this.CBoxModels.SelectedIndex == -1)
            {
                return null;
            }

            return (VehicleModelObj)this.CBoxModels.SelectedItem;
        }

        /// <summary>
        /// Gets the selected sensor.
        /// </summary>
        /// <returns>Selected sensor as <see cref="FuelSensorType"/>.</returns>
        private FuelSensorType GetSelectedSensor()
        {
            if (this.CBoxSensorType.SelectedIndex == -1)
            {
                // On the save path TestData has already required a selection, so Unknown is not
                // expected to reach kb.SensorType from there.
                return FuelSensorType.Unknown;
            }

            return ((SensorTypeInfo)this.CBoxSensorType.SelectedItem).Type;
        }

        #endregion
    }
}
