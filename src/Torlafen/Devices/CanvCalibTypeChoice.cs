/*
 * Lets the user pick a calibration type from a drop-down and announces each new choice through
 * OnChangeCanv, which carries the type in a ChangeCanvEventArgs. The constructor fills the list
 * and preselects the active type while mInit is false, so that preselection is not announced.
 * After construction, a selection whose index differs from the last one seen raises the event.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using System.Drawing;
using System.Collections.Generic;

namespace Torlafen.Devices
{
	public class CanvCalibTypeChoice : UserControl, ILocalizable
	{
		/// <summary>
		/// Holds the last index seen. It starts at -1, so the first selection of any item counts as
		/// new.
		/// </summary>
		int mSelIdx = -1;
		bool mInit;
		private System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxCalibType;
		private Torlafen.Kernel.BevelLine BevelLineCalibType;
		public event ChangeCanvDelegate OnChangeCanv;

		public CanvCalibTypeChoice(List<CalibrationType> lst, CalibrationType active)
		{
			mInit = false;
			InitializeComponent();
			Localize();
			foreach (CalibrationType ct in lst)
			{
				CBoxCalibType.Items.Add(CalibTypesNames.Dict [ct]);
			}
			CBoxCalibType.SelectedItem = CalibTypesNames.Dict [active];
			mInit = true;
		}

		public void Localize()
		{
			this.BevelLineCalibType.Text = LC.Localizer ["Devices.BevelLineCalibType"];
			this.CBoxCalibType.WatermarkText = LC.Localizer ["Devices.ComboCalibTypeWaterMark"];
		}

		void CBoxCalibType_SelectedIndexChanged (object sender, System.EventArgs e)
		{
			if (CBoxCalibType.SelectedIndex == mSelIdx)
				return;
			mSelIdx = CBoxCalibType.SelectedIndex;
			if (!mInit)
				return;
			// Items that are not CalibTypNameItem are ignored, and no event is raised for them.
			CalibTypNameItem item = CBoxCalibType.SelectedItem as CalibTypNameItem; 
			if (item == null)
				return;
			ChangeCanvCast(new ChangeCanvEventArgs(item.CalibTyp));
		}

		void ChangeCanvCast (ChangeCanvEventArgs arg)
		{
			// With no subscribers the change is dropped.
			if (OnChangeCanv != null)
				OnChangeCanv (this, arg);
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.CBoxCalibType = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.BevelLineCalibType = new Torlafen.Kernel.BevelLine();
			this.SuspendLayout();
			// 
			// CBoxCalibType
			// 
			this.CBoxCalibType.DisplayMember = "Text";
			this.CBoxCalibType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBoxCalibType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxCalibType.FormattingEnabled = true;
			this.CBoxCalibType.ItemHeight = 14;
			this.CBoxCalibType.Location = new System.Drawing.Point(60, 32);
			this.CBoxCalibType.Name = "CBoxCalibType";
			this.CBoxCalibType.Size = new System.Drawing.Size(256, 20);
			this.CBoxCalibType.TabIndex = 0;
			this.CBoxCalibType.SelectedIndexChanged += new System.EventHandler(this.CBoxCalibType_SelectedIndexChanged);
			// 
			// BevelLineCalibType
			// 
			this.BevelLineCalibType.Angle = 90;
			this.BevelLineCalibType.Dock = System.Windows.Forms.DockStyle.Top;
			this.BevelLineCalibType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BevelLineCalibType.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelLineCalibType.Location = new System.Drawing.Point(0, 0);
			this.BevelLineCalibType.Name = "BevelLineCalibType";
			this.BevelLineCalibType.Size = new System.Drawing.Size(345, 18);
			this.BevelLineCalibType.TabIndex = 13;
			this.BevelLineCalibType.Text = "Calib type";
			// 
			// CanvCalibTypeChoice
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.BevelLineCalibType);
			this.Controls.Add(this.CBoxCalibType);
			this.Name = "CanvCalibTypeChoice";
			this.Size = new System.Drawing.Size(345, 63);
			this.ResumeLayout(false);

		}
		#endregion
	}

	/// <summary>
	/// Zaznamenavana informace u vlastni udalosti EVENT CanvCalibTypeChoice.ChangeCanv
	/// </summary>
	public class ChangeCanvEventArgs:System.EventArgs
	{
		/// <summary>
		/// The calibration type chosen in the combo box, fixed at construction.
		/// </summary>
		CalibrationType mCalibType;

		public ChangeCanvEventArgs(CalibrationType type)
			:base()
		{
			mCalibType = type;
		}

		/// <summary>
		/// Zvoleny typ kalibrace
		/// </summary>
		public CalibrationType CalibType
		{
			get {return mCalibType;}
		}
	}
}
