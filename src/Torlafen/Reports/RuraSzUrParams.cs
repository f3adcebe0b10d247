/*
 * Parameter panel of the user report: a user combo and a report combo added to the inherited date
 * range. InitContent fills both combos, selects their first entries and sets default dates.
 * Reading Parameters runs CheckData, which writes the controls' values into the panel's own
 * RuraSzUrParamsObj and returns it, or returns null after a warning when no user is chosen.
 * Setting Parameters stores the object and pushes its form id and user back into the combos. The
 * data set copies the object it receives, so each report keeps the values it was generated with.
 */
#region Using directives

using System;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;

using FentaTo.Log;
using Torlafen.Plugins;
using DevComponents.DotNetBar;

#endregion

namespace Torlafen.Reports
{
    /// <summary>
    /// Panel parametrów raportu RSzU
    /// </summary>
    public class RuraSzUrParams : ReportParams ,ILocalizable,IFormInitialize
    {
		#region Form Designer variables
        private System.ComponentModel.IContainer components = null;
        private Torlafen.Kernel.BevelLine BevelLUnit;
        private Torlafen.CommonComp.ComboUsers ComboUsers1;
        private Torlafen.Kernel.BevelLine BevelLUser;
        private Torlafen.Kernel.BevelLine BevelLCar;
        private Torlafen.Kernel.BevelLine bevelLine1;
        /// <summary>
        /// Created with the components container, so it is disposed with the panel.
        /// </summary>
        private Torlafen.CommonComp.ComboReports ComboReports1;
		#endregion

		#region Constructors

		public RuraSzUrParams()
		{
			InitializeComponent();
            Localize();
		}

		#endregion

        #region Public Methods

        /// <summary>
        /// Zmiana języka przyciskow itp.
        /// </summary>
        public void Localize()
        {
            // Only the user label is localized here.
            if (LC.Localizer != null)
                BevelLUser.Text = Torlafen.LangTools.LC.Localizer["Common.LabUser"];
        }
        /// <summary>
        /// Ustawienie początkowe komponentów wyboru.
        /// </summary>
        public override bool InitContent()
        {
            ComboUsers1.RefreshCombo(false);
            ComboUsers1.SelectedIndex = 0;
            ComboReports1.RefreshCombo();
            ComboReports1.SelectedIndex = 0;
            // Uses the same symbol as the report form and starts with the last month, offering
            // periods up to a full year.
            SetDefaultDates("RURASZ_UR",EReportDefDates.LastMonth,EPeriods.FullYear);
            return true;
        }
        /// <summary>
        /// Sprawdzenie wprowadzonych danych i utworzenie odwołania do nich w postaci obiektu <see cref="RuraSzUrParamsObj"/>
        /// </summary>
        private bool CheckData()
        {
            // Covers the case where the setter stored null.
            if (mReportParams == null)
                mReportParams = new RuraSzUrParamsObj();
            // The UTC dates are the ones the data set's query compares with the stored generation
            // start.
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            // With no user chosen the dates are already written but the user is not, and the
            // getter returns null.
            if (ComboUsers1.SelectedID == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedUser"],
                        LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            else mReportParams.IdDBUser = ComboUsers1.SelectedID.Value; 
            mReportParams.UserName = ComboUsers1.SelectedName;
            // The data set treats a form id of 0 or less as every report.
            mReportParams.IdForm = ComboReports1.SelectedIdForm;
            mReportParams.SelReportName = ComboReports1.ReportName;
            return true;
        }
        
        /// <summary>
        /// Ustawienie parametrów do edycji w panelu na podstawie odwołania do 
        /// parametrów raportu typu <see cref="IReportParameters"/>
        /// </summary>
        /// <param name="par"></param>
        public override void SetContent(IReportParameters par)
        {
            // A null value changes nothing. Another parameter type only gets the base class's
            // part.
            if (par == null) return;
            base.SetContent(par);
            RuraSzUrParamsObj rp = par as RuraSzUrParamsObj;
            if (rp == null) return;
            ComboReports1.SelectedIdForm = rp.IdForm;
            ComboUsers1.SelectedID = rp.IdDBUser;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Odwołanie do parametrów raportu (<see cref="RuraSzUrParamsObj"/>) 
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override Torlafen.Kernel.IReportParameters Parameters
        {
            get 
            {
                // At design time no validation runs, so no warning box is shown.
                if (DesignMode) return null;
                // Returns the panel's own object and not a copy; the data set's setter makes the
                // copy.
                if (CheckData())
                    return mReportParams;
                else
                    return null;
            }
            set
            {
                // A value of another type fails this cast. A null value is stored, then SetContent
                // returns early, and CheckData later creates a fresh object.
                mReportParams = (RuraSzUrParamsObj)value;
                SetContent(value);
            }
        }

     
        #endregion


		#region Windows Form Designer generated code

		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout: the user combo sits under its label and the report combo under the
		/// Raport label.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.BevelLUnit = new Torlafen.Kernel.BevelLine();
			this.ComboUsers1 = new Torlafen.CommonComp.ComboUsers();
			this.BevelLUser = new Torlafen.Kernel.BevelLine();
			this.BevelLCar = new Torlafen.Kernel.BevelLine();
			this.ComboReports1 = new Torlafen.CommonComp.ComboReports(this.components, false);
			this.bevelLine1 = new Torlafen.Kernel.BevelLine();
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
			this.BackPanel.Controls.Add(this.bevelLine1);
			this.BackPanel.Controls.Add(this.ComboReports1);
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
			// ComboReports1
			// 
			this.ComboReports1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ComboReports1.BackColor = System.Drawing.SystemColors.Window;
			this.ComboReports1.BackgroundStyle.Class = "TextBoxBorder";
			this.ComboReports1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ComboReports1.ButtonDropDown.Visible = true;
			this.ComboReports1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.ComboReports1.Location = new System.Drawing.Point(4, 88);
			this.ComboReports1.Name = "ComboReports1";
			this.ComboReports1.Size = new System.Drawing.Size(336, 23);
			this.ComboReports1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.ComboReports1.Symbol = "";
			this.ComboReports1.TabIndex = 50;
			// 
			// bevelLine1
			// 
			this.bevelLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.bevelLine1.Angle = 90;
			this.bevelLine1.BackColor = System.Drawing.Color.Transparent;
			this.bevelLine1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.bevelLine1.ForeColor = System.Drawing.Color.DarkBlue;
			this.bevelLine1.Location = new System.Drawing.Point(3, 66);
			this.bevelLine1.Name = "bevelLine1";
			this.bevelLine1.Size = new System.Drawing.Size(339, 18);
			this.bevelLine1.TabIndex = 51;
			this.bevelLine1.Text = "Raport";
			// 
			// RuraSzUrParams
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(345, 564);
			this.Name = "RuraSzUrParams";
			this.Text = "RuraSzUrParams";
			this.BackPanelDt.ResumeLayout(false);
			this.BackPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

        /// <summary>
        /// Filled in place by CheckData each time Parameters is read.
        /// </summary>
        RuraSzUrParamsObj mReportParams = new RuraSzUrParamsObj();
    }

    /// <summary>
    /// Klasa zawierajaca parametry raportu <see cref="RuraSzUrForm"/>.
    /// </summary>
    public class RuraSzUrParamsObj : IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;
        private string mRapName;
        /// <summary>
        /// -1 means no user has been chosen yet; CheckData overwrites it with the selected id.
        /// </summary>
        private int mIdDBUser = -1;
        private string mUserName = "";
        /// <summary>
        /// -1 makes the data set's query take every report.
        /// </summary>
        private int mIdForm = -1;
        private string mSelReportName = "";

        /// <summary>
        /// Konstruktor parametrow
        /// </summary>
        public RuraSzUrParamsObj()
        {
            // Both dates start at the current local time until CheckData replaces them with the
            // range's UTC values.
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            mIdDBUser = -1;
            mUserName = "";
            mIdForm = -1;
            mSelReportName = "";
        }

        /// <summary>
        /// Konstruktor kopiujący tablicę z parametrów
        /// </summary>
        public RuraSzUrParamsObj(RuraSzUrParamsObj obj)
        {
            // Copies field by field. All fields are values or immutable strings, so the copy
            // shares nothing the panel can change later.
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            mIdDBUser = obj.mIdDBUser;
            mUserName = obj.mUserName;
            mIdForm = obj.mIdForm;
            mSelReportName = obj.mSelReportName;
        }
 

        /// <summary>
        /// Data start raportu
        /// </summary>
        public DateTime DateStart
        {
            get { return mDateStart; }
            set { mDateStart = value; }
        }

        /// <summary>
        /// Data stop raportu
        /// </summary>
        public DateTime DateStop
        {
            get { return mDateStop; }
            set { mDateStop = value; }
        }

        /// <summary>
        /// Nazwa raportu.
        /// </summary>
        public string RapName
        {
            get { return mRapName; }
            set { mRapName = value;} 
        }


        #region IReportParameters Members

        /// <summary>
        /// Serializacja parametrów
        /// </summary>
        public string Serialize()
        {
            return "";
        }

        public ReportMainParameter GetMainParameter()
        {
            return null;
        }

        /// <summary>
        /// Deserializacja parametrów
        /// </summary>
        public void Deserialize(string xml)
        {
        }

        /// <summary>
        /// Database user whose generations the query selects.
        /// </summary>
        public int IdDBUser
        {
            get { return mIdDBUser; }
            set { mIdDBUser = value; }
        }

        public string UserName
        {
            get { return mUserName; }
            set { mUserName = value; }
        }

        /// <summary>
        /// Form whose generations are listed; 0 or less means all.
        /// </summary>
        public int IdForm
        {
            get { return mIdForm; }
            set { mIdForm = value; }
        }

        public string SelReportName
        {
            get { return mSelReportName; }
            set { mSelReportName = value; }
        }
     

        #endregion
    }


}
