/*
 * A wizard closes a scheduled task on a chosen date with a note. While its checkbox stays ticked,
 * it also saves a follow-up task. The caller sets ActTask and ActUnit and then calls InitContent,
 * which builds a copy of ActTask with its expiry moved on by Period and gives it to the task
 * canvas on the data page. Next and Finish both ask about a close date later than today, and
 * mCloseTimeConfirmed lets an answer on Next stand for Finish until the date changes. Finish
 * closes the current task before it adds the new one, and it cancels the click if any step fails.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors.DateTimeAdv;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using Torlafen.ResData.Properties;
using Torlafen.Plugins;

namespace Torlafen.Alarms
{
    /// <summary>
    /// Wizard that closes ActTask and can also create the next task in its cycle.
    /// </summary>
    public class FWizEndTask : Form, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// The task being closed. InitContent and Finish read it without a null check, so it must
        /// be assigned through ActTask before InitContent runs.
        /// </summary>
        TaskEventObj mActTask;
        /// <summary>
        /// The prefilled follow-up task that InitContent builds. TaskCanv edits it as its ActTask.
        /// </summary>
        TaskEventObj mNewTask;
        
        /// <summary>
        /// Stays -1 unless ActUnit is set. InitContent passes it to TaskCanv.
        /// </summary>
        int mActUnit = -1;
                
        /// <summary>
        /// True only after the user answered Yes to a future close date on Next and the date has
        /// not changed since.
        /// </summary>
        bool mCloseTimeConfirmed;

        private System.ComponentModel.IContainer components;
        private Wizard WizardTasks;
        private WizardPage WizTaskWelcomePage;
        private Label LabelWelcome;
        private Label LabelDesc;
        private Label LabelNext;
        private WizardPage WizTaskDataPage;
        private MOTaskCanv TaskCanv;
        private WizardPage WizCloseTaskPage;
        private DateTimeInput DTInput;
        private TextBoxX TBoxInfo;
        private Label LabelStateDate;
        private CheckBox ChBoxNewTask;
        private Label LabelInfo;

        /// <summary>
        /// Localize and ChangeSkin need the controls that InitializeComponent creates.
        /// </summary>
        public FWizEndTask()
        {
            InitializeComponent();
            Localize();
            ChangeSkin();            
        }

        #region I_Localizable_Members
        /// <summary>
        /// Only the title, the labels, the wizard button texts and the two interior page headings
        /// are replaced. The Finish button gets the save text.
        /// </summary>
        public void Localize()
        {
            // Without a localizer, the designer texts stay in place.
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["AlarmMod.FCloseTaskTitle"];

                LabelWelcome.Text = LC.Localizer["AlarmMod.CloseTaskWelcomeText"];                
                LabelDesc.Text = LC.Localizer["AlarmMod.CloseTaskDescText"];                
                LabelNext.Text = LC.Localizer["CardFiles.LabelWizardNext"];                
                LabelStateDate.Text = LC.Localizer["AlarmMod.CloseTaskDateLabel"];
                LabelInfo.Text = LC.Localizer["AlarmMod.LabInfo"];
                ChBoxNewTask.Text = LC.Localizer["AlarmMod.NewTaskCheckLabel"];

                WizardTasks.BackButtonText = LC.Localizer["Common.BackButtonText"];
                WizardTasks.NextButtonText = LC.Localizer["Common.NextButtonText"];
                WizardTasks.FinishButtonText = LC.Localizer["Common.Button_Save"];
                WizardTasks.CancelButtonText = LC.Localizer["Common.Button_Cancel"];
                WizardTasks.HelpButtonText = LC.Localizer["Common.Button_Help"];

                WizCloseTaskPage.PageTitle = LC.Localizer["AlarmMod.ClosePageTitle"];
                WizCloseTaskPage.PageDescription = LC.Localizer["AlarmMod.ClosePageDesc"];

                WizTaskDataPage.PageTitle = LC.Localizer["AlarmMod.DataPageTitle"];                
                WizTaskDataPage.PageDescription = LC.Localizer["AlarmMod.DataPageDesc"];
            }
        }
        #endregion

        #region I_FormInitialize_Members
        /// <summary>
        /// Returns whatever TaskCanv.InitContent returns, after the canvas has been given the
        /// prefilled copy and the unit.
        /// </summary>
        public bool InitContent()
        {
            // OnBtnNextClick tells pages apart by these boxed ints.
            WizCloseTaskPage.Tag = (int)ETaskCtrl.CloseTask;
            WizTaskDataPage.Tag = (int)ETaskCtrl.CommonData;

            mNewTask = new TaskEventObj();
            //********* DOTYCZY ZADAN PLANOWYCH **********
            mNewTask.ExpireTime = mActTask.ExpireTime.AddSeconds(mActTask.Period);
            mNewTask.IdMeasureObject = mActTask.IdMeasureObject;
            mNewTask.IdTaskType = mActTask.IdTaskType;
            mNewTask.IdUser = mActTask.IdUser;
            mNewTask.Name = mActTask.Name;
            mNewTask.Period = mActTask.Period;
            mNewTask.RemindBefore = mActTask.RemindBefore;

            // The data page edits this prefilled copy, not the task being closed.
            TaskCanv.ActTask = mNewTask;
            // ActUnit must be set before this call, because the canvas receives its value only
            // here.
            TaskCanv.ActUnit = mActUnit;                     

            return TaskCanv.InitContent();            
        }
        #endregion

        /// <summary>
        /// Tiles the footer image across the footer and pins the header image to the top right.
        /// </summary>
        void ChangeSkin()
        {
            WizardTasks.FooterStyle.BackgroundImage = Resources.LogoTTsm32_10;
            WizardTasks.FooterStyle.BackgroundImagePosition = eStyleBackgroundImage.Tile;
            WizardTasks.HeaderStyle.BackgroundImage = Resources.WizDes01;
            WizardTasks.HeaderStyle.BackgroundImagePosition = eStyleBackgroundImage.TopRight;
        }

        /// <summary>
        /// The wizard's FormCancelButton is None, so cancelling only closes the form after a Yes.
        /// </summary>
        void OnCancelButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
                if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.MsgCancelWizard"],
                    LC.Localizer["CardFiles.msgTitleCancelWizard"],
                    MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
                    Close();
        }

        //*********** KONIEC ZADANIA ***********
        void OnFinishButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The future-date question is skipped if Next already confirmed this date, so the user
            // is asked at most once per date. Answering No keeps the dialog open.
            if (DTInput.Value.Date > DateTime.Today && !mCloseTimeConfirmed && TorlafenMessageBox.Show(LC.Localizer["AlarmMod.TaskEndDateInFuture"],
                LC.Localizer["AlarmMod.FCloseTaskTitle"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.No)
            {
                e.Cancel = true;
                return;
            }
            
            // The data page is checked before the current task is closed.
            if (ChBoxNewTask.Checked && !TaskCanv.CheckData(new BaseTaskEventAdd()))
            {
                e.Cancel = true;
                return;
            }

            // Closing runs first, so a failed check or save of the follow-up can never leave the
            // old task open with a new one beside it.
            BaseTaskEventEdit taskEdit = new BaseTaskEventEdit();
            // The time of day is dropped and the local date is then converted to UTC. If closing
            // fails, the dialog stays open and no follow-up task is created.
            if (!taskEdit.SetState(mActTask.IdTaskEvent, ETaskEventState.Close, DTInput.Value.Date.ToUniversalTime(), TBoxInfo.Text))
            {
                e.Cancel = true;
                return;
            }
            // The first CheckData call only validated the data. This second call fills taskAdd
            // with the values from the data page.
            if (ChBoxNewTask.Checked)
            {
                BaseTaskEventAdd taskAdd = new BaseTaskEventAdd();
                // The new task starts in the New state and always takes its measure object from
                // the closed task, not from the canvas.
                taskAdd.State = (int)ETaskEventState.New;
                taskAdd.IdMeasureObject = mActTask.IdMeasureObject;
                // The new task gets its remaining values from the data page. It is saved only when
                // CheckData accepts them.
                if (TaskCanv.CheckData(taskAdd))
                {
                    if (!taskAdd.Save())
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            
            // Setting DialogResult closes a modally shown form.
            DialogResult = DialogResult.OK;
        }
        
        /// <summary>
        /// Runs before the wizard leaves the current page. Setting e.Cancel keeps the user on that
        /// page.
        /// </summary>
        void OnBtnNextClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The welcome page has no Tag, so unboxing it would throw.
            if (WizardTasks.SelectedPage.Tag == null)
                return;

            int tag = (int)WizardTasks.SelectedPage.Tag;
            // Only the close page needs a check when leaving it. Leaving the data page needs none.
            if (tag != (int)ETaskCtrl.CloseTask)
                return;

            // Only the date parts are compared. A date of tomorrow with no confirmation raises the
            // question, while a later time today does not.
            if (DTInput.Value.Date > DateTime.Today && !mCloseTimeConfirmed)
            {
                mCloseTimeConfirmed = false;
                if (TorlafenMessageBox.Show(LC.Localizer["AlarmMod.TaskEndDateInFuture"],
                    LC.Localizer["AlarmMod.FCloseTaskTitle"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
                // Remembered so that Finish does not ask the same question a second time.
                mCloseTimeConfirmed = true;
            }            
        }

        void OnHelpButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            AGS.ShowHelp(this, "FEndTaskEvents");
        }

        void OnBackButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Ticked, Finish is forced on and Next is left to the wizard. Unticked, Next is forced on
        /// and Finish is left on Auto. InitializeComponent sets Checked before attaching this
        /// handler, so the starting state does not run it.
        /// </summary>
        void OnNewTaskChkChange(object sender, EventArgs e)
        {
            if (ChBoxNewTask.Checked)
            {
                WizCloseTaskPage.NextButtonEnabled = eWizardButtonState.Auto;
                WizCloseTaskPage.FinishButtonEnabled = eWizardButtonState.True;
            }
            else
            {
                WizCloseTaskPage.NextButtonEnabled = eWizardButtonState.True;
                WizCloseTaskPage.FinishButtonEnabled = eWizardButtonState.Auto;
            }
        }

        void OnCloseDateChanged(object sender, EventArgs e)
        {
            // Any change of date clears an earlier confirmation, so a new future date is asked
            // about again.
            mCloseTimeConfirmed = false;
        }

        #region Properties
        /// <summary>
        /// Read by InitContent and passed on to TaskCanv. Changing it after that call does not
        /// reach the canvas.
        /// </summary>
        public int ActUnit
        {
            get { return mActUnit; }
            set { mActUnit = value;}
        }

        /// <summary>
        /// Must be assigned before InitContent, which copies several of its values into the
        /// follow-up task.
        /// </summary>
        public TaskEventObj ActTask
        {
            get { return mActTask; }
            set { mActTask = value; }
        }
        #endregion

        /// <summary>
        /// Disposes the designer component container before the base form releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The pages are added in the order welcome, close, data, and that order is the order of
        /// the steps. DTInput does not allow an empty state and shows yyyy-MM-dd. The wizard's
        /// FormCancelButton is None, so Cancel runs only through OnCancelButtonClick.
        /// </summary>
        private void InitializeComponent()
        {
            this.WizardTasks = new Wizard();
            this.WizTaskWelcomePage = new WizardPage();
            this.LabelWelcome = new Label();
            this.LabelDesc = new Label();
            this.LabelNext = new Label();
            this.WizCloseTaskPage = new WizardPage();
            this.ChBoxNewTask = new CheckBox();
            this.DTInput = new DateTimeInput();
            this.TBoxInfo = new TextBoxX();
            this.LabelStateDate = new Label();
            this.LabelInfo = new Label();
            this.WizTaskDataPage = new WizardPage();
            this.TaskCanv = new MOTaskCanv();
            this.WizardTasks.SuspendLayout();
            this.WizTaskWelcomePage.SuspendLayout();
            this.WizCloseTaskPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DTInput)).BeginInit();
            this.WizTaskDataPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // WizardTasks
            // 
            this.WizardTasks.Cursor = Cursors.Default;
            this.WizardTasks.Dock = DockStyle.Fill;
            this.WizardTasks.FinishButtonAlwaysVisible = true;
            this.WizardTasks.FinishButtonTabIndex = 3;
            this.WizardTasks.FooterStyle.BackColor = SystemColors.Control;
            this.WizardTasks.FooterStyle.BackColorGradientAngle = 90;
            this.WizardTasks.FooterStyle.BorderBottomWidth = 1;
            this.WizardTasks.FooterStyle.BorderColor = SystemColors.Control;
            this.WizardTasks.FooterStyle.BorderLeftWidth = 1;
            this.WizardTasks.FooterStyle.BorderRightWidth = 1;
            this.WizardTasks.FooterStyle.BorderTop = eStyleBorderType.Etched;
            this.WizardTasks.FooterStyle.BorderTopColor = SystemColors.Control;
            this.WizardTasks.FooterStyle.BorderTopWidth = 1;
            this.WizardTasks.FooterStyle.Class = "";
            this.WizardTasks.FooterStyle.CornerType = eCornerType.Square;
            this.WizardTasks.FooterStyle.TextAlignment = eStyleTextAlignment.Center;
            this.WizardTasks.FooterStyle.TextColorSchemePart = eColorSchemePart.PanelText;
            this.WizardTasks.FormCancelButton = eWizardFormCancelButton.None;
            this.WizardTasks.HeaderCaptionFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.WizardTasks.HeaderStyle.BackColor = Color.FromArgb(255, 255, 255);
            this.WizardTasks.HeaderStyle.BackColorGradientAngle = 90;
            this.WizardTasks.HeaderStyle.BorderBottom = eStyleBorderType.Etched;
            this.WizardTasks.HeaderStyle.BorderBottomWidth = 1;
            this.WizardTasks.HeaderStyle.BorderColor = SystemColors.Control;
            this.WizardTasks.HeaderStyle.BorderLeftWidth = 1;
            this.WizardTasks.HeaderStyle.BorderRightWidth = 1;
            this.WizardTasks.HeaderStyle.BorderTopWidth = 1;
            this.WizardTasks.HeaderStyle.Class = "";
            this.WizardTasks.HeaderStyle.CornerType = eCornerType.Square;
            this.WizardTasks.HeaderStyle.TextAlignment = eStyleTextAlignment.Center;
            this.WizardTasks.HeaderStyle.TextColorSchemePart = eColorSchemePart.PanelText;
            this.WizardTasks.Location = new Point(0, 0);
            this.WizardTasks.Name = "WizardTasks";
            this.WizardTasks.Size = new Size(558, 371);
            this.WizardTasks.TabIndex = 1;
            this.WizardTasks.WizardPages.AddRange(new WizardPage[] {
            this.WizTaskWelcomePage,
            this.WizCloseTaskPage,
            this.WizTaskDataPage});
            this.WizardTasks.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.OnCancelButtonClick);
            this.WizardTasks.BackButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBackButtonClick);
            this.WizardTasks.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.OnBtnNextClick);
            this.WizardTasks.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.OnFinishButtonClick);
            this.WizardTasks.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.OnHelpButtonClick);
            // 
            // WizTaskWelcomePage
            // 
            this.WizTaskWelcomePage.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.WizTaskWelcomePage.BackColor = Color.White;
            this.WizTaskWelcomePage.Controls.Add(this.LabelWelcome);
            this.WizTaskWelcomePage.Controls.Add(this.LabelDesc);
            this.WizTaskWelcomePage.Controls.Add(this.LabelNext);
            this.WizTaskWelcomePage.InteriorPage = false;
            this.WizTaskWelcomePage.Location = new Point(0, 0);
            this.WizTaskWelcomePage.Name = "WizTaskWelcomePage";
            this.WizTaskWelcomePage.Size = new Size(558, 325);
            this.WizTaskWelcomePage.Style.BackColor = Color.White;
            this.WizTaskWelcomePage.Style.BackgroundImagePosition = eStyleBackgroundImage.Tile;
            this.WizTaskWelcomePage.Style.Class = "";
            this.WizTaskWelcomePage.Style.CornerType = eCornerType.Square;
            this.WizTaskWelcomePage.StyleMouseDown.Class = "";
            this.WizTaskWelcomePage.StyleMouseDown.CornerType = eCornerType.Square;
            this.WizTaskWelcomePage.StyleMouseOver.Class = "";
            this.WizTaskWelcomePage.StyleMouseOver.CornerType = eCornerType.Square;
            this.WizTaskWelcomePage.TabIndex = 7;
            // 
            // LabelWelcome
            // 
            this.LabelWelcome.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.LabelWelcome.BackColor = Color.Transparent;
            this.LabelWelcome.Font = new Font("Microsoft Sans Serif", 16F);
            this.LabelWelcome.Location = new Point(210, 18);
            this.LabelWelcome.Name = "LabelWelcome";
            this.LabelWelcome.Size = new Size(334, 66);
            this.LabelWelcome.TabIndex = 0;
            this.LabelWelcome.Text = "Welcome to the <Wizard Name> Wizard";
            // 
            // LabelDesc
            // 
            this.LabelDesc.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.LabelDesc.BackColor = Color.Transparent;
            this.LabelDesc.Location = new Point(210, 100);
            this.LabelDesc.Name = "LabelDesc";
            this.LabelDesc.Size = new Size(333, 193);
            this.LabelDesc.TabIndex = 1;
            this.LabelDesc.Text = "This wizard will guide you through the <Enter Process Name>.\r\n\r\n<Enter brief description of the process wizard is covering.>";
            // 
            // LabelNext
            // 
            this.LabelNext.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.LabelNext.BackColor = Color.Transparent;
            this.LabelNext.Location = new Point(210, 302);
            this.LabelNext.Name = "LabelNext";
            this.LabelNext.Size = new Size(120, 13);
            this.LabelNext.TabIndex = 2;
            this.LabelNext.Text = "To continue, click Next.";
            // 
            // WizCloseTaskPage
            // 
            this.WizCloseTaskPage.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.WizCloseTaskPage.AntiAlias = false;
            this.WizCloseTaskPage.Controls.Add(this.ChBoxNewTask);
            this.WizCloseTaskPage.Controls.Add(this.DTInput);
            this.WizCloseTaskPage.Controls.Add(this.TBoxInfo);
            this.WizCloseTaskPage.Controls.Add(this.LabelStateDate);
            this.WizCloseTaskPage.Controls.Add(this.LabelInfo);
            this.WizCloseTaskPage.Location = new Point(7, 72);
            this.WizCloseTaskPage.Name = "WizCloseTaskPage";
            this.WizCloseTaskPage.PageDescription = "< Wizard step description >";
            this.WizCloseTaskPage.PageTitle = "< Wizard step title >";
            this.WizCloseTaskPage.Size = new Size(544, 241);
            this.WizCloseTaskPage.Style.Class = "";
            this.WizCloseTaskPage.Style.CornerType = eCornerType.Square;
            this.WizCloseTaskPage.StyleMouseDown.Class = "";
            this.WizCloseTaskPage.StyleMouseDown.CornerType = eCornerType.Square;
            this.WizCloseTaskPage.StyleMouseOver.Class = "";
            this.WizCloseTaskPage.StyleMouseOver.CornerType = eCornerType.Square;
            this.WizCloseTaskPage.TabIndex = 9;
            // 
            // ChBoxNewTask
            // 
            this.ChBoxNewTask.AutoSize = true;
            this.ChBoxNewTask.Checked = true;
            this.ChBoxNewTask.CheckState = CheckState.Checked;
            this.ChBoxNewTask.Location = new Point(59, 171);
            this.ChBoxNewTask.Name = "ChBoxNewTask";
            this.ChBoxNewTask.Size = new Size(97, 17);
            this.ChBoxNewTask.TabIndex = 28;
            this.ChBoxNewTask.Text = "-Nowe zadanie";
            this.ChBoxNewTask.UseVisualStyleBackColor = true;
            this.ChBoxNewTask.CheckedChanged += new EventHandler(this.OnNewTaskChkChange);
            // 
            // DTInput
            // 
            this.DTInput.AllowEmptyState = false;
            this.DTInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DTInput.BackgroundStyle.CornerType = eCornerType.Square;
            this.DTInput.ButtonDropDown.Shortcut = eShortcut.AltDown;
            this.DTInput.ButtonDropDown.Visible = true;
            this.DTInput.CustomFormat = "yyyy-MM-dd";
            this.DTInput.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.DTInput.Location = new Point(190, 3);
            this.DTInput.MonthCalendar.AnnuallyMarkedDates = new DateTime[0];
            this.DTInput.MonthCalendar.BackgroundStyle.BackColor = SystemColors.Window;
            this.DTInput.MonthCalendar.BackgroundStyle.Class = "";
            this.DTInput.MonthCalendar.BackgroundStyle.CornerType = eCornerType.Square;
            this.DTInput.MonthCalendar.ClearButtonVisible = true;
            this.DTInput.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = eColorSchemePart.BarBackground2;
            this.DTInput.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DTInput.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = eColorSchemePart.BarBackground;
            this.DTInput.MonthCalendar.CommandsBackgroundStyle.BorderTop = eStyleBorderType.Solid;
            this.DTInput.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = eColorSchemePart.BarDockedBorder;
            this.DTInput.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DTInput.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DTInput.MonthCalendar.CommandsBackgroundStyle.CornerType = eCornerType.Square;
            this.DTInput.MonthCalendar.DisplayMonth = new DateTime(2011, 1, 1, 0, 0, 0, 0);
            this.DTInput.MonthCalendar.FirstDayOfWeek = DayOfWeek.Monday;
            this.DTInput.MonthCalendar.MarkedDates = new DateTime[0];
            this.DTInput.MonthCalendar.MonthlyMarkedDates = new DateTime[0];
            this.DTInput.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = eColorSchemePart.PanelBackground2;
            this.DTInput.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DTInput.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = eColorSchemePart.PanelBackground;
            this.DTInput.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DTInput.MonthCalendar.NavigationBackgroundStyle.CornerType = eCornerType.Square;
            this.DTInput.MonthCalendar.TodayButtonVisible = true;
            this.DTInput.MonthCalendar.WeeklyMarkedDays = new DayOfWeek[0];
            this.DTInput.Name = "DTInput";
            this.DTInput.Size = new Size(96, 20);
            this.DTInput.Style = eDotNetBarStyle.StyleManagerControlled;
            this.DTInput.TabIndex = 25;
            this.DTInput.ValueChanged += new EventHandler(this.OnCloseDateChanged);
            // 
            // TBoxInfo
            // 
            this.TBoxInfo.AcceptsReturn = true;
            this.TBoxInfo.AcceptsTab = true;
            this.TBoxInfo.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.TBoxInfo.Border.Class = "TextBoxBorder";
            this.TBoxInfo.Border.CornerType = eCornerType.Square;
            this.TBoxInfo.Location = new Point(59, 56);
            this.TBoxInfo.Multiline = true;
            this.TBoxInfo.Name = "TBoxInfo";
            this.TBoxInfo.Size = new Size(429, 104);
            this.TBoxInfo.TabIndex = 26;
            // 
            // LabelStateDate
            // 
            this.LabelStateDate.Location = new Point(56, 0);
            this.LabelStateDate.Name = "LabelStateDate";
            this.LabelStateDate.Size = new Size(100, 23);
            this.LabelStateDate.TabIndex = 27;
            this.LabelStateDate.Text = "-Data";
            this.LabelStateDate.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LabelInfo
            // 
            this.LabelInfo.Location = new Point(59, 34);
            this.LabelInfo.Name = "LabelInfo";
            this.LabelInfo.Size = new Size(113, 23);
            this.LabelInfo.TabIndex = 29;
            this.LabelInfo.Text = "Informacje dodatkowe";
            this.LabelInfo.TextAlign = ContentAlignment.MiddleRight;
            // 
            // WizTaskDataPage
            // 
            this.WizTaskDataPage.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.WizTaskDataPage.AntiAlias = false;
            this.WizTaskDataPage.Controls.Add(this.TaskCanv);
            this.WizTaskDataPage.Location = new Point(7, 72);
            this.WizTaskDataPage.Name = "WizTaskDataPage";
            this.WizTaskDataPage.PageDescription = "< Wizard step description >";
            this.WizTaskDataPage.PageTitle = "< Wizard step title >";
            this.WizTaskDataPage.Size = new Size(544, 241);
            this.WizTaskDataPage.Style.Class = "";
            this.WizTaskDataPage.Style.CornerType = eCornerType.Square;
            this.WizTaskDataPage.StyleMouseDown.Class = "";
            this.WizTaskDataPage.StyleMouseDown.CornerType = eCornerType.Square;
            this.WizTaskDataPage.StyleMouseOver.Class = "";
            this.WizTaskDataPage.StyleMouseOver.CornerType = eCornerType.Square;
            this.WizTaskDataPage.TabIndex = 8;
            // 
            // TaskCanv
            // 
            this.TaskCanv.ActTask = null;
            this.TaskCanv.ActUnit = -1;
            this.TaskCanv.ActWorker = -1;
            this.TaskCanv.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.TaskCanv.Location = new Point(54, 0);
            this.TaskCanv.Name = "TaskCanv";
            this.TaskCanv.Size = new Size(434, 243);
            this.TaskCanv.TabIndex = 0;
            // 
            // FWizEndTask
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(558, 371);
            this.Controls.Add(this.WizardTasks);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FWizEndTask";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FWizEndTask";
            this.WizardTasks.ResumeLayout(false);
            this.WizTaskWelcomePage.ResumeLayout(false);
            this.WizCloseTaskPage.ResumeLayout(false);
            this.WizCloseTaskPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DTInput)).EndInit();
            this.WizTaskDataPage.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
