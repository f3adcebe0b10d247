/*
 * Shows the not archived vehicles of the measure-objects cache on the left, sorted by name, and
 * the reservations of the selected vehicle on the right. Every change of the vehicle selection
 * refills the right side through FillReservations, which also enables or disables the add, edit
 * and delete buttons. Each of the three editing actions ends in Saved, which rereads the list and
 * posts a card-file message about the vehicle. mFormInfo is static, so every instance shares the
 * same Info.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torlafen.BaseForms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Shared.Communication3;

namespace Torlafen.CardFiles
{
    /// <summary>
    /// Vehicle reservations: the vehicles the user sees on the left, the chosen vehicle's
    /// reservations on the right; a reservation is added and edited in FEditReservation and
    /// deleted after asking.
    /// </summary>
    public class FReservationCars : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static: a value set through Info on any instance is seen by all of them.
        /// </summary>
        private static FormInfo mFormInfo;
        private readonly ListBox ListVehicles = new ListBox();
        private readonly ListView ListReservations = new ListView();
        private readonly ToolStrip Bar = new ToolStrip();
        private readonly ToolStripButton BItemAdd = new ToolStripButton();
        private readonly ToolStripButton BItemMod = new ToolStripButton();
        private readonly ToolStripButton BItemDel = new ToolStripButton();
        private readonly ToolStripButton BItemRefresh = new ToolStripButton();

        public FReservationCars()
        {
            Text = "FReservationCars";
            ListVehicles.Dock = DockStyle.Left;
            ListVehicles.Width = 220;
            // Every selection change, including those RefreshContent makes, reloads the right-hand
            // list.
            ListVehicles.SelectedIndexChanged += (s, e) => FillReservations();
            ListReservations.Dock = DockStyle.Fill;
            ListReservations.View = View.Details;
            ListReservations.FullRowSelect = true;
            ListReservations.MultiSelect = false;
            ListReservations.Columns.Add("Od", 130);
            ListReservations.Columns.Add("Do", 130);
            ListReservations.Columns.Add("Dla", 180);
            ListReservations.Columns.Add("Cel", 300);
            ListReservations.DoubleClick += (s, e) => ModReservation();
            BItemAdd.Click += (s, e) => AddReservation();
            BItemMod.Click += (s, e) => ModReservation();
            BItemDel.Click += (s, e) => DelReservation();
            BItemRefresh.Click += (s, e) => RefreshContent();
            Bar.Items.AddRange(new ToolStripItem[] { BItemAdd, BItemMod, BItemDel, BItemRefresh });
            // Docked controls are laid out in reverse order of adding. The tool strip therefore
            // takes the top, the vehicle list the left edge, and the reservation list, added
            // first, fills the space that is left.
            Controls.Add(ListReservations);
            Controls.Add(ListVehicles);
            Controls.Add(Bar);
            Localize();
        }

        public void Localize()
        {
            // Without a localizer, the placeholder title and the column headers set in the
            // constructor stay.
            if (LC.Localizer == null)
                return;
            Text = LC.Localizer["CardFiles.FReservationCarsTitle"];
            BItemAdd.Text = LC.Localizer["Common.Button_Add"];
            BItemMod.Text = LC.Localizer["Common.Button_Mod"];
            BItemDel.Text = LC.Localizer["Common.Button_Del"];
            BItemRefresh.Text = LC.Localizer["Common.Refresh"];
            ListReservations.Columns[0].Text = LC.Localizer["Common.LabelFrom"];
            ListReservations.Columns[1].Text = LC.Localizer["Common.LabelTo"];
            ListReservations.Columns[2].Text = LC.Localizer["StdReports.Worker"];
            ListReservations.Columns[3].Text = LC.Localizer["CardFiles.ReservTarget"];
        }

        #region IFormPlugin Members

        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public Icon FormIcon
        {
            get { return this.Icon; }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        public bool InitContent()
        {
            return RefreshContent();
        }

        #endregion

        /// <summary>The vehicles (not archived) again; the one chosen before stays chosen.</summary>
        public bool RefreshContent()
        {
            MeasureObjectsCache cache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
            if (cache == null)
                return false;
            // The old choice is remembered before the list is cleared and found again by Index
            // rather than by reference.
            MeasureObjectObj chosen = ListVehicles.SelectedItem as MeasureObjectObj;
            ListVehicles.BeginUpdate();
            ListVehicles.Items.Clear();
            foreach (MeasureObjectObj mo in cache.Items.Where(x => !x.IsArchived).OrderBy(x => x.Name))
            {
                int idx = ListVehicles.Items.Add(mo);
                if (chosen != null && chosen.Index == mo.Index)
                    ListVehicles.SelectedIndex = idx;
            }
            ListVehicles.EndUpdate();
            // When the old vehicle is gone, or none was chosen, the first vehicle is selected; an
            // empty list leaves the index at -1.
            if (ListVehicles.SelectedIndex < 0 && ListVehicles.Items.Count > 0)
                ListVehicles.SelectedIndex = 0;
            ObjectCount = ListVehicles.Items.Count;
            // Called directly as well, so the right side and the buttons are updated even when no
            // selection change fires, such as when the list ends up empty.
            FillReservations();
            return true;
        }

        public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
        {
        }

        /// <summary>The vehicle chosen on the left; null when there is none.</summary>
        public MeasureObjectObj SelectedVehicle
        {
            get { return ListVehicles.SelectedItem as MeasureObjectObj; }
            set { ListVehicles.SelectedItem = value; }
        }

        private BaseVehicleReservation SelectedReservation
        {
            // Null unless exactly one row is selected and its Tag is a reservation.
            get { return ListReservations.SelectedItems.Count == 1 ? ListReservations.SelectedItems[0].Tag as BaseVehicleReservation : null; }
        }

        private void FillReservations()
        {
            ListReservations.Items.Clear();
            MeasureObjectObj mo = SelectedVehicle;
            bool chosen = mo != null;
            // Edit and delete are enabled with the vehicle choice too, but they do nothing until a
            // reservation row is selected.
            BItemAdd.Enabled = BItemMod.Enabled = BItemDel.Enabled = chosen;
            if (!chosen)
                return;
            // A null list leaves the right side empty while the buttons stay enabled for the
            // chosen vehicle.
            List<BaseVehicleReservation> list = BaseVehicleReservation.ReadList(mo.Index);
            if (list == null)
                return;
            foreach (BaseVehicleReservation r in list)
            {
                // The columns are start, end, subject and description, and the times use a 24-hour
                // clock. The Tag keeps the reservation so SelectedReservation can return it.
                ListViewItem li = new ListViewItem(r.StartTime.ToString("yyyy-MM-dd HH:mm"));
                li.SubItems.Add(r.EndTime.ToString("yyyy-MM-dd HH:mm"));
                li.SubItems.Add(r.Subject);
                li.SubItems.Add(r.Description);
                li.ToolTipText = r.Tooltip;
                li.Tag = r;
                ListReservations.Items.Add(li);
            }
        }

        private void AddReservation()
        {
            MeasureObjectObj mo = SelectedVehicle;
            if (mo == null)
                return;
            using (FEditReservation f = new FEditReservation(DateTime.MinValue, DateTime.MinValue))
            {
                if (f.ShowDialog(this) != DialogResult.OK)
                    return;
                // The new reservation belongs to the selected vehicle and is recorded as made by
                // the logged-in user for the worker picked in the dialog.
                BaseVehicleReservation r = new BaseVehicleReservation();
                r.IdMeasureObject = mo.Index;
                r.IdUser = AGS.Glob.User.IdUser;
                r.IdWorker = f.IdWorker;
                r.StartTime = f.Start;
                r.EndTime = f.Stop;
                r.Description = f.Desc;
                // Nothing is refreshed or posted when the add fails.
                if (r.Add())
                    Saved(ModTypes.Add, mo.Index);
            }
        }

        private void ModReservation()
        {
            BaseVehicleReservation r = SelectedReservation;
            if (r == null)
                return;
            // The editor gets the reservation object itself. The list is reread only when the
            // dialog ends with OK and Mod succeeds.
            using (FEditReservation f = new FEditReservation(r))
            {
                if (f.ShowDialog(this) == DialogResult.OK && r.Mod())
                    Saved(ModTypes.Mod, r.IdMeasureObject);
            }
        }

        private void DelReservation()
        {
            BaseVehicleReservation r = SelectedReservation;
            if (r == null)
                return;
            // Deletion needs an explicit Yes; any other answer keeps the reservation.
            if (TorlafenMessageBox.Show(LC.Localizer["Common.ConfirmDelete"], Text, MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes)
                return;
            if (r.Del())
                Saved(ModTypes.Del, r.IdMeasureObject);
        }

        /// <summary>After a save the list is read again and the vehicle's card-file notice is posted.</summary>
        private void Saved(ModTypes type, int idMO)
        {
            // Rereading shows the change. The notice carries the change type, the vehicle id and
            // the application token, and it is posted only when a client connection exists.
            FillReservations();
            if (AGS.CliConn != null)
                AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(Torlafen.DataTypes.CardFiles.BaseVehicles, type, idMO, AGS.ApplicationToken),
                    typeof(MSG_CardFileMsgReply));
        }
    }
}
