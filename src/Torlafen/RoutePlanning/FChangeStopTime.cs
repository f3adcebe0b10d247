/*
 * Modal dialog that shows a stop time, given in seconds, as a time of day in an up-down picker,
 * and returns the picked time as seconds since midnight; call InitContent before showing it and
 * read StopTime after OK.
 */
using System;
using System.Windows.Forms;

using Torlafen.LangTools;

namespace Torlafen.RoutePlanning
{
    /// <summary>
    /// Asks for the stop (break) time at the selected route points. InitContent takes the current
    /// value in seconds and StopTime gives the chosen one in seconds.
    /// </summary>
    public class FChangeStopTime : Form
    {
        private DateTimePicker DtStopTime;
        private Label LStopTime;
        private Button BtnOk;
        private Button BtnCancel;

        public FChangeStopTime()
        {
            InitializeComponent();
            Localize();
        }

        public int StopTime
        {
            // Only the time-of-day part is read, so the date the picker carries never counts; for
            // example 00:15:30 gives 930 seconds.
            get { return (int)DtStopTime.Value.TimeOfDay.TotalSeconds; }
        }

        public void InitContent(int stopTime)
        {
            // The picker holds a time of day, so the value is kept within one day.
            if (stopTime < 0) stopTime = 0;
            // 86399 seconds shows as 23:59:59, the last value the picker can hold within the day.
            if (stopTime >= 24 * 60 * 60) stopTime = 24 * 60 * 60 - 1;
            DtStopTime.Value = DateTime.Today.AddSeconds(stopTime);
        }

        private void Localize()
        {
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["RoutePlan.StopTime"];
                LStopTime.Text = LC.Localizer["RoutePlan.StopTime"];
                BtnOk.Text = LC.Localizer["Common.OK"];
                BtnCancel.Text = LC.Localizer["Common.Cancel"];
            }
        }

        private void InitializeComponent()
        {
            this.LStopTime = new Label();
            this.DtStopTime = new DateTimePicker();
            this.BtnOk = new Button();
            this.BtnCancel = new Button();
            this.SuspendLayout();
            // 
            // LStopTime
            // 
            this.LStopTime.Location = new System.Drawing.Point(12, 15);
            this.LStopTime.Name = "LStopTime";
            this.LStopTime.Size = new System.Drawing.Size(100, 20);
            this.LStopTime.Text = "Czas postoju";
            // 
            // DtStopTime
            // 
            this.DtStopTime.CustomFormat = "HH:mm:ss";
            this.DtStopTime.Format = DateTimePickerFormat.Custom;
            this.DtStopTime.Location = new System.Drawing.Point(118, 12);
            this.DtStopTime.Name = "DtStopTime";
            this.DtStopTime.ShowUpDown = true;
            this.DtStopTime.Size = new System.Drawing.Size(100, 20);
            this.DtStopTime.TabIndex = 0;
            // 
            // BtnOk
            // 
            this.BtnOk.DialogResult = DialogResult.OK;
            this.BtnOk.Location = new System.Drawing.Point(62, 48);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(75, 23);
            this.BtnOk.TabIndex = 1;
            this.BtnOk.Text = "OK";
            // 
            // BtnCancel
            // 
            this.BtnCancel.DialogResult = DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(143, 48);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 2;
            this.BtnCancel.Text = "Anuluj";
            // 
            // FChangeStopTime
            // 
            this.AcceptButton = this.BtnOk;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(232, 83);
            this.Controls.Add(this.LStopTime);
            this.Controls.Add(this.DtStopTime);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.BtnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FChangeStopTime";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
