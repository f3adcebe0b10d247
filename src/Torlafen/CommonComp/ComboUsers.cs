using System;
using Torlafen.Kernel;
using DevComponents.DotNetBar.Controls;
using Torlafen.LangTools;
using DevComponents.DotNetBar;
using Torlafen.DBTools;

namespace Torlafen.CommonComp
{
	/// <summary>
	/// Wyœwietla liste użytkowników.
	/// </summary>
	public class ComboUsers : DevComponents.DotNetBar.Controls.ComboBoxEx
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ComboUsers()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

       

		

		/// <summary>
		/// Items are cleared first, so calling this again rebuilds the list.
		/// </summary>
		public void RefreshCombo(bool admin)
		{
			// pobranie cache'ów
			WorkersCache workersCache = Kernel.AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Workers) as WorkersCache;
			// If either the worker or the user cache is unavailable, the combo is left unchanged.
			if (workersCache == null) 	return;
			UserCache usersCache = (UserCache)Kernel.AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Users);
			if (usersCache == null) return;
			this.Items.Clear();

			//uzupelnienie combo
			foreach (UserCacheObj user in usersCache.Items)
			{
				// wyœwietlanie wszystkich poza serwisowymi dla wersji serwisowej
				if (admin || (!user.UserName.Equals("serwisadmin") && !user.UserName.Equals("serwis")))
				{
					UserItem item = new UserItem();
					item.UserObj = user;  // przypisanie referencji
					if (user.IdUser != null) // element powiazany z worker
					{			
						// Any user with an IdUser must have a matching worker in the cache;
						// WorkerName is built as "LastName Name" from its trimmed fields.
						WorkerCacheObj worker = workersCache.GetItem((int) user.IdUser);
						item.WorkerName = worker.LastName.Trim() + " " + worker.Name.Trim();
					}
					this.Items.Add(item);
				}
			}
		}

		/// <summary>
		/// Nazwa wybranego użytkownika
		/// </summary>
		public string SelectedName
		{
			get
			{
				// In design mode there is no cache-backed list, so null is returned.
				if (DesignMode) return null;
				UserItem sel = SelectedItem as UserItem;
				if (sel != null) return sel.ToString();
				return null;
			}
		}

		/// <summary>
		/// Index wybranego użytkownika
		/// </summary>
		public int? SelectedID
		{
			get
			{
				if (DesignMode) return null;
				UserItem userItem = SelectedItem as UserItem;
				if (userItem != null)
				{
					return userItem.UserObj.Index;
				}
				return null;
			}
			set
			{
				if (DesignMode) return;
				if (this.Items.Count > 0)
				{
					foreach (Object o in this.Items)
					{
						UserItem item = o as UserItem;
						if (item != null)
						{
							// The first item whose index matches is selected; if none matches, the
							// previous selection stays.
							if (item.UserObj.Index == value)
							{
								this.SelectedItem = o;
								break;
							}
						}
					}
				}
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			this.SuspendLayout();
			// 
			// ComboUsers
			// 
			this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.DropDownHeight = 150;
			this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FormattingEnabled = true;
			this.IntegralHeight = false;
			this.ItemHeight = 16;
			this.MaxDropDownItems = 25;
			this.Size = new System.Drawing.Size(194, 22);
			this.ResumeLayout(false);
		}
		#endregion
	}

	/// <summary>
	/// Element do Combo uzytkownikow zawiera referencje do ObiektuCache i nazwy osoby
	/// </summary>
	public class UserItem
	{
		// OBIEKT UZYTKOWNIKA
		public UserCacheObj UserObj;
		
		/// <summary>
		/// wyœwietla nazwe pracownika
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Users without a linked worker show an empty name, as in " (login)".
			return String.Format("{0} ({1})", WorkerName, UserObj.UserName);
		}

		// NAZWA PRACOWNIKA
		public string WorkerName = "";
	}
}
