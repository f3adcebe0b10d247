/*
 * Runs a five-page wizard dialog that builds a new alarm: the user picks objects, then an alarm
 * definition from a table, then fills type-specific parameters and a period page, and Finish
 * leaves the built alarm in Result. InitContent sets each page's Tag to its step number 0–4 in the
 * designer's page order, and the Next, Finish and page-change handlers branch on that number.
 * Three fields carry state between handlers: mObjects holds the confirmed objects, mResult the
 * alarm under construction, and mParams the parameter editor on step 3, or null when the chosen
 * type has none, in which case page changes skip step 3. InitContent adds the table columns, icons
 * and child-control content that the later handlers read, so it is expected to run before the
 * dialog is shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.Plugins;
using XPTable.Models;
using XPTable.Events;
using Torlafen.CommonComp;
using WebApiLibrary.Permissions;
using DevComponents.DotNetBar;
using Torlafen.ResData.Properties;

namespace Torlafen.Alarms
{
    public partial class FWizAddAlarm : Form, ILocalizable, IFormPlugin
    {
        /// <summary>
        /// Created and laid out in InitializeComponent; ChangeSkin recolours the panel, and the
        /// label shows the description of the selected alarm definition.
        /// </summary>
        internal PanelEx PanelMsg;
        internal GMarkupLabel LabelMessage;

        #region Fields
        /// <summary>
        /// Stored and returned through the Info property of the plugin interface.
        /// </summary>
        FormInfo mFormInfo;
        /// <summary>
        /// The alarm being built. Step 1's Next sets it to null when the object selection changes,
        /// so the next step-2 Next creates it again from the selected definition.
        /// </summary>
        Alarms mResult;
        /// <summary>
        /// Parameter editor currently hosted on WizAlarmParamsPage; a null value makes
        /// OnPageChanging jump over that page.
        /// </summary>
        IAlarmOptions mParams;
        /// <summary>
        /// The same list instance is handed to the parameter canvases and appended to the result at
        /// Finish, so it is cleared and refilled rather than replaced.
        /// </summary>
        List<AlarmObject> mObjects = new List<AlarmObject>();
        /// <summary>
        /// Holds whether the last step-1 Next found a selection different from mObjects.
        /// </summary>
        bool mObjChanged = false;
        #endregion

        #region Constructors
        /// <summary>
        /// Localize runs right after the controls exist, so the page titles and button texts are in
        /// place before InitContent and before the first page is shown.
        /// </summary>
        public FWizAddAlarm()
        {
            InitializeComponent();
            this.Localize();
            this.ChangeSkin();
        }

        public bool InitContent()
        {
            // These numbers follow the order of WizardPages in the designer; OnBtnNextClick and
            // OnBtnFinishClick switch on them and the page-change handlers compare against them.
            this.WizAlarmWelcomePage.Tag = 0;
            this.WizSelectMOPage.Tag = 1;
            this.WizAlarmTypePage.Tag = 2;
            this.WizAlarmParamsPage.Tag = 3;
            this.WizAlarmPeriodPage.Tag = 4;

            // Two columns, a 24-pixel icon column and a 480-pixel name column, which match the two
            // cells each row gets in SetupAlarmDefs.
            this.BrwsTable.AddColumn(new ImageColumn(LC.Localizer["AlarmMod.ATGroupCol"], 24));
            this.BrwsTable.AddColumn(new TextColumn(LC.Localizer["AlarmMod.ATNameCol"], 480));
            this.BrwsTable.TableModel.RowHeight = 24;
            // The position of each image matters: SetupAlarmDefs indexes this list with
            // (int)def.TypeGroup, so a group whose value is 2 shows the third image added here,
            // AnalogAlarm.
            this.GroupIcoList.Images.Add(Resources.Alarm);
            this.GroupIcoList.Images.Add(Torlafen.Alarms.Properties.Resources.StdAlarm);
            this.GroupIcoList.Images.Add(Torlafen.Alarms.Properties.Resources.AnalogAlarm);
            this.GroupIcoList.Images.Add(Torlafen.Alarms.Properties.Resources.BinaryAlarm);
            this.GroupIcoList.Images.Add(Torlafen.Alarms.Properties.Resources.ComplexAlarm);
            this.GroupIcoList.Images.Add(Torlafen.Alarms.Properties.Resources.StdAlarm);
            this.AlarmObjectsTree.InitContent(true);
            this.AlarmObjectsTree.HideSaveBtns();
            this.AlarmPeriod.InitContent();
            this.DelaysCanv.InitContent();
            // Stays hidden until a complex-group alarm reaches the parameters page; OnPageChanged
            // shows it and SetAlarmParams hides it again.
            this.DelaysCanv.Visible = false;
            return true;
        }
        #endregion

        #region Properties
        public FormInfo Info { get { return mFormInfo; } set { mFormInfo = value; } }
        public System.Drawing.Icon FormIcon { get { return this.Icon; } }
        /// <summary>
        /// Returning null means the form supplies no images to the plugin host.
        /// </summary>
        public Dictionary<EFormImage, System.Drawing.Image> FormImages { get { return null; } }
        #endregion

        #region Private methods
        void ChangeSkin()
        {
            // Header and footer get their background images in code, on top of the designer
            // styles.
            this.WizardAlarms.FooterStyle.BackgroundImage = Resources.LogoTTsm32_10;
            this.WizardAlarms.FooterStyle.BackgroundImagePosition = eStyleBackgroundImage.RightCenter;
            this.WizardAlarms.HeaderStyle.BackgroundImage = Resources.WizDes01;
            this.WizardAlarms.HeaderStyle.BackgroundImagePosition = eStyleBackgroundImage.RightTop;
            // Replaces the MintCream set in the designer with the shared text-box background
            // colour.
            this.PanelMsg.Style.BackColor1.Color = AGS.Const.TextBoxBgColor;
            this.PanelMsg.Style.BackColor2.Color = AGS.Const.TextBoxBgColor;
        }
        #endregion

        #region ILocalizable Members
        public void Localize()
        {
            // With no localizer every text keeps its designer placeholder, such as the wizard-name
            // welcome text.
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["AlarmMod.FWizAddAlarmTitle"];
                this.WizardAlarms.BackButtonText = LC.Localizer["Common.BackButtonText"];
                this.WizardAlarms.NextButtonText = LC.Localizer["Common.NextButtonText"];
                // The Finish button is labelled as Save, since it ends the wizard with
                // DialogResult.OK.
                this.WizardAlarms.FinishButtonText = LC.Localizer["Common.Button_Save"];
                this.WizardAlarms.CancelButtonText = LC.Localizer["Common.Button_Cancel"];
                this.WizardAlarms.HelpButtonText = LC.Localizer["Common.Button_Help"];
                this.LabelWelcome.Text = LC.Localizer["AlarmMod.WizAddAlarmWelcome"];
                this.LabelDesc.Text = LC.Localizer["AlarmMod.WizAddAlarmDesc"];
                this.LabelNext.Text = LC.Localizer["CardFiles.LabelWizardNext"];
                this.WizSelectMOPage.PageTitle = LC.Localizer["AlarmMod.SelectMOPageTitle"];
                this.WizSelectMOPage.PageDescription = LC.Localizer["AlarmMod.SelectMOPageDesc"];
                this.WizAlarmTypePage.PageTitle = LC.Localizer["AlarmMod.AlarmTypePageTitle"];
                this.WizAlarmTypePage.PageDescription = LC.Localizer["AlarmMod.AlarmTypePageDesc"];
                this.WizAlarmParamsPage.PageTitle = LC.Localizer["AlarmMod.AlarmParamsPageTitle"];
                this.WizAlarmParamsPage.PageDescription = LC.Localizer["AlarmMod.AlarmParamsPageDesc"];
                this.WizAlarmPeriodPage.PageTitle = LC.Localizer["AlarmMod.AlarmPeriodPageTitle"];
                this.WizAlarmPeriodPage.PageDescription = LC.Localizer["AlarmMod.AlarmPeriodPageDesc"];
            }
        }
        #endregion

        private void OnFormClosingPage(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Sets the type page's buttons to match the selected definition. With zero or several rows
        /// selected Next stays enabled, so the check in OnBtnNextClick can show its message, while
        /// Finish is disabled and the description is cleared.
        /// </summary>
        private void OnAlarmTypeChanged(object sender, SelectionEventArgs e)
        {
            if (this.BrwsTable.SelectedItems.Length != 1)
            {
                this.WizardAlarms.SelectedPage.NextButtonEnabled = eWizardButtonState.True;
                this.WizardAlarms.SelectedPage.FinishButtonEnabled = eWizardButtonState.False;
                this.LabelMessage.Text = "";
                return;
            }
            // The row Tag is the AlarmDef stored by SetupAlarmDefs.
            AlarmDef def = this.BrwsTable.SelectedItems[0].Tag as AlarmDef;
            if (def.TypeGroup == ETypeGroup.STD)
            {
                switch((EStandardAlarms)def.IdAlarmType)
                {
                    // These five standard types keep Next enabled and leave Finish to the wizard
                    // (Auto); every other definition, standard or not, sets both buttons to False.
                    case EStandardAlarms.IGNITION_ON:
                    case EStandardAlarms.IGNITION_OFF:
                    case EStandardAlarms.DRIVE_START:
                    case EStandardAlarms.DRIVE_STOP:
                    case EStandardAlarms.DEVICE_RESTART:
                        this.WizardAlarms.SelectedPage.NextButtonEnabled = eWizardButtonState.True;
                        this.WizardAlarms.SelectedPage.FinishButtonEnabled = eWizardButtonState.Auto;
                        break;
                    default:
                        this.WizardAlarms.SelectedPage.NextButtonEnabled = eWizardButtonState.False;
                        this.WizardAlarms.SelectedPage.FinishButtonEnabled = eWizardButtonState.False;
                        break;
                }
            } 
            else
            {
                this.WizardAlarms.SelectedPage.NextButtonEnabled = eWizardButtonState.False;
                this.WizardAlarms.SelectedPage.FinishButtonEnabled = eWizardButtonState.False;
            }
            // The description key is built from the symbol, so a definition with symbol S looks up
            // "AlarmMod.SDesc".
            this.LabelMessage.Text = LC.Localizer[String.Format("AlarmMod.{0}Desc", def.Symbol)];
        }

        private void OnBtnCancelClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The wizard closes only on Yes; on No nothing changes and the current page stays
            // open.
            if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.MsgCancelWizard"], LC.Localizer["CardFiles.msgTitleCancelWizard"],
                MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Completes the alarm from whichever page is current. Any failed read sets e.Cancel and
        /// returns, which keeps the dialog open with the input unchanged.
        /// </summary>
        private void OnBtnFinishClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.WizardAlarms.SelectedPage.Tag == null)
            {
                e.Cancel = true;
                return;
            }

            int tag = (int)this.WizardAlarms.SelectedPage.Tag;

            // Parameters were already read when Next left step 3, so step 4 only reads the period
            // and, when it is shown for a complex alarm, the delays.
            if (tag == 4)
            {
                if (!this.AlarmPeriod.ReadAlarmOptions(this.mResult))
                {
                    e.Cancel = true;
                    return;
                }
                if (this.DelaysCanv.Visible && !this.DelaysCanv.ReadAlarmOptions(this.mResult))
                {
                    e.Cancel = true;
                    return;
                }
            }
            else if (tag == 3)
            {
                // Finish on the parameters page reads the editor's values straight into mResult
                // without the period step.
                if (!this.mParams.ReadAlarmOptions(this.mResult))
                {
                    e.Cancel = true;
                    return;
                }
            }
            else
            {
                // Any other page, including the type page where some standard types enable Finish,
                // creates a fresh alarm from the selected definition with no parameters read.
                if (this.BrwsTable.SelectedItems.Length != 1)
                {
                    TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgNoAlarmDef"], LC.Localizer["Messages.Error"], 
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                    e.Cancel = true;
                    return;
                }
                AlarmDef def = this.BrwsTable.SelectedItems[0].Tag as AlarmDef;
                this.mResult = AlarmFactory.CreateAlarm(def.IdAlarmType, def.TypeGroup);
                this.mResult.Name = def.Name;
                this.mResult.Symbol = def.Symbol;
            }

            // AddRange appends, so the objects are added to whatever the alarm already lists.
            this.mResult.AlarmObjects.AddRange(this.mObjects);

            // The caller reads the built alarm from Result once the dialog returns OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void OnBtnHelpClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            AGS.ShowHelp(this, "FWizAddAlarm");
        }

        /// <summary>
        /// Validates the step being left and prepares the next one; setting e.Cancel keeps the user
        /// on the current page.
        /// </summary>
        private void OnBtnNextClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.WizardAlarms.SelectedPage.Tag == null)
            {
                return;
            }

            int tag = (int)this.WizardAlarms.SelectedPage.Tag;

            switch (tag)
            {
                case 1:
                    // Leaving step 1 needs at least one object in the tree.
                    if (!this.AlarmObjectsTree.AnyObjects)
                    {
                        TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgNoObjects"], LC.Localizer["Messages.Error"],
                            MessageBoxButtons.OK, MessageBoxIconA.Error);
                        e.Cancel = true;
                        return;
                    }
                    // The assignment inside the condition both stores and tests the comparison. A
                    // changed selection refills mObjects, reloads the definition table and drops
                    // mResult, so any parameters entered earlier are discarded.
                    if (mObjChanged = ObjectsChanged(mObjects, this.AlarmObjectsTree.CurrentObjects))
                    {
                        this.mObjects.Clear();
                        this.mObjects.AddRange(this.AlarmObjectsTree.CurrentObjects);
                        this.SetupAlarmDefs();
                        this.mResult = null;
                    }
                    break;
                case 2:
                    if (this.BrwsTable.SelectedItems.Length != 1)
                    {
                        TorlafenMessageBox.Show(LC.Localizer["AlarmMod.MsgNoAlarmDef"], LC.Localizer["Messages.Error"],
                            MessageBoxButtons.OK, MessageBoxIconA.Error);
                        e.Cancel = true;
                        return;
                    }
                    // The alarm and its editor are rebuilt only when none exist yet or the
                    // selected type id or group differs, so going Back to step 2 and Next again
                    // with the same row keeps the values already entered.
                    if (this.mResult == null || this.mResult.IdAlarmType != this.GetAlarmType()
                        || this.mResult.TypeGroup != (this.BrwsTable.SelectedItems[0].Tag as AlarmDef).TypeGroup)
                    {
                        this.SetAlarmParams();
                    }
                    break;
                case 3:
                    // Reading step 3 into mResult here means step 4 and Finish find the parameters
                    // already applied.
                    if (!this.mParams.ReadAlarmOptions(this.mResult))
                    {
                        e.Cancel = true;
                    }
                    break;
                default:
                    break;
            }
        }

        private void OnBtnBackClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Skips the parameters page when the chosen type has no editor: Next from the type page
        /// goes straight to the period page, and Back from the period page returns to the type
        /// page.
        /// </summary>
        private void OnPageChanging(object sender, WizardCancelPageChangeEventArgs e)
        {
            if (e.PageChangeSource == eWizardPageChangeSource.NextButton)
            {
                if (this.mParams == null && e.OldPage.Tag == this.WizAlarmTypePage.Tag)
                {
                    e.NewPage = this.WizAlarmPeriodPage;
                }
            }
            else if (e.PageChangeSource == eWizardPageChangeSource.BackButton)
            {
                if (this.mParams == null && e.OldPage.Tag == this.WizAlarmPeriodPage.Tag)
                {
                    e.NewPage = this.WizAlarmTypePage;
                }
            }
        }

        private void OnPageChanged(object sender, WizardPageChangeEventArgs e)
        {
            // Runs after the switch, so SelectedPage is the parameters page and these button
            // states apply to it.
            if (e.NewPage.Tag == this.WizAlarmParamsPage.Tag)
            {
                if (this.mResult.TypeGroup == ETypeGroup.STD)
                {
                    // The listed standard types enable Next and leave Finish on Auto; any other
                    // standard type disables both.
                    switch ((EStandardAlarms)this.mResult.IdAlarmType )
                    {
                        case EStandardAlarms.IGNITION_ON:
                        case EStandardAlarms.HIGHT_SPEED:
                        case EStandardAlarms.IGNITION_OFF:
                        case EStandardAlarms.TIMEOUT_IDLE:
                        case EStandardAlarms.TOO_LONG_DRIVE:
                        case EStandardAlarms.FROM_SCHEDULE:
                        case EStandardAlarms.DRIVE_START:
                        case EStandardAlarms.DISTANCE:
                        case EStandardAlarms.OFF_DEVICE:
                        case EStandardAlarms.DRIVE_STOP:
                        case EStandardAlarms.LOW_BATTERY:
                        case EStandardAlarms.WORK_TIME:
                        case EStandardAlarms.FUEL_THEFT_ON_STOP:
                        case EStandardAlarms.BY_TIME:
                        case EStandardAlarms.REGION_CHANGE:
                        case EStandardAlarms.OVERSPEED_LIMIT:
                            this.WizardAlarms.SelectedPage.NextButtonEnabled = eWizardButtonState.True;
                            this.WizardAlarms.SelectedPage.FinishButtonEnabled = eWizardButtonState.Auto;
                            break;
                        default:
                            this.WizardAlarms.SelectedPage.NextButtonEnabled = eWizardButtonState.False;
                            this.WizardAlarms.SelectedPage.FinishButtonEnabled = eWizardButtonState.False;
                            break;
                    }
                }
                else if (this.mResult.TypeGroup == ETypeGroup.CMPLX)
                {
                    // Showing the delay canvas here is what makes OnBtnFinishClick read delays on
                    // step 4 for complex alarms.
                    this.DelaysCanv.Visible = true;
                    this.WizardAlarms.SelectedPage.NextButtonEnabled = eWizardButtonState.False;
                    this.WizardAlarms.SelectedPage.FinishButtonEnabled = eWizardButtonState.False;
                }
                else
                {
                    this.DelaysCanv.Visible = false;
                    this.WizardAlarms.SelectedPage.NextButtonEnabled = eWizardButtonState.False;
                    this.WizardAlarms.SelectedPage.FinishButtonEnabled = eWizardButtonState.False;
                }
            }
        }

        /// <summary>
        /// Rebuilds the definition table. A null or empty list leaves it empty, and any exception
        /// is logged and the table is still taken out of update mode.
        /// </summary>
        private void SetupAlarmDefs()
        {
            try
            {
                this.BrwsTable.BeginUpdate();
                if (this.BrwsTable.TableModel != null)
                {
                    this.BrwsTable.TableModel.Clear();
                }

                // The OVERSPEED_LIMIT definition is listed only when this permission is granted.
                bool permitted = BradeZaPermissions.Instance.TryIsPermitted(WebApiLibrary.Permissions.ClientPermission.AlarmEToll);
                BaseAlarmTypeRead read = new BaseAlarmTypeRead();
                List<AlarmDef> defs = read.Read();
                if (defs == null || defs.Count == 0)
                {
                    // EndUpdate is called here because the return leaves before the call after the
                    // catch block.
                    this.BrwsTable.EndUpdate();
                    return;
                }
                foreach (AlarmDef def in defs)
                {
                    if (def.IdAlarmType == (int)EStandardAlarms.OVERSPEED_LIMIT && !permitted)
                        continue;
                    // The icon is picked by the definition's group value, and the row keeps the
                    // definition in its Tag for the selection handlers.
                    Row a = new Row(new Cell[]{new Cell("", GroupIcoList.Images[(int)def.TypeGroup]),
                        new Cell(def.Name)});
                    a.Editable = false;
                    a.Tag = def;
                    this.BrwsTable.AddRow(a);
                }
            }
            catch (Exception ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
            }
            this.BrwsTable.EndUpdate();
        }

        /// <summary>
        /// Returns 0 when not exactly one row is selected, so it never matches a type id from a
        /// real selection unless a definition uses id 0.
        /// </summary>
        int GetAlarmType()
        {
            if (this.BrwsTable.SelectedItems.Length != 1)
            {
                return 0;
            }
            AlarmDef def = this.BrwsTable.SelectedItems[0].Tag as AlarmDef;
            return def.IdAlarmType;
        }

        /// <summary>
        /// Creates a new alarm for the selected definition and replaces the editor on the
        /// parameters page. Nothing happens unless exactly one row is selected.
        /// </summary>
        void SetAlarmParams()
        {
            if (this.BrwsTable.SelectedItems.Length != 1)
            {
                return;
            }
            AlarmDef def = this.BrwsTable.SelectedItems[0].Tag as AlarmDef;
            this.mResult = AlarmFactory.CreateAlarm(def.IdAlarmType, def.TypeGroup);
            this.mResult.Name = def.Name;
            this.mResult.Symbol = def.Symbol;
            // The previous editor is removed first so that only one editor sits on the page.
            if (this.WizAlarmParamsPage.Controls.Count != 0)
            {
                this.WizAlarmParamsPage.Controls.Clear();
            }
            Object o = CreateParamControl(def.TypeGroup, def.IdAlarmType);
            if (o != null)
            {
                this.mParams = o as IAlarmOptions;
                this.mParams.SetAlarmOptions(this.mResult);
                this.mParams.SetObjects(this.mObjects);
                Control c = o as Control;
                // The editor is aligned with AlarmPeriod's top, centred, and gets the page height
                // less twice that top. With the designer's top of 3 and page of 625 by 296, an
                // editor 465 wide sits at left 80 with height 290.
                c.Top = this.AlarmPeriod.Top;
                c.Left = (this.WizAlarmParamsPage.Width - c.Width)/2;
                c.Size = new System.Drawing.Size(c.Size.Width, this.WizAlarmParamsPage.Height - 2 * this.AlarmPeriod.Top);
                this.WizAlarmParamsPage.Controls.Add(c);
            }
            else
            {
                // A null editor makes OnPageChanging jump over the parameters page.
                this.mParams = null;
            }

            // Hiding the delays and loading the new alarm into both period canvases means a change
            // of type also resets the step-4 values.
            this.DelaysCanv.Visible = false;
            this.AlarmPeriod.SetAlarmOptions(this.mResult);
            this.DelaysCanv.SetAlarmOptions(this.mResult);
        }

        /// <summary>
        /// Analog, bit and complex groups get a canvas built with the current objects; standard
        /// types pick one by type id; any other group returns null and so has no parameters page.
        /// </summary>
        Object CreateParamControl(ETypeGroup group, int type)
        {
            Object o = null;
            switch (group)
            {
                case ETypeGroup.ANALOG:
                    o = new AnalogCanv(this.mObjects);
                    break;
                case ETypeGroup.BITS:
                    o = new BinaryCanv(this.mObjects);
                    break;
                case ETypeGroup.CMPLX:
                    o = new ComplexCanv(this.mObjects);
                    break;
                case ETypeGroup.STD:
                    o = this.CreateParamControl((EStandardAlarms)type);
                    break;
            }
            return o;
        }

        /// <summary>
        /// Standard types without a case here, such as IGNITION_ON or DRIVE_START, return null and
        /// go from the type page straight to the period page.
        /// </summary>
        Object CreateParamControl(EStandardAlarms type)
        {
            Object o = null;
            switch (type)
            {
                case EStandardAlarms.HIGHT_SPEED:
                    o = new HightSpeedCanv();
                    break;
                case EStandardAlarms.TIMEOUT_IDLE:
                    o = new TimeoutIdleCanv();
                    break;
                case EStandardAlarms.TOO_LONG_DRIVE:
                    o = new TooLongDriveCanv();
                    break;
                case EStandardAlarms.FROM_SCHEDULE:
                    o = new FromScheduleCanv();
                    break;
                case EStandardAlarms.LEAVE_AREA:
                    o = new LeaveAreaCanv();
                    break;
                case EStandardAlarms.DISTANCE:
                    o = new DistanceCanv();
                    break;
                case EStandardAlarms.ENTER_AREA:
                    o = new EnterAreaCanv();
                    break;
                case EStandardAlarms.OFF_DEVICE:
                    o = new OffDeviceCanv();
                    break;
                case EStandardAlarms.AUTO_TOWING:
                    o = new AutoTowingCanv();
                    break;
                case EStandardAlarms.LOW_BATTERY:
                    o = new LowBatteryCanv();
                    break;
                case EStandardAlarms.NO_WORKER_RFID:
                    o = new NoWorkerRFIDCanv();
                    break;
                case EStandardAlarms.GPS_SIGNAL_LOST:
                    o = new GPSSignalLostCanv();
                    break;
                case EStandardAlarms.WORK_TIME:
                    o = new WorkTimeCanv();
                    break;
                case EStandardAlarms.FUEL_THEFT_ON_STOP:
                    o = new FuelTheftOnStopCanv();
                    break;
                case EStandardAlarms.BY_TIME:
                    o = new ByTimeCanv();
                    break;
                case EStandardAlarms.OVERSPEED_LIMIT:
                    o = new OverSpeedLimitCanv();
                    break;
                case EStandardAlarms.REGION_CHANGE:
                    o = new RegionChangeCanv();
                    break;
                case EStandardAlarms.REFUEL:
                    o = new RefuelCanv();
                    break;
                case EStandardAlarms.ETOLL_NOTWORK:
                    o = new Canvas.ETollNotWorkCanv();
                    break;
            }
            return o;
        }

        /// <summary>
        /// Reports a change when the counts differ or some item of src has no Equals match in list;
        /// order is ignored. The check runs only from src to list, so src [A, A] and list [A, B]
        /// return false.
        /// </summary>
        bool ObjectsChanged(List<AlarmObject> src, List<AlarmObject> list)
        {
            if (src.Count != list.Count)
                return true;

            foreach (AlarmObject obj in src)
            {
                bool found = false;
                foreach (AlarmObject o in list)
                {
                    found = obj.Equals(o);
                    if (found)
                        break;
                }
                if (!found)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Null until a definition is confirmed on step 2 or at Finish; after an OK result it holds
        /// the built alarm with its objects.
        /// </summary>
        public Alarms Result { get { return mResult; } }
    }
}
