/*
 * Load fills one BasePlanRoute, created in the constructor, either from the stored plan or from
 * configured defaults, and copies it into the controls. OK checks the input, writes the controls
 * back into that same object and then modifies or inserts it, so after OK the object holds what
 * was saved.
 */
using System;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.CommonComp;

namespace Torlafen.RoutePlanning
{
    /// <summary>
    /// Edits a route plan and its schedule (RoutePlannersSchedule): name, start and stop time,
    /// default stop time at a point and point ordering on the time page, the vehicle on the car
    /// page. Set IDRP, IDRPSchedule and EditPage before ShowDialog; OK saves the changes
    /// (BasePlanRoute.Mod). With no IDRP set, OK adds a new plan (BasePlanRoute.Save), as the
    /// plan wizard FWizRoutePlan does.
    /// </summary>
    public class FEditRoutePlan : Form
    {
        /// <summary>Pages of the dialog, in the order of their tabs.</summary>
        public enum EPageEditRoutePlan
        {
            /// <summary>
            /// The values equal tab indexes, which EditPage casts to and from
            /// TabPages.SelectedIndex; keep them in tab order.
            /// </summary>
            TabTime = 0,
            TabCar = 1,
        }

        private TabControl TabPages;
        private TabPage PageTime;
        private TabPage PageCar;
        private Label LabelName;
        private TextBox TBoxName;
        private Label LabelFrom;
        private DateTimePicker DtFrom;
        private Label LabelTo;
        private DateTimePicker DtTo;
        private Label LabelBreaks;
        private NumericUpDown NumBreaks;
        private CheckBox CBoxOrder;
        private MObjectList VehiclesList;
        private Button BtnOk;
        private Button BtnCancel;

        public FEditRoutePlan()
        {
            InitializeComponent();
            Localize();
            PlanRoute = new BasePlanRoute();
            // -1 marks a new plan: Load and OK test IDRP > 0, so 0 also counts as new.
            IDRP = -1;
            IDRPSchedule = -1;
        }

        /// <summary>Id of the edited plan (RoutePlanners.idRoutePlanner); -1 adds a new one.</summary>
        public int IDRP { get; set; }

        /// <summary>Id of the edited schedule (RoutePlannersSchedule.idRoutePlannersSchedule).</summary>
        public int IDRPSchedule { get; set; }

        /// <summary>Page shown when the dialog opens.</summary>
        public EPageEditRoutePlan EditPage
        {
            get { return (EPageEditRoutePlan)TabPages.SelectedIndex; }
            set { TabPages.SelectedIndex = (int)value; }
        }

        /// <summary>The plan as saved after OK (its IdRoutePlanner is the new id for a new plan).</summary>
        public BasePlanRoute PlanRoute { get; private set; }

        protected virtual void Localize()
        {
            if (LC.Localizer == null)
                return;
            Text = LC.Localizer["RoutePlan.ModRPTitle"];
            PageTime.Text = LC.Localizer["RoutePlan.RouteInfo"];
            PageCar.Text = LC.Localizer["Common.LabVehicle"];
            LabelName.Text = LC.Localizer["RoutePlan.Name"];
            LabelFrom.Text = LC.Localizer["RoutePlan.From"];
            LabelTo.Text = LC.Localizer["RoutePlan.To"];
            LabelBreaks.Text = LC.Localizer["RoutePlan.LabelBreakTime1"];
            CBoxOrder.Text = LC.Localizer["RoutePlan.CheckOrder1"];
            BtnOk.Text = LC.Localizer["Common.OK"];
            BtnCancel.Text = LC.Localizer["Common.Cancel"];
        }

        private void FEditRoutePlan_Load(object sender, EventArgs e)
        {
            // The vehicle list is filled before the plan is read, so the plan's vehicle can be
            // selected at the end of Load.
            VehiclesList.RefreshList(-1, MOTypes.MOVehicle);
            if (IDRP > 0)
            {
                // If the plan cannot be read, the dialog closes as cancelled before any control is
                // filled.
                if (!PlanRoute.Read(IDRP, IDRPSchedule))
                {
                    DialogResult = DialogResult.Cancel;
                    return;
                }
            }
            else
            {
                // A new plan starts one hour from now (seconds dropped) and lasts the configured
                // route time; break time and ordering come from the planner settings.
                DateTime now = DateTime.Now;
                // For example, at 14:37:52 the start is 15:37:00; after 23:00, AddHours carries it
                // into the next day.
                DateTime start = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0).AddHours(1);
                PlanRoute.StartTime = start;
                PlanRoute.StopTime = start.AddHours(AGS.Config.GetValue("/Main/RoutePlan/RouteTime", 15));
                // The configured break time is in minutes and stored in seconds: the default 15
                // gives 900.
                PlanRoute.DefaultBreakTime = AGS.Config.GetValue("/Main/RoutePlan/BreakTime", 15) * 60;
                PlanRoute.OrderPoints = AGS.Config.GetValue("/Main/RoutePlan/CheckOrder", false);
                PlanRoute.Name = string.Format("Plan TR-{0}", start.ToString("ddMMyyyy"));
            }
            TBoxName.Text = PlanRoute.Name;
            DtFrom.Value = PlanRoute.StartTime.Value;
            DtTo.Value = PlanRoute.StopTime.Value;
            // The break time is kept in seconds and shown in minutes.
            NumBreaks.Value = PlanRoute.DefaultBreakTime.IsNull ? 0 : Math.Min(NumBreaks.Maximum, PlanRoute.DefaultBreakTime.Value / 60);
            CBoxOrder.Checked = PlanRoute.OrderPoints;
            // A vehicle is selected only for a positive id; otherwise the list keeps the selection
            // RefreshList left.
            if (PlanRoute.IdMO.Value > 0)
                VehiclesList.SelectedVehicle = PlanRoute.IdMO.Value;
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            int idMO = VehiclesList.SelectedVehicle;
            // A negative id means no vehicle is chosen. Setting DialogResult to None keeps the
            // dialog open, since BtnOk's DialogResult of OK would otherwise close it. The car tab
            // is shown so a vehicle can be picked.
            if (idMO < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["CardFiles.VehicleChoice"], LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                TabPages.SelectedTab = PageCar;
                DialogResult = DialogResult.None;
                return;
            }
            // The end must be strictly later than the start, so equal times are rejected too.
            if (DtTo.Value <= DtFrom.Value)
            {
                TorlafenMessageBox.Show(LC.Localizer["FleetMgr.DateRangeFail"], LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                TabPages.SelectedTab = PageTime;
                DialogResult = DialogResult.None;
                return;
            }

            // The controls are copied into PlanRoute only after both checks pass, so a rejected OK
            // leaves the plan as loaded.
            PlanRoute.Name = TBoxName.Text.Trim();
            PlanRoute.IdMO = idMO;
            PlanRoute.StartTime = DtFrom.Value;
            PlanRoute.StopTime = DtTo.Value;
            // Minutes from the control are stored as seconds, the reverse of Load: 90 becomes
            // 5400.
            PlanRoute.DefaultBreakTime = (int)NumBreaks.Value * 60;
            PlanRoute.OrderPoints = CBoxOrder.Checked;

            bool saved;
            if (IDRP > 0)
            {
                saved = PlanRoute.Mod();
            }
            else
            {
                PlanRoute.IdRoutePlanner = PlanRoute.Save();
                // The value Save returns becomes the plan id, and a null id counts as a failed
                // insert.
                saved = !PlanRoute.IdRoutePlanner.IsNull;
            }
            // When saving fails, the dialog stays open with the input kept, so OK can be pressed
            // again.
            DialogResult = saved ? DialogResult.OK : DialogResult.None;
        }

        private void InitializeComponent()
        {
            this.TabPages = new TabControl();
            this.PageTime = new TabPage();
            this.PageCar = new TabPage();
            this.LabelName = new Label();
            this.TBoxName = new TextBox();
            this.LabelFrom = new Label();
            this.DtFrom = new DateTimePicker();
            this.LabelTo = new Label();
            this.DtTo = new DateTimePicker();
            this.LabelBreaks = new Label();
            this.NumBreaks = new NumericUpDown();
            this.CBoxOrder = new CheckBox();
            this.VehiclesList = new MObjectList();
            this.BtnOk = new Button();
            this.BtnCancel = new Button();
            this.TabPages.SuspendLayout();
            this.PageTime.SuspendLayout();
            this.PageCar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumBreaks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.VehiclesList)).BeginInit();
            this.SuspendLayout();
            // 
            // TabPages
            // 
            this.TabPages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.TabPages.Controls.Add(this.PageTime);
            this.TabPages.Controls.Add(this.PageCar);
            this.TabPages.Location = new System.Drawing.Point(8, 8);
            this.TabPages.Name = "TabPages";
            this.TabPages.SelectedIndex = 0;
            this.TabPages.Size = new System.Drawing.Size(356, 330);
            this.TabPages.TabIndex = 0;
            // 
            // PageTime
            // 
            this.PageTime.Controls.Add(this.LabelName);
            this.PageTime.Controls.Add(this.TBoxName);
            this.PageTime.Controls.Add(this.LabelFrom);
            this.PageTime.Controls.Add(this.DtFrom);
            this.PageTime.Controls.Add(this.LabelTo);
            this.PageTime.Controls.Add(this.DtTo);
            this.PageTime.Controls.Add(this.LabelBreaks);
            this.PageTime.Controls.Add(this.NumBreaks);
            this.PageTime.Controls.Add(this.CBoxOrder);
            this.PageTime.Name = "PageTime";
            this.PageTime.Text = "Czas";
            // 
            // LabelName
            // 
            this.LabelName.Location = new System.Drawing.Point(10, 15);
            this.LabelName.Name = "LabelName";
            this.LabelName.Size = new System.Drawing.Size(120, 20);
            this.LabelName.Text = "Nazwa";
            // 
            // TBoxName
            // 
            this.TBoxName.Location = new System.Drawing.Point(136, 12);
            this.TBoxName.MaxLength = 50;
            this.TBoxName.Name = "TBoxName";
            this.TBoxName.Size = new System.Drawing.Size(200, 20);
            this.TBoxName.TabIndex = 0;
            // 
            // LabelFrom
            // 
            this.LabelFrom.Location = new System.Drawing.Point(10, 44);
            this.LabelFrom.Name = "LabelFrom";
            this.LabelFrom.Size = new System.Drawing.Size(120, 20);
            this.LabelFrom.Text = "Od";
            // 
            // DtFrom
            // 
            this.DtFrom.CustomFormat = "yyyy-MM-dd HH:mm";
            this.DtFrom.Format = DateTimePickerFormat.Custom;
            this.DtFrom.Location = new System.Drawing.Point(136, 41);
            this.DtFrom.Name = "DtFrom";
            this.DtFrom.Size = new System.Drawing.Size(200, 20);
            this.DtFrom.TabIndex = 1;
            // 
            // LabelTo
            // 
            this.LabelTo.Location = new System.Drawing.Point(10, 73);
            this.LabelTo.Name = "LabelTo";
            this.LabelTo.Size = new System.Drawing.Size(120, 20);
            this.LabelTo.Text = "Do";
            // 
            // DtTo
            // 
            this.DtTo.CustomFormat = "yyyy-MM-dd HH:mm";
            this.DtTo.Format = DateTimePickerFormat.Custom;
            this.DtTo.Location = new System.Drawing.Point(136, 70);
            this.DtTo.Name = "DtTo";
            this.DtTo.Size = new System.Drawing.Size(200, 20);
            this.DtTo.TabIndex = 2;
            // 
            // LabelBreaks
            // 
            this.LabelBreaks.Location = new System.Drawing.Point(10, 102);
            this.LabelBreaks.Name = "LabelBreaks";
            this.LabelBreaks.Size = new System.Drawing.Size(120, 20);
            this.LabelBreaks.Text = "Postój [min]";
            // 
            // NumBreaks
            // 
            this.NumBreaks.Location = new System.Drawing.Point(136, 99);
            this.NumBreaks.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.NumBreaks.Name = "NumBreaks";
            this.NumBreaks.Size = new System.Drawing.Size(80, 20);
            this.NumBreaks.TabIndex = 3;
            // 
            // CBoxOrder
            // 
            this.CBoxOrder.Location = new System.Drawing.Point(136, 128);
            this.CBoxOrder.Name = "CBoxOrder";
            this.CBoxOrder.Size = new System.Drawing.Size(200, 20);
            this.CBoxOrder.TabIndex = 4;
            this.CBoxOrder.Text = "Porządkuj punkty";
            // 
            // PageCar
            // 
            this.PageCar.Controls.Add(this.VehiclesList);
            this.PageCar.Name = "PageCar";
            this.PageCar.Text = "Pojazd";
            // 
            // VehiclesList
            // 
            this.VehiclesList.Dock = DockStyle.Fill;
            this.VehiclesList.FullRowSelect = true;
            this.VehiclesList.HeaderStyle = ColumnHeaderStyle.None;
            this.VehiclesList.Name = "VehiclesList";
            this.VehiclesList.ShowArchived = false;
            this.VehiclesList.TabIndex = 0;
            // 
            // BtnOk
            // 
            this.BtnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.BtnOk.DialogResult = DialogResult.OK;
            this.BtnOk.Location = new System.Drawing.Point(208, 346);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(75, 23);
            this.BtnOk.TabIndex = 1;
            this.BtnOk.Text = "OK";
            this.BtnOk.Click += new EventHandler(this.BtnOk_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.BtnCancel.DialogResult = DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(289, 346);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 2;
            this.BtnCancel.Text = "Anuluj";
            // 
            // FEditRoutePlan
            // 
            this.AcceptButton = this.BtnOk;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(372, 377);
            this.Controls.Add(this.TabPages);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.BtnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FEditRoutePlan";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.FEditRoutePlan_Load);
            this.TabPages.ResumeLayout(false);
            this.PageTime.ResumeLayout(false);
            this.PageTime.PerformLayout();
            this.PageCar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NumBreaks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.VehiclesList)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
