/*
 * Provides a checked list of event conditions that can be picked for aggregation in reports.
 * RefreshList fills it from the event-conditions cache, keeping one entry per aggregate value.
 * CheckedEvents reads the ticked entries or ticks entries whose aggregate value matches a given
 * list. A context menu ticks or clears every entry. Items are cast to EventConditionObj wherever
 * they are read, so only such objects should be added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo;
using Kernel = Torlafen.Kernel;
using DataTypes = Torlafen.DataTypes;

namespace Torlafen.Reports
{
	public class AgregationList : CheckedListBox, ILocalizable
	{
		private IContainer components;
		private ContextMenuStrip MenuStrip;
		private ToolStripMenuItem PopMItemCheck;
		private ToolStripMenuItem PopMItemUncheck;
		
		// Do odczytu z tego komponentu
		[Browsable(false)]
		public List<Kernel.EventConditionObj> CheckedEvents
		{
			get
			{
				// With nothing ticked the getter returns null rather than an empty list, so
				// callers must test for null.
				if(this.CheckedItems.Count > 0)
				{
					List<EventConditionObj> eventsList = new List<EventConditionObj>(CheckedItems.Count);
					
					foreach(EventConditionObj item in this.CheckedItems)
						eventsList.Add(item);

					return eventsList;
				}
				return null;
			}
			set
			{
				// Matching is by IdAggregateValue, not by object identity, so objects from another
				// cache load still tick the right rows; a null value clears every tick through
				// IsOnList.
				for(int i = 0; i < this.Items.Count; i++)
				{
					SetItemChecked(i, IsOnList(value, ((EventConditionObj)Items[i]).IdAggregateValue));
				}
			}
		}
		
		//jeżeli zdarzenia zostały zdefiniowane przez użytkownika,
		//lub gdy IdAggregateValue == 3, to umieszczamy je na liście		
		public void RefreshList(int obj, CacheRefreshType refresh)
		{
			// The list is cleared before the cache is read, so a missing cache leaves it empty
			// rather than stale.
			this.Items.Clear();
		
			Kernel.EventConditionsCache cache = Kernel.AGS.CacheMgr.GetCache(DataTypes.CardFiles.EventConditions, refresh) as Kernel.EventConditionsCache;
			if(cache == null)
				return;
			
			List<int> foundItems = new List<int>();

			foreach(EventConditionObj item in cache.Items)
			{
				if(!item.IsUserDefined && item.IdAggregateValue != 3)
					continue;

				// An obj of -1 accepts every measure object. Entries are de-duplicated by
				// aggregate value in cache order, so with obj -1, two conditions with aggregate
				// value 5 on different objects give a single row, the one met first.
				if(obj == -1 || obj == item.IdMeasureObject)
					if(!foundItems.Contains(item.IdAggregateValue))
					{
						this.Items.Add(item);
						foundItems.Add(item.IdAggregateValue);
					}
			}
		}
		
		// Metoda pomocnicza
		private bool IsOnList(List<EventConditionObj> list, int p)
		{
			if(list == null)
				return false;
			foreach(EventConditionObj item in list)
			{
				if(item.IdAggregateValue == p)
			    	return true;
			}
			return false;
		}
		
		public AgregationList()
		{
			InitializeComponent();
			Localize();
		}
		
		public AgregationList(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
			Localize();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.MenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.PopMItemCheck = new System.Windows.Forms.ToolStripMenuItem();
			this.PopMItemUncheck = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// MenuStrip
			// 
			this.MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.PopMItemCheck,
			this.PopMItemUncheck});
			this.MenuStrip.Name = "MenuStrip";
			this.MenuStrip.ShowImageMargin = false;
			this.MenuStrip.Size = new System.Drawing.Size(140, 48);
			this.MenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.MenuStrip_Opening);
			// 
			// PopMItemCheck
			// 
			this.PopMItemCheck.Name = "PopMItemCheck";
			this.PopMItemCheck.Size = new System.Drawing.Size(139, 22);
			this.PopMItemCheck.Text = "Zaznacz wszystkie";
			this.PopMItemCheck.Click += new System.EventHandler(this.PopMItemCheck_Click);
			// 
			// PopMItemUncheck
			// 
			this.PopMItemUncheck.Name = "PopMItemUncheck";
			this.PopMItemUncheck.Size = new System.Drawing.Size(139, 22);
			this.PopMItemUncheck.Text = "Odznacz wszystkie";
			this.PopMItemUncheck.Click += new System.EventHandler(this.PopMItemUncheck_Click);
			//
			// AgregationList
			//
			this.CheckOnClick = true;
			this.ContextMenuStrip = MenuStrip;
			this.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ParametersList_ItemCheck);
			this.MenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		void ParametersList_ItemCheck(object sender, ItemCheckEventArgs e)
		{
		}
		
		void MenuStrip_Opening(object sender, CancelEventArgs e)
		{
		}
		
		void PopMItemUncheck_Click(object sender, EventArgs e)
		{
			for(int i = 0; i < this.Items.Count; i++)
			{
				this.SetItemChecked(i, false);
			}
		}
		
		void PopMItemCheck_Click(object sender, EventArgs e)
		{
			for(int i = 0; i < this.Items.Count; i++)
			{
				this.SetItemChecked(i, true);
			}
		}
		
		public void Localize()
		{
			// Without a localizer the Polish menu texts set in InitializeComponent stay in place.
			if(LC.Localizer == null)
				return;
			
			PopMItemCheck.Text = LC.Localizer["Common.CheckAll"];
			PopMItemUncheck.Text = LC.Localizer["Common.UncheckAll"];
		}
	}
}
