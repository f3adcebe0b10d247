/*
 * A search bar built from three parts: a disabled find button with a magnifier image docked left,
 * a text box filling the middle, and a clear button docked right. Each change to the text raises
 * OnFilterTextChange with the current text, so subscribers can filter as the user types. The clear
 * button only empties the box, and the ordinary text-change path then notifies subscribers. The
 * public properties pass straight through to the inner controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.CardFiles.Canvas
{
    public class FindVehicle : UserControl
    {
        private System.ComponentModel.IContainer components;
        public DevComponents.DotNetBar.Controls.TextBoxX TBoxFind;
        private DevComponents.DotNetBar.ButtonX BtnClear;
        public DevComponents.DotNetBar.ButtonX BtnFind;

         /// <summary>
         /// The images can only be set after InitializeComponent, because that is where the two
         /// buttons are created.
         /// </summary>
         public FindVehicle()
        {
            InitializeComponent();

            BtnFind.Image = Torlafen.ResData.Properties.Resources.magnifier16;
            BtnClear.Image = Torlafen.ResData.Properties.Resources.Delete16grey;
        }


        /// <summary>
        /// Passes through to the inner text box, whose designer limit is 30 characters.
        /// </summary>
        public int MaxLength
        {
            set
            {
                TBoxFind.MaxLength = value;
            }
            get
            {
                return TBoxFind.MaxLength;
            }
        }

        public string WatermarkText
        {
            set
            {
                TBoxFind.WatermarkText = value;
            }
            get
            {
                return TBoxFind.WatermarkText;
            }
        }

        public ButtonX BtnImage
        {
            set
            {
                BtnFind = value;
            }
            get
            {
                return BtnFind;
            }
        }

        /// <summary>
        /// The getter hands out the inner box itself, so callers can read or style it directly.
        /// </summary>
        public TextBoxX TextBox
        {
            set
            {
                TBoxFind = value;
            }
            get
            {
                return TBoxFind;
            }
        }

        public Boolean IsClearVisible
        {
            set
            {
                BtnClear.Visible = value;
            }
            get
            {
                return BtnClear.Visible;
            }
        }

        /// <summary>
        /// The setter paints the control and all three children in one chain, and the getter reads
        /// the colour back from the text box alone.
        /// </summary>
        public Color Background
        {
            set
            {
                this.BackColor = TBoxFind.BackColor = BtnFind.BackColor = BtnClear.BackColor = value;
            }
            get
            {
                return TBoxFind.BackColor;
            }
        }

        public event FilterTextChangeDelegate OnFilterTextChange;
        public delegate void FilterTextChangeDelegate(object sender, string txt);

        /// <summary>
        /// The null check covers the case of no subscribers; the sender passed on is the inner text
        /// box.
        /// </summary>
        private void TBoxFind_TextChanged(object sender, EventArgs e)
        {
            if (OnFilterTextChange != null)
            {
                OnFilterTextChange(sender, TBoxFind.Text);
            }
        }

        /// <summary>
        /// Clearing a non-empty box fires TextChanged, so subscribers receive an empty string
        /// through TBoxFind_TextChanged.
        /// </summary>
        private void BtnClear_Click(object sender, EventArgs e)
        {
            TBoxFind.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each button is 30 pixels wide inside the 200-pixel control, which leaves the 140 pixels
        /// given to the filling text box.
        /// </summary>
        private void InitializeComponent()
        {
            this.TBoxFind = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.BtnClear = new DevComponents.DotNetBar.ButtonX();
            this.BtnFind = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // TBoxFind
            // 
            this.TBoxFind.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.TBoxFind.Border.BorderBottomWidth = 2;
            this.TBoxFind.Border.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.TBoxFind.Border.BorderLeftWidth = 2;
            this.TBoxFind.Border.BorderRightWidth = 2;
            this.TBoxFind.Border.BorderTopWidth = 2;
            this.TBoxFind.Border.Class = "TextBoxBorder";
            this.TBoxFind.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBoxFind.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TBoxFind.Location = new System.Drawing.Point(30, 0);
            this.TBoxFind.MaxLength = 30;
            this.TBoxFind.Multiline = true;
            this.TBoxFind.Name = "TBoxFind";
            this.TBoxFind.Size = new System.Drawing.Size(140, 25);
            this.TBoxFind.TabIndex = 77;
            this.TBoxFind.TextChanged += new System.EventHandler(this.TBoxFind_TextChanged);
            // 
            // BtnClear
            // 
            this.BtnClear.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnClear.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.BtnClear.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.BtnClear.Dock = System.Windows.Forms.DockStyle.Right;
            this.BtnClear.FocusCuesEnabled = false;
            this.BtnClear.Location = new System.Drawing.Point(170, 0);
            this.BtnClear.Name = "BtnClear";
            this.BtnClear.Size = new System.Drawing.Size(30, 25);
            this.BtnClear.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.BtnClear.TabIndex = 78;
            this.BtnClear.Click += new System.EventHandler(this.BtnClear_Click);
            // 
            // BtnFind
            // 
            this.BtnFind.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnFind.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.BtnFind.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.BtnFind.Dock = System.Windows.Forms.DockStyle.Left;
            this.BtnFind.Enabled = false;
            this.BtnFind.FocusCuesEnabled = false;
            this.BtnFind.Location = new System.Drawing.Point(0, 0);
            this.BtnFind.Name = "BtnFind";
            this.BtnFind.Size = new System.Drawing.Size(30, 25);
            this.BtnFind.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.BtnFind.TabIndex = 79;
            // 
            // FindVehicle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TBoxFind);
            this.Controls.Add(this.BtnFind);
            this.Controls.Add(this.BtnClear);
            this.DoubleBuffered = true;
            this.Name = "FindVehicle";
            this.Size = new System.Drawing.Size(200, 25);
            this.ResumeLayout(false);
        }
    }
}
