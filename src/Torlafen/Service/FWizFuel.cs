/*
 * Seven canvas pages follow a welcome page. Each page's Tag is its index, which links it to a
 * canvas in ReadPage and to a title in PageKeys. InitContent passes the caller's vehicle data,
 * fuel parameter and optional source aggregation to the canvases with AddMode on. All reads go
 * into the single mNewAgg, which BaseFuelParamsWriter saves on Finish as a new or a continued
 * aggregation. After the save succeeds, the form closes with OK and an Add card-file message for
 * the new id is posted through AGS.CliConn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.Service.Canvas;
using Shared.Communication3;

namespace Torlafen.Service
{
    using CardFiles = Torlafen.DataTypes.CardFiles;

    /// <summary>
    /// Wizard that adds a fuel aggregation to a vehicle's fuel parameter: the pages of FEditFuel
    /// one after another. Set VehicleData, FuelParameters and (to copy one) CurrentAggregation,
    /// then call InitContent before showing it. Each page is read when it is left; Finish reads
    /// the last one, saves the new aggregation (or continues the current one) and tells the server.
    /// </summary>
    internal class FWizFuel : Form, ILocalizable, IFormPlugin
    {
        private BaseFuelParams mVehicleData;
        private FuelParams mParams;
        private AggregationParams mCurrentAgg;
        /// <summary>
        /// One object collects every page's data and is never replaced, so pages read earlier keep
        /// their values until Finish.
        /// </summary>
        private AggregationParams mNewAgg = new AggregationParams();

        private IContainer components = null;
        private Wizard WizardFuel;
        private WizardPage WizardPageWelcome;
        private Label LabelWelcome;
        private Label LabelDesc;
        private Label LabelNextInfo;
        /// <summary>
        /// Holds only the seven canvas pages and not the welcome page, so Pages.Length - 1 is the
        /// last canvas page.
        /// </summary>
        private WizardPage[] Pages;
        private FuelAggOptionsCanv AggOptionsCanv;
        private FuelVehicleCanv VehicleCanv;
        private FuelMainParamsCanv MainParamsCanv;
        private FuelFiltersCanv FiltersCanv;
        private FuelAdvParamsCanv AdvParamsCanv;
        private FuelGradeParamsCanv GradeParamsCanv;
        private FuelGradeSummaryCanv GradeSummaryCanv;

        /// <summary>Page keys of the localizer, in page order (FEditFuel's tab names).</summary>
        private static readonly string[] PageKeys = { "EFTabAggOptions", "EFTabVehicleParams", "EFTabMainParams", "EFTabFilters", "EFTabAdvParams", "EFTabGradeParams", "EFTabGradeSumm" };

        public FWizFuel()
        {
            InitializeComponent();
            Localize();
            // ChangeSkin uses WizardFuel, so it has to follow InitializeComponent.
            ChangeSkin();
        }

        #region IFormPlugin Members

        public FormInfo Info
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public Icon FormIcon
        {
            get { throw new NotImplementedException(); }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            get { throw new NotImplementedException(); }
        }

        #endregion

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["Service.FWizFuelTitle"];

                WizardFuel.BackButtonText = LC.Localizer["Common.BackButtonText"];
                WizardFuel.NextButtonText = LC.Localizer["Common.NextButtonText"];
                WizardFuel.FinishButtonText = LC.Localizer["Common.Button_Save"];
                WizardFuel.CancelButtonText = LC.Localizer["Common.Button_Cancel"];
                WizardFuel.HelpButtonText = LC.Localizer["Common.Button_Help"];
                LabelWelcome.Text = LC.Localizer["Service.FuelWizWelcome"];
                LabelDesc.Text = LC.Localizer["Service.FuelWizDesc"];
                LabelNextInfo.Text = LC.Localizer["CardFiles.LabelWizardNext"];

                // Index i of Pages must match index i of PageKeys; if Pages were longer than
                // PageKeys, this loop would throw IndexOutOfRangeException.
                for (int i = 0; i < Pages.Length; i++)
                {
                    Pages[i].PageTitle = LC.Localizer["Service." + PageKeys[i]];
                }
            }
        }

        /// <summary>
        /// Every canvas gets AddMode true; with CurrentAggregation set they start from its values
        /// (a copy), else from the defaults.
        /// </summary>
        public void InitContent()
        {
            // Only this page gets FuelParameters and only FiltersCanv gets VehicleData; the other
            // canvases get just the source aggregation and AddMode.
            AggOptionsCanv.FuelParameters = mParams;
            AggOptionsCanv.CurrentAggregation = mCurrentAgg;
            AggOptionsCanv.AddMode = true;
            AggOptionsCanv.Init();
            // Only a copy can continue the aggregation it was made from.
            if (mCurrentAgg == null)
            {
                // Without a source aggregation the continue box is hidden and cleared, so Finish
                // and ContinueCurrent read it as false.
                AggOptionsCanv.ChBoxContinueAggreg.Visible = false;
                AggOptionsCanv.ChBoxContinueAggreg.Checked = false;
            }

            VehicleCanv.CurrentAggregation = mCurrentAgg;
            VehicleCanv.AddMode = true;
            VehicleCanv.Init();

            MainParamsCanv.CurrentAggregation = mCurrentAgg;
            MainParamsCanv.AddMode = true;
            MainParamsCanv.Init();

            FiltersCanv.VehicleData = mVehicleData;
            FiltersCanv.CurrentAggregation = mCurrentAgg;
            FiltersCanv.AddMode = true;
            FiltersCanv.Init();

            AdvParamsCanv.CurrentAggregation = mCurrentAgg;
            AdvParamsCanv.AddMode = true;
            AdvParamsCanv.Init();

            GradeParamsCanv.CurrentAggregation = mCurrentAgg;
            GradeParamsCanv.AddMode = true;
            GradeParamsCanv.Init();

            GradeSummaryCanv.CurrentAggregation = mCurrentAgg;
            GradeSummaryCanv.AddMode = true;
            GradeSummaryCanv.Init();
        }

        private void ChangeSkin()
        {
            WizardFuel.FooterStyle.BackgroundImage = ResData.Properties.Resources.LogoTTsm32_10;
            WizardFuel.FooterStyle.BackgroundImagePosition = eStyleBackgroundImage.BottomRight;

            WizardFuel.HeaderStyle.BackgroundImage = ResData.Properties.Resources.WizDes01;
            WizardFuel.HeaderStyle.BackgroundImagePosition = eStyleBackgroundImage.Center;
        }

        /// <summary>Reads page index into agg; the welcome page (no Tag) reads nothing.</summary>
        private bool ReadPage(int index, AggregationParams agg)
        {
            switch (index)
            {
                case 0: return AggOptionsCanv.ReadData(agg, false);
                case 1: return VehicleCanv.ReadData(agg, false);
                case 2: return MainParamsCanv.ReadData(agg, false);
                case 3: return FiltersCanv.ReadData(agg, false);
                case 4: return AdvParamsCanv.ReadData(agg, false);
                case 5: return GradeParamsCanv.ReadData(agg, false);
                case 6: return GradeSummaryCanv.ReadData(agg, false);
            }
            // Any other index reads nothing and counts as success.
            return true;
        }

        private void OnBtnNextClick(object sender, CancelEventArgs e)
        {
            // The welcome page has no Tag, so leaving it needs no read.
            if (WizardFuel.SelectedPage.Tag == null) { return; }

            // Cancelling the Next click keeps the wizard on a page whose data did not pass
            // ReadData.
            if (!ReadPage((int)WizardFuel.SelectedPage.Tag, mNewAgg)) { e.Cancel = true; }
        }

        private void OnBtnHelpClick(object sender, CancelEventArgs e)
        {
            AGS.ShowHelp(this, "FWizFuel");
        }

        private void OnBtnFinishClick(object sender, CancelEventArgs e)
        {
            // Next has already read the earlier pages, so only the last page is read here. If that
            // read fails, nothing is saved and the handler returns.
            if (!ReadPage(Pages.Length - 1, mNewAgg))
            { return; }

            BaseFuelParamsWriter writer = new BaseFuelParamsWriter();
            // The writer is tied to the vehicle's measure object and to the fuel parameter the
            // wizard was opened with.
            writer.IdMeasureObject = mVehicleData.IdMeasureObject;
            writer.IdFuelParameter = mParams.IdFuelParameter;
            writer.Aggregation = mNewAgg;
            // Continue is used only when a source aggregation exists and the box is ticked;
            // otherwise the aggregation is added with no current id.
            if (mCurrentAgg != null && AggOptionsCanv.ChBoxContinueAggreg.Checked)
            {
                writer.IdCurrentAggregation = mCurrentAgg.IdFuelAggregation;
                writer.ChangeType = AggChangeType.Continue;
            }
            else
            {
                writer.IdCurrentAggregation = 0;
                writer.ChangeType = AggChangeType.AddNew;
            }

            // When Save returns false the handler stops here: no OK result and no message.
            if (!writer.Save())
            { return; }

            this.DialogResult = DialogResult.OK;
            this.Close();
            // The message is posted after Close, with the id read from mNewAgg. IdFuelAggregation
            // is nullable, and .Value throws if it is still empty.
            AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(CardFiles.AggFuelParms,
                ModTypes.Add, mNewAgg.IdFuelAggregation.Value, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
        }

        private void OnBtnCancelClick(object sender, CancelEventArgs e)
        {
            // Closing needs a Yes; with No the wizard stays as it was.
            if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.MsgCancelWizard"], LC.Localizer["CardFiles.msgTitleCancelWizard"],
                                    MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
            { Close(); }
        }

        #region Public properties

        public BaseFuelParams VehicleData
        {
            get { return mVehicleData; }
            set { mVehicleData = value; }
        }

        public FuelParams FuelParameters
        {
            get { return mParams; }
            set { mParams = value; }
        }

        public AggregationParams CurrentAggregation
        {
            get { return mCurrentAgg; }
            set { mCurrentAgg = value; }
        }

        public AggregationParams NewAggregation
        {
            get { return mNewAgg; }
        }

        public bool ContinueCurrent
        {
            // Reads the box directly, so the result means something only after InitContent;
            // without CurrentAggregation it is always false.
            get { return AggOptionsCanv.ChBoxContinueAggreg.Checked; }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Child controls are released by base.Dispose through the form's Controls; components
            // is disposed only when it is set.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of the canvases array fixes the page order. Each canvas fills its own page,
        /// and the pages are added after the welcome page with Tag set to their index.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.WizardFuel = new Wizard();
            this.WizardPageWelcome = new WizardPage();
            this.LabelWelcome = new Label();
            this.LabelDesc = new Label();
            this.LabelNextInfo = new Label();
            this.AggOptionsCanv = new FuelAggOptionsCanv();
            this.VehicleCanv = new FuelVehicleCanv();
            this.MainParamsCanv = new FuelMainParamsCanv();
            this.FiltersCanv = new FuelFiltersCanv();
            this.AdvParamsCanv = new FuelAdvParamsCanv();
            this.GradeParamsCanv = new FuelGradeParamsCanv();
            this.GradeSummaryCanv = new FuelGradeSummaryCanv();
            Control[] canvases = { AggOptionsCanv, VehicleCanv, MainParamsCanv, FiltersCanv, AdvParamsCanv, GradeParamsCanv, GradeSummaryCanv };
            this.Pages = new WizardPage[canvases.Length];
            this.WizardFuel.SuspendLayout();
            this.SuspendLayout();

            this.WizardFuel.Dock = DockStyle.Fill;
            this.WizardFuel.HeaderCaptionFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.WizardFuel.HeaderImage = global::Torlafen.Service.Properties.Resources.kreator_agregacje_logo;
            this.WizardFuel.HeaderStyle.BackColor = Color.White;
            this.WizardFuel.Name = "WizardFuel";
            this.WizardFuel.Size = new Size(646, 440);
            this.WizardFuel.CancelButtonClick += new CancelEventHandler(this.OnBtnCancelClick);
            this.WizardFuel.NextButtonClick += new CancelEventHandler(this.OnBtnNextClick);
            this.WizardFuel.FinishButtonClick += new CancelEventHandler(this.OnBtnFinishClick);
            this.WizardFuel.HelpButtonClick += new CancelEventHandler(this.OnBtnHelpClick);

            this.WizardPageWelcome.BackColor = Color.White;
            this.WizardPageWelcome.InteriorPage = false;
            this.WizardPageWelcome.Name = "WizardPageWelcome";
            this.WizardPageWelcome.Style.BackgroundImage = global::Torlafen.Service.Properties.Resources.kreator_agregacje;
            this.WizardPageWelcome.Style.BackgroundImagePosition = eStyleBackgroundImage.BottomRight;
            this.WizardPageWelcome.Controls.Add(this.LabelWelcome);
            this.WizardPageWelcome.Controls.Add(this.LabelDesc);
            this.WizardPageWelcome.Controls.Add(this.LabelNextInfo);
            this.LabelWelcome.BackColor = Color.Transparent;
            this.LabelWelcome.Font = new Font("Microsoft Sans Serif", 16F);
            this.LabelWelcome.Location = new Point(210, 18);
            this.LabelWelcome.Size = new Size(422, 66);
            this.LabelDesc.BackColor = Color.Transparent;
            this.LabelDesc.Location = new Point(210, 100);
            this.LabelDesc.Size = new Size(421, 211);
            this.LabelNextInfo.BackColor = Color.Transparent;
            this.LabelNextInfo.Location = new Point(210, 360);
            this.LabelNextInfo.Size = new Size(300, 13);
            this.WizardFuel.WizardPages.Add(this.WizardPageWelcome);

            for (int i = 0; i < canvases.Length; i++)
            {
                WizardPage page = new WizardPage();
                page.Name = "FuelPage" + i;
                page.Tag = i;
                page.Location = new Point(7, 72);
                page.Size = new Size(632, 310);
                canvases[i].Dock = DockStyle.Fill;
                page.Controls.Add(canvases[i]);
                this.Pages[i] = page;
                this.WizardFuel.WizardPages.Add(page);
            }

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(646, 440);
            this.Controls.Add(this.WizardFuel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FWizFuel";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.WizardFuel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
