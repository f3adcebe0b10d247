/*
 * Shows and edits event aggregations for one vehicle. A unit picked in the tree fills the vehicle
 * list. Picking a vehicle makes SetContent read a BaseEventParamsReader into mActData and fill the
 * aggregated-value combo. Selecting index 0 there raises OnAggregationValueChanged, which fills
 * the aggregation combo, and selecting in that combo raises OnAggregationChanged, which fills the
 * read-only detail fields. Toolbar and section buttons open FWizEvent, FEditEvent or FRecalcEvent
 * on the current selection and then update the combo and the AggregValueParams list together.
 * EnableCtrls and EnableButtons gate every action on the grant from SetGrants, a non-archived
 * unit, a selected vehicle and the current combo selections.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Schedule;
using DevComponents.Editors;
using DevComponents.Tree;
using Torlafen.LangTools;
using MD = Torlafen.Kernel;
using MGC = Torlafen.CommonComp;
using MC = FentaTo;
using MDan = Torlafen.Kernel.AGS;
using MDat = Torlafen.DataTypes;
using RD = Torlafen.ResData.Properties;
using Torlafen.Service.Properties;

namespace Torlafen.Service
{
    public partial class EventAggregParams : BaseForms.CFBaseForm, ILocalizable, Plugins.IFormPlugin, Plugins.IFormInitialize
    {
        #region Zmienne i definicje

        /// <summary>
        /// Static, so every instance of this form shares the one FormInfo that is set through Info.
        /// </summary>
        private static Plugins.FormInfo mFormInfo = null;

        /// <summary>
        /// Stays false until SetGrants grants access, and EnableCtrls keeps all editing controls
        /// disabled while it is false.
        /// </summary>
        private bool mAccessGranted = false;
        /// <summary>
        /// Replaced by a new reader on each SetContent call and null until then.
        /// OnAggregationChanged looks up parameters in it, it is handed to the wizard and edit
        /// dialogs, and RefreshContent reloads from its IdMeasureObject.
        /// </summary>
        private Service.BaseEventParamsReader mActData = null;

        #endregion

        #region Konstruktor / Destruktor

        /// <summary>
        /// Builds the controls, swaps in colours and images, and applies localized texts. It then
        /// disables editing because no vehicle is loaded yet.
        /// </summary>
        public EventAggregParams()
        {
            InitializeComponent();
            ChangeColors();
            this.Localize();
            EnableCtrls(false);
        }

        #endregion

        #region Funkcje IFormintegrated

        /// <summary>
        /// Texts change only when a localizer exists, so without one the designer texts stay. The
        /// threshold unit is blanked here and filled later from the selected parameter's unit.
        /// </summary>
        public void Localize() // bez parametrów
        {
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["Service.EventAggregParamsTitle"];
                this.LabelSearch.Text = LC.Localizer["Common.Search_"];
                this.BLineEventAggregation.Text = LC.Localizer["Service.CWTileEventAggreg"];
                this.LabelAggregValue.Text = LC.Localizer["Service.LabelAggregValue"];
                this.LabelAggregStart.Text = LC.Localizer["Service.LabelAggregStart"];
                this.LabelAggregEnd.Text = LC.Localizer["Service.LabelAggregEnd"];
                this.ChBoxAggregActive.Text = LC.Localizer["Service.LabelAggregActive"];
                this.BLineEventAggParams.Text = LC.Localizer["Service.CWTileEventParams"];
                this.LabelParameter.Text = LC.Localizer["Service.LabelParameter"];
                this.LabelEventAggSign.Text = LC.Localizer["Service.LabelEventAggSign"];
                this.LabelEventThreshold.Text = LC.Localizer["Service.LabelEventThreshold"];
                this.LabelEventThresholdUnit.Text = "";
                // Ostatnie opcje przycisków
                AddHint(BItemAddNew,
                    LC.Localizer["CardFiles.AddTitle"],
                    "",
                    LC.Localizer["Service.EventBtnAddHint"]);
                // Every hint is built the same way: a localized title, an empty middle text and a
                // localized description.
                AddHint(BItemAddCopy,
                    LC.Localizer["Service.AddCopyTitle"],
                    "",
                    LC.Localizer["Service.EventBtnAddCopyHint"]);
                AddHint(BItemEdit,
                    LC.Localizer["CardFiles.ModTitle"],
                    "",
                    LC.Localizer["Service.EventBtnEditHint"]);
                AddHint(BItemRecalc,
                    LC.Localizer["Service.RecalcTitleHint"],
                    "",
                    LC.Localizer["Service.EventRecalcHint"]);
                AddHint(BItemDel,
                    LC.Localizer["CardFiles.DelTitle"],
                    "",
                    LC.Localizer["Service.EventBtnDelHint"]);
                AddHint(BItemHelp,
                    LC.Localizer["CardFiles.HelpTitle"],
                    "",
                    LC.Localizer["CardFiles.HelpHint"]);
                AddHint(CBTreeUnits,
                    LC.Localizer["CardFiles.TreeUnitsTitle"],
                    "",
                    LC.Localizer["CardFiles.TreeUnitsHint"]);
                AddHint(TBoxFilter,
                    LC.Localizer["CardFiles.FilterTitle"],
                    "",
                    LC.Localizer["CardFiles.TBoxFilterHint"]);

                // Opcje przycisków w sekcjach
                AddHint(BtnEditAggreg,
                    LC.Localizer["CardFiles.ModTitle"],
                    "",
                    LC.Localizer["Service.BtnEditEventAggregHint"]);
                AddHint(BtnEditParams,
                    LC.Localizer["CardFiles.ModTitle"],
                    "",
                    LC.Localizer["Service.BtnEditEventParamsHint"]);
            }
        }

        /// <summary>
        /// The two section buttons get the FEditEvent page they open as their Tag, and
        /// OnBtnEditSectionClick casts that Tag back. This must therefore run before either button
        /// can be clicked. The method always returns true.
        /// </summary>
        public bool InitContent()
        {
            this.Icon = RD.Resources.Diagram;
            this.BtnEditAggreg.Tag = FEditEvent.EPageEditEvent.TabOptions;
            this.BtnEditParams.Tag = FEditEvent.EPageEditEvent.TabParams;
            this.CBTreeUnits.RefreshTree();
            FillLViewVehicle();
            EnableCtrls(false);
            return true;
        }

        /// <summary>
        /// The requested state is ANDed with the access grant, a non-archived unit and a selected
        /// vehicle. For example, a request for true on an archived unit yields false, and then
        /// every combo and button is disabled.
        /// </summary>
        private void EnableCtrls(bool enabled)
        {
            MD.OrgUnitObj unit = this.CBTreeUnits.SelectedUnit;
            bool archived = (unit != null) && unit.IsArchived;
            enabled = (enabled && this.mAccessGranted && !archived);
            // Only a SelectedVehicle of exactly 0 disables the controls here.
            enabled = (enabled && this.VehiclesList.SelectedVehicle != 0);
            this.CBoxAggregValue.Enabled = enabled;
            this.CBoxAggregations.Enabled = enabled;
            this.EnableButtons(enabled);
        }

        /// <summary>
        /// Add New needs only an aggregated value. Copy, edit, delete and both section buttons need
        /// a selected aggregation. Recalculate also needs that aggregation not to be switched off.
        /// For example, an aggregation with Off true enables edit and delete but leaves recalculate
        /// disabled.
        /// </summary>
        private void EnableButtons(bool enabled)
        {
            bool value = enabled && (CBoxAggregValue.SelectedItem != null);
            BItemAddNew.Enabled = value;
            value = enabled && (CBoxAggregations.SelectedItem != null);
            bool recalc = value;
            if (CBoxAggregations.SelectedItem != null)
            {
                var item = (EventConditionParams)CBoxAggregations.SelectedItem;
                recalc = value && !item.Off.Value;
            }
            BItemAddCopy.Enabled = value;
            BItemEdit.Enabled = value;
            BItemDel.Enabled = value;
            BItemRecalc.Enabled = recalc;
            this.BtnEditAggreg.Enabled = value;
            this.BtnEditParams.Enabled = value;
        }

        /// <summary>
        /// Replaces the designer background colours with shared constants. It also replaces the
        /// placeholder images that the designer gave to every toolbar item.
        /// </summary>
        private void ChangeColors()
        {
            TBoxFilter.BackColor = MD.AGS.Const.TextBoxBgColor;
            VehiclesList.BackColor = MD.AGS.Const.ListBgColor; // 245, 249, 255 - trochę szare
            // Podgląd agregacji
            TBoxAggregEnd.BackColor = MD.AGS.Const.TextBoxBgColor; // 245, 249, 255 - trochę szare
            // Parametry progowe agregacji
            TBoxParameter.BackColor = MD.AGS.Const.TextBoxBgColor; // 245, 249, 255 - trochę szare
            TBoxEventAggSign.BackColor = MD.AGS.Const.TextBoxBgColor; // 245, 249, 255 - trochę szare
            TBoxEventThreshold.BackColor = MD.AGS.Const.TextBoxBgColor; // 245, 249, 255 - trochę szare
            this.BItemAddNew.Image = RD.Resources.Add16;
            this.BItemAddCopy.Image = Resources.AddByCopy16;
            this.BItemEdit.Image = RD.Resources.Edit16;
            this.BItemRecalc.Image = Resources.Recalculate16;
            this.BItemDel.Image = RD.Resources.Delete16;
            this.BItemHelp.Image = RD.Resources.Info16;
            this.BtnEditAggreg.Image = RD.Resources.Edit16;
            this.BtnEditParams.Image = RD.Resources.Edit16;
        }

        // Funkcje wyglądu i obsługi
        public override bool SetGrants(MDat.EUserRightLevel level)
        {
            // The translator, client, dispatcher and position-only levels are denied and every
            // other level is granted. The result is always true. The new grant does not re-run
            // EnableCtrls, so it takes effect on the next enabling pass.
            if ((level == MDat.EUserRightLevel.mTranslator) ||
                (level == MDat.EUserRightLevel.mClient) ||
                 (level == MDat.EUserRightLevel.mDispatcher) ||
                (level == MDat.EUserRightLevel.mPositionOnly))
                this.mAccessGranted = false;
            else
                this.mAccessGranted = true;
            return true;
        }

        #endregion

        #region Funkcje IFormPlugin

        /// <summary>
        /// Reads and writes the static field, so setting it on one instance changes it for all.
        /// </summary>
        public Plugins.FormInfo Info
        {
            get
            {
                return mFormInfo;
            }
            set
            {
                mFormInfo = value;
            }
        }

        /// <summary>
        /// Returns the form's current icon, which InitContent sets.
        /// </summary>
        public Icon FormIcon
        {
            get
            {
                return this.Icon;
            }
        }

        // poki co niewykorzystane
        public Dictionary<Plugins.EFormImage, Image> FormImages
        {
            // Always null.
            get
            {
                return null;
            }
        }

        // class property
        public override Plugins.ContentNotifyArgs ActState
        {
            // Always null.
            get
            {
                return null;
            }
        }

        #endregion

        #region Obsługa zdarzeń

        /// <summary>
        /// Opens help under the topic key "EventAggregParams".
        /// </summary>
        private void OnBtnHelpClick(object sender, EventArgs e)
        {
            MD.AGS.ShowHelp(this, "EventAggregParams");
        }

        /// <summary>
        /// A new unit means a new vehicle list. Both combos are fully cleared so that no
        /// aggregation of a vehicle from the old unit stays visible.
        /// </summary>
        private void OnOrgUnitChanged(object sender, AdvTreeNodeEventArgs e)
        {
            this.FillLViewVehicle();
            this.ClearContent(true);
            this.EnableCtrls(false);
        }

        /// <summary>
        /// Filters the list by the lower-cased text, stores the visible row count as ObjectCount
        /// and passes that count to listeners.
        /// </summary>
        private void OnFilterTextChanged(object sender, System.EventArgs e)
        {
            VehiclesList.Filter(TBoxFilter.Text.ToLower());
            this.ObjectCount = VehiclesList.RowCount;
            if (ContentNotify != null) // informuj inne, że treść okna została zmieniona
                ContentNotify(this, new Plugins.ContentNotifyArgs(this.ActIndex, Plugins.EContentNotifyType.ContentUpdated, ObjectCount));
        }

        /// <summary>
        /// Clears the aggregation list and details first. Content loads only when a row is actually
        /// selected, so a cleared selection leaves the panel empty and disabled.
        /// </summary>
        private void OnVechicleChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            this.ClearContent(false);
            this.EnableCtrls(false);
            if (e.NewSelectedIndicies.Length > 0)
                this.SetContent(VehiclesList.SelectedVehicle);
        }

        /// <summary>
        /// Rebuilds the aggregation combo from the chosen value's Aggregations. Setting
        /// SelectedIndex to 0 raises OnAggregationChanged, which shows the first entry before
        /// EnableCtrls runs.
        /// </summary>
        private void OnAggregationValueChanged(object sender, EventArgs e)
        {
            this.ClearContent(false);
            if (this.CBoxAggregValue.SelectedItem == null)
            {
                this.EnableButtons(false);
                return;
            }
            var item = (Service.AggregValueParams)CBoxAggregValue.SelectedItem;
            foreach (Service.EventConditionParams par in item.Aggregations)
                CBoxAggregations.Items.Add(par);
            if (CBoxAggregations.Items.Count > 0)
                CBoxAggregations.SelectedIndex = 0;
            this.EnableCtrls(true);
        }

        /// <summary>
        /// Also called directly with null arguments from EditFuelParams to redraw the current
        /// aggregation after an edit. The details are cleared first so that no field keeps text
        /// from the previous aggregation.
        /// </summary>
        private void OnAggregationChanged(object sender, EventArgs e)
        {
            this.ClearAggregation();
            if (this.CBoxAggregations.SelectedItem == null)
            {
                this.EnableButtons(false);
                return;
            }
            var aggregValue = (Service.AggregValueParams)this.CBoxAggregValue.SelectedItem;
            var agg = (Service.EventConditionParams)this.CBoxAggregations.SelectedItem;
            // Podgląd agregacji
            if (agg.StopTime.HasValue)
                TBoxAggregEnd.Text = agg.StopTime.Value.ToLocalTime().ToString();
            else
                TBoxAggregEnd.Text = "-";
            // The checkbox shows the inverse of Off, so an aggregation that is switched off
            // appears unchecked.
            ChBoxAggregActive.Checked = !agg.Off.Value;
            // Parametry progowe agregacji
            var par = mActData.GetParameter(agg.IdParameter.Value);
            // The unit is shown in brackets, so a JM of "l" becomes "[l]". A null JM leaves the
            // unit label empty.
            if (par != null)
            {
                TBoxParameter.Text = par.Name;
                if (par.JM.IsNull)
                    LabelEventThresholdUnit.Text = "";
                else
                    LabelEventThresholdUnit.Text = String.Format("[{0}]", par.JM.Value);
            }

            // Maps the comparison sign to its symbol. The in-area and not-in-area signs use
            // localized text, and any other value gives an empty field.
            switch (agg.Sign)
            {
                case MDat.BoolSign.isEqual:
                    TBoxEventAggSign.Text = "=";
                    break;
                case MDat.BoolSign.isGreater:
                    TBoxEventAggSign.Text = ">";
                    break;
                case MDat.BoolSign.isGreaterAndEqual:
                    TBoxEventAggSign.Text = ">=";
                    break;
                case MDat.BoolSign.isLess:
                    TBoxEventAggSign.Text = "<";
                    break;
                case MDat.BoolSign.isLessAndEqual:
                    TBoxEventAggSign.Text = "<=";
                    break;
                case MDat.BoolSign.isNotEqual:
                    TBoxEventAggSign.Text = "<>";
                    break;
                case MDat.BoolSign.isIn:
                    TBoxEventAggSign.Text = LC.Localizer["Service.LabelEventSignInArea"];
                    break;
                case MDat.BoolSign.isNotIn:
                    TBoxEventAggSign.Text = LC.Localizer["Service.LabelEventSignNotInArea"];
                    break;
                default:
                    TBoxEventAggSign.Text = "";
                    break;
            }
            // When the aggregated value's id is 4, or the parameter is a bit mask, the sign and
            // threshold labels switch to area wording and the threshold is shown as an area.
            if ((aggregValue.IdAggregationValue == 4) ||
                ((par != null) && (par.IdParamType == MDat.ParamTypes.ptBitMask)))
            {
                LabelEventAggSign.Text = LC.Localizer["Service.LabelEventAggAreasSign"];
                LabelEventThreshold.Text = LC.Localizer["Service.LabelThresholdArea"];
                // A value of zero means all areas. Any other value is converted to an int id and
                // looked up in the areas cache. For example, 12 with no cached area 12 shows "12".
                if (agg.Value == Decimal.Zero)
                {
                    TBoxEventThreshold.Text = LC.Localizer["Service.LabelEventAggAllAreas"];
                }
                else
                {
                    var area = ((MD.AreaCache)MD.AGS.CacheMgr.GetCache(MDat.CardFiles.Areas)).
                        GetItem(Decimal.ToInt32(agg.Value));
                    if (area != null)
                        TBoxEventThreshold.Text = area.Name;
                    else
                        TBoxEventThreshold.Text = agg.Value.ToString();
                }
            }
            else
            {
                // The normal labels are restored here because a previous selection may have
                // switched them to area wording.
                LabelEventAggSign.Text = LC.Localizer["Service.LabelEventAggSign"];
                LabelEventThreshold.Text = LC.Localizer["Service.LabelEventThreshold"];
                // For a binary parameter, zero shows the localized off text and any non-zero value
                // shows the on text. Other parameters show the plain decimal value.
                if ((par != null) && par.IsBinary)
                {
                    if (agg.Value == Decimal.Zero)
                    {
                        TBoxEventThreshold.Text = LC.Localizer["Service.LabelEventAggBinaryOff"];
                    }
                    else
                    {
                        TBoxEventThreshold.Text = LC.Localizer["Service.LabelEventAggBinaryOn"];
                    }
                }
                else
                {
                    TBoxEventThreshold.Text = agg.Value.ToString();
                }
            }
            // Re-evaluates the buttons for the new selection, since recalculation depends on this
            // aggregation's Off flag.
            this.EnableCtrls(true);
        }

        #region Obsługa przycisków dla agregacji

        /// <summary>
        /// The wizard gets the vehicle data and the chosen value. On OK the new aggregation goes
        /// into both the model list and the combo, and selecting it shows its details. Cancel
        /// changes nothing.
        /// </summary>
        private void OnBtnAddNewClick(object sender, EventArgs e)
        {
            if (this.CBoxAggregValue.SelectedItem == null)
                return;
            var aggregValue = (Service.AggregValueParams)CBoxAggregValue.SelectedItem;

            var wizard = new FWizEvent();
            wizard.VehicleData = this.mActData;
            wizard.AggregateValue = aggregValue;
            wizard.InitContent();
            if (wizard.ShowDialog() == DialogResult.OK)
            {
                aggregValue.Aggregations.Add(wizard.NewAggregation);
                var idx = CBoxAggregations.Items.Add(wizard.NewAggregation);
                CBoxAggregations.SelectedIndex = idx;
            }
        }

        /// <summary>
        /// Same as adding, but the selected aggregation is passed as a template. If the wizard asks
        /// to continue the current one, the source aggregation's StopTime is set to the new
        /// StartTime. For example, a copy starting on the 10th closes the source on the 10th.
        /// </summary>
        private void OnBtnAddCopyClick(object sender, EventArgs e)
        {
            if ((this.CBoxAggregations.SelectedItem == null) || (this.CBoxAggregValue.SelectedItem == null))
                return;
            var aggregValue = (Service.AggregValueParams)this.CBoxAggregValue.SelectedItem;
            var agg = (Service.EventConditionParams)CBoxAggregations.SelectedItem;

            var wizard = new FWizEvent();
            wizard.VehicleData = this.mActData;
            wizard.AggregateValue = aggregValue;
            wizard.CurrentAggregation = agg;
            wizard.InitContent();
            if (wizard.ShowDialog() == DialogResult.OK)
            {
                aggregValue.Aggregations.Add(wizard.NewAggregation);
                var idx = CBoxAggregations.Items.Add(wizard.NewAggregation);
                CBoxAggregations.SelectedIndex = idx;
                if (wizard.ContinueCurrent)
                {
                    agg.StopTime = wizard.NewAggregation.StartTime.Value;
                }
            }
        }

        /// <summary>
        /// Opens the edit dialog on its options page for the selected aggregation.
        /// </summary>
        private void OnBtnEditClick(object sender, EventArgs e)
        {
            if ((this.CBoxAggregations.SelectedItem == null) || (this.CBoxAggregValue.SelectedItem == null))
                return;
            var eventValue = (Service.AggregValueParams)this.CBoxAggregValue.SelectedItem;
            var agg = (Service.EventConditionParams)CBoxAggregations.SelectedItem;
            EditFuelParams(eventValue, agg, FEditEvent.EPageEditEvent.TabOptions);
        }

        /// <summary>
        /// Passes the aggregation id, its start and its possibly open StopTime. The dialog result
        /// is not used.
        /// </summary>
        private void OnBtnRecalcClick(object sender, EventArgs e)
        {
            if (this.CBoxAggregations.SelectedItem == null)
                return;
            var agg = (Service.EventConditionParams)CBoxAggregations.SelectedItem;
            var frmCalc = new FRecalcEvent();
            frmCalc.IdAggregation = agg.IdEventCondition.Value;
            frmCalc.StartTime = agg.StartTime.Value;
            frmCalc.StopTime = agg.StopTime;
            frmCalc.InitContent();
            frmCalc.ShowDialog();
        }

        /// <summary>
        /// Asks for confirmation and then removes the aggregation by id. Only on success does it
        /// post a card-file message with this application's token, so other clients reload while
        /// RefreshContent here skips its own message. A failed removal leaves the combo and the
        /// model list unchanged.
        /// </summary>
        private void OnBtnDelClick(object sender, EventArgs e)
        {
            if (this.CBoxAggregations.SelectedItem == null)
                return;
            var agg = (Service.EventConditionParams)this.CBoxAggregations.SelectedItem;

            if (MD.TorlafenMessageBox.Show(LC.Localizer["Service.MsgDelEventAggregQuery"],
                LC.Localizer["Service.MsgTitleEventAggregation"],
                MessageBoxButtons.YesNo,
                MD.MessageBoxIconA.Question) != DialogResult.Yes)
                return;

            if (Service.BaseEventAggData.RemoveAggregation(agg.IdEventCondition.Value))
            {
                MD.AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(MDat.CardFiles.EventsCondition,
                    MDat.ModTypes.ModElement, agg.IdEventCondition.Value, MD.AGS.ApplicationToken), typeof(Shared.Communication3.MSG_CardFileMsgReply));
                // The aggregation is removed from both the combo and the model list so the two
                // stay in step. Then the first remaining entry is selected, or the details are
                // cleared when none is left.
                CBoxAggregations.Items.Remove(agg);
                ((Service.AggregValueParams)this.CBoxAggregValue.SelectedItem).Aggregations.Remove(agg);
                if (CBoxAggregations.Items.Count > 0)
                    CBoxAggregations.SelectedIndex = 0;
                else
                    ClearAggregation();
            }
        }

        #endregion

        #region Obsługa przycisków dla agregacji

        /// <summary>
        /// The page to open comes from the button's Tag, which InitContent sets, so the sender must
        /// be one of the two section buttons.
        /// </summary>
        private void OnBtnEditSectionClick(object sender, EventArgs e)
        {
            if ((this.CBoxAggregations.SelectedItem == null) || (this.CBoxAggregValue.SelectedItem == null))
                return;
            var aggregValue = (Service.AggregValueParams)CBoxAggregValue.SelectedItem;
            var eventParams = (Service.EventConditionParams)CBoxAggregations.SelectedItem;
            var btn = sender as Button;
            EditFuelParams(aggregValue, eventParams, (FEditEvent.EPageEditEvent)btn.Tag);
        }

        #endregion

        /// <summary>
        /// Opens the edit dialog on the given page. On OK with ContinueCurrent, the new aggregation
        /// is added to both lists and the old one is closed at the new start time; selecting the
        /// new one raises the redraw. Otherwise the current aggregation is redrawn and a
        /// recalculation from its StartTime may follow.
        /// </summary>
        private void EditFuelParams(AggregValueParams par, EventConditionParams agg, FEditEvent.EPageEditEvent page)
        {
            var frmEvent = new FEditEvent();
            frmEvent.VehicleData = this.mActData;
            frmEvent.EventParameters = par;
            frmEvent.CurrentAggregation = agg;
            frmEvent.InitContent();
            frmEvent.SetActivePage(page);
            if (frmEvent.ShowDialog() == DialogResult.OK)
            {
                if (frmEvent.ContinueCurrent)
                {
                    par.Aggregations.Add(frmEvent.NewAggregation);
                    var idx = CBoxAggregations.Items.Add(frmEvent.NewAggregation);
                    agg.StopTime = frmEvent.NewAggregation.StartTime.Value;
                    CBoxAggregations.SelectedIndex = idx;
                }
                else
                {
                    OnAggregationChanged(null, null);
                    // OnAndRecalculate recalculates through BaseEventAggData and Recalculate asks
                    // the server. Any other option starts no recalculation.
                    switch (frmEvent.RecalcOptions)
                    {
                        case FEditEvent.RecalculateOptions.OnAndRecalculate:
                            DBRecalc(agg.IdEventCondition.Value, agg.StartTime.Value);
                            break;
                        case FEditEvent.RecalculateOptions.Recalculate:
                            ServerRecalc(agg.IdEventCondition.Value, agg.StartTime.Value);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// After confirmation, recalculates through BaseEventAggData from the given time. Its
        /// result is not checked.
        /// </summary>
        private void DBRecalc(int idAgg, DateTime recalcFrom)
        {
            if (MD.TorlafenMessageBox.Show(LC.Localizer["Service.MsgAggregationFullRecalc"],
                LC.Localizer["Service.MsgTitleEventAggregation"],
                MessageBoxButtons.YesNo,
                MD.MessageBoxIconA.Question) == DialogResult.Yes)
            {
                Service.BaseEventAggData.Recalculate(idAgg, recalcFrom);
            }
        }

        /// <summary>
        /// After confirmation, asks the diagnostics connection to recalculate for the current
        /// database, the aggregation id, the Event module, the start time and the current user. A
        /// false reply shows an error box.
        /// </summary>
        private void ServerRecalc(int idAgg, DateTime recalcFrom)
        {
            if (MD.TorlafenMessageBox.Show(LC.Localizer["Service.MsgAggregationFullRecalc"],
                LC.Localizer["Service.MsgTitleEventAggregation"],
                MessageBoxButtons.YesNo,
                MD.MessageBoxIconA.Question) == DialogResult.Yes)
            {
                if (MD.AGS.DiagConn.RecalculateAggreg(MD.AGS.CurrentDBName, idAgg, MDat.AggregationModules.Event, recalcFrom, MDan.Glob.User.IdDbUser) == false)
                    MD.TorlafenMessageBox.Show(LC.Localizer["Service.MsgAggregationRecalcFail"],
                        LC.Localizer["Service.MsgTitleEventAggregation"],
                        MessageBoxButtons.OK,
                        MD.MessageBoxIconA.Error);
            }
        }

        #endregion

        #region Funkcje prywatne

        /// <summary>
        /// Asks the host to recheck the form size, then reads the vehicle into a fresh reader. On
        /// success it refills the values, and selecting the first one cascades through both combo
        /// handlers. On failure everything is cleared, but mActData still holds the reader that
        /// failed.
        /// </summary>
        private void SetContent(int id)
        {
            if (ContentNotify != null) // informuj, żeby zverifikować rozmiary okna
                ContentNotify(this, new Plugins.ContentNotifyArgs(this.ActIndex, Plugins.EContentNotifyType.RecheckFormSize));
            this.EnableCtrls(true);
            mActData = new BaseEventParamsReader();
            if (mActData.Read(id))
            {
                this.CBoxAggregValue.Items.Clear();
                foreach (var aggreg in mActData.EventAggregations)
                    this.CBoxAggregValue.Items.Add(aggreg);
                if (this.CBoxAggregValue.Items.Count > 0)
                    this.CBoxAggregValue.SelectedIndex = 0;
                if (ContentNotify != null) // informuj inne, że treść okna została zmieniona
                    ContentNotify(this, new Plugins.ContentNotifyArgs(this.ActIndex, Plugins.EContentNotifyType.ContentChanged));
            }
            else
            {
                this.ClearContent(true);
                if (ContentNotify != null) // informuj inne, że treść okna zostanie uaktualniona
                    ContentNotify(this, new Plugins.ContentNotifyArgs(this.ActIndex, Plugins.EContentNotifyType.ContentUpdating));
            }
        }

        /// <summary>
        /// The value combo is cleared only when all is true. The aggregation combo and the details
        /// are always cleared.
        /// </summary>
        private void ClearContent(bool all)
        {
            if (all)
                this.CBoxAggregValue.Items.Clear();
            this.CBoxAggregations.Items.Clear();
            this.ClearAggregation();
        }

        /// <summary>
        /// Resets only the read-only fields and the checkbox. The labels and the threshold unit
        /// keep their last text.
        /// </summary>
        private void ClearAggregation()
        {
            TBoxAggregEnd.Text = "";
            TBoxParameter.Text = "";
            TBoxEventAggSign.Text = "";
            TBoxEventThreshold.Text = "";
            this.ChBoxAggregActive.Checked = false;
        }

        /// <summary>
        /// With no unit selected the list is emptied. Otherwise it is reloaded for the unit's
        /// index, with undefined object and parameter types.
        /// </summary>
        private void FillLViewVehicle()
        {
            var item = CBTreeUnits.SelectedUnit;
            if (item == null)
            {
                VehiclesList.ClearList();
                return;
            }
            var typParam = MDat.MOTypes.mtUndefined;
            VehiclesList.RefreshList(item.Index, typParam, MDat.ParamTypes.ptUndefined);
        }

        #endregion

        #region Odświeżenie okna, Czyszczenie i Tworzenie

        /// <summary>
        /// The base refresh runs first. Changes of localization or of opened parameters are ignored
        /// here.
        /// </summary>
        public override void RefreshContent(MD.ERefreshReason reason, Plugins.RefreshArgs param)
        {
            base.RefreshContent(reason, param);

            switch (reason)
            {
                case MD.ERefreshReason.LocalChanged: // lokalizacja zmieniona
                    break;
                case MD.ERefreshReason.OpenedParams: // dodatkowe parametry okna
                    break;
                default:
                    // A change of organisational units or companies rebuilds the unit tree,
                    // keeping the current unit when one is selected.
                    if ((param.CardFile == MDat.CardFiles.OrgUnits) ||
                        (param.CardFile == MDat.CardFiles.MOCompanies))
                    {
                        var item = CBTreeUnits.SelectedUnit;
                        if (item == null)
                            CBTreeUnits.RefreshTree();
                        else
                            CBTreeUnits.RefreshTree(item.Index);
                    }
                    else if ((param.CardFile == MDat.CardFiles.EventsCondition) &&
                        (param.Token != MD.AGS.ApplicationToken))
                    {
                        // The vehicle is reloaded only when the changed id matches the selected
                        // aggregation. Changes to any other aggregation leave the form as it is.
                        if (this.CBoxAggregations.SelectedItem == null)
                            return;
                        var agg = (Service.EventConditionParams)this.CBoxAggregations.SelectedItem;
                        if (param.Index == agg.IdEventCondition.Value)
                            this.SetContent(this.mActData.IdMeasureObject.Value);
                    }
                    break;
            }
        }

        #endregion
    }
}
