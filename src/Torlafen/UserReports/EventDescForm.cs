/*
 * A modal dialog that collects a driver, a route length and a free-text description for an event,
 * with a dictionary of saved descriptions to pick from. Callers preset IdDriver, Distance and
 * EventDesc, show the dialog, then read the same properties back. The load handler fills both
 * combos and reselects a preset driver. The OK handler validates the input and asks for
 * confirmation when the driver, distance or description is blank; on refusal or bad input it keeps
 * the dialog open by setting DialogResult to None. The two link labels save the current text to
 * the dictionary or open its editor, and each refreshes the description combo afterwards.
 */
namespace Torlafen.UserReports
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Torlafen.CommonComp;
    using Torlafen.Kernel;
    using Torlafen.BaseForms;
    using Torlafen.LangTools;

    internal class EventDescForm : Form, ILocalizable
    {
        private IContainer components;
        /// <summary>
        /// A value of -1 means no distance has been set; OK overwrites it only when a distance was
        /// actually parsed.
        /// </summary>
        private float mDistance = -1f;
        private OkCancelLogo okCancelLogo1;
        private Label LDriver;
        private Label LRouteDistance;
        private DevComponents.DotNetBar.Controls.TextBoxX TBoxTarget;
        private DevComponents.DotNetBar.Controls.TextBoxX TBoxDistance;
        private ComboWorkers CBoxDrivers;
        private Label LabelTarget;
        private ComboRouteTarget ComboRouteTargets;
        private LinkLabel LinkLabelSaveToDict;
        private LinkLabel LinkLabelDict;
        /// <summary>
        /// The caller may preset this before showing the dialog; it is applied at load and
        /// rewritten on OK, with 0 meaning no driver.
        /// </summary>
        private int mIdDriver = 0;

        public EventDescForm()
            : base()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent so the localized texts replace the designer's
            // placeholder texts.
            Localize();
        }

        #region ILocalizable members
        public void Localize()
        {
            var locz = LC.Localizer;
            // Without a localizer the designer texts stay as they are.
            if (locz == null) return;

            this.Text = locz["UserReports.EventDescTitle"];
            this.LDriver.Text = locz["UserReports.Driver"];
            this.LRouteDistance.Text = locz["StdReports.ColRouteLenRD"];
            this.LabelTarget.Text  = locz["UserReports.RouteTarget"];
            this.okCancelLogo1.ButtonOK.Text = "&Zapisz";
            this.okCancelLogo1.ButtonCancel.Text = "&Anuluj";
        }
        #endregion

        #region Events

        private void OnFormLoad(object sender, EventArgs e)
        {
            this.CBoxDrivers.RefreshCombo(false, true);

            // Only positive IDs are reselected, because 0 stands for no driver.
            if (mIdDriver > 0)
            {
                this.CBoxDrivers.SelectedID = mIdDriver;
            }

            this.ComboRouteTargets.RefreshCombo();

            this.ActiveControl = this.TBoxTarget;
            this.TBoxTarget.Focus();
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            int? idDriver = this.CBoxDrivers.SelectedID;
            // A missing or non-positive driver is allowed only after the user confirms with Yes.
            if (!idDriver.HasValue || idDriver.Value <= 0)
            {
                if (TorlafenMessageBox.Show(
                        LC.Localizer["Messages.NoRouteDriver"],
                        LC.Localizer["Messages.Question"],
                        MessageBoxButtons.YesNo,
                        MessageBoxIconA.Question) == DialogResult.No)
                {
                    // Setting None cancels the close that the OK button would otherwise cause, so
                    // the user can correct the input.
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }
            double? doubleDistance = null;
            if (string.IsNullOrEmpty(this.TBoxDistance.Text.Trim()))
            {
                if (TorlafenMessageBox.Show(
                        LC.Localizer["Messages.NoRouteDistance"],
                        LC.Localizer["Messages.Question"],
                        MessageBoxButtons.YesNo,
                        MessageBoxIconA.Question) == DialogResult.No)
                {
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }
            else
            {
                double bvalue;
                // Parsing follows the current culture. For example, "abc" fails to parse and "-3"
                // parses but is rejected; both show the same error and keep the dialog open.
                if (double.TryParse(this.TBoxDistance.Text, out bvalue))
                {
                    if (bvalue < 0)
                    {
                        TorlafenMessageBox.Show(
                                LC.Localizer["Messages.RouteDistanceFail"],
                                LC.Localizer["Messages.Error"],
                                MessageBoxButtons.OK,
                                MessageBoxIconA.Error);
                        this.DialogResult = DialogResult.None;
                        return;
                    }

                    doubleDistance = bvalue;
                }
                else
                {
                    TorlafenMessageBox.Show(
                            LC.Localizer["Messages.RouteDistanceFail"],
                            LC.Localizer["Messages.Error"],
                            MessageBoxButtons.OK,
                            MessageBoxIconA.Error);
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

            if( string.IsNullOrEmpty(this.TBoxTarget.Text.Trim() ))
            {
                if (TorlafenMessageBox.Show(
                        LC.Localizer["Messages.NoRouteTarget"],
                        LC.Localizer["Messages.Question"],
                        MessageBoxButtons.YesNo,
                        MessageBoxIconA.Question) == DialogResult.No)
                {
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

            // When a blank distance is confirmed, mDistance keeps its previous value, either a
            // preset or -1. A parsed double is narrowed to float here.
            if (doubleDistance != null)
            {
                this.mDistance = (float)doubleDistance.Value;
            }

            // The driver is stored even if the user confirmed a non-positive selection; a null
            // selection becomes 0.
            if (this.CBoxDrivers.SelectedID != null)
            {
                this.mIdDriver = (int)this.CBoxDrivers.SelectedID;
            }
            else
            {
                this.mIdDriver = 0;
            }
        }

        #endregion Events

        #region Properties

        public float Distance
        {
            get { return this.mDistance; }
            set
            {
                // The text box shows the value with two decimals, so 7.5 is shown as "7.50" in a
                // culture that uses a period.
                this.TBoxDistance.Text = value.ToString("F2");
                this.mDistance = value;
            }
        }

        public string EventDesc
        {
            // The description is trimmed on read but stored untrimmed on write.
            get { return this.TBoxTarget.Text.Trim(); }
            set { this.TBoxTarget.Text = value; }
        }

        public int IdDriver
        {
            get { return this.mIdDriver; }
            set { this.mIdDriver = value; }
        }

        #endregion Properties

        private void ComboRouteTargets_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Resetting the index to -1 lets the same entry be picked again. The nested
            // SelectedIndexChanged call this triggers is skipped by the guard.
            if (this.ComboRouteTargets.SelectedIndex >= 0)
            {
                this.TBoxTarget.Text = this.ComboRouteTargets.SelectedTarget.ToString();
                this.ComboRouteTargets.SelectedIndex = -1;
            }
        }

        private void LinkLabelSaveToDict_MouseClick(object sender, MouseEventArgs e)
        {
            // The trimmed text is saved only if TargetExists reports it absent; otherwise an info
            // message is shown.
            string trimText = this.TBoxTarget.Text.Trim();
            var routeTargerHelper = new RouteTargetHelper();
            bool exists = routeTargerHelper.TargetExists(trimText);
            if (!exists)
                routeTargerHelper.SaveValue(trimText);
            else
            {
                TorlafenMessageBox.Show(LC.Localizer["UserReports.DescriptionExists"],
                    LC.Localizer["Messages.Info"],
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Info);
            }

            // Refreshing makes a newly saved description appear in the combo right away.
            this.ComboRouteTargets.RefreshCombo();
        }

        private void LinkLabelDict_MouseClick(object sender, MouseEventArgs e)
        {
            RouteTargetHelper routeTargetHelper = new RouteTargetHelper();
            // The helper is configured as a single-column dictionary with normal casing before the
            // generic editor uses it.
            routeTargetHelper.DictionaryTitle = LC.Localizer["CardFiles.BMnuRouteTarget"];
            routeTargetHelper.ListTitle = "";
            routeTargetHelper.Column1Value = LC.Localizer["Common.Value"];
            routeTargetHelper.CharacterCasing = CharacterCasing.Normal;

            FormDict dict = new FormDict();
            dict.InitializeHelper(routeTargetHelper);
            // ShowDialog blocks, so the refresh below runs after the editor closes and picks up
            // any edits made there.
            dict.ShowDialog();
            this.ComboRouteTargets.RefreshCombo();
        }

        protected override void Dispose(bool disposing)
        {
            // Only components held by the container are disposed here; the base class disposes the
            // child controls.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The tab order runs driver (0), distance (1), description (2), and
        /// descriptions are capped at 149 characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.okCancelLogo1 = new OkCancelLogo();
            this.LDriver = new Label();
            this.LRouteDistance = new Label();
            this.TBoxTarget = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.TBoxDistance = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.CBoxDrivers = new ComboWorkers();
            this.LabelTarget = new Label();
            this.ComboRouteTargets = new ComboRouteTarget();
            this.LinkLabelSaveToDict = new LinkLabel();
            this.LinkLabelDict = new LinkLabel();
            this.SuspendLayout();
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = DockStyle.Bottom;
            this.okCancelLogo1.Location = new Point(0, 232);
            this.okCancelLogo1.MinimumSize = new Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new Size(369, 48);
            this.okCancelLogo1.TabIndex = 3;
            this.okCancelLogo1.ClickOk += new OkCancelLogo.EventHandler(this.OnOkClick);
            // 
            // LDriver
            // 
            this.LDriver.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.LDriver.Location = new Point(10, 14);
            this.LDriver.Name = "LDriver";
            this.LDriver.Size = new Size(136, 23);
            this.LDriver.TabIndex = 4;
            this.LDriver.Text = "-Kierowca";
            this.LDriver.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LRouteDistance
            // 
            this.LRouteDistance.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.LRouteDistance.Location = new Point(235, 14);
            this.LRouteDistance.Name = "LRouteDistance";
            this.LRouteDistance.Size = new Size(134, 23);
            this.LRouteDistance.TabIndex = 5;
            this.LRouteDistance.Text = "-Długość trasy";
            this.LRouteDistance.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // TBoxTarget
            // 
            this.TBoxTarget.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TBoxTarget.Border.Class = "TextBoxBorder";
            this.TBoxTarget.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBoxTarget.Location = new Point(13, 116);
            this.TBoxTarget.MaxLength = 149;
            this.TBoxTarget.Multiline = true;
            this.TBoxTarget.Name = "TBoxTarget";
            this.TBoxTarget.Size = new Size(344, 84);
            this.TBoxTarget.TabIndex = 2;
            // 
            // TBoxDistance
            // 
            this.TBoxDistance.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TBoxDistance.Border.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.TBoxDistance.Border.BorderBottomColor = SystemColors.GradientInactiveCaption;
            this.TBoxDistance.Border.BorderBottomWidth = 1;
            this.TBoxDistance.Border.Class = "TextBoxBorder";
            this.TBoxDistance.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBoxDistance.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.TBoxDistance.Location = new Point(238, 35);
            this.TBoxDistance.Name = "TBoxDistance";
            this.TBoxDistance.Size = new Size(115, 20);
            this.TBoxDistance.TabIndex = 1;
            this.TBoxDistance.WatermarkColor = Color.Gray;
            this.TBoxDistance.WatermarkText = "Wpisz dł. trasy";
            // 
            // CBoxDrivers
            // 
            this.CBoxDrivers.DisplayMember = "Text";
            this.CBoxDrivers.DrawMode = DrawMode.OwnerDrawFixed;
            this.CBoxDrivers.DropDownHeight = 150;
            this.CBoxDrivers.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CBoxDrivers.FormattingEnabled = true;
            this.CBoxDrivers.IntegralHeight = false;
            this.CBoxDrivers.ItemHeight = 14;
            this.CBoxDrivers.Location = new Point(13, 35);
            this.CBoxDrivers.MaxDropDownItems = 25;
            this.CBoxDrivers.Name = "CBoxDrivers";
            this.CBoxDrivers.SelectedID = null;
            this.CBoxDrivers.Size = new Size(190, 20);
            this.CBoxDrivers.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBoxDrivers.TabIndex = 0;
            this.CBoxDrivers.WatermarkColor = Color.Gray;
            this.CBoxDrivers.WatermarkText = "Wybierz kierowcę";
            // 
            // LabelTarget
            // 
            this.LabelTarget.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.LabelTarget.Location = new Point(12, 80);
            this.LabelTarget.Name = "LabelTarget";
            this.LabelTarget.Size = new Size(136, 15);
            this.LabelTarget.TabIndex = 7;
            this.LabelTarget.Text = "-Opis";
            this.LabelTarget.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ComboRouteTargets
            // 
            this.ComboRouteTargets.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ComboRouteTargets.DisplayMember = "Text";
            this.ComboRouteTargets.DrawMode = DrawMode.OwnerDrawFixed;
            this.ComboRouteTargets.DropDownHeight = 150;
            this.ComboRouteTargets.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboRouteTargets.FormattingEnabled = true;
            this.ComboRouteTargets.IntegralHeight = false;
            this.ComboRouteTargets.ItemHeight = 14;
            this.ComboRouteTargets.Location = new Point(13, 97);
            this.ComboRouteTargets.MaxDropDownItems = 25;
            this.ComboRouteTargets.Name = "ComboRouteTargets";
            this.ComboRouteTargets.SelectedID = null;
            this.ComboRouteTargets.SelectedTarget = null;
            this.ComboRouteTargets.Size = new Size(344, 20);
            this.ComboRouteTargets.Sorted = true;
            this.ComboRouteTargets.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ComboRouteTargets.TabIndex = 9;
            this.ComboRouteTargets.WatermarkColor = Color.Gray;
            this.ComboRouteTargets.WatermarkText = "Wybierz lub wpisz opis trasy";
            this.ComboRouteTargets.SelectedIndexChanged += new EventHandler(this.ComboRouteTargets_SelectedIndexChanged);
            // 
            // LinkLabelSaveToDict
            // 
            this.LinkLabelSaveToDict.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.LinkLabelSaveToDict.AutoSize = true;
            this.LinkLabelSaveToDict.BackColor = Color.WhiteSmoke;
            this.LinkLabelSaveToDict.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.LinkLabelSaveToDict.ForeColor = SystemColors.ControlText;
            this.LinkLabelSaveToDict.LinkColor = Color.FromArgb(0, 120, 168);
            this.LinkLabelSaveToDict.Location = new Point(16, 185);
            this.LinkLabelSaveToDict.Name = "LinkLabelSaveToDict";
            this.LinkLabelSaveToDict.Size = new Size(84, 12);
            this.LinkLabelSaveToDict.TabIndex = 11;
            this.LinkLabelSaveToDict.TabStop = true;
            this.LinkLabelSaveToDict.Text = "Zapisz do słownika";
            this.LinkLabelSaveToDict.VisitedLinkColor = Color.FromArgb(0, 120, 168);
            this.LinkLabelSaveToDict.MouseClick += new MouseEventHandler(this.LinkLabelSaveToDict_MouseClick);
            // 
            // LinkLabelDict
            // 
            this.LinkLabelDict.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.LinkLabelDict.AutoSize = true;
            this.LinkLabelDict.BackColor = Color.WhiteSmoke;
            this.LinkLabelDict.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.LinkLabelDict.ForeColor = SystemColors.ControlText;
            this.LinkLabelDict.LinkColor = Color.FromArgb(0, 120, 168);
            this.LinkLabelDict.Location = new Point(288, 185);
            this.LinkLabelDict.Name = "LinkLabelDict";
            this.LinkLabelDict.Size = new Size(65, 12);
            this.LinkLabelDict.TabIndex = 12;
            this.LinkLabelDict.TabStop = true;
            this.LinkLabelDict.Text = "Edytuj słownik";
            this.LinkLabelDict.VisitedLinkColor = Color.FromArgb(0, 120, 168);
            this.LinkLabelDict.MouseClick += new MouseEventHandler(this.LinkLabelDict_MouseClick);
            // 
            // EventDescForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(369, 280);
            this.Controls.Add(this.LinkLabelDict);
            this.Controls.Add(this.LinkLabelSaveToDict);
            this.Controls.Add(this.ComboRouteTargets);
            this.Controls.Add(this.TBoxTarget);
            this.Controls.Add(this.LabelTarget);
            this.Controls.Add(this.CBoxDrivers);
            this.Controls.Add(this.TBoxDistance);
            this.Controls.Add(this.LRouteDistance);
            this.Controls.Add(this.LDriver);
            this.Controls.Add(this.okCancelLogo1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EventDescForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.OnFormLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
