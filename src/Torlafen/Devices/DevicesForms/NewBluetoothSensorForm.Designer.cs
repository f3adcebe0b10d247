using System.Windows.Forms;

namespace Torlafen.Devices.DevicesForms
{
    partial class NewBluetoothSensorForm
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private CommonComp.SaveCancelLogo saveCancelLogo1;
        private Label NameLabel;
        private TextBox NameText;
        private Label SensorNumberLabel;
        private Label SensorTypeLabel;
        private Panel SensorTypesPanel;
        private RadioButton TemperatureSensor;
        private RadioButton HumiditySensor;
        private RadioButton SignalLevelSensor;
        private RadioButton BateryStateSensor;
        private Panel SensorNumbersPanel;
        private RadioButton SensorNumber1;
        private RadioButton SensorNumber8;
        private RadioButton SensorNumber7;
        private RadioButton SensorNumber6;
        private RadioButton SensorNumber5;
        private RadioButton SensorNumber4;
        private RadioButton SensorNumber3;
        private RadioButton SensorNumber2;
        private RadioButton DinStateSensor;
        private RadioButton DinStateChangeLostSensor;
        private RadioButton DinCounterSensor;
        private ToolTip ToolTips;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta formularzy systemu Windows

        /// <summary>
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
            this.NameLabel = new System.Windows.Forms.Label();
            this.NameText = new System.Windows.Forms.TextBox();
            this.SensorNumberLabel = new System.Windows.Forms.Label();
            this.SensorTypeLabel = new System.Windows.Forms.Label();
            this.SensorTypesPanel = new System.Windows.Forms.Panel();
            this.DinStateSensor = new System.Windows.Forms.RadioButton();
            this.DinStateChangeLostSensor = new System.Windows.Forms.RadioButton();
            this.DinCounterSensor = new System.Windows.Forms.RadioButton();
            this.BateryStateSensor = new System.Windows.Forms.RadioButton();
            this.SignalLevelSensor = new System.Windows.Forms.RadioButton();
            this.HumiditySensor = new System.Windows.Forms.RadioButton();
            this.TemperatureSensor = new System.Windows.Forms.RadioButton();
            this.SensorNumbersPanel = new System.Windows.Forms.Panel();
            this.SensorNumber8 = new System.Windows.Forms.RadioButton();
            this.SensorNumber7 = new System.Windows.Forms.RadioButton();
            this.SensorNumber6 = new System.Windows.Forms.RadioButton();
            this.SensorNumber5 = new System.Windows.Forms.RadioButton();
            this.SensorNumber4 = new System.Windows.Forms.RadioButton();
            this.SensorNumber3 = new System.Windows.Forms.RadioButton();
            this.SensorNumber2 = new System.Windows.Forms.RadioButton();
            this.SensorNumber1 = new System.Windows.Forms.RadioButton();
            this.ToolTips = new System.Windows.Forms.ToolTip(this.components);
            this.SensorTypesPanel.SuspendLayout();
            this.SensorNumbersPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveCancelLogo1
            // 
            this.saveCancelLogo1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.saveCancelLogo1.Location = new System.Drawing.Point(12, 235);
            this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.saveCancelLogo1.Name = "saveCancelLogo1";
            this.saveCancelLogo1.Size = new System.Drawing.Size(608, 55);
            this.saveCancelLogo1.TabIndex = 0;
            this.saveCancelLogo1.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickSave);
            // 
            // NameLabel
            // 
            this.NameLabel.AutoSize = true;
            this.NameLabel.Location = new System.Drawing.Point(28, 19);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Size = new System.Drawing.Size(35, 13);
            this.NameLabel.TabIndex = 1;
            this.NameLabel.Text = "Name";
            // 
            // NameText
            // 
            this.NameText.Location = new System.Drawing.Point(31, 35);
            this.NameText.MaxLength = 50;
            this.NameText.Name = "NameText";
            this.NameText.Size = new System.Drawing.Size(225, 20);
            this.NameText.TabIndex = 2;
            // 
            // SensorNumberLabel
            // 
            this.SensorNumberLabel.AutoSize = true;
            this.SensorNumberLabel.Location = new System.Drawing.Point(28, 68);
            this.SensorNumberLabel.Name = "SensorNumberLabel";
            this.SensorNumberLabel.Size = new System.Drawing.Size(77, 13);
            this.SensorNumberLabel.TabIndex = 4;
            this.SensorNumberLabel.Text = "SensorNumber";
            // 
            // SensorTypeLabel
            // 
            this.SensorTypeLabel.AutoSize = true;
            this.SensorTypeLabel.Location = new System.Drawing.Point(28, 138);
            this.SensorTypeLabel.Name = "SensorTypeLabel";
            this.SensorTypeLabel.Size = new System.Drawing.Size(64, 13);
            this.SensorTypeLabel.TabIndex = 12;
            this.SensorTypeLabel.Text = "SensorType";
            // 
            // SensorTypesPanel
            // 
            this.SensorTypesPanel.Controls.Add(this.DinStateSensor);
            this.SensorTypesPanel.Controls.Add(this.DinStateChangeLostSensor);
            this.SensorTypesPanel.Controls.Add(this.DinCounterSensor);
            this.SensorTypesPanel.Controls.Add(this.BateryStateSensor);
            this.SensorTypesPanel.Controls.Add(this.SignalLevelSensor);
            this.SensorTypesPanel.Controls.Add(this.HumiditySensor);
            this.SensorTypesPanel.Controls.Add(this.TemperatureSensor);
            this.SensorTypesPanel.Location = new System.Drawing.Point(29, 154);
            this.SensorTypesPanel.Name = "SensorTypesPanel";
            this.SensorTypesPanel.Size = new System.Drawing.Size(588, 46);
            this.SensorTypesPanel.TabIndex = 17;
            // 
            // DinStateSensor
            // 
            this.DinStateSensor.Appearance = System.Windows.Forms.Appearance.Button;
            this.DinStateSensor.Location = new System.Drawing.Point(512, 3);
            this.DinStateSensor.Name = "DinStateSensor";
            this.DinStateSensor.Size = new System.Drawing.Size(67, 31);
            this.DinStateSensor.TabIndex = 23;
            this.DinStateSensor.Text = "Stan";
            this.DinStateSensor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ToolTips.SetToolTip(this.DinStateSensor, "Stan wejścia binarnego");
            this.DinStateSensor.UseVisualStyleBackColor = true;
            this.DinStateSensor.CheckedChanged += new System.EventHandler(this.SensorTypeChanged);
            // 
            // DinStateChangeLostSensor
            // 
            this.DinStateChangeLostSensor.Appearance = System.Windows.Forms.Appearance.Button;
            this.DinStateChangeLostSensor.Location = new System.Drawing.Point(427, 3);
            this.DinStateChangeLostSensor.Name = "DinStateChangeLostSensor";
            this.DinStateChangeLostSensor.Size = new System.Drawing.Size(79, 31);
            this.DinStateChangeLostSensor.TabIndex = 22;
            this.DinStateChangeLostSensor.Text = "Utrata stanu";
            this.DinStateChangeLostSensor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ToolTips.SetToolTip(this.DinStateChangeLostSensor, "Flaga utraty zmiany stanu wejścia od ostatniej ramki");
            this.DinStateChangeLostSensor.UseVisualStyleBackColor = true;
            this.DinStateChangeLostSensor.CheckedChanged += new System.EventHandler(this.SensorTypeChanged);
            // 
            // DinCounterSensor
            // 
            this.DinCounterSensor.Appearance = System.Windows.Forms.Appearance.Button;
            this.DinCounterSensor.Location = new System.Drawing.Point(354, 3);
            this.DinCounterSensor.Name = "DinCounterSensor";
            this.DinCounterSensor.Size = new System.Drawing.Size(67, 31);
            this.DinCounterSensor.TabIndex = 21;
            this.DinCounterSensor.Text = "Licznik";
            this.DinCounterSensor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ToolTips.SetToolTip(this.DinCounterSensor, "Licznik zmian stanu wejścia binarnego");
            this.DinCounterSensor.UseVisualStyleBackColor = true;
            this.DinCounterSensor.CheckedChanged += new System.EventHandler(this.SensorTypeChanged);
            // 
            // BateryStateSensor
            // 
            this.BateryStateSensor.Appearance = System.Windows.Forms.Appearance.Button;
            this.BateryStateSensor.Location = new System.Drawing.Point(272, 3);
            this.BateryStateSensor.Name = "BateryStateSensor";
            this.BateryStateSensor.Size = new System.Drawing.Size(76, 31);
            this.BateryStateSensor.TabIndex = 20;
            this.BateryStateSensor.Text = "Stan baterii";
            this.BateryStateSensor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.BateryStateSensor.UseVisualStyleBackColor = true;
            this.BateryStateSensor.CheckedChanged += new System.EventHandler(this.SensorTypeChanged);
            // 
            // SignalLevelSensor
            // 
            this.SignalLevelSensor.Appearance = System.Windows.Forms.Appearance.Button;
            this.SignalLevelSensor.Location = new System.Drawing.Point(172, 3);
            this.SignalLevelSensor.Name = "SignalLevelSensor";
            this.SignalLevelSensor.Size = new System.Drawing.Size(94, 31);
            this.SignalLevelSensor.TabIndex = 19;
            this.SignalLevelSensor.Text = "Poziom sygnału";
            this.SignalLevelSensor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.SignalLevelSensor.UseVisualStyleBackColor = true;
            this.SignalLevelSensor.CheckedChanged += new System.EventHandler(this.SensorTypeChanged);
            // 
            // HumiditySensor
            // 
            this.HumiditySensor.Appearance = System.Windows.Forms.Appearance.Button;
            this.HumiditySensor.Location = new System.Drawing.Point(92, 3);
            this.HumiditySensor.Name = "HumiditySensor";
            this.HumiditySensor.Size = new System.Drawing.Size(74, 31);
            this.HumiditySensor.TabIndex = 18;
            this.HumiditySensor.Text = "Wilgotność";
            this.HumiditySensor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.HumiditySensor.UseVisualStyleBackColor = true;
            this.HumiditySensor.CheckedChanged += new System.EventHandler(this.SensorTypeChanged);
            // 
            // TemperatureSensor
            // 
            this.TemperatureSensor.Appearance = System.Windows.Forms.Appearance.Button;
            this.TemperatureSensor.Location = new System.Drawing.Point(3, 3);
            this.TemperatureSensor.Name = "TemperatureSensor";
            this.TemperatureSensor.Size = new System.Drawing.Size(83, 31);
            this.TemperatureSensor.TabIndex = 17;
            this.TemperatureSensor.Text = "Temperatura";
            this.TemperatureSensor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.TemperatureSensor.UseVisualStyleBackColor = true;
            this.TemperatureSensor.CheckedChanged += new System.EventHandler(this.SensorTypeChanged);
            // 
            // SensorNumbersPanel
            // 
            this.SensorNumbersPanel.Controls.Add(this.SensorNumber8);
            this.SensorNumbersPanel.Controls.Add(this.SensorNumber7);
            this.SensorNumbersPanel.Controls.Add(this.SensorNumber6);
            this.SensorNumbersPanel.Controls.Add(this.SensorNumber5);
            this.SensorNumbersPanel.Controls.Add(this.SensorNumber4);
            this.SensorNumbersPanel.Controls.Add(this.SensorNumber3);
            this.SensorNumbersPanel.Controls.Add(this.SensorNumber2);
            this.SensorNumbersPanel.Controls.Add(this.SensorNumber1);
            this.SensorNumbersPanel.Location = new System.Drawing.Point(29, 84);
            this.SensorNumbersPanel.Name = "SensorNumbersPanel";
            this.SensorNumbersPanel.Size = new System.Drawing.Size(340, 41);
            this.SensorNumbersPanel.TabIndex = 18;
            // 
            // SensorNumber8
            // 
            this.SensorNumber8.Appearance = System.Windows.Forms.Appearance.Button;
            this.SensorNumber8.Location = new System.Drawing.Point(269, 3);
            this.SensorNumber8.Name = "SensorNumber8";
            this.SensorNumber8.Size = new System.Drawing.Size(32, 27);
            this.SensorNumber8.TabIndex = 19;
            this.SensorNumber8.Text = "8";
            this.SensorNumber8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.SensorNumber8.UseVisualStyleBackColor = true;
            this.SensorNumber8.CheckedChanged += new System.EventHandler(this.SensorNumberChanged);
            // 
            // SensorNumber7
            // 
            this.SensorNumber7.Appearance = System.Windows.Forms.Appearance.Button;
            this.SensorNumber7.Location = new System.Drawing.Point(231, 3);
            this.SensorNumber7.Name = "SensorNumber7";
            this.SensorNumber7.Size = new System.Drawing.Size(32, 27);
            this.SensorNumber7.TabIndex = 18;
            this.SensorNumber7.Text = "7";
            this.SensorNumber7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.SensorNumber7.UseVisualStyleBackColor = true;
            this.SensorNumber7.CheckedChanged += new System.EventHandler(this.SensorNumberChanged);
            // 
            // SensorNumber6
            // 
            this.SensorNumber6.Appearance = System.Windows.Forms.Appearance.Button;
            this.SensorNumber6.Location = new System.Drawing.Point(193, 3);
            this.SensorNumber6.Name = "SensorNumber6";
            this.SensorNumber6.Size = new System.Drawing.Size(32, 27);
            this.SensorNumber6.TabIndex = 17;
            this.SensorNumber6.Text = "6";
            this.SensorNumber6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.SensorNumber6.UseVisualStyleBackColor = true;
            this.SensorNumber6.CheckedChanged += new System.EventHandler(this.SensorNumberChanged);
            // 
            // SensorNumber5
            // 
            this.SensorNumber5.Appearance = System.Windows.Forms.Appearance.Button;
            this.SensorNumber5.Location = new System.Drawing.Point(155, 3);
            this.SensorNumber5.Name = "SensorNumber5";
            this.SensorNumber5.Size = new System.Drawing.Size(32, 27);
            this.SensorNumber5.TabIndex = 16;
            this.SensorNumber5.Text = "5";
            this.SensorNumber5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.SensorNumber5.UseVisualStyleBackColor = true;
            this.SensorNumber5.CheckedChanged += new System.EventHandler(this.SensorNumberChanged);
            // 
            // SensorNumber4
            // 
            this.SensorNumber4.Appearance = System.Windows.Forms.Appearance.Button;
            this.SensorNumber4.Location = new System.Drawing.Point(117, 3);
            this.SensorNumber4.Name = "SensorNumber4";
            this.SensorNumber4.Size = new System.Drawing.Size(32, 27);
            this.SensorNumber4.TabIndex = 15;
            this.SensorNumber4.Text = "4";
            this.SensorNumber4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.SensorNumber4.UseVisualStyleBackColor = true;
            this.SensorNumber4.CheckedChanged += new System.EventHandler(this.SensorNumberChanged);
            // 
            // SensorNumber3
            // 
            this.SensorNumber3.Appearance = System.Windows.Forms.Appearance.Button;
            this.SensorNumber3.Location = new System.Drawing.Point(79, 3);
            this.SensorNumber3.Name = "SensorNumber3";
            this.SensorNumber3.Size = new System.Drawing.Size(32, 27);
            this.SensorNumber3.TabIndex = 14;
            this.SensorNumber3.Text = "3";
            this.SensorNumber3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.SensorNumber3.UseVisualStyleBackColor = true;
            this.SensorNumber3.CheckedChanged += new System.EventHandler(this.SensorNumberChanged);
            // 
            // SensorNumber2
            // 
            this.SensorNumber2.Appearance = System.Windows.Forms.Appearance.Button;
            this.SensorNumber2.Location = new System.Drawing.Point(41, 3);
            this.SensorNumber2.Name = "SensorNumber2";
            this.SensorNumber2.Size = new System.Drawing.Size(32, 27);
            this.SensorNumber2.TabIndex = 13;
            this.SensorNumber2.Text = "2";
            this.SensorNumber2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.SensorNumber2.UseVisualStyleBackColor = true;
            this.SensorNumber2.CheckedChanged += new System.EventHandler(this.SensorNumberChanged);
            // 
            // SensorNumber1
            // 
            this.SensorNumber1.Appearance = System.Windows.Forms.Appearance.Button;
            this.SensorNumber1.Location = new System.Drawing.Point(3, 3);
            this.SensorNumber1.Name = "SensorNumber1";
            this.SensorNumber1.Size = new System.Drawing.Size(32, 27);
            this.SensorNumber1.TabIndex = 12;
            this.SensorNumber1.Text = "1";
            this.SensorNumber1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.SensorNumber1.UseVisualStyleBackColor = true;
            this.SensorNumber1.CheckedChanged += new System.EventHandler(this.SensorNumberChanged);
            // 
            // ToolTips
            // 
            this.ToolTips.ToolTipTitle = "Opis czujnika";
            // 
            // NewBluetoothSensorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 302);
            this.Controls.Add(this.SensorNumbersPanel);
            this.Controls.Add(this.SensorTypesPanel);
            this.Controls.Add(this.SensorTypeLabel);
            this.Controls.Add(this.SensorNumberLabel);
            this.Controls.Add(this.NameText);
            this.Controls.Add(this.NameLabel);
            this.Controls.Add(this.saveCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewBluetoothSensorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "NewBluetoothSensorForm";
            this.SensorTypesPanel.ResumeLayout(false);
            this.SensorNumbersPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
