using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Torlafen.CardFiles.RoadCards
{
    partial class RoadCardGeneratorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panel4 = new System.Windows.Forms.Panel();
            this.ArgumentsTextBox = new System.Windows.Forms.RichTextBox();
            this.UpDownYear = new System.Windows.Forms.NumericUpDown();
            this.UpDownMonth = new System.Windows.Forms.NumericUpDown();
            this.TextBoxDays = new System.Windows.Forms.TextBox();
            this.LabelMonth = new System.Windows.Forms.Label();
            this.LabelDays = new System.Windows.Forms.Label();
            this.LabelInfo = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonStart = new System.Windows.Forms.Button();
            this.PanelRecalcDetails = new System.Windows.Forms.Panel();
            this.PanelRefuelingsLate = new System.Windows.Forms.Panel();
            this.PanelGenerateCards = new System.Windows.Forms.Panel();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownYear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownMonth)).BeginInit();
            this.panel5.SuspendLayout();
            this.PanelRecalcDetails.SuspendLayout();
            this.PanelRefuelingsLate.SuspendLayout();
            this.PanelGenerateCards.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.ArgumentsTextBox);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 150);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1236, 420);
            this.panel4.TabIndex = 0;
            // 
            // ArgumentsTextBox
            // 
            this.ArgumentsTextBox.BackColor = System.Drawing.Color.White;
            this.ArgumentsTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ArgumentsTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ArgumentsTextBox.Location = new System.Drawing.Point(0, 0);
            this.ArgumentsTextBox.Name = "ArgumentsTextBox";
            this.ArgumentsTextBox.Size = new System.Drawing.Size(1234, 418);
            this.ArgumentsTextBox.TabIndex = 0;
            this.ArgumentsTextBox.Text = "";
            // 
            // UpDownYear
            // 
            this.UpDownYear.Location = new System.Drawing.Point(224, 15);
            this.UpDownYear.Maximum = new decimal(new int[] {
            2030,
            0,
            0,
            0});
            this.UpDownYear.Minimum = new decimal(new int[] {
            2010,
            0,
            0,
            0});
            this.UpDownYear.Name = "UpDownYear";
            this.UpDownYear.ValueChanged += new EventHandler(UpDown_ValueChanged);
            this.UpDownYear.Size = new System.Drawing.Size(61, 22);
            this.UpDownYear.TabIndex = 3;
            this.UpDownYear.Value = new decimal(new int[] {
            2010,
            0,
            0,
            0});
            // 
            // UpDownMonth
            // 
            this.UpDownMonth.Location = new System.Drawing.Point(150, 15);
            this.UpDownMonth.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.UpDownMonth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UpDownMonth.Name = "UpDownMonth";
            this.UpDownMonth.Size = new System.Drawing.Size(61, 22);
            this.UpDownMonth.TabIndex = 3;
            this.UpDownMonth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UpDownMonth.ValueChanged += new EventHandler(UpDown_ValueChanged);
            // 
            // TextBoxDays
            // 
            this.TextBoxDays.Location = new System.Drawing.Point(145, 13);
            this.TextBoxDays.Name = "TextBoxDays";
            this.TextBoxDays.Size = new System.Drawing.Size(40, 22);
            this.TextBoxDays.TabIndex = 2;
            this.TextBoxDays.TextChanged += new EventHandler(TextBoxDays_TextChanged);
            // 
            // LabelMonth
            // 
            this.LabelMonth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelMonth.Location = new System.Drawing.Point(18, 17);
            this.LabelMonth.Name = "LabelMonth";
            this.LabelMonth.Size = new System.Drawing.Size(123, 17);
            this.LabelMonth.TabIndex = 1;
            this.LabelMonth.Text = "Wybierz miesiąc";
            this.LabelMonth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelDays
            // 
            this.LabelDays.Location = new System.Drawing.Point(20, 16);
            this.LabelDays.Name = "LabelDays";
            this.LabelDays.Size = new System.Drawing.Size(108, 17);
            this.LabelDays.TabIndex = 1;
            this.LabelDays.Text = "Podaj ilość dni";
            this.LabelDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelInfo
            // 
            this.LabelInfo.AutoSize = true;
            this.LabelInfo.Location = new System.Drawing.Point(22, 17);
            this.LabelInfo.Name = "LabelInfo";
            this.LabelInfo.Size = new System.Drawing.Size(130, 17);
            this.LabelInfo.TabIndex = 1;
            this.LabelInfo.Text = "Ilość zaznaczonych";
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.ButtonCancel);
            this.panel5.Controls.Add(this.ButtonStart);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 570);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(1236, 71);
            this.panel5.TabIndex = 0;
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.Location = new System.Drawing.Point(1077, 14);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(140, 40);
            this.ButtonCancel.TabIndex = 0;
            this.ButtonCancel.Text = "&Anuluj";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new EventHandler(this.ButtonCancel_Click);
            // 
            // ButtonStart
            // 
            this.ButtonStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonStart.Location = new System.Drawing.Point(931, 14);
            this.ButtonStart.Name = "ButtonStart";
            this.ButtonStart.Size = new System.Drawing.Size(140, 40);
            this.ButtonStart.TabIndex = 0;
            this.ButtonStart.Text = "&Rozpocznij";
            this.ButtonStart.UseVisualStyleBackColor = true;
            this.ButtonStart.Click += new EventHandler(this.ButtonStart_Click);
            // 
            // PanelRecalcDetails
            // 
            this.PanelRecalcDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanelRecalcDetails.Controls.Add(this.LabelInfo);
            this.PanelRecalcDetails.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanelRecalcDetails.Location = new System.Drawing.Point(0, 0);
            this.PanelRecalcDetails.Name = "PanelRecalcDetails";
            this.PanelRecalcDetails.Size = new System.Drawing.Size(1236, 50);
            this.PanelRecalcDetails.TabIndex = 1;
            // 
            // PanelRefuelingsLate
            // 
            this.PanelRefuelingsLate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanelRefuelingsLate.Controls.Add(this.TextBoxDays);
            this.PanelRefuelingsLate.Controls.Add(this.LabelDays);
            this.PanelRefuelingsLate.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanelRefuelingsLate.Location = new System.Drawing.Point(0, 50);
            this.PanelRefuelingsLate.Name = "PanelRefuelingsLate";
            this.PanelRefuelingsLate.Size = new System.Drawing.Size(1236, 50);
            this.PanelRefuelingsLate.TabIndex = 2;
            // 
            // PanelGenerateCards
            // 
            this.PanelGenerateCards.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanelGenerateCards.Controls.Add(this.UpDownYear);
            this.PanelGenerateCards.Controls.Add(this.UpDownMonth);
            this.PanelGenerateCards.Controls.Add(this.LabelMonth);
            this.PanelGenerateCards.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanelGenerateCards.Location = new System.Drawing.Point(0, 100);
            this.PanelGenerateCards.Name = "PanelGenerateCards";
            this.PanelGenerateCards.Size = new System.Drawing.Size(1236, 50);
            this.PanelGenerateCards.TabIndex = 2;
            // 
            // RoadCardGeneratorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1236, 641);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.PanelGenerateCards);
            this.Controls.Add(this.PanelRefuelingsLate);
            this.Controls.Add(this.PanelRecalcDetails);
            this.Controls.Add(this.panel5);
            this.Name = "RoadCardGeneratorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.UpDownYear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownMonth)).EndInit();
            this.panel5.ResumeLayout(false);
            this.PanelRecalcDetails.ResumeLayout(false);
            this.PanelRecalcDetails.PerformLayout();
            this.PanelRefuelingsLate.ResumeLayout(false);
            this.PanelRefuelingsLate.PerformLayout();
            this.PanelGenerateCards.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Panel panel4;
        private Panel panel5;
        private Button ButtonCancel;
        private Button ButtonStart;
        private Label LabelInfo;
        private RichTextBox ArgumentsTextBox;
        private TextBox TextBoxDays;
        private Label LabelDays;
        private NumericUpDown UpDownYear;
        private NumericUpDown UpDownMonth;
        private Label LabelMonth;
        private Panel PanelRecalcDetails;
        private Panel PanelRefuelingsLate;
        private Panel PanelGenerateCards;

    }
}
