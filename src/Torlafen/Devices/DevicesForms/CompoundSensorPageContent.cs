/*
 * Lets the user tick the device sensors that form a compound sensor and choose how they are
 * joined. Initialize fills the checklist from Device.SensorsList and resets the operation to its
 * first entry, so Device must be set before it runs. Check then blocks fewer than two ticks, after
 * which Ingredients and BinaryOperation give the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Devices.DevicesForms
{
    /// <summary>
    /// AddSensor's page for a compound sensor: the device's sensors it is built from and, for a
    /// binary compound (SensorTypes.Compos), the operation that joins them (1 AND, 2 OR, 3 XOR, as
    /// the device wizards store it).
    /// </summary>
    internal class CompoundSensorPageContent : UserControl, IWizardPageContent, ILocalizable
    {
        private CheckedListBox CLBSensors;
        private ComboBox CBOperation;
        private Label LSensors;
        private Label LOperation;

        public BaseDevices Device { get; set; }

        public SensorTypes SensorType { get; set; }

        public CompoundSensorPageContent()
        {
            InitializeComponent();
            Localize();
        }

        public IEnumerable<BaseSensor> Ingredients
        {
            // ToList takes a snapshot of the ticked sensors at the moment of reading. Every item
            // is a BaseSensor, because Initialize adds nothing else.
            get { return CLBSensors.CheckedItems.Cast<BaseSensor>().ToList(); }
        }

        public int BinaryOperation
        {
            // Converts the zero-based index to a one-based code: AND at index 0 gives 1, XOR at
            // index 2 gives 3, and no selection (index -1) gives 0.
            get { return CBOperation.SelectedIndex + 1; }
        }

        public void Initialize()
        {
            CLBSensors.Items.Clear();
            // Without a device or a sensor list the checklist stays empty, so Check cannot pass.
            if (Device != null && Device.SensorsList != null)
                foreach (BaseSensor s in Device.SensorsList)
                    CLBSensors.Items.Add(s);
            CBOperation.Items.Clear();
            CBOperation.Items.AddRange(new object[] { "AND", "OR", "XOR" });
            CBOperation.SelectedIndex = 0;
        }

        /// <summary>A compound sensor is made of two sensors at least.</summary>
        public bool Check()
        {
            if (CLBSensors.CheckedItems.Count < 2)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgCompoundSensorsCount"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
                return false;
            }
            return true;
        }

        public void Localize()
        {
            // Localize also runs from the constructor, so without a localizer the labels keep
            // their empty designer text.
            if (LC.Localizer == null)
                return;
            LSensors.Text = LC.Localizer["Devices.LabelCompoundSensors"];
            LOperation.Text = LC.Localizer["Devices.LabelBinaryOperation"];
        }

        private void InitializeComponent()
        {
            this.CLBSensors = new CheckedListBox();
            this.CBOperation = new ComboBox();
            this.LSensors = new Label();
            this.LOperation = new Label();
            this.SuspendLayout();
            this.LSensors.Location = new System.Drawing.Point(8, 8);
            this.LSensors.Size = new System.Drawing.Size(240, 20);
            this.CLBSensors.CheckOnClick = true;
            this.CLBSensors.Location = new System.Drawing.Point(8, 30);
            this.CLBSensors.Size = new System.Drawing.Size(364, 120);
            this.LOperation.Location = new System.Drawing.Point(8, 160);
            this.LOperation.Size = new System.Drawing.Size(120, 20);
            this.CBOperation.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CBOperation.Location = new System.Drawing.Point(132, 157);
            this.CBOperation.Size = new System.Drawing.Size(120, 21);
            this.Controls.AddRange(new Control[] { this.LSensors, this.CLBSensors, this.LOperation, this.CBOperation });
            this.Name = "CompoundSensorPageContent";
            this.Size = new System.Drawing.Size(390, 190);
            this.ResumeLayout(false);
        }
    }
}
