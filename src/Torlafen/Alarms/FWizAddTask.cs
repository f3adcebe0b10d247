/*
 * A two-page wizard dialog adds a task event: a welcome page, then a data page that hosts a
 * MOTaskCanv for entering the task data. Callers set ActTask, ActUnit and IdMeasureObject, then
 * call InitContent, which passes the first two to the canvas. On Finish, a BaseTaskEventAdd
 * carrying the stored measure-object id is filled by the canvas's CheckData and then saved, and
 * only that path sets DialogResult to OK. Cancel asks for confirmation before closing, and Help
 * opens a help topic.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using DevComponents.DotNetBar;
using Torlafen.ResData.Properties;

namespace Torlafen.Alarms
{
	public class FWizAddTask : Form, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components;

		private Wizard WizardTasks;
		private WizardPage WizTaskWelcomePage;
		private Label LabelWelcome;
		private Label LabelDesc;
		private Label LabelNext;
		private WizardPage WizTaskDataPage;
		private MOTaskCanv TaskCanv;

		private int mIdMo = -1;
		/// <summary>
		/// The -1 default matches the canvas's designer value, so calling InitContent without
		/// setting ActUnit hands the canvas -1.
		/// </summary>
		private int mActUnit = -1;
		/// <summary>
		/// Stays null unless ActTask is assigned, and InitContent passes it to the canvas
		/// unchanged.
		/// </summary>
		private TaskEventObj mActTask = null;

		#region Constructors

		public FWizAddTask()
		{
			InitializeComponent();
			// Localize and ChangeSkin need the controls created by InitializeComponent, and the
			// skin images replace the designer's header and footer styles.
			Localize();
			ChangeSkin();
		}

		#endregion Constructors

		#region PublicMethods

		public void Localize()
		{
			// Without a localizer the designer's placeholder texts stay visible.
			if ( LC.Localizer != null )
			{
				Text = LC.Localizer["AlarmMod.FAddTaskTitle"];
				LabelWelcome.Text = LC.Localizer["AlarmMod.AddTaskWelcomeText"];
				LabelDesc.Text = LC.Localizer["AlarmMod.AddTaskDescText"];
				LabelNext.Text = LC.Localizer["CardFiles.LabelWizardNext"];
				WizardTasks.BackButtonText = LC.Localizer["Common.BackButtonText"];
				WizardTasks.NextButtonText = LC.Localizer["Common.NextButtonText"];
				WizardTasks.FinishButtonText = LC.Localizer["Common.Button_Save"];
				WizardTasks.CancelButtonText = LC.Localizer["Common.Button_Cancel"];
				WizardTasks.HelpButtonText = LC.Localizer["Common.Button_Help"];

				WizTaskDataPage.PageTitle = LC.Localizer["AlarmMod.DataPageTitle"];
				WizTaskDataPage.PageDescription = LC.Localizer["AlarmMod.DataPageDesc"];
			}
		}

		/// <summary>
		/// ActTask and ActUnit reach the canvas only here, so set them before calling this. Later
		/// changes to the properties do not update the canvas.
		/// </summary>
		public bool InitContent()
		{
			TaskCanv.ActTask = mActTask;
			TaskCanv.ActUnit = mActUnit;
			TaskCanv.InitContent();
			return true;
		}

		/// <summary>
		/// The header image is tiled across the whole header strip, while the footer image is drawn
		/// once in the top-left corner.
		/// </summary>
		void ChangeSkin()
		{
			WizardTasks.FooterStyle.BackgroundImage = Resources.LogoMeldaRio32_10;
			WizardTasks.FooterStyle.BackgroundImagePosition = eStyleBackgroundImage.TopLeft;
			WizardTasks.HeaderStyle.BackgroundImage = Resources.WizDes01;
			WizardTasks.HeaderStyle.BackgroundImagePosition = eStyleBackgroundImage.Tile;
		}

		#endregion PublicMethods

		#region EventsHandlers

		/// <summary>
		/// Answering No leaves the wizard open.
		/// </summary>
		private void OnCancelButtonClick(object sender, CancelEventArgs e)
		{
			if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.MsgCancelWizard"], 
									LC.Localizer["CardFiles.msgTitleCancelWizard"], 
									MessageBoxButtons.YesNo, 
									MessageBoxIconA.Question) == DialogResult.Yes)
			{
				Close();
			}
		}

		/// <summary>
		/// Setting e.Cancel keeps the wizard open when the canvas rejects the data or the save
		/// fails. DialogResult becomes OK only after a successful save, which closes a modal
		/// dialog.
		/// </summary>
		private void OnFinishButtonClick(object sender, CancelEventArgs e)
		{
			bool lOk = false;
			BaseTaskEventAdd lProperty = new BaseTaskEventAdd();
			// State is preset to 1 before the canvas fills in the remaining values.
			lProperty.State = 1;
			// If IdMeasureObject was never set, the -1 default is what gets saved.
			lProperty.IdMeasureObject = mIdMo;

			// Save runs only if CheckData accepts the data into lProperty.
			if (TaskCanv.CheckData(lProperty))
			{
				lOk = lProperty.Save();
				if (!lOk)
				{
					e.Cancel = true;
					return;
				}
			}
			else
			{
				e.Cancel = true;
				return;
			}
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Leaving e.Cancel false lets the wizard advance from the welcome page to the data page
		/// without any checks.
		/// </summary>
		private void OnBtnNextClick(object sender, CancelEventArgs e)
		{
		}

		private void OnHelpButtonClick(object sender, CancelEventArgs e)
		{
			AGS.ShowHelp(this, "FAddTaskEvents");
		}

		#endregion EventsHandlers

		#region PublicProperties

		/// <summary>
		/// Browsable(false) keeps these runtime-only values out of the designer's property grid.
		/// </summary>
		[Browsable(false)]
		public int ActUnit
		{
			get
			{
				return mActUnit;
			}
			set
			{
				mActUnit = value;
			}
		}

		[Browsable(false)]
		public TaskEventObj ActTask
		{
			get
			{
				return mActTask;
			}
			set
			{
				mActTask = value;
			}
		}

		[Browsable(false)]
		public int IdMeasureObject
		{
			get
			{
				return mIdMo;
			}
			set
			{
				mIdMo = value;
			}
		}
		#endregion PublicProperties

		#region Dispose

		/// <summary>
		/// Nothing in InitializeComponent assigns components, so the null check is what keeps this
		/// from failing.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion Dispose

		#region Windows Form Designer generated code
		/// <summary>
		/// The order of WizardPages puts the welcome page first and the data page second. The
		/// English texts set here are placeholders that Localize replaces when a localizer exists.
		/// The four wizard button events are wired to this form's handlers here.
		/// </summary>
		private void InitializeComponent()
		{
			this.WizardTasks = new DevComponents.DotNetBar.Wizard();
			this.WizTaskWelcomePage = new DevComponents.DotNetBar.WizardPage();
			this.LabelWelcome = new System.Windows.Forms.Label();
			this.LabelDesc = new System.Windows.Forms.Label();
			this.LabelNext = new System.Windows.Forms.Label();
			this.WizTaskDataPage = new DevComponents.DotNetBar.WizardPage();
			this.TaskCanv = new Torlafen.Alarms.MOTaskCanv();
			this.WizardTasks.SuspendLayout();
			this.WizTaskWelcomePage.SuspendLayout();
			this.WizTaskDataPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// WizardTasks
			// 
			this.WizardTasks.Cursor = System.Windows.Forms.Cursors.Default;
			this.WizardTasks.Dock = System.Windows.Forms.DockStyle.Fill;
			this.WizardTasks.FinishButtonAlwaysVisible = true;
            this.WizardTasks.FinishButtonTabIndex = 3;
			// 
			// 
			// 
			this.WizardTasks.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
			this.WizardTasks.FooterStyle.BackColorGradientAngle = 90;
			this.WizardTasks.FooterStyle.BorderBottomWidth = 1;
			this.WizardTasks.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
			this.WizardTasks.FooterStyle.BorderLeftWidth = 1;
			this.WizardTasks.FooterStyle.BorderRightWidth = 1;
			this.WizardTasks.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
			this.WizardTasks.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
			this.WizardTasks.FooterStyle.BorderTopWidth = 1;
			this.WizardTasks.FooterStyle.Class = "";
			this.WizardTasks.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardTasks.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.WizardTasks.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.WizardTasks.FormCancelButton = DevComponents.DotNetBar.eWizardFormCancelButton.Right;
			this.WizardTasks.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			// 
			// 
			// 
			this.WizardTasks.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.WizardTasks.HeaderStyle.BackColorGradientAngle = 90;
			this.WizardTasks.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
			this.WizardTasks.HeaderStyle.BorderBottomWidth = 1;
			this.WizardTasks.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
			this.WizardTasks.HeaderStyle.BorderLeftWidth = 1;
			this.WizardTasks.HeaderStyle.BorderRightWidth = 1;
			this.WizardTasks.HeaderStyle.BorderTopWidth = 1;
			this.WizardTasks.HeaderStyle.Class = "";
			this.WizardTasks.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardTasks.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.WizardTasks.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.WizardTasks.Location = new System.Drawing.Point(0, 0);
			this.WizardTasks.Name = "WizardTasks";
            this.WizardTasks.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {this.WizTaskWelcomePage,
            this.WizTaskDataPage});
			this.WizardTasks.Size = new System.Drawing.Size(578, 376);
			this.WizardTasks.TabIndex = 0;
			this.WizardTasks.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.OnCancelButtonClick);
			this.WizardTasks.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnNextClick);
			this.WizardTasks.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.OnFinishButtonClick);
			this.WizardTasks.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.OnHelpButtonClick);
			// 
			// WizTaskWelcomePage
			// 
			this.WizTaskWelcomePage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.WizTaskWelcomePage.BackColor = System.Drawing.Color.White;
			this.WizTaskWelcomePage.Controls.Add(this.LabelWelcome);
			this.WizTaskWelcomePage.Controls.Add(this.LabelDesc);
			this.WizTaskWelcomePage.Controls.Add(this.LabelNext);
			this.WizTaskWelcomePage.InteriorPage = false;
			this.WizTaskWelcomePage.Location = new System.Drawing.Point(0, 0);
			this.WizTaskWelcomePage.Name = "WizTaskWelcomePage";
			this.WizTaskWelcomePage.Size = new System.Drawing.Size(578, 330);
			// 
			// 
			// 
			this.WizTaskWelcomePage.Style.BackColor = System.Drawing.Color.White;
			this.WizTaskWelcomePage.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
			this.WizTaskWelcomePage.Style.Class = "";
			this.WizTaskWelcomePage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizTaskWelcomePage.StyleMouseDown.Class = "";
			this.WizTaskWelcomePage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizTaskWelcomePage.StyleMouseOver.Class = "";
			this.WizTaskWelcomePage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizTaskWelcomePage.TabIndex = 7;
			// 
			// LabelWelcome
			// 
			this.LabelWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.LabelWelcome.BackColor = System.Drawing.Color.Transparent;
			this.LabelWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
			this.LabelWelcome.Location = new System.Drawing.Point(210, 18);
			this.LabelWelcome.Name = "LabelWelcome";
			this.LabelWelcome.Size = new System.Drawing.Size(354, 66);
			this.LabelWelcome.TabIndex = 0;
			this.LabelWelcome.Text = "Welcome to the <Wizard Name> Wizard";
			// 
			// LabelDesc
			// 
			this.LabelDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.LabelDesc.BackColor = System.Drawing.Color.Transparent;
			this.LabelDesc.Location = new System.Drawing.Point(210, 100);
			this.LabelDesc.Name = "LabelDesc";
			this.LabelDesc.Size = new System.Drawing.Size(353, 198);
			this.LabelDesc.TabIndex = 1;
			this.LabelDesc.Text = "This wizard will guide you through the <Enter Process Name>.\r\n\r\n<Enter brief desc" +
				"ription of the process wizard is covering.>";
			// 
			// LabelNext
			// 
			this.LabelNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.LabelNext.BackColor = System.Drawing.Color.Transparent;
			this.LabelNext.Location = new System.Drawing.Point(210, 307);
			this.LabelNext.Name = "LabelNext";
			this.LabelNext.Size = new System.Drawing.Size(120, 13);
			this.LabelNext.TabIndex = 2;
			this.LabelNext.Text = "To continue, click Next.";
			// 
			// WizTaskDataPage
			// 
			this.WizTaskDataPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.WizTaskDataPage.AntiAlias = false;
			this.WizTaskDataPage.Controls.Add(this.TaskCanv);
			this.WizTaskDataPage.Location = new System.Drawing.Point(7, 72);
			this.WizTaskDataPage.Name = "WizTaskDataPage";
			this.WizTaskDataPage.PageDescription = "< Wizard step description >";
			this.WizTaskDataPage.PageTitle = "< Wizard step title >";
			this.WizTaskDataPage.Size = new System.Drawing.Size(564, 246);
			// 
			// 
			// 
			this.WizTaskDataPage.Style.Class = "";
			this.WizTaskDataPage.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizTaskDataPage.StyleMouseDown.Class = "";
			this.WizTaskDataPage.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizTaskDataPage.StyleMouseOver.Class = "";
			this.WizTaskDataPage.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizTaskDataPage.TabIndex = 8;
			// 
			// TaskCanv
			// 
			this.TaskCanv.ActTask = null;
			this.TaskCanv.ActUnit = -1;
			this.TaskCanv.ActWorker = -1;
			this.TaskCanv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TaskCanv.Location = new System.Drawing.Point(54, 0);
			this.TaskCanv.Name = "TaskCanv";
			this.TaskCanv.Size = new System.Drawing.Size(454, 243);
			this.TaskCanv.TabIndex = 0;
			// 
			// FWizAddTask
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(578, 376);
			this.Controls.Add(this.WizardTasks);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FWizAddTask";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "FWizAddTask";
			this.WizardTasks.ResumeLayout(false);
			this.WizTaskWelcomePage.ResumeLayout(false);
			this.WizTaskDataPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code
	}
}
