/*
 * A settings page that shows a localized heading and one check box tied to the config key
 * "/Main/Analisys/ASP_PO/ShowChart". SetContent loads the check box from the config, and it is
 * checked when no value is stored. GetContent writes the check box back to the config and reports
 * success.
 */
using System.Drawing;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.Analisys
{
    public class AnalisysCfgCanv : UserControl, IConfigCanvas, ILocalizable
    {
        private System.ComponentModel.IContainer components;
        private CheckBox ChBoxShowChart;
        private BevelLine BevelParamsCfg;

        public AnalisysCfgCanv()
        {
            InitializeComponent();
            // Localize must run after InitializeComponent because it overwrites the Text of
            // controls created there.
            Localize();
        }

        #region ILocalizable Members

        public void Localize()
        {
            BevelParamsCfg.Text = LC.Localizer["Analisys.ParamAnalisysTitle"];
            ChBoxShowChart.Text = LC.Localizer["Analisys.CfgShowChart"];
        }

        #endregion

        #region IConfigCanvas Members
        public string MenuItemName
        {
            get { return LC.Localizer["Analisys.AnlisysCfg"]; }
        }

        /// <summary>
        /// This explicit implementation passes the interface's Name through to the control's own
        /// Name, which InitializeComponent sets to "AnalisysCfg".
        /// </summary>
        string IConfigCanvas.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        public void InitContent()
        {
        }


        public void SetContent()
        {
            ChBoxShowChart.Checked = AGS.Config.GetValue("/Main/Analisys/ASP_PO/ShowChart",true);
        }

        public bool GetContent()
        {
            AGS.Config.PutValue("/Main/Analisys/ASP_PO/ShowChart", ChBoxShowChart.Checked);
            return true;
        }

        public void SetContent(object cnt)
        {
        }

        /// <summary>
        /// The object-based overloads ignore their argument, and this one always returns false
        /// without assigning cnt.
        /// </summary>
        public bool GetContent(ref object cnt)
        {
            return false;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The check box sits at y=27, just below the 18-pixel-high heading placed at y=3.
        /// </summary>
        private void InitializeComponent()
        {
            this.ChBoxShowChart = new CheckBox();
            this.BevelParamsCfg = new BevelLine();
            this.SuspendLayout();
            // 
            // ChBoxShowChart
            // 
            this.ChBoxShowChart.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ChBoxShowChart.Location = new Point(27, 27);
            this.ChBoxShowChart.Name = "ChBoxShowChart";
            this.ChBoxShowChart.Size = new Size(387, 17);
            this.ChBoxShowChart.TabIndex = 15;
            this.ChBoxShowChart.Text = "-Sprawdzaj przy starcie mój harmonogram zadań";
            this.ChBoxShowChart.UseVisualStyleBackColor = true;
            // 
            // BevelParamsCfg
            // 
            this.BevelParamsCfg.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.BevelParamsCfg.Angle = 90;
            this.BevelParamsCfg.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.BevelParamsCfg.ForeColor = Color.DarkBlue;
            this.BevelParamsCfg.Location = new Point(3, 3);
            this.BevelParamsCfg.Name = "BevelParamsCfg";
            this.BevelParamsCfg.Size = new Size(411, 18);
            this.BevelParamsCfg.TabIndex = 14;
            this.BevelParamsCfg.Text = "-Ustawienia analizy parametrów pojazdu";
            // 
            // AnalisysCfgCanv
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ChBoxShowChart);
            this.Controls.Add(this.BevelParamsCfg);
            this.Name = "AnalisysCfg";
            this.Size = new Size(427, 318);
            this.ResumeLayout(false);
        }
    }
}
