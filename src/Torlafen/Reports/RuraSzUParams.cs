/*
 * Collects a date range and a user for a report and hands them out as a RuraSzUParamsObj.
 * InitContent fills the user list and default dates. Each read of Parameters runs CheckData, which
 * copies the UTC dates and the selected user into one shared parameter object. Assigning
 * Parameters pushes a saved object back into the controls.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.CommonComp;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
	/// <summary>
	/// Summary description for RuraSzU.
	/// </summary>
	public class RuraSzUParams : ReportParams, ILocalizable,IFormInitialize
	{
		private System.ComponentModel.IContainer components;
		private Torlafen.Kernel.BevelLine BevelLUnit;
        private Torlafen.CommonComp.ComboUsers ComboUsers1;
		private Torlafen.Kernel.BevelLine BevelLUser;
        private Torlafen.Kernel.BevelLine BevelLCar;
		
		/// <summary>
		/// One instance is reused: every read of Parameters returns this same object, overwritten
		/// in place.
		/// </summary>
		private RuraSzUParamsObj mReportParams = new RuraSzUParamsObj();

		public RuraSzUParams()
		{
			InitializeComponent();
			Localize();
		}

		public void Localize()
		{
			if (LC.Localizer!=null)
			{
				BevelLUser.Text = LC.Localizer["Common.LabUser"];
			}
		}

		#region InvoiceParams Members

		public override bool InitContent()
		{
            ComboUsers1.RefreshCombo(false);
            ComboUsers1.SelectedIndex = 0;
            SetDefaultDates("RURASZ_U", EReportDefDates.Last, EPeriods.FullYear);

			return true;
		}

		/// <summary>
		/// Sprawdza poprawnoœæ danych wprowadzonych do obiektu parametrów.
		/// </summary>
		private bool CheckData()
		{
			if (mReportParams == null)
			{
				mReportParams = new RuraSzUParamsObj();
			}
			// Dates are copied before the user check, so even a failed check leaves the new range
			// in the object.
			mReportParams.DateStart = DtRange.StartUTC;
			mReportParams.DateStop = DtRange.StopUTC;

			if (ComboUsers1.SelectedID == null)
			{
				TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedUser"],LC.Localizer["Messages.Warning"],MessageBoxButtons.OK,MessageBoxIconA.Warning);
				return false;
			}
			// SelectedID is cast to int only after the null check above.
			mReportParams.IdDBUser = (int) ComboUsers1.SelectedID;
			mReportParams.UserName = ComboUsers1.SelectedName;

			return true;
		}

		/// <summary>
		/// Do wype³nienia panelu wartoœciami pochodz¹cymi z parametrów szukania.
		/// </summary>
		public override void SetContent(IReportParameters par)
		{
			if (par == null)
				return;

			base.SetContent(par);
			RuraSzUParamsObj pars = par as RuraSzUParamsObj;
			// The setter's cast already rejects other types. This check matters for direct calls,
			// which still get the base class's handling first.
			if(pars == null)return;
			ComboUsers1.SelectedID = pars.IdDBUser;
		}

		#endregion

		#region IResultParams Members

		/// <summary>
		/// Obiekt parametrów szukania.
		/// </summary>
		[Browsable(false)]
		public override IReportParameters Parameters
		{
			get
			{
				// Returns null in the designer and when no user is selected, so a null result
				// means the report should not run.
				if (!DesignMode)
				{
					if (CheckData())
					{
						return mReportParams;
					}
					else return null;
				}
				else return null;
			}
			set
			{
				// A null value clears the object, and CheckData creates a new one on the next
				// read.
				mReportParams = (RuraSzUParamsObj) value;
				SetContent(value);
			}
		}

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Kod generowany przez Projektanta formularzy systemu Windows

		private void InitializeComponent()
		{
            this.BevelLUnit = new Torlafen.Kernel.BevelLine();
            this.ComboUsers1 = new Torlafen.CommonComp.ComboUsers();
            this.BevelLUser = new Torlafen.Kernel.BevelLine();
            this.BevelLCar = new Torlafen.Kernel.BevelLine();
            this.BackPanelDt.SuspendLayout();
            this.BackPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BackPanelDt
            // 
            this.BackPanelDt.Size = new System.Drawing.Size(345, 130);
            this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanelDt.Style.GradientAngle = 90;
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.BevelLUser);
            this.BackPanel.Controls.Add(this.ComboUsers1);
            this.BackPanel.Size = new System.Drawing.Size(345, 456);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanel.Style.GradientAngle = 90;
            // 
            // DtRangeCanv
            // 
            this.DtRangeCanv.Size = new System.Drawing.Size(345, 108);
            // 
            // BevelLUnit
            // 
            this.BevelLUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLUnit.Angle = 90;
            this.BevelLUnit.BackColor = System.Drawing.Color.Transparent;
            this.BevelLUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLUnit.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLUnit.Location = new System.Drawing.Point(3, 0);
            this.BevelLUnit.Name = "BevelLUnit";
            this.BevelLUnit.Size = new System.Drawing.Size(339, 18);
            this.BevelLUnit.TabIndex = 48;
            this.BevelLUnit.Text = "Wybierz użytkownika";
            // 
            // ComboUsers1
            // 
            this.ComboUsers1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ComboUsers1.DisplayMember = "Text";
            this.ComboUsers1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboUsers1.DropDownHeight = 150;
            this.ComboUsers1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboUsers1.FormattingEnabled = true;
            this.ComboUsers1.IntegralHeight = false;
            this.ComboUsers1.ItemHeight = 14;
            this.ComboUsers1.Location = new System.Drawing.Point(4, 30);
            this.ComboUsers1.MaxDropDownItems = 25;
            this.ComboUsers1.Name = "ComboUsers1";
            this.ComboUsers1.SelectedID = null;
            this.ComboUsers1.Size = new System.Drawing.Size(336, 20);
            this.ComboUsers1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ComboUsers1.TabIndex = 0;
            // 
            // BevelLUser
            // 
            this.BevelLUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLUser.Angle = 90;
            this.BevelLUser.BackColor = System.Drawing.Color.Transparent;
            this.BevelLUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLUser.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLUser.Location = new System.Drawing.Point(3, 6);
            this.BevelLUser.Name = "BevelLUser";
            this.BevelLUser.Size = new System.Drawing.Size(339, 18);
            this.BevelLUser.TabIndex = 49;
            this.BevelLUser.Text = "Użytkownik";
            // 
            // BevelLCar
            // 
            this.BevelLCar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLCar.Angle = 90;
            this.BevelLCar.BackColor = System.Drawing.Color.Transparent;
            this.BevelLCar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLCar.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLCar.Location = new System.Drawing.Point(3, 6);
            this.BevelLCar.Name = "BevelLCar";
            this.BevelLCar.Size = new System.Drawing.Size(339, 18);
            this.BevelLCar.TabIndex = 49;
            this.BevelLCar.Text = "Użytkownik";
            // 
            // RuraSzUParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 564);
            this.Name = "RuraSzUParams";
            this.Text = "RuraSzUParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
