/*
 * A wizard page that lets the user choose a pressure sensor input, either by picking one of 48
 * numbered entries or by typing a hexadecimal address. Initialize fills the lookup table and shows
 * each entry under its mapped value in hex. Check then validates the choice, and GetConnectionInfo
 * turns it into a SensorConnectionInfo. GetConnectionInfo needs both of the earlier calls: without
 * the table, or with an unvalidated choice, it throws.
 */
using Torlafen.Devices.DevicesForms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Torlafen.Devices
{
    public class ContiPressureItekV2PageContent : UserControl, ILocalizable, IWizardPageContent
    {
        /// <summary>
        /// Number of selectable entries. Initialize looks up keys 1 through this value, so every
        /// one of them must exist in ContiPressureConverter.
        /// </summary>
        private const int cEntriesContiPressureCnt = 48;
        private IContainer components;
        private TextBox TBAddrConti;
        private CheckBox CHBAddrConti;
        private DeviceInNumbers EntriesContiPressure;
        public BaseDevices Device { get; set; }

        /// <summary>
        /// Maps an entry number (1 to 48) to the index reported in DeviceInIndex.
        /// ContiPressureConverterFill fills it.
        /// </summary>
        Dictionary<int, int> ContiPressureConverter = new Dictionary<int, int>();
        Dictionary<int, int> ContiPre = new Dictionary<int, int>();
        public ContiPressureItekV2PageContent()
        {
            this.InitializeComponent();
        }

        public void Localize()
        {

        }

        public void Initialize()
        {

            ContiPressureConverterFill();

            List<string> ConnectionList = new List<string>();
            EntriesContiPressure.SetGroups(new int[] { 4, 8, 12,16 ,20, 24,28, 32, 36, 40, 44} , new string[] { "Samochód ciężarowy", "", "", "", "", "", "Przyczepa", "", "", "","" , ""});
            // Replaces the Count of 10 that InitializeComponent gives the control.
            EntriesContiPressure.Count = cEntriesContiPressureCnt;
            ConnectionList.Clear();
            for (int i = 1; i <= cEntriesContiPressureCnt; i++)
            {
                // Each entry's label is its mapped value in uppercase hex, for example entry 5
                // maps to 19 and shows "13", and entry 25 maps to 131 and shows "83".
                ConnectionList.Add(ContiPressureConverter[i].ToString("X"));
            }
            this.EntriesContiPressure.SetCustomNames(ConnectionList);
        }

        public SensorConnectionInfo GetConnectionInfo()
        {
            SensorConnectionInfo SensInfo = new SensorConnectionInfo();
            SensInfo.Kind = Kinds.ContiPressure;
            SensInfo.StartPos = 0;
            SensInfo.Length = 0;
            // A checked box makes the typed address take precedence over any selected entry.
            if (CHBAddrConti.Checked)
            {
                int addr = 0x00;
                // There is no exception handling here, so unparsable text throws; Check rejects
                // such text first. For example, "1F" parses to 31.
                addr = Convert.ToInt32(TBAddrConti.Text.Trim(), 16);
                SensInfo.DeviceInIndex = addr;
            }
            else
            {
                int index = EntriesContiPressure.InNr;
                // An InNr of 0, or any value outside 1 to 48, is not a key and throws
                // KeyNotFoundException; Check rejects 0 before this runs.
                SensInfo.DeviceInIndex = ContiPressureConverter[index];
            }
            return SensInfo;
        }
        /// <summary>
        /// Returns false without a message when the text is not valid hex. Returns false with a
        /// message when the value is above 255 or when no entry is selected.
        /// </summary>
        public bool Check()
        {
            if (CHBAddrConti.Checked)
            {
                int addr = 0;
                try
                {
                    addr = Convert.ToInt32(TBAddrConti.Text.Trim(), 16);
                }
                catch (Exception)
                {
                    return false;
                }
                if (addr > 255)
                {
                    TorlafenMessageBox.Show("Zbyt duża wartość. Maksymalna wartość to FF (255) ", "Uwaga", MessageBoxButtons.OK);
                    return false;
                }
            }
            else if (EntriesContiPressure.InNr == 0)
            {
                TorlafenMessageBox.Show("Zaznacz wejście lub wprowadź numer wejścia.", "Uwaga", MessageBoxButtons.OK);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Clears the table before adding, so calling Initialize again does not throw on duplicate
        /// keys.
        /// </summary>
        public void ContiPressureConverterFill()
        {

            ContiPressureConverter.Clear();
            ContiPressureConverter.Add(1, 3);
            ContiPressureConverter.Add(2, 5);
            ContiPressureConverter.Add(3, 9);
            ContiPressureConverter.Add(4, 11);
            ContiPressureConverter.Add(5, 19);
            ContiPressureConverter.Add(6, 21);
            ContiPressureConverter.Add(7, 25);
            ContiPressureConverter.Add(8, 27);
            ContiPressureConverter.Add(9, 35);
            ContiPressureConverter.Add(10, 37);
            ContiPressureConverter.Add(11, 41);
            ContiPressureConverter.Add(12, 43);
            ContiPressureConverter.Add(13, 51);
            ContiPressureConverter.Add(14, 53);
            ContiPressureConverter.Add(15, 57);
            ContiPressureConverter.Add(16, 59);
            ContiPressureConverter.Add(17, 67);
            ContiPressureConverter.Add(18, 69);
            ContiPressureConverter.Add(19, 73);
            ContiPressureConverter.Add(20, 75);
            ContiPressureConverter.Add(21, 83);
            ContiPressureConverter.Add(22, 85);
            ContiPressureConverter.Add(23, 89);
            ContiPressureConverter.Add(24, 91);
            ContiPressureConverter.Add(25, 131);
            ContiPressureConverter.Add(26, 133);
            ContiPressureConverter.Add(27, 137);
            ContiPressureConverter.Add(28, 139);
            ContiPressureConverter.Add(29, 147);
            ContiPressureConverter.Add(30, 149);
            ContiPressureConverter.Add(31, 153);
            ContiPressureConverter.Add(32, 155);
            ContiPressureConverter.Add(33, 163);
            ContiPressureConverter.Add(34, 165);
            ContiPressureConverter.Add(35, 169);
            ContiPressureConverter.Add(36, 171);
            ContiPressureConverter.Add(37, 179);
            ContiPressureConverter.Add(38, 181);
            ContiPressureConverter.Add(39, 185);
            ContiPressureConverter.Add(40, 187);
            ContiPressureConverter.Add(41, 195);
            ContiPressureConverter.Add(42, 197);
            ContiPressureConverter.Add(43, 201);
            ContiPressureConverter.Add(44, 203);
            ContiPressureConverter.Add(45, 211);
            ContiPressureConverter.Add(46, 213);
            ContiPressureConverter.Add(47, 217);
            ContiPressureConverter.Add(48, 219);

        }





        /// <summary>
        /// Keeps the address box editable only while the override box is checked; the box starts
        /// disabled.
        /// </summary>
        private void CHBAddrConti_CheckedChanged(object sender, EventArgs e)
        {
            this.TBAddrConti.Enabled = this.CHBAddrConti.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the components container only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls and sets their layout. The address checkbox and text box are
        /// anchored bottom-right, so they stay in that corner when the page is resized.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TBAddrConti = new System.Windows.Forms.TextBox();
            this.CHBAddrConti = new System.Windows.Forms.CheckBox();
            this.EntriesContiPressure = new Torlafen.Devices.DevicesForms.DeviceInNumbers();
            this.SuspendLayout();
            // 
            // TBAddrConti
            // 
            this.TBAddrConti.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.TBAddrConti.Enabled = false;
            this.TBAddrConti.Location = new System.Drawing.Point(454, 369);
            this.TBAddrConti.Name = "TBAddrConti";
            this.TBAddrConti.Size = new System.Drawing.Size(100, 20);
            this.TBAddrConti.TabIndex = 12;
            // 
            // CHBAddrConti
            // 
            this.CHBAddrConti.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.CHBAddrConti.AutoSize = true;
            this.CHBAddrConti.Location = new System.Drawing.Point(454, 346);
            this.CHBAddrConti.Name = "CHBAddrConti";
            this.CHBAddrConti.Size = new System.Drawing.Size(141, 17);
            this.CHBAddrConti.TabIndex = 11;
            this.CHBAddrConti.Text = "Przypisz inny adres [hex]";
            this.CHBAddrConti.UseVisualStyleBackColor = true;
            this.CHBAddrConti.CheckedChanged += new System.EventHandler(this.CHBAddrConti_CheckedChanged);
            // 
            // EntriesContiPressure
            // 
            this.EntriesContiPressure.Count = 10;
            this.EntriesContiPressure.Location = new System.Drawing.Point(5, 13);
            this.EntriesContiPressure.Name = "EntriesContiPressure";
            this.EntriesContiPressure.Size = new System.Drawing.Size(204, 589);
            this.EntriesContiPressure.TabIndex = 8;
            // 
            // ContiPressureItekV2PageContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TBAddrConti);
            this.Controls.Add(this.CHBAddrConti);
            this.Controls.Add(this.EntriesContiPressure);
            this.Name = "ContiPressureItekV2PageContent";
            this.Size = new System.Drawing.Size(609, 411);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
