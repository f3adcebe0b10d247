/*
 * Keeps the main window's status bar, data refreshes and user session in step with what happens in
 * the child forms. Child-form notifications become status-label index/count values, and refresh
 * requests from any thread are moved onto the UI thread before they are raised through AGS. Login,
 * logoff and closing each follow a fixed order: server session, user log, update process, config,
 * then Logoff. Session teardown clears the dynamically added navigation items and docked windows.
 * The dictionary menu handlers each fill a helper with localized captions and casing, then hand it
 * to a dictionary dialog through InitializeHelper before ShowDialog.
 */
using System;
using System.Data;
using System.Linq;
using Torlafen.TorlafenClient.Update;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.Utils;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.Service;
using Torlafen.CardFiles;
using Torlafen.Reports;
using Torlafen.Maps;
using Torlafen.TrackAreas;
using Torlafen.Status;
using Torlafen.FleetMgr;
using Torlafen.GpsReports;
using DevComponents.DotNetBar;
using WeifenLuo.WinFormsUI.Docking;
using System.ServiceProcess;
using Torlafen.Devices;
using System.Net.NetworkInformation;
using Torlafen.RoutePlanning;
using Torlafen.Organizer;
using Torlafen.BaseForms;
using System.Drawing.Printing;
using Torlafen.Tacho;
using FentaTo.Log;
using WebApiLibrary.Common;

namespace Torlafen.TorlafenClient
{
	using Log = FentaTo.Log; // Torlafen.Log is the server's log namespace
    /// <summary>
    /// Summary description for MainForm.
    /// </summary>
	public partial class MainForm : Form, ILocalizable, IContentNotify
	{
        #region Content Notify
        /// <summary>
        /// Turns a child form's notification into status-bar values. Begin and End show the total
        /// with index 0, Finish and Start reset both to 0, and the progress and refresh types show
        /// position of total. For example, Progress with Index 3 and ObjectCount 10 sets the labels
        /// to 3 and 10. OpenForm only refreshes the report panel and leaves the labels alone. Any
        /// other type changes nothing.
        /// </summary>
        private void cnf_OnContentNotify(Form sender, ContentNotifyArgs args)
		{
			switch (args.NotifyType)
			{
				case EContentNotifyType.Begin: // For Print and other form operations befere work.
					{
					SetStatusLabelIndex(0);
					SetStatusLabelCount(args.ObjectCount);
					break;
					}
				case EContentNotifyType.Finish: // For Print and other form operations after work.
					{
					SetStatusLabelIndex(0);
					SetStatusLabelCount(0);
					break;
					}
				case EContentNotifyType.Start: // For other form operations after work.
					{
					SetStatusLabelIndex(0);
					SetStatusLabelCount(0);
					break;
					}
				case EContentNotifyType.End: // For other form operations after work.
					{
					SetStatusLabelIndex(0);
					SetStatusLabelCount(args.ObjectCount);
					break;
					}
				case EContentNotifyType.ProgressIncrement: // For other form operations progress.
					{
					SetStatusLabelIndex(args.Index);
					SetStatusLabelCount(args.ObjectCount);
					break;
					}
				case EContentNotifyType.Progress:
					{
					SetStatusLabelIndex(args.Index);
					SetStatusLabelCount(args.ObjectCount);
					break;
					}
				case EContentNotifyType.DataRefresh:
					{
					SetStatusLabelIndex(args.Index);
					SetStatusLabelCount(args.ObjectCount);
					break;
					}
				case EContentNotifyType.OpenForm:
					{
					RefreshReportPanel();
					break;
					}
            }
		}
		#endregion
        #region RefreshFormsDelegate

        /// <summary>
        /// May be called from a non-UI thread, so the refresh is raised only on the thread that
        /// owns the form.
        /// </summary>
        private void RefreshForms(DataTypes.CardFiles cardFileID, int recID, long token, ModTypes modType)
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues this same method with the same four arguments and does not
                // wait. The return that follows keeps the event from also being raised on the
                // calling thread.
                this.BeginInvoke(new RefreshFormsDelegate(RefreshForms),
                    new object[] {cardFileID, recID, token, modType});

                return;
            }

            // Raised with the Data reason. RefreshArgs carries the record id, card file, token and
            // modification type that listening forms receive.
            AGS.RiseRefreshEvent(ERefreshReason.Data, new RefreshArgs(recID, EFormMessageType.RefreshData,
                cardFileID, token, modType));
        }

        #endregion


        private void MnuLogin_Click(object sender, EventArgs e)
        {
            // Reloads the config first so that LoginUser works from current settings rather than
            // values cached at startup.
            AGS.Config.RefreshConfig();
            // When login fails, open connections are closed and state is cleared instead of
            // keeping what the previous session left behind.
            if (!LoginUser(false))
            {
                CloseConnectionsAndClear();
            }
        }
		#region MnuPassChange_Click
		private void MnuPassChange_Click(object sender, EventArgs e)
		{
			ShowFormPassChange(string.Empty);
        }

        private void ShowFormPassChange(string login)
        {
            // ShowDialog blocks until the password dialog closes, so Activate runs only after the
            // user has finished with it.
            var passChange = new PassChange(login);
            passChange.ShowDialog();
            passChange.Activate();
        }
        #endregion

        #region MnuExit_Click
		private void MnuExit_Click(object sender, EventArgs e)
		{
		  	// Close raises FormClosing, where the user may cancel. Application.Exit is called
		  	// afterwards only when the form has really closed.
		  	Close();
            if (IsDisposed)
                Application.Exit();
		}
		#endregion
		
		/// <summary>
		/// Closing runs in a fixed order. The server-side session is closed and the navigation
		/// panel state is written to config first, so the config save further down includes that
		/// state. The reason-specific branches then run, and the common tail saves config, logs
		/// off, and releases the message object and timers.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
            BradeZaApi.Instance.CloseUserSession();
            
            AGS.Config.PutValue("/Main/NavigPanel/Expanded", NavigPanel.Expanded);

			// A task manager kill or Windows shutdown gets no confirmation. The user log, update
			// process, config and Logoff are handled here, and the early return skips the rest of
			// the method, including the disposal of mMsg and the timer stops.
			if ((e.CloseReason == CloseReason.TaskManagerClosing)||
				  (e.CloseReason == CloseReason.WindowsShutDown))
			{
				if (AGS.Glob.User != null)
					AGS.Glob.User.SaveUserLog(false, true);

                // Passes true to End on the shutdown path and false on the user-close path.
                // UpdateProcess is set to null after Dispose so the disposed instance is not
                // referenced again.
                UpdateProcess.End(true);
                UpdateProcess.Dispose();
                UpdateProcess = null;

                if (AGS.Config.IsModified)
					AGS.Config.SaveConfig();

                Logoff();
                return;
            }
			// Confirmation is asked only when at least one docked window is open and
			// /Main/ExitConfirm is true. The value defaults to true when the key is missing. Close
			// reasons other than the three tested fall straight through to the common tail, with
			// no prompt and no update-process handling.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				if ((MainDockPanel.Contents.Count > 0)
					&& AGS.Config.GetValue("/Main/ExitConfirm", true)
					&& (TorlafenMessageBox.Show(LC.Localizer["Messages.MsgExit"], LC.Localizer["Messages.Question"], 
					MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes))
				{
					// Cancelling returns before anything else is torn down, so the update process
					// and user log stay as they were and the application keeps running.
					e.Cancel = true;
					return;
				}

                UpdateProcess.End(false);
                UpdateProcess.Dispose();
                UpdateProcess = null;

                if (AGS.Glob.User != null)
                    AGS.Glob.User.SaveUserLog(false, true);
			}

		  	// Shared tail for user closing and any other close reason; the config is written only
		  	// when something changed.
		  	if (AGS.Config.IsModified)
				AGS.Config.SaveConfig();

			Logoff();

            mMsg.Dispose();

            // Stopped after Logoff so their Tick handlers no longer fire while the form is being
            // torn down.
            RefreshTimer.Stop();
            PayMsgTimer.Stop();

		    
            Log.Logs.Log(Log.Logs.LogLevel.Information, "MainForm closing end.");
		}
		
		/// <summary>
		/// Runs after closing was not cancelled, and ends the application's message loop once the
		/// main form is gone.
		/// </summary>
		private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
            Log.Logs.Log(Log.Logs.LogLevel.Information, "MainForm closed.");
            Application.Exit();
		}

		private void MnuConfig_Click(object sender, EventArgs e)
		{
			ChangeConfiguration();
		}

		/// <summary>
		/// Logoff asks for confirmation and, on Yes, uses the same order as closing: the
		/// server-side session first, then the local Logoff.
		/// </summary>
		private void MnuLogoff_Click(object sender, EventArgs e)
		{
			if (TorlafenMessageBox.Show(LC.Localizer["Messages.MsgLogout"], LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question,3)
			  == DialogResult.Yes)
			{
                BradeZaApi.Instance.CloseUserSession();
                Logoff();
            }
		}

		/// <summary>
		/// Walks backwards so that RemoveAt does not shift entries that are still to be checked.
		/// Only sub-items tagged with FormInfo are removed, and other entries stay. For example,
		/// [A(FormInfo), B, C(FormInfo)] removes C at j=2, keeps B at j=1 and removes A at j=0,
		/// leaving [B].
		/// </summary>
		private static void RemoveSubItemsWithFormInfoTag(ButtonItem btn)
		{
			for (var j = (btn.SubItems.Count - 1); j >= 0; j--)
			{
				if (btn.SubItems[j].Tag is FormInfo)
					btn.SubItems.RemoveAt(j);
			}
		}

		private static void ClearItems(ItemPanel panel)
		{
			panel.Items.Clear();
			// Repaints the panel straight after clearing so that the removed items disappear at
			// once.
			panel.Refresh();
		}

		/// <summary>
		/// Removes everything added for the current session: all navigation panel items, the
		/// FormInfo-tagged entries of each menu, the e-toll balance controls, the reports state and
		/// the global module list.
		/// </summary>
		private void RemoveFromPanelAndMenu()
		{
			ClearItems(PanelCardfiles);
			ClearItems(PanelReports);
            ClearItems(PanelPlugins);
			ClearItems(PanelAnalysis);
			ClearItems(PanelMaps);
            ClearItems(PanelStatus);
            ClearItems(PanelService);
            ClearItems(PanelTacho);
            ClearItems(PanelRoadCards);
                
			RemoveSubItemsWithFormInfoTag(BMnuCardfiles);
			RemoveSubItemsWithFormInfoTag(BMnuReports);
			RemoveSubItemsWithFormInfoTag(BMnuReportsAll);
			RemoveSubItemsWithFormInfoTag(BMnuTools);
			RemoveSubItemsWithFormInfoTag(BMnuMaps);
            RemoveSubItemsWithFormInfoTag(BMnuStatus);
            RemoveSubItemsWithFormInfoTag(BMnuService);
            RemoveSubItemsWithFormInfoTag(BMnuAnalysis);
            RemoveSubItemsWithFormInfoTag(BMnuTacho);
            RemoveSubItemsWithFormInfoTag(BMnuRoadCards);
            

            // Each child control is disposed before the collection is cleared, because clearing a
            // ControlCollection only detaches controls without disposing them.
            for (int i = 0; i < NavPanelETollBalance.Controls.Count; i++)
            {
                NavPanelETollBalance.Controls[i].Dispose();
            }
            NavPanelETollBalance.Controls.Clear();
		
			AGS.Reports.Reset();
            ClearModules();
		}

        /// <summary>
        /// Static because the module list lives in the shared AGS.Glob state rather than on this
        /// form.
        /// </summary>
        public static void ClearModules()
        {
            AGS.Glob.ModuleList.Clear();
        }

		#region Modified Code
		/// <summary>
		/// Clears the navigation history first, then closes every docked content. It walks from the
		/// end so that entries leaving Contents as they close do not shift the ones still to visit;
		/// null entries are skipped.
		/// </summary>
		private void CloseAllWindows()
		{
			mFormHistory.Clear();

			for (var i = MainDockPanel.Contents.Count - 1; i >= 0; i--)
			{
				var iform = MainDockPanel.Contents[i];

				if (iform != null)
				{
					MainDockPanel.Contents[i].DockHandler.Close();
				}
			}
		}
		#endregion Modified Code

		private void MnuItemAppointments_Click(object sender, EventArgs e)
		{
			// Every dictionary handler follows the same pattern: a new helper and dialog are
			// created on each click, and the helper gets its captions before InitializeHelper,
			// which must come before ShowDialog.
			AppointmentsHelper dh = new AppointmentsHelper();
			dh.DictionaryTitle = LC.Localizer["CardFiles.DictTitle"];
			dh.ListTitle = LC.Localizer["CardFiles.DictionaryTitle"];
			dh.Column1Value = LC.Localizer["Common.Value"];
			// Lower is used here and for vehicle types, while every other dictionary in this file
			// uses Normal.
			dh.CharacterCasing = CharacterCasing.Lower;

			FormDict d = new FormDict();
			d.InitializeHelper(dh);
			d.ShowDialog();
		}

        private void MnuItemAggregationValuess_Click(object sender, EventArgs e)
        {
            // Aggregation values use their own title keys and Normal casing, with the shared
            // Common.Value column caption.
            AggregationValuesHelper dh = new AggregationValuesHelper();
            dh.DictionaryTitle = LC.Localizer["CardFiles.DictAggValTitle"];
            dh.ListTitle = LC.Localizer["CardFiles.DictionaryAggValTitle"];
            dh.Column1Value = LC.Localizer["Common.Value"];
            dh.CharacterCasing = CharacterCasing.Normal;

            FormDict d = new FormDict();
            d.InitializeHelper(dh);
            d.ShowDialog();
        }

        private void MnuItemParamSubtypes_Click(object sender, EventArgs e)
        {
            // Parameter subtypes go through the plain FormDict with no category column.
            ParamsSubtypesHelper dh = new ParamsSubtypesHelper();
            dh.DictionaryTitle = LC.Localizer["CardFiles.DictParSubtypeTitle"];
            dh.ListTitle = LC.Localizer["CardFiles.DictionaryParSubtypeTitle"];
            dh.Column1Value = LC.Localizer["Common.Value"];
            dh.CharacterCasing = CharacterCasing.Normal;

            FormDict d = new FormDict();
            d.InitializeHelper(dh);
            d.ShowDialog();
        }


		private void MenuItemVehicleTypes_Click(object sender, EventArgs e)
		{
			// Lowercase casing, like appointments; the column caption is the shared Common.Value.
			var dh = new VehicleTypeHelper
			    {
			        DictionaryTitle = LC.Localizer["CardFiles.DictVehTypeTitle"],
			        ListTitle = LC.Localizer["CardFiles.DictVehTypeList"],
			        Column1Value = LC.Localizer["Common.Value"],
			        CharacterCasing = CharacterCasing.Lower
			    };

		    FormDict d = new FormDict();
			d.InitializeHelper(dh);
			d.ShowDialog();
		}

		private void MnuItemTradeMarks_Click(object sender, EventArgs e)
		{
			// Trade marks keep Normal casing and open in the plain FormDict.
			var dh = new TradeMarkHelper
			    {
			        DictionaryTitle = LC.Localizer["CardFiles.DictTradeTitle"],
			        ListTitle = LC.Localizer["CardFiles.DictTradeList"],
			        Column1Value = LC.Localizer["Common.Value"],
			        CharacterCasing = CharacterCasing.Normal
			    };

		    FormDict d = new FormDict();
			d.InitializeHelper(dh);
			d.ShowDialog();
		}

		private void MenuItemModels_Click(object sender, EventArgs e)
		{
			// Models are edited in FormDictCat. That dialog's helper also sets CategoryLabel, and
			// the column caption is the model label instead of Common.Value.
			var dh = new VehicleModelHelper
			    {
			        DictionaryTitle = LC.Localizer["CardFiles.DictVehNodelTitle"],
			        ListTitle = LC.Localizer["CardFiles.DictVehModelList"],
			        Column1Value = LC.Localizer["CardFiles.LabelModel"],
			        CategoryLabel = LC.Localizer["CardFiles.CatModel"],
			        CharacterCasing = CharacterCasing.Normal
			    };

		    var d = new FormDictCat();
			d.InitializeHelper(dh);
			d.ShowDialog();
		}
		
		private void MenuItemStates_Click(object sender, EventArgs e)
		{
			// Regions open in FormDictCat with a country category label, so each region is shown
			// under a country.
			var dh = new RegionHelper
			    {
			        DictionaryTitle = LC.Localizer["CardFiles.RegionsTitle"],
			        ListTitle = LC.Localizer["CardFiles.RegionsList"],
			        Column1Value = LC.Localizer["CardFiles.LabelRegion"],
			        CategoryLabel = LC.Localizer["CardFiles.CatCountry"],
			        CharacterCasing = CharacterCasing.Normal
			    };

		    var d = new FormDictCat();
			d.InitializeHelper(dh);
			d.ShowDialog();
		}

		private void MenuItemCountries_Click(object sender, EventArgs e)
		{
			// Countries use their own FormDictCountry dialog and set no category label.
			var dh = new CountryHelper
			    {
			        DictionaryTitle = LC.Localizer["CardFiles.DictCountries"],
			        ListTitle = LC.Localizer["CardFiles.DictCountryList"],
			        Column1Value = LC.Localizer["Common.Value"],
			        CharacterCasing = CharacterCasing.Normal
			    };

		    var d = new FormDictCountry();
			d.InitializeHelper(dh);
			d.ShowDialog();
		}

		private void BMnuAreaTags_Click(object sender, EventArgs e)
		{
			// Titles come from the TrackAreas localization section rather than CardFiles.
			var dh = new TagsAreasHelper
			    {
			        DictionaryTitle = LC.Localizer["TrackAreas.DictTagsAreas"],
			        ListTitle = LC.Localizer["TrackAreas.DictTagsAreasList"],
			        Column1Value = LC.Localizer["Common.Value"],
			        CharacterCasing = CharacterCasing.Normal
			    };

		    FormDict d = new FormDict();
			d.InitializeHelper(dh);
			d.ShowDialog();
		}

		private void BMnuVehEquip_Click(object sender, EventArgs e)
		{
			// The dictionary title reuses the menu item's own localized caption from the
			// TorlafenClient section.
			var dh = new VehicleEquipmentHelper
			    {
			        DictionaryTitle = LC.Localizer["TorlafenClient.BMnuVehEquip"],
			        ListTitle = LC.Localizer["CardFiles.DictVehEquipList"],
			        Column1Value = LC.Localizer["Common.Value"],
			        CharacterCasing = CharacterCasing.Normal
			    };

		    FormDict d = new FormDict();
			d.InitializeHelper(dh);
			d.ShowDialog();
		}

        private void BMnuExpensTags_Click(object sender, EventArgs e)
        {
            // Expense tags take both captions from the CardFiles section and use Normal casing.
            var dh = new TagsExpensHelper
            {
                DictionaryTitle = LC.Localizer["CardFiles.BMnuExpensTags"],
                ListTitle = LC.Localizer["CardFiles.TagsExpensList"],
                Column1Value = LC.Localizer["Common.Value"],
                CharacterCasing = CharacterCasing.Normal
            };

            FormDict d = new FormDict();
            d.InitializeHelper(dh);
            d.ShowDialog();
        }
         

        private void BMnuCarOwner_Click(object sender, EventArgs e)
        {
            // Vehicle owners are a flat list shown in FormDict.
            var dh = new VehicleOwnerHelper
            {
                DictionaryTitle = LC.Localizer["CardFiles.BMnuCarOwner"],
                ListTitle = LC.Localizer["CardFiles.VehicleOwnerList"],
                Column1Value = LC.Localizer["Common.Value"],
                CharacterCasing = CharacterCasing.Normal
            };

            FormDict d = new FormDict();
            d.InitializeHelper(dh);
            d.ShowDialog();
        }

        private void BItemCarGroup_Click(object sender, EventArgs e)
        {
            // Vehicle groups are a flat list with the Common.Value column caption.
            var dh = new VehicleGroupHelper
            {
                DictionaryTitle = LC.Localizer["CardFiles.BMnuCarGroup"],
                ListTitle = LC.Localizer["CardFiles.VehicleGroupList"],
                Column1Value = LC.Localizer["Common.Value"],
                CharacterCasing = CharacterCasing.Normal
            };

            FormDict d = new FormDict();
            d.InitializeHelper(dh);
            d.ShowDialog();
        }

        private void BItemCarSubType_Click(object sender, EventArgs e)
        {
            // Sub types open in FormDictCat with vehicle types as the category.
            var dh = new VehicleSubTypeHelper
            {
                DictionaryTitle = LC.Localizer["CardFiles.VehicleSubType"],
                ListTitle = LC.Localizer["CardFiles.VehicleSubTypeList"],
                Column1Value = LC.Localizer["CardFiles.LabelVehicleSubType"],
                CategoryLabel = LC.Localizer["CardFiles.CatVehicleType"],
                CharacterCasing = CharacterCasing.Normal
            };

            FormDictCat d = new FormDictCat();
            d.InitializeHelper(dh);
            d.ShowDialog();
        }

        private void BItemCarSubSubType_Click(object sender, EventArgs e)
        {
            // Sub-sub types use sub types as their category, which gives a chain from vehicle type
            // to sub type to sub-sub type.
            var dh = new VehicleSubSubTypeHelper
            {
                DictionaryTitle = LC.Localizer["CardFiles.VehicleSubSubType"],
                ListTitle = LC.Localizer["CardFiles.VehicleSubSubTypeList"],
                Column1Value = LC.Localizer["CardFiles.LabelVehicleSubSubType"],
                CategoryLabel = LC.Localizer["CardFiles.CatVehicleSubType"],
                CharacterCasing = CharacterCasing.Normal
            };

            FormDictCat d = new FormDictCat();
            d.InitializeHelper(dh);
            d.ShowDialog();
        }

        private void BItemCarBody_Click(object sender, EventArgs e)
        {
            // Car bodies are a flat list in FormDict with Normal casing.
            var dh = new CarBodyHelper
            {
                DictionaryTitle = LC.Localizer["CardFiles.BMnuCarBody"],
                ListTitle = LC.Localizer["CardFiles.CarBodyList"],
                Column1Value = LC.Localizer["Common.Value"],
                CharacterCasing = CharacterCasing.Normal
            };

            FormDict d = new FormDict();
            d.InitializeHelper(dh);
            d.ShowDialog();
        }

        private void BItemDriveType_Click(object sender, EventArgs e)
        {
            // Drive types use the same flat FormDict setup as car bodies.
            var dh = new DriveTypeHelper
            {
                DictionaryTitle = LC.Localizer["CardFiles.BMnuDriveType"],
                ListTitle = LC.Localizer["CardFiles.DriveTypeList"],
                Column1Value = LC.Localizer["Common.Value"],
                CharacterCasing = CharacterCasing.Normal
            };

            FormDict d = new FormDict();
            d.InitializeHelper(dh);
            d.ShowDialog();
        }

        private void BItemEuroNorm_Click(object sender, EventArgs e)
        {
            // Euro norms are a flat list; only the localization keys differ from the neighbouring
            // handlers.
            var dh = new EuroNormHelper
            {
                DictionaryTitle = LC.Localizer["CardFiles.BMnuEuroNorm"],
                ListTitle = LC.Localizer["CardFiles.EuroNormList"],
                Column1Value = LC.Localizer["Common.Value"],
                CharacterCasing = CharacterCasing.Normal
            };

            FormDict d = new FormDict();
            d.InitializeHelper(dh);
            d.ShowDialog();
        }

        private void BItemRentFrom_Click(object sender, EventArgs e)
        {
            // Rent-from and rent-to are separate dictionaries, each with its own helper and keys.
            var dh = new RentFromHelper
            {
                DictionaryTitle = LC.Localizer["CardFiles.BMnuRentFrom"],
                ListTitle = LC.Localizer["CardFiles.RentFromList"],
                Column1Value = LC.Localizer["Common.Value"],
                CharacterCasing = CharacterCasing.Normal
            };

            FormDict d = new FormDict();
            d.InitializeHelper(dh);
            d.ShowDialog();
        }

        private void BItemRentTo_Click(object sender, EventArgs e)
        {
            // Rent-to mirrors rent-from with its own RentTo keys.
            var dh = new RentToHelper
            {
                DictionaryTitle = LC.Localizer["CardFiles.BMnuRentTo"],
                ListTitle = LC.Localizer["CardFiles.RentToList"],
                Column1Value = LC.Localizer["Common.Value"],
                CharacterCasing = CharacterCasing.Normal
            };

            FormDict d = new FormDict();
            d.InitializeHelper(dh);
            d.ShowDialog();
        }

        private void BItemMPK_Click(object sender, EventArgs e)
        {
            // The MPK dictionary is a flat list with Normal casing, opened like the other FormDict
            // handlers.
            var dh = new MPKHelper
            {
                DictionaryTitle = LC.Localizer["CardFiles.BMnuMPK"],
                ListTitle = LC.Localizer["CardFiles.MPKList"],
                Column1Value = LC.Localizer["Common.Value"],
                CharacterCasing = CharacterCasing.Normal
            };

            FormDict d = new FormDict();
            d.InitializeHelper(dh);
            d.ShowDialog();
        }

    }		// End of the class.
}		// End of the namespace.
