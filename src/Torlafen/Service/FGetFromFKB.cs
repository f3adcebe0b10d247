/*
 * A dialog that searches a fuel knowledge base for stored fuel-algorithm parameter sets and
 * returns the one the user picks. InitContent must run first: it finds the measure object in the
 * cache, reads its vehicle record and tags, asks the knowledge base for the device and sensor type
 * of the current fuel parameter, stores the inputs and then calls SetupContent. Search turns the
 * filter controls into a SearchFilterParams, where an empty selection or an "All" entry becomes
 * null, Unknown or UNKNOWN, and lists each KBFuelParam found as a row tagged with that object.
 * Selecting a row decodes its XML parameters into the filter summary labels, and Save copies the
 * row's object into SelectedParam and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Devices;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.CommonComp;
using Torlafen.FuelAgregationDefs;
using Torlafen.Utils;
using Torlafen.DataTypes;
using FentaTo;
using Torlafen.BaseForms;

namespace Torlafen.Service
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    internal partial class FGetFromFKB : Form, ILocalizable, IFormPlugin
    {
        /// <summary>
        /// Measure object looked up from the cache by the IdMeasureObject value given to
        /// InitContent.
        /// </summary>
        private MeasureObjectObj mMO;
        /// <summary>
        /// Vehicle record and tags read for mMO.Index; SelectVehicleTypes matches its VehicleTags
        /// against the vehicle type list.
        /// </summary>
        private BaseVehiclesRead mMOData;
        private FuelParams mParams;
        private BaseFuelParams mFuelData;
        /// <summary>
        /// Set by GetDeviceInfo in InitContent; SelectDeviceType uses it to preselect the device
        /// combo.
        /// </summary>
        private DeviceType mDevType;
        private SensorTypes mSensorType;
        /// <summary>
        /// Stays null until Save succeeds with exactly one row selected; it is what SelectedParam
        /// returns.
        /// </summary>
        private KBFuelParam mSelParam;

        #region Constructor
        public FGetFromFKB()
        {
            InitializeComponent();
            Localize();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Returns false, leaving earlier fields set, when the measure object cache is missing, the
        /// object is not in it, or reading the vehicle data or its tags fails. Both
        /// data.IdMeasureObject and par.IdFuelParameter must hold values, because .Value is read on
        /// each.
        /// </summary>
        public bool InitContent(FuelParams par, BaseFuelParams data)
        {
            var macache = (MeasureObjectsCache) AGS.CacheMgr.GetCache(CardFiles.MeasureObjects);
            if (macache == null) return false;

            mMO = macache.TryGetItem(data.IdMeasureObject.Value);
            if (mMO == null) return false;

            mMOData = new BaseVehiclesRead();

            if (!mMOData.Read(mMO.Index)) return false;
            if (!mMOData.ReadTags(mMO.Index)) return false;

            var fkb = new BaseFuelKnowledgeBase();
            // GetDeviceInfo below is called on this knowledge base instance, so the vehicle record
            // is attached to it first.
            fkb.MObject = mMOData;

            bool compound;

            fkb.GetDeviceInfo(par.IdFuelParameter.Value, out mDevType, out mSensorType, out compound);
            // Setting Checked yields CheckState.Checked or Unchecked, never the indeterminate
            // state that OnCompoundClick can produce later.
            CHBoxCompound.Checked = compound;

            mParams = par;
            mFuelData = data;

            // Runs only after mParams and mFuelData have been stored.
            SetupContent();

            return true;
        }

        #endregion

        #region ILocalizable Members
        /// <summary>
        /// When no localizer is set, the designer's placeholder texts stay on the controls.
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["Service.FGetFromFKB"];
                LabelCapacity.Text = LC.Localizer["Service.LabelCapacity"];
                LabelDeviceType.Text = LC.Localizer["Devices.LabelDevType"];
                LabelModel.Text = LC.Localizer["CardFiles.LabelModel"];
                LabelSensorType.Text = LC.Localizer["Devices.LabelESensorType"];
                LabelTradeMark.Text = LC.Localizer["CardFiles.LabelTradeMark"];
                LabelVehicleTypes.Text = LC.Localizer["Common.LabelVehicleType"];
                LabelMoveFilter.Text = LC.Localizer["Service.LabelMoveFilter"];
                LabelVoltageFilter.Text = LC.Localizer["Service.LabelVoltageFilter"];
                LabelWorkFilter.Text = LC.Localizer["Service.LabelWorkFilter"];
                BtnSearch.Text = LC.Localizer["Common.Button_Search"];
                CHBoxCompound.Text = LC.Localizer["Service.LabelCompound"];
            }
        }
        #endregion

        #region IFormPlugin Members
        public FormInfo Info { get; set; }

        public System.Drawing.Icon FormIcon
        {
            get { return null; }
        }

        public Dictionary<EFormImage, System.Drawing.Image> FormImages
        {
            get { return null; }
        }
        #endregion

        /// <summary>
        /// Choosing the "All" entry (Index 0) still calls SetupModels(0), which lists only models
        /// whose IdMark is 0 plus a new "All" entry.
        /// </summary>
        private void OnTradeMarkChange(object sender, EventArgs e)
        {
            if (CBoxTradeMark.SelectedIndex == -1)
            {
                CBoxModels.Items.Clear();
                return;
            }

            var mark = (TradeMarkObj) CBoxTradeMark.SelectedItem;
            SetupModels(mark.Index);
        }

        /// <summary>
        /// The detail labels are cleared first because Search empties the list, so any row they
        /// described is gone.
        /// </summary>
        private void OnBtnSearchClick(object sender, EventArgs e)
        {
            ClearInfo();
            Search();
        }

        /// <summary>
        /// The designer turns AutoCheck off, so this handler moves the box through Checked,
        /// Indeterminate and Unchecked in that order and back to Checked; Search reads the three
        /// states as true, null and false.
        /// </summary>
        private void OnCompoundClick(object sender, EventArgs e)
        {
            switch (CHBoxCompound.CheckState)
            {
                case CheckState.Checked:
                    CHBoxCompound.CheckState = CheckState.Indeterminate;
                    break;
                case CheckState.Indeterminate:
                    CHBoxCompound.CheckState = CheckState.Unchecked;
                    break;
                case CheckState.Unchecked:
                    CHBoxCompound.CheckState = CheckState.Checked;
                    break;
            }
        }

        private void OnBtnHelpClick(object sender, EventArgs e)
        {
            AGS.ShowHelp(this, "FuelAggregParams");
        }

        /// <summary>
        /// The list has MultiSelect off, so the count check only rejects the case where no row is
        /// selected.
        /// </summary>
        private void OnBtnSaveClick(object sender, EventArgs e)
        {
            if (LvParams.SelectedItems.Count != 1)
            {
                TorlafenMessageBox.Show(LC.Localizer["Service.MsgSelectParams"], LC.Localizer["Service.MsgTitleFuelAggregation"],
                             MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return;
            }

            mSelParam = (KBFuelParam) LvParams.SelectedItems[0].Tag;

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// SelectedIndexChanged also fires when a row is deselected, which gives a count of 0 and
        /// clears the details.
        /// </summary>
        private void OnAggSelectionChanged(object sender, EventArgs e)
        {
            if (LvParams.SelectedItems.Count != 1)
            {
                ClearInfo();
                return;
            }

            var item = LvParams.SelectedItems[0];
            var par = (KBFuelParam) item.Tag;

            ShowInfo(par);
        }

        /// <summary>
        /// Every filter field is read from the current control state on each click; a null result
        /// leaves the list empty because it was cleared before the query.
        /// </summary>
        private void Search()
        {
            var filter = new SearchFilterParams();

            filter.Capacity = GetCapacity();
            filter.SensorType = GetSensorType();
            filter.DevType = GetDevType();
            filter.TradeMark = GetTradeMark();
            filter.Model = GetModel();
            filter.Types = GetVehicleTypes();

            switch (CHBoxCompound.CheckState)
            {
                case CheckState.Checked:
                    filter.Compound = true;
                    break;
                case CheckState.Indeterminate:
                    filter.Compound = null;
                    break;
                case CheckState.Unchecked:
                    filter.Compound = false;
                    break;
            }

            LvParams.Items.Clear();

            var kb = new BaseFuelKnowledgeBase();
            var res = kb.Search(filter);

            if (res != null)
            {
                SetupResultList(res);
            }
        }

        /// <summary>
        /// The capacity combo is not a drop-down list, so text typed into it leaves SelectedIndex
        /// at -1 and no capacity filter is applied.
        /// </summary>
        private CapacityRange GetCapacity()
        {
            if (CBoxCapacities.SelectedIndex == -1) return null;

            return (CapacityRange) CBoxCapacities.SelectedItem;
        }

        /// <summary>
        /// The "All" entry and an empty selection both give FuelSensorType.Unknown.
        /// </summary>
        private FuelSensorType GetSensorType()
        {
            if(CBoxSensorType.SelectedIndex == -1) return FuelSensorType.Unknown;

            return ((SensorTypeInfo) CBoxSensorType.SelectedItem).Type;
        }

        private DeviceType GetDevType()
        {
            if(CBoxDeviceType.SelectedIndex == -1) return DeviceType.UNKNOWN;
            return ((VerList) CBoxDeviceType.SelectedItem).Type;
        }

        /// <summary>
        /// Returns the mark's name rather than its index; the "All" entry (Index 0) and an empty
        /// selection both give null.
        /// </summary>
        private string GetTradeMark()
        {
            if (CBoxTradeMark.SelectedIndex == -1) return null;

            var mark = (TradeMarkObj) CBoxTradeMark.SelectedItem;

            if (mark.Index == 0) return null;

            return mark.Name;
        }

        /// <summary>
        /// Same rule as GetTradeMark: the model's name is returned, or null for "All" or no
        /// selection.
        /// </summary>
        private string GetModel()
        {
            if (CBoxModels.SelectedIndex == -1) return null;

            var model = (VehicleModelObj) CBoxModels.SelectedItem;
            if (model.Index == 0) return null;

            return model.Name;
        }

        /// <summary>
        /// Returns null rather than an empty list when nothing is checked; otherwise it returns the
        /// Index of each checked type, in list order.
        /// </summary>
        private List<int> GetVehicleTypes()
        {
            if (CLBoxVehicleTypes.CheckedItems.Count == 0) return null;

            var list = new List<int>();

            foreach (var item in CLBoxVehicleTypes.CheckedItems)
            {
                var vt = (VehicleTypeObj) item;

                list.Add(vt.Index);
            }

            return list;
        }

        /// <summary>
        /// Seven contiguous ranges, each boundary shared by two neighbours (60 ends the first and
        /// starts the second), with the last range open up to int.MaxValue.
        /// </summary>
        private void SetupCapacities()
        {
            CBoxCapacities.Items.Add(new CapacityRange(0, 60));
            CBoxCapacities.Items.Add(new CapacityRange(60, 100));
            CBoxCapacities.Items.Add(new CapacityRange(100, 200));
            CBoxCapacities.Items.Add(new CapacityRange(200, 400));
            CBoxCapacities.Items.Add(new CapacityRange(400, 800));
            CBoxCapacities.Items.Add(new CapacityRange(800, 1200));
            CBoxCapacities.Items.Add(new CapacityRange(1200, int.MaxValue));
        }

        private void SetupVehicleTypes()
        {
            var kb = new BaseFuelKnowledgeBase();
            var types = kb.LoadVehicleTypes();

            if (types != null)
            {
                foreach (var item in types)
                {
                    CLBoxVehicleTypes.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Sorted is switched off after the items are added so that the "All" entry inserted at
        /// index 0 stays on top instead of being placed in sort order. Its UNKNOWN type matches
        /// what GetDevType returns for no selection.
        /// </summary>
        private void SetupDeviceTypes()
        {
            foreach (var item in DevTypes.Devices)
            {
                CBoxDeviceType.Items.Add(item);
            }

            CBoxDeviceType.Sorted = false;
            var all = new VerList();
            all.Name = LC.Localizer["Common.All"];
            all.Type = DeviceType.UNKNOWN;

            CBoxDeviceType.Items.Insert(0, all);
        }

        /// <summary>
        /// The loop stops at the first item whose Type matches. Because "All" sits at index 0 with
        /// UNKNOWN, an UNKNOWN mDevType selects "All". If nothing matches, the selection is left
        /// unchanged.
        /// </summary>
        private void SelectDeviceType()
        {
            for (int i = 0; i < CBoxDeviceType.Items.Count; i++)
            {
                if (((VerList) CBoxDeviceType.Items[i]).Type == mDevType)
                {
                    CBoxDeviceType.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// A fixed list of four entries; GetSensorTypeName reads these same labels when rows are
        /// filled.
        /// </summary>
        private void SetupSensorTypes()
        {
            CBoxSensorType.Items.Add(new SensorTypeInfo(FuelSensorType.Unknown, LC.Localizer["Common.All"]));
            CBoxSensorType.Items.Add(new SensorTypeInfo(FuelSensorType.CAN, "CAN"));
            CBoxSensorType.Items.Add(new SensorTypeInfo(FuelSensorType.Swimmer, "Pływak"));
            CBoxSensorType.Items.Add(new SensorTypeInfo(FuelSensorType.Probe, "Sonda"));
        }

        /// <summary>
        /// When the cache is missing, the method returns before the "All" entry is inserted, so the
        /// combo stays empty.
        /// </summary>
        private void SetupTradeMarks()
        {
            var marks = (TradeMarksCache) AGS.CacheMgr.GetCache(CardFiles.TradeMarks);

            if(marks == null)  return;

            foreach (var item in marks.Items)
            {
                CBoxTradeMark.Items.Add(item);
            }

            CBoxTradeMark.Sorted = false;
            var all = new TradeMarkObj();
            all.Name = LC.Localizer["Common.All"];
            all.Index = 0;

            CBoxTradeMark.Items.Insert(0, all);
        }

        /// <summary>
        /// Clears the list first so switching marks does not pile up models; as with trade marks,
        /// Sorted is turned off before "All" is inserted at the top.
        /// </summary>
        private void SetupModels(int idMark)
        {
            CBoxModels.Items.Clear();

            var models = (VehicleModelsCache) AGS.CacheMgr.GetCache(CardFiles.VehicleModels);

            if(models == null) return;

            foreach (var model in models.Items)
            {
                if (model.IdMark == idMark)
                {
                    CBoxModels.Items.Add(model);
                }
            }

            CBoxModels.Sorted = false;
            var all = new VehicleModelObj();
            all.Name = LC.Localizer["Common.All"];
            all.Index = 0;
            CBoxModels.Items.Insert(0, all);
        }

        /// <summary>
        /// Changing SelectedIndex raises OnTradeMarkChange, which rebuilds the model list, so
        /// SelectModel only finds its model when called after this method.
        /// </summary>
        private void SelectTradeMark(int idMark)
        {
            for (int i = 0; i < CBoxTradeMark.Items.Count; i++)
            {
                var mark = (TradeMarkObj) CBoxTradeMark.Items[i];
                if (mark.Index == idMark)
                {
                    CBoxTradeMark.SelectedIndex = i;
                    break;
                }
            }
        }

        private void SelectModel(int idModel)
        {
            for (int i = 0; i < CBoxModels.Items.Count; i++)
            {
                var model = (VehicleModelObj) CBoxModels.Items[i];
                if (model.Index == idModel)
                {
                    CBoxModels.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Each tag string is compared with the type names and checks the first type it matches;
        /// tags with no matching name are skipped. mMOData must already have been read.
        /// </summary>
        private void SelectVehicleTypes()
        {
            foreach (var item in mMOData.VehicleTags)
            {
                for (int i = 0; i < CLBoxVehicleTypes.Items.Count; i++)
                {
                    var vType = (VehicleTypeObj) CLBoxVehicleTypes.Items[i];
                    if (vType.Name == item)
                    {
                        CLBoxVehicleTypes.SetItemChecked(i, true);
                        break;
                    }
                }
            }
        }

        private void SelectSensorType(FuelSensorType type)
        {
            for (int i = 0; i < CBoxSensorType.Items.Count; i++)
            {
                var stype = (SensorTypeInfo) CBoxSensorType.Items[i];
                if(stype.Type == type)
                {
                    CBoxSensorType.SelectedIndex = i;
                    break;
                }
            }
        }

        private void SetupResultList(List<KBFuelParam> res)
        {
            foreach (var item in res)
            {
                AddToList(item);
            }
        }

        /// <summary>
        /// Sub-items are added in the same order as the list view columns: vehicle, mark, model,
        /// year, device, sensor, interval, capacity and the multi-tank flag. The Tag holds the
        /// KBFuelParam that the selection and save handlers read back.
        /// </summary>
        private void AddToList(KBFuelParam par)
        {
            var itm = LvParams.Items.Add(par.ClientID);

            itm.SubItems.Add(par.VehicleName);
            itm.SubItems.Add(par.TradeMark);
            itm.SubItems.Add(par.Model);
            // A missing production year leaves the cell empty instead of showing a value.
            itm.SubItems.Add(par.ProdYear.HasValue ? par.ProdYear.Value.ToString() : "");
            itm.SubItems.Add(GetDeviceTypeName(par.DevType));
            itm.SubItems.Add(GetSensorTypeName(par.SensorType));
            itm.SubItems.Add(par.Interval.ToString());
            itm.SubItems.Add(par.Capacity.ToString());
            itm.SubItems.Add(par.Compound ? "Tak" : "Nie");

            itm.Tag = par;
        }

        /// <summary>
        /// The name comes from the device combo's items, so that combo must be filled first;
        /// UNKNOWN resolves to the "All" label, and a type not in the list gives an empty string.
        /// </summary>
        private string GetDeviceTypeName(DeviceType type)
        {
            for (int i = 0; i < CBoxDeviceType.Items.Count; i++)
            {
                var item = (VerList) CBoxDeviceType.Items[i];
                if(item.Type == type) return item.Name;
            }

            return "";
        }

        private string GetSensorTypeName(FuelSensorType type)
        {
            for (int i = 0; i < CBoxSensorType.Items.Count; i++)
            {
                var item = (SensorTypeInfo)CBoxSensorType.Items[i];
                if (item.Type == type) return item.Name;
            }

            return "";
        }

        /// <summary>
        /// "-" is the same placeholder the designer gives these labels.
        /// </summary>
        private void ClearInfo()
        {
            TBoxComment.Text = "";

            LMoveFilerValue.Text = "-";
            LWorkfilterValue.Text = "-";
            LVoltageFilterValue.Text = "-";
        }

        /// <summary>
        /// The description is shown first. If parsing par.Params or reading any filter throws, the
        /// handler clears every field and puts the exception message in the comment box instead.
        /// </summary>
        private void ShowInfo(KBFuelParam par)
        {
            TBoxComment.Text = par.Description;

            try
            {
                var FXMLcfg = new FuelAlgXMLConfig("FuelTorlafen");
                FXMLcfg.LoadXML(par.Params);
                FXMLcfg.Load();

                var fcfg = FXMLcfg.MainParameters;

                // A move filter is shown only when MoveParamId is positive. A binary filter shows
                // just the parameter name; otherwise the threshold is appended, so a move value of
                // 5 reads "name > 5".
                if (fcfg.MoveFilter != null && fcfg.MoveFilter.MoveParamId > 0)
                {
                    string txt = GetParamName(fcfg.MoveFilter.ParamType);

                    if (!fcfg.MoveFilter.MoveBinary)
                    {
                        txt += " > " + fcfg.MoveFilter.MoveValue.ToString();
                    }

                    LMoveFilerValue.Text = txt;
                }
                else
                {
                    LMoveFilerValue.Text = "-";
                }

                if (fcfg.PowerFilter != null && fcfg.PowerFilter.VoltageId > 0)
                {
                    // The voltage line always uses the VOLTAGE parameter name, whatever the
                    // filter's own parameter id is.
                    LVoltageFilterValue.Text = GetParamName(ParamTypes.VOLTAGE) + " > " +
                                               fcfg.PowerFilter.VoltageLevel.ToString();
                }
                else
                {
                    LVoltageFilterValue.Text = "-";
                }

                if (fcfg.WorkFilter != null && fcfg.WorkFilter.WorkParamId > 0)
                {
                    string txt = GetParamName(fcfg.WorkFilter.ParamType);

                    // The work time percentage is appended in both branches; for example a
                    // non-binary filter with value 10 and time 30 reads "name > 10 [30 %]".
                    if (!fcfg.WorkFilter.WorkBinary)
                    {
                        txt += " > " + fcfg.WorkFilter.WorkValue.ToString() +
                               string.Format(" [{0} %]", fcfg.WorkFilter.WorkTime);
                    }
                    else
                    {
                        txt += string.Format(" [{0} %]", fcfg.WorkFilter.WorkTime);
                    }

                    LWorkfilterValue.Text = txt;
                }
                else
                {
                    LWorkfilterValue.Text = "-";
                }
            }
            catch(Exception err)
            {
                ClearInfo();
                TBoxComment.Text = err.Message;
            }
        }

        /// <summary>
        /// This is called only from inside ShowInfo's try block, so a failed lookup ends up in that
        /// method's catch handler.
        /// </summary>
        private string GetParamName(ParamTypes pType)
        {
            return MOParamTypes.Dict[pType];
        }

        public KBFuelParam SelectedParam
        {
            get { return mSelParam; }
        }
    }
}
