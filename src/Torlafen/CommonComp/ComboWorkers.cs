/*
 * Fills a DevComponents combo box with workers taken from the shared Workers cache. Each refresh
 * can first add a placeholder item, either "all workers" with Index -1 or a blank one with Index
 * 0, and then appends the workers the logged-in user may access. Archived workers are included or
 * left out depending on the overload. SelectedID and SelectedWorker read the selection back as a
 * WorkerCacheObj, and the setter selects the first item whose Index matches.
 */
using System;
using DevComponents.DotNetBar.Controls;
using Torlafen.Kernel;
using DevComponents.DotNetBar;
using Torlafen.DBTools;
using Torlafen.LangTools;

namespace Torlafen.CommonComp
{
	public class ComboWorkers : DevComponents.DotNetBar.Controls.ComboBoxEx
	{

		private System.ComponentModel.Container components = null;

		public ComboWorkers()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		public void RefreshCombo(bool withAll, bool withEmpty)
		{
			// The two-argument form passes archived = true, so archived workers are listed.
			RefreshCombo(withAll, withEmpty, true);
		}

        public void RefreshCombo(bool withAll, bool withEmpty, bool archived)
        {
            // If the Workers cache is missing, the method returns without adding anything. Items
            // are appended to whatever the list already holds, because nothing is cleared here.
            WorkersCache cache = Kernel.AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Workers) as WorkersCache;
            if (cache == null) return;

            // withAll takes precedence: when both flags are true, only the "all" item with Index
            // -1 is added and the blank item is not.
            if (withAll == true)
            {
                WorkerCacheObj obj = new WorkerCacheObj();
                obj.Name = LC.Localizer["Common.AllWorkers"];
                obj.LastName = "";
                obj.Index = -1;
                this.Items.Add(obj);
            }
            else
                if (withEmpty)
                {
                    WorkerCacheObj obj = new WorkerCacheObj();
                    obj.Name = "";
                    obj.LastName = "";
                    obj.Index = 0;
                    this.Items.Add(obj);
                }

            foreach (WorkerCacheObj item in cache.Items)
            {
                // The owner check applies only while a user is set; with no user, every cached
                // worker passes this step.
                if (AGS.Glob.User != null)
                {
                    if (!AGS.Glob.User.HasAccestToOwner(item.IdOwner))
                        continue;
                }
                // A non-archived worker is always added; an archived one is added only when
                // archived is true.
                if (!item.IsArchived)
                    this.Items.Add(item);
                else if (archived)
                    this.Items.Add(item);
            }
        }

        public void RefreshComboWithOneArchive(bool withAll, bool withEmpty, int idWorker)
        {
            WorkersCache cache = Kernel.AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Workers) as WorkersCache;
            if (cache == null) return;

            if (withAll == true)
            {
                WorkerCacheObj obj = new WorkerCacheObj();
                obj.Name = LC.Localizer["Common.AllWorkers"];
                obj.LastName = "";
                obj.Index = -1;
                this.Items.Add(obj);
            }
            else
                if (withEmpty)
                {
                    WorkerCacheObj obj = new WorkerCacheObj();
                    obj.Name = "";
                    obj.LastName = "";
                    obj.Index = 0;
                    this.Items.Add(obj);
                }

            foreach (WorkerCacheObj item in cache.Items)
            {
                if (AGS.Glob.User != null)
                {
                    if (!AGS.Glob.User.HasAccestToOwner(item.IdOwner))
                        continue;
                }
                // The worker with id idWorker is added even if archived, but only after it has
                // passed the owner check above. For example, with idWorker 7 and worker 7
                // archived, 7 is listed while other archived workers are skipped.
                if (item.Index == idWorker)
                {
                    this.Items.Add(item);
                    continue;
                }
                if (!item.IsArchived)
                    this.Items.Add(item);
                
            }
        }

        /// <summary>
        /// Runs a linear scan over the items and ignores entries that are not WorkerCacheObj.
        /// Placeholders count too, so id -1 matches an "all" item if one was added.
        /// </summary>
        public bool ContainsIDWorker(int id)
        {
            if (this.Items.Count > 0)
            {
                foreach (Object o in this.Items)
                {
                    WorkerCacheObj item = o as WorkerCacheObj;
                    if (item != null)
                    {
                        if (item.Index == id)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>Index wybranego pracownika</summary>
        public int? SelectedID
		{
			get
			{
				if (DesignMode) return null;
				WorkerCacheObj worker = SelectedItem as WorkerCacheObj;
				if (worker != null)
				{
					return worker.Index;
				}
				return null;
			}
			set
			{
				// In the designer the setter does nothing. Otherwise the first item with a
				// matching Index is selected, and a value that matches no item leaves the current
				// selection unchanged.
				if (DesignMode) return;
				if (this.Items.Count > 0)
				{
					foreach (Object o in this.Items)
					{
						WorkerCacheObj item = o as WorkerCacheObj;
						if (item != null)
						{
							if (item.Index == value)
							{
								this.SelectedItem = o;
								break;
							}
						}
					}
				}
			}
		}
        /// <summary>Items wybranego pracownika</summary>
        public WorkerCacheObj SelectedWorker
        {
            get
            {
                if (DesignMode) return null;
                return SelectedItem as WorkerCacheObj;
            }
        }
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.SuspendLayout();
			// 
			// ComboWorkers
			// 
			this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.DropDownHeight = 150;
			this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FormattingEnabled = true;
			this.IntegralHeight = false;
			this.ItemHeight = 16;
			this.Size = new System.Drawing.Size(194, 22);
			this.ResumeLayout(false);
			this.MaxDropDownItems = 25;

		}
		#endregion
	}
}
