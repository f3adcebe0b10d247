/*
 * Dialog for choosing which mail-entitled users get reservation notifications, and whether a basic
 * user may edit their own reservations. The constructor stores the caller's selection and block
 * flag in public fields. On load, the list shows only users whose right level allows mail,
 * checking those in the selection. On OK, CheckData writes the checked ids and the inverted
 * checkbox back into those fields. A separate button opens the configuration form on its mail tab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.BaseForms;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using FentaTo;
using Torlafen.Plugins;
using Torlafen.ConfigTools;

namespace Torlafen.CardFiles
{
    public partial class FormReservEmail :CFBaseForm
    {
        /// <summary>
        /// Holds the starting checked ids until OK, when it is replaced by the list's checked
        /// items.
        /// </summary>
        public List<int> WorkersList = new List<int>();
        public bool BlockEditYours;                 //blokada edycji swoich rezerwacji przez zwykłe konto
        private System.ComponentModel.IContainer components;

        public FormReservEmail(List<int> checkWorkers, bool blockYours)
        {
            InitializeComponent();
            BtnMailAccount.Image = Torlafen.ResData.Properties.Resources.Config16;
            BlockEditYours = blockYours;
            // The caller's list reference is stored as passed, not copied.
            WorkersList = checkWorkers;
        }

        /// <summary>
        /// wypełnianie listy osób informowanych mailowo
        /// </summary>
        /// <param name="chList">lista zeznaczonych</param>
        private void FillListViewWorkers(List<int> chList)
        {
            TagListWorkers.BeginUpdate();
            TagListWorkers.Clear();
            WorkersCache cache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Worker) as WorkersCache;
            if (cache == null) return;
            List<int> UsersWithRight = GetAdmins();
            if (UsersWithRight == null) return;
            foreach (WorkerCacheObj item in cache.Items)
            {
                // A worker is listed only if its index is among the mail-entitled user ids. For
                // example, with entitled ids {3, 7} and chList {7}, worker 3 appears unchecked and
                // worker 7 checked. A null chList leaves every item unchecked.
                if (UsersWithRight.Contains(item.Index))
                {
                    if (chList != null)
                        TagListWorkers.Add(item, chList.Contains(item.Index));
                    else 
                        TagListWorkers.Add(item, false);
                }
            }
            TagListWorkers.EndUpdate();
        }

        /// <summary>
        /// lista identyfikatorów użytkowników z uprawnieniem do wiadomości mailowych
        /// </summary>
        private List<int> GetAdmins()
        {
            UserCache cache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.User, CacheRefreshType.Manual) as UserCache;
            if (cache == null) return null;             //brak cache, zwróć null
            // The user cache is first read with manual refresh; if it is empty, it is requested
            // again with the default refresh.
            if (cache.Items.Count == 0)             //pusta lista, pobierz jeszcze raz
                cache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.User) as UserCache;
            List<int> result = new List<int>();
            // Users without an IdUser are skipped even when their right level allows mail.
            foreach (UserCacheObj item in cache.Items)
                if (BaseVehicleReservation.RightsToMail((Torlafen.DataTypes.EUserRightLevel)item.RightLevel) && item.IdUser != null)
                    result.Add(item.IdUser.Value);
            return result;
        }

        private void FormReservEmail_Load(object sender, EventArgs e)
        {
            FillListViewWorkers(WorkersList);
            // The checkbox shows the inverse of the block flag.
            CHBEditYoursReserv.Checked = !BlockEditYours;
            // The current user is checked on top of the saved selection.
            this.TagListWorkers.CheckItem(AGS.Glob.User.IdUser, true);
        }

        private void okCancelLogo1_ClickOk(object sender, EventArgs e)
        {
            // A DialogResult of None keeps the dialog open. CheckData returns true, so the dialog
            // closes.
            if (!CheckData()) DialogResult = System.Windows.Forms.DialogResult.None;
        }


        #region ---   Sprawdzanie, rejestrowanie danych   ---------------------

        private bool CheckData()
        {
            WorkersList = TagListWorkers.CheckedItemsLst();
            BlockEditYours = !CHBEditYoursReserv.Checked;
            return true;
        }

        #endregion

        private void BtnMailAccount_Click(object sender, EventArgs e)
        {
            // When the hideconfig argument is present, the button does nothing.
            if (AGS.Args["hideconfig"] != null) return;
            FormConfig formConfig = new FormConfig();
            formConfig.SetContent(); formConfig.SelectTab("RepMailCfgCanv");
            // Any result other than Cancel raises a processing message, if one is subscribed, and
            // a parameters refresh.
            if (formConfig.ShowDialog() != DialogResult.Cancel)
            {
                UInt32 toutMilisec = 0;
                if (this.FormMessage != null)
                    this.FormMessage(this, new FormMessageArgs(0, EFormMessageType.Processing, 1000, toutMilisec, 0));
                AGS.RiseRefreshEvent(ERefreshReason.Parameters, null);
            }
        }
    }
}
