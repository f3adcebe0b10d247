/*
 * Dialog for editing one element of a complex alarm, which can be binary, analog, location or
 * RFID. The constructor stores the type and object list, builds the form and sets the title.
 * InitContent then docks an editor chosen by type into panel1 and keeps it as mParams. Setting
 * AlarmItem turns an existing element into a temporary alarm object and loads it into that editor.
 * On OK, the editor fills a new alarm object, and its fields are copied into a new element that
 * AlarmItem returns. The setter relies on mParams, so it works only after construction, which the
 * constructor guarantees.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.CommonComp;
#endregion

namespace Torlafen.Alarms
{  
    internal class FAlarmCanv : Form, ILocalizable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FAlarmCanv (ComplexAlarm.EItemType type, List<AlarmObject> objs)
        {
            // mType and mObjects must be set before InitContent, which reads both to build the
            // editor.
            mType = type;
            mObjects = objs;
            InitializeComponent ();
            Localize ();
            InitContent ();
        }
        #region private  methods
        /// <summary>
        /// Initialize content
        /// </summary>
        private void InitContent ()
        {
            Control ctrl = null;

            // Analog and binary editors get the object list; location and RFID editors do not. Any
            // type other than Analog, Binary and Location gets the RFID editor. Grace period
            // fields are hidden for the first three, and the location editor also shows its
            // in-area options.
            if (mType == ComplexAlarm.EItemType.Analog) {
                AnalogCanv acanv = new AnalogCanv (mObjects);
                acanv.GracePeriodVisible = false;
                mParams = acanv;
                ctrl = acanv;
            } else if (mType == ComplexAlarm.EItemType.Binary) {
                BinaryCanv bcanv = new BinaryCanv (mObjects);
                bcanv.GracePeriodVisible = false;
                mParams = bcanv;
                ctrl = bcanv;
            } else if (mType == ComplexAlarm.EItemType.Location) {
                EnterAreaCanv ecanv = new EnterAreaCanv ();
                ecanv.GracePeriodVisible = false;
                ecanv.InAreaOptionsVisible = true;
                mParams = ecanv;
                ctrl = ecanv;
            } else {
                RFIDCanv rcanv = new RFIDCanv ();
                mParams = rcanv;
                ctrl = rcanv;
            }
            // Dock Fill makes the editor take up the whole panel.
            ctrl.Top = 0;
            ctrl.Left = 0;
            ctrl.Dock = DockStyle.Fill;
            panel1.Controls.Add (ctrl);
        }
        /// <summary>
        /// Localize
        /// </summary>
        public void Localize ()
        {
            if (LC.Localizer != null) {
                // There is no case for RFID, so that dialog keeps the designer title, as every
                // type does when no localizer exists.
                switch (mType) {
                    case ComplexAlarm.EItemType.Binary:
                        Text = LC.Localizer["AlarmMod.ComplexBinaryElem"];
                        break;
                    case ComplexAlarm.EItemType.Analog:
                        Text = LC.Localizer["AlarmMod.ComplexAnalogElem"];
                        break;
                    case ComplexAlarm.EItemType.Location:
                        Text = LC.Localizer["AlarmMod.ComplexLocationElem"];
                        break;
                }
            };
        }
        #endregion

        #region private events
        private void OnCancelClick (object sender, EventArgs e)
        {
            // For a modally shown form this closes the dialog and leaves mItem untouched.
            DialogResult = DialogResult.Cancel;
        }
        private void OnOkClick (object sender, EventArgs e)
        {
            // A blank alarm of the class matching mType serves as the target that the editor
            // fills.
            Alarms alarm = null;

            switch (mType) {
                case ComplexAlarm.EItemType.Binary:
                    alarm = new BinaryAlarm (0);
                    break;
                case ComplexAlarm.EItemType.Analog:
                    alarm = new AnalogAlarm (0);
                    break;
                case ComplexAlarm.EItemType.Location:
                    alarm = new StdAlarmEnterArea ();
                    break;
                case ComplexAlarm.EItemType.RFID:
                    alarm = new StdAlarmRFID ();
                    break;
            }
            // If the editor rejects its input, DialogResult None keeps the dialog open and any
            // earlier result stays in place.
            if (!mParams.ReadAlarmOptions (alarm)) {
                DialogResult = DialogResult.None;
                return;
            }
            // Создаем елемент                           .
            if (mType == ComplexAlarm.EItemType.Binary) {
                ComplexAlarm.AlarmItemBinary item = new ComplexAlarm.AlarmItemBinary ();
                BinaryAlarm aitem = (BinaryAlarm)alarm;

                item.IdParameter = aitem.IdParameter;
                item.IdParamType = aitem.IdParamType;
                item.IdParamSubtype = aitem.IdParamSubtype;
                item.AlarmValue = aitem.AlarmValue;
                mItem = item;
            }
            else if (mType == ComplexAlarm.EItemType.Analog) {
                ComplexAlarm.AlarmItemAnalog item = new ComplexAlarm.AlarmItemAnalog();
                AnalogAlarm aitem = (AnalogAlarm)alarm;

                item.ControlValue = aitem.ControlValue;
                item.IdParameter = aitem.IdParameter;
                item.IdParamType = aitem.IdParamType;
                item.IdParamSubtype = aitem.IdParamSubtype;
                item.MinValue = aitem.MinValue;
                item.MaxValue = aitem.MaxValue;
                mItem = item;
            }
            else if (mType == ComplexAlarm.EItemType.Location) {
                ComplexAlarm.AlarmItemLocation item = new ComplexAlarm.AlarmItemLocation();
                StdAlarmEnterArea aitem = (StdAlarmEnterArea)alarm;

                item.IdArea = aitem.IdArea;
                item.IdAreaTag = aitem.IdAreaTag;
                item.InArea = ((EnterAreaCanv)mParams).InArea;
                mItem = item;
            }
            else {
                ComplexAlarm.AlarmItemRFID item = new ComplexAlarm.AlarmItemRFID();
                StdAlarmRFID aitem = (StdAlarmRFID)alarm;

                item.IdWorker = aitem.IdWorker;
                item.CompareType = aitem.CompareType;
                mItem = item;
            }
            // Closes the dialog; the caller then reads the new element through AlarmItem.
            DialogResult = DialogResult.OK;
        }
        #endregion       

        /// <summary>
        /// Reverse of OnOkClick: copies an element's fields into a temporary alarm of the matching
        /// class and loads it into the editor. The element is cast to the class for mType, so an
        /// element of another type throws InvalidCastException.
        /// </summary>
        private void SetupParams (ComplexAlarm.AlarmItem value)
        {
            Alarms alarm = null;
            if (mType == ComplexAlarm.EItemType.Binary) {
                ComplexAlarm.AlarmItemBinary item = (ComplexAlarm.AlarmItemBinary)value;
                alarm = new BinaryAlarm (0) {
                    IdParameter = item.IdParameter,
                    IdParamType = item.IdParamType,
                    IdParamSubtype = item.IdParamSubtype,
                    AlarmValue = item.AlarmValue
                };
            }
            else if (mType == ComplexAlarm.EItemType.Analog) {
                ComplexAlarm.AlarmItemAnalog item = (ComplexAlarm.AlarmItemAnalog)value;
                alarm = new AnalogAlarm (0) {
                    ControlValue = item.ControlValue,
                    IdParameter = item.IdParameter,
                    IdParamType = item.IdParamType,
                    IdParamSubtype = item.IdParamSubtype,
                    MinValue = item.MinValue,
                    MaxValue = item.MaxValue
                };
            }
            else if (mType == ComplexAlarm.EItemType.Location) {
                ComplexAlarm.AlarmItemLocation item = (ComplexAlarm.AlarmItemLocation)value;
                StdAlarmEnterArea ait = new StdAlarmEnterArea ();
                ait.IdArea = item.IdArea;
                ait.IdAreaTag = item.IdAreaTag;
                ((EnterAreaCanv) mParams).InArea = item.InArea;
                alarm = ait;
            }
            else {
                ComplexAlarm.AlarmItemRFID item = (ComplexAlarm.AlarmItemRFID)value;
                alarm = new StdAlarmRFID () {
                    CompareType = item.CompareType,
                    IdWorker = item.IdWorker
                };
            }
            mParams.SetAlarmOptions (alarm);
        }
        #region public methods
        /// <summary>
        /// get result item
        /// </summary>
        public ComplexAlarm.AlarmItem AlarmItem
        {
            // Setting only loads the editor; the getter returns null until OK succeeds, even after
            // a set.
            get { return mItem; }
            set { SetupParams (value); }
        }
        #endregion

        #region private members
        /// <summary>
        /// Objects handed to the analog and binary editors.
        /// </summary>
        private List<AlarmObject> mObjects;
        private ComplexAlarm.EItemType mType;
        private ComplexAlarm.AlarmItem mItem;
        /// <summary>
        /// Editor chosen in InitContent; it is cast to EnterAreaCanv for location elements.
        /// </summary>
        private IAlarmOptions mParams;
        #endregion

        #region designer
        private System.ComponentModel.IContainer components;
        private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        private void InitializeComponent ()
        {
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo ();
            this.panel1 = new System.Windows.Forms.Panel ();
            this.SuspendLayout ();
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point (0, 243);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size (0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size (446, 48);
            this.okCancelLogo1.TabIndex = 0;
            // The strip's OK and Cancel clicks are the only paths that set DialogResult.
            this.okCancelLogo1.ClickCancel += new Torlafen.CommonComp.OkCancelLogo.EventHandler (this.OnCancelClick);
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler (this.OnOkClick);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point (0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size (446, 243);
            this.panel1.TabIndex = 1;
            // 
            // FAlarmCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size (446, 291);
            // panel1 is added before the button strip, so the strip docks to the bottom first and
            // the panel fills what remains.
            this.Controls.Add (this.panel1);
            this.Controls.Add (this.okCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FAlarmCanv";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FAlarmCanv";
            this.ResumeLayout (false);
        }
        #endregion
    }
}
