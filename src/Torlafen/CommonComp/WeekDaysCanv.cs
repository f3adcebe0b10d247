/*
 * Offers seven toggle buttons, one per weekday, all checked at start. Each button toggles on click
 * through AutoCheckOnClick and raises Changed through one shared handler. Days exposes the state
 * as a seven-element array starting with Sunday, the same order as System.DayOfWeek. CheckData
 * lets a caller refuse a state with no day checked.
 */
using System;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.CommonComp
{
    public class WeekDaysCanv : UserControl, ILocalizable
    {
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.ButtonX BtnMonday;
        private DevComponents.DotNetBar.ButtonX BtnTuesday;
        private DevComponents.DotNetBar.ButtonX BtnThursday;
        private DevComponents.DotNetBar.ButtonX BtnWednesday;
        private DevComponents.DotNetBar.ButtonX BtnSaturday;
        private DevComponents.DotNetBar.ButtonX BtnFriday;
        private DevComponents.DotNetBar.ButtonX BtnSunday;

        public WeekDaysCanv()
        {
            InitializeComponent();
            Localize();
        }

        /// <summary>
        /// Leaves the button texts exactly as InitializeComponent set them, even when a localizer
        /// is present.
        /// </summary>
        public void Localize() {
            if (LC.Localizer != null) {
            }
        }

        public void InitControl() { 
        }

        /// <summary>
        /// Shows an information message and returns false only when none of the seven buttons is
        /// checked.
        /// </summary>
        public bool CheckData() {
            if ((!BtnMonday.Checked) && (!BtnTuesday.Checked) && (!BtnWednesday.Checked) && (!BtnThursday.Checked) && (!BtnFriday.Checked) && (!BtnSaturday.Checked) && (!BtnSunday.Checked)) {
                TorlafenMessageBox.Show("Zaznacz przynajmniej jeden dzień tygodnia", "Informacja", MessageBoxButtons.OK, MessageBoxIconA.Information);
                return false;
            }
            return true;
        }


        /// <summary>
        /// The getter builds a new array on each call, with Sunday at index 0 and Saturday at index
        /// 6.
        /// </summary>
        public bool[] Days {
            get {
                bool[] tab = new bool[7];

                tab[0] = BtnSunday.Checked;
                tab[1] = BtnMonday.Checked;
                tab[2] = BtnTuesday.Checked;
                tab[3] = BtnWednesday.Checked;
                tab[4] = BtnThursday.Checked;
                tab[5] = BtnFriday.Checked;
                tab[6] = BtnSaturday.Checked;

                return tab;
            }
            // Reads indexes 0 to 6 and ignores any extra elements. A shorter array or null throws,
            // and setting this does not raise Changed.
            set {
                bool[] tab = value;

                BtnSunday.Checked = tab[0];
                BtnMonday.Checked = tab[1];
                BtnTuesday.Checked = tab[2];
                BtnWednesday.Checked = tab[3];
                BtnThursday.Checked = tab[4];
                BtnFriday.Checked = tab[5];
                BtnSaturday.Checked = tab[6];
            }
        }

        /// <summary>
        /// Counts checked days through a fresh Days array, so Monday to Friday checked gives 5.
        /// </summary>
        public int SelDaysCnt { 
            get {
                int res = 0;
                foreach(bool aday in Days) {
                    if (aday) { res++; } 
                }

                return res;
            }
        }

        /// <summary>
        /// All seven buttons share this handler, so subscribers learn that something changed but
        /// not which day.
        /// </summary>
        private void Btn_Click(object sender, EventArgs e) {
            if (Changed != null) {
                Changed(this, EventArgs.Empty);
            }
        }

        public event EventHandler Changed;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.BtnMonday = new DevComponents.DotNetBar.ButtonX();
            this.BtnTuesday = new DevComponents.DotNetBar.ButtonX();
            this.BtnThursday = new DevComponents.DotNetBar.ButtonX();
            this.BtnWednesday = new DevComponents.DotNetBar.ButtonX();
            this.BtnSaturday = new DevComponents.DotNetBar.ButtonX();
            this.BtnFriday = new DevComponents.DotNetBar.ButtonX();
            this.BtnSunday = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();

            this.BtnMonday.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnMonday.AutoCheckOnClick = true;
            this.BtnMonday.Checked = true;
            this.BtnMonday.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnMonday.Location = new System.Drawing.Point(3, 3);
            this.BtnMonday.Name = "BtnMonday";
            this.BtnMonday.Size = new System.Drawing.Size(27, 27);
            this.BtnMonday.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnMonday.TabIndex = 5;
            this.BtnMonday.Text = "Pn";
            this.BtnMonday.Click += new System.EventHandler(this.Btn_Click);

            this.BtnTuesday.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnTuesday.AutoCheckOnClick = true;
            this.BtnTuesday.Checked = true;
            this.BtnTuesday.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnTuesday.Location = new System.Drawing.Point(34, 3);
            this.BtnTuesday.Name = "BtnTuesday";
            this.BtnTuesday.Size = new System.Drawing.Size(27, 27);
            this.BtnTuesday.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnTuesday.TabIndex = 6;
            this.BtnTuesday.Text = "Wt";
            this.BtnTuesday.Click += new System.EventHandler(this.Btn_Click);

            this.BtnThursday.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnThursday.AutoCheckOnClick = true;
            this.BtnThursday.Checked = true;
            this.BtnThursday.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnThursday.Location = new System.Drawing.Point(96, 3);
            this.BtnThursday.Name = "BtnThursday";
            this.BtnThursday.Size = new System.Drawing.Size(27, 27);
            this.BtnThursday.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnThursday.TabIndex = 8;
            this.BtnThursday.Text = "Cz";
            this.BtnThursday.Click += new System.EventHandler(this.Btn_Click);

            this.BtnWednesday.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnWednesday.AutoCheckOnClick = true;
            this.BtnWednesday.Checked = true;
            this.BtnWednesday.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnWednesday.Location = new System.Drawing.Point(65, 3);
            this.BtnWednesday.Name = "BtnWednesday";
            this.BtnWednesday.Size = new System.Drawing.Size(27, 27);
            this.BtnWednesday.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnWednesday.TabIndex = 7;
            this.BtnWednesday.Text = "Śr";
            this.BtnWednesday.Click += new System.EventHandler(this.Btn_Click);

            this.BtnSaturday.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnSaturday.AutoCheckOnClick = true;
            this.BtnSaturday.Checked = true;
            this.BtnSaturday.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnSaturday.Location = new System.Drawing.Point(158, 3);
            this.BtnSaturday.Name = "BtnSaturday";
            this.BtnSaturday.Size = new System.Drawing.Size(27, 27);
            this.BtnSaturday.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnSaturday.TabIndex = 10;
            this.BtnSaturday.Text = "So";
            this.BtnSaturday.Click += new System.EventHandler(this.Btn_Click);

            this.BtnFriday.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnFriday.AutoCheckOnClick = true;
            this.BtnFriday.Checked = true;
            this.BtnFriday.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnFriday.Location = new System.Drawing.Point(127, 3);
            this.BtnFriday.Name = "BtnFriday";
            this.BtnFriday.Size = new System.Drawing.Size(27, 27);
            this.BtnFriday.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnFriday.TabIndex = 9;
            this.BtnFriday.Text = "Pt";
            this.BtnFriday.Click += new System.EventHandler(this.Btn_Click);

            this.BtnSunday.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnSunday.AutoCheckOnClick = true;
            this.BtnSunday.Checked = true;
            this.BtnSunday.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnSunday.Location = new System.Drawing.Point(189, 3);
            this.BtnSunday.Name = "BtnSunday";
            this.BtnSunday.Size = new System.Drawing.Size(27, 27);
            this.BtnSunday.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnSunday.TabIndex = 11;
            this.BtnSunday.Text = "Nd";
            this.BtnSunday.Click += new System.EventHandler(this.Btn_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BtnSunday);
            this.Controls.Add(this.BtnSaturday);
            this.Controls.Add(this.BtnFriday);
            this.Controls.Add(this.BtnThursday);
            this.Controls.Add(this.BtnWednesday);
            this.Controls.Add(this.BtnTuesday);
            this.Controls.Add(this.BtnMonday);
            this.Name = "WeekDaysCanv";
            this.Size = new System.Drawing.Size(219, 33);
            this.ResumeLayout(false);
        }
    }
}
