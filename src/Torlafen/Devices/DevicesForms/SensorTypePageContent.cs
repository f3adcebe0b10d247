/*
 * Collects a new sensor's type and trimmed name. Initialize lists each SensorTypes value once,
 * sorted by name, and preselects Binary. Every change of the type combo, including that
 * preselection, raises SensorTypeChanged. Check requires both a type and a non-empty name.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Devices.DevicesForms
{
    /// <summary>
    /// AddSensor's first page: the sensor's type and name. SensorTypeChanged tells the wizard a
    /// new type was chosen, so it can offer Finish for types with a predefined connection.
    /// </summary>
    internal class SensorTypePageContent : UserControl, IWizardPageContent, ILocalizable
    {
        private ComboBox CBType;
        private TextBox TBName;
        private Label LType;
        private Label LName;

        public event EventHandler SensorTypeChanged;

        public SensorTypePageContent()
        {
            InitializeComponent();
            Localize();
        }

        public SensorTypes SensorType
        {
            // With no selection Binary is returned, so this works even before Initialize has run.
            get { return CBType.SelectedItem != null ? (SensorTypes)CBType.SelectedItem : SensorTypes.Binary; }
        }

        public string SensorName
        {
            // Trimming means a name of only spaces reads as empty and fails Check.
            get { return TBName.Text.Trim(); }
        }

        /// <summary>True for a tyre pressure sensor, which is connected on the pressure page.</summary>
        public bool IsContiPressune
        {
            get { return SensorType == SensorTypes.ContiPressure; }
        }

        public void Initialize()
        {
            CBType.Items.Clear();
            // Enum.GetValues returns one entry per member name, so names sharing a value would
            // repeat. Distinct keeps one entry per value, and OrderBy sorts them by the enum's
            // name.
            foreach (SensorTypes t in Enum.GetValues(typeof(SensorTypes)).Cast<SensorTypes>().Distinct().OrderBy(t => t.ToString()))
                CBType.Items.Add(t);
            // This selection raises SelectedIndexChanged, so SensorTypeChanged already fires while
            // Initialize runs.
            CBType.SelectedItem = SensorTypes.Binary;
        }

        public bool Check()
        {
            if (CBType.SelectedItem == null || SensorName.Length == 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgSensorNameEmpty"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
                return false;
            }
            return true;
        }

        public void Localize()
        {
            if (LC.Localizer == null)
                return;
            LType.Text = LC.Localizer["Devices.LabelSensorType"];
            LName.Text = LC.Localizer["Devices.LabelSensorName"];
        }

        private void OnTypeChanged(object sender, EventArgs e)
        {
            // The null test skips raising the event when nothing has subscribed.
            if (SensorTypeChanged != null)
                SensorTypeChanged(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            this.CBType = new ComboBox();
            this.TBName = new TextBox();
            this.LType = new Label();
            this.LName = new Label();
            this.SuspendLayout();
            this.LType.Location = new System.Drawing.Point(8, 12);
            this.LType.Size = new System.Drawing.Size(120, 20);
            this.CBType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CBType.Location = new System.Drawing.Point(132, 9);
            this.CBType.Size = new System.Drawing.Size(240, 21);
            this.CBType.SelectedIndexChanged += new EventHandler(this.OnTypeChanged);
            this.LName.Location = new System.Drawing.Point(8, 44);
            this.LName.Size = new System.Drawing.Size(120, 20);
            this.TBName.Location = new System.Drawing.Point(132, 41);
            this.TBName.Size = new System.Drawing.Size(240, 20);
            this.Controls.AddRange(new Control[] { this.LType, this.CBType, this.LName, this.TBName });
            this.Name = "SensorTypePageContent";
            this.Size = new System.Drawing.Size(390, 80);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
