/*
 * Extends the shared vehicle parameter panel for AV_FUEL with a km-or-hour choice. InitContent
 * restores the choice from the configuration. Every change writes it back and raises OnKmHChanged.
 * SetChoices copies the period, the vehicles and the km radio button into the parameters object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Side panel of AV_FUEL: the period, the checked vehicles and whether the average use is
    /// shown per 100 km or per working hour (kept in /Reports/AvFuel/Km).
    /// </summary>
    public class AvFuelParams : VehiclesParams<AvFuelParamsObj>
    {
        private RadioButton RBKm;
        private RadioButton RBH;

        public event KmHChangedDelegate OnKmHChanged;

        public AvFuelParams() : base("AV_FUEL")
        {
            InitializeComponent();
        }

        public override bool InitContent()
        {
            base.InitContent();
            // With nothing stored, the default true selects km.
            if (AGS.Config.GetValue("/Reports/AvFuel/Km", true))
                RBKm.Checked = true;
            else
                RBH.Checked = true;
            return true;
        }

        protected override List<int> GetMOList(AvFuelParamsObj p)
        {
            return p.MOList;
        }

        protected override bool SetChoices(AvFuelParamsObj p, DateTime start, DateTime stop, List<int> moList)
        {
            p.DateStart = start;
            p.DateStop = stop;
            p.MOList = moList;
            // The radio button itself is stored, not a copy of its Checked value.
            p.RBKm = RBKm;
            return true;
        }

        /// <summary>
        /// Only RBKm has a handler. Checking RBH unchecks RBKm in the shared container, so this
        /// still runs.
        /// </summary>
        private void RBKm_CheckedChanged(object sender, EventArgs e)
        {
            AGS.Config.PutValue("/Reports/AvFuel/Km", RBKm.Checked);
            if (OnKmHChanged != null)
                OnKmHChanged(this, RBKm.Checked);
        }

        private void InitializeComponent()
        {
            this.RBKm = new RadioButton();
            this.RBH = new RadioButton();
            this.BackPanel.SuspendLayout();
            this.SuspendLayout();
            this.BackPanel.Controls.Add(this.RBKm);
            this.BackPanel.Controls.Add(this.RBH);
            this.RBKm.Location = new Point(6, 425);
            this.RBKm.Name = "RBKm";
            this.RBKm.Size = new Size(130, 17);
            this.RBKm.Text = "km";
            this.RBKm.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.RBKm.CheckedChanged += new EventHandler(this.RBKm_CheckedChanged);
            this.RBH.Location = new Point(140, 425);
            this.RBH.Name = "RBH";
            this.RBH.Size = new Size(130, 17);
            this.RBH.Text = "h";
            this.RBH.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.BackPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
