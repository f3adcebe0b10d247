/*
 * Runs the main client window's navigation and housekeeping. Dock panel add and remove events
 * update a form history and set mCheckDegeocodeBlock, which the refresh timer consumes on its next
 * tick. The reports panel is rebuilt from either all reports or the user's favourites, filtered by
 * the search text, and its context menu switches between those modes or adds and removes
 * favourites. Each refresh tick checks for idle shutdown, recomputes the DeGeoCode block flag,
 * blinks the SMS and update icons, updates the connection status, saves the user log and checks
 * for SMS and updates.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlafen.CardFiles.ETollBalance;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using DevComponents.DotNetBar;
using WeifenLuo.WinFormsUI.Docking;
using LC = Torlafen.LangTools.LC;

namespace Torlafen.TorlafenClient
{
	using Log = FentaTo.Log; // Torlafen.Log is the server's log namespace
	//*************************************************************************************************
	/// <summary> Главная форма клиента </summary>

	#region MainForm
	public partial class MainForm : Form, ILocalizable, IContentNotify
	{
		#region Docking

		private void MainDockPanel_ContentRemoved( object sender, DockContentEventArgs e )
		{
			// The previous history entry is read before the removed content is deleted, and it is
			// activated if it is a DockContent.
			var content = mFormHistory.ReadPrev() as DockContent;
			if( content != null)
				content.Activate();

			mFormHistory.Delete(e.Content);
			// Only sets a flag; RefreshTimer_Tick sees it on its next tick and calls
			// DegeoCodeOptimalization once, however many dock changes happened in between.
			mCheckDegeocodeBlock = true;
		}

		private void MainDockPanel_ContentAdded( object sender, DockContentEventArgs e )
		{
			mFormHistory.Insert(e.Content);
			mCheckDegeocodeBlock = true;
		}

		private void MainDockPanel_DockChanged( object sender, EventArgs e )
		{
		}
		#endregion

		#region Popup
		private void NavigPanelPopMenu_Opening( object sender, CancelEventArgs e )
		{
			// Cancelling only stops the menu from showing; the lines below still run and relabel
			// the items.
			if ( AGS.Glob.User == null || AGS.Glob.User.IdDbUser <= 0 )
				e.Cancel = true;

			// The item under the pointer is stored here for BMnuAddDelFavorit_Click, which clears
			// it after use.
			mItemUnderMenu = GetOverItem();

			if ( AGS.Reports.ShowAll )
			{
				BMnuShowHideAll.Text = LC.Localizer["TorlafenClient.BMnuMyReports"];

				if ( mItemUnderMenu != null )
				{
					if ( AGS.Reports.MyReports.Contains( ( ( FormInfo ) mItemUnderMenu.Tag ).UniqName ) )
					{
						BMnuAddDelFavorit.Text = LC.Localizer["TorlafenClient.BMnuDelMyReport"];
						// Tag is -1 for remove and 1 for add; BMnuAddDelFavorit_Click reads it to
						// choose the action.
						BMnuAddDelFavorit.Tag = -1;
					}
					else
					{
						BMnuAddDelFavorit.Text = LC.Localizer["TorlafenClient.BMnuAddMyReport"];
						BMnuAddDelFavorit.Tag = 1;
					}

					BMnuAddDelFavorit.Visible = true;
				}
				else
					BMnuAddDelFavorit.Visible = false;
			}
			else
			{
				BMnuShowHideAll.Text = LC.Localizer["TorlafenClient.BMnuAllReports"];
				// In favourites mode every listed item is already a favourite, so only removal is
				// offered.
				BMnuAddDelFavorit.Text = LC.Localizer["TorlafenClient.BMnuDelMyReport"];
				BMnuAddDelFavorit.Tag = -1;
				BMnuAddDelFavorit.Visible = mItemUnderMenu != null; ;
			}
		}

		private void BMnuShowHideAll_Click( object sender, EventArgs e )
		{
			SwitchRepsVisible( !AGS.Reports.ShowAll );
		}

		private void BMnuAddDelFavorit_Click( object sender, EventArgs e )
		{

			if ( mItemUnderMenu == null )
				return;

			string uniqName = ( ( FormInfo ) mItemUnderMenu.Tag ).UniqName;
			// Only removal rebuilds the panel, because in favourites mode the removed item must
			// disappear. Adding changes no visible list.
			if ( ( int ) BMnuAddDelFavorit.Tag > 0 )
			{
				AGS.Reports.MyReports.Add( uniqName );
			}
			else
			{
				AGS.Reports.MyReports.Remove( uniqName );
				RefreshReportPanel();
			}

			// Favourites are persisted after every add or remove.
			AGS.Config.SaveMyReports();
			mItemUnderMenu = null;

			// Обновить реальную анкету отчета



			foreach ( Kernel.ERegisteredModules module in AGS.Glob.ModuleList.Keys )
			{
				IModulePlugin plug = AGS.Glob.ModuleList[ module ];
				if ( plug == null )
					return;

				// Only forms that are already created and share the changed UniqName are touched.
				// FormFactory then returns the existing window with isNew false, and that window
				// refreshes its favourites state.
				foreach ( var f in plug.Forms )
				{
					if ( !plug.FormIsCreated( f ) || !f.UniqName.Equals( uniqName ) )
						continue;

					bool isNew;
					FBaseDockReport df = ( FBaseDockReport ) AGS.Glob.ModuleList[ module ].FormFactory( f, out isNew );
					if ( !isNew )
						df.RefreshFavorites();
				}
			}
		}
		#endregion

		private void OnNavPanelETollBalanceResize( object sender, EventArgs e )
		{
			var controls = NavPanelETollBalance.Controls;
			// Keeps the first child, the ETollBalance card list, the same size as its panel.
			if ( controls.Count > 0 )
				( controls[ 0 ] as ETollBalanceCardsList ).Size = NavPanelETollBalance.Size;
		}


		#region MenuItems

		/// <summary>
		/// Returns null when the pointer is over no report item, so the favourite menu item is
		/// hidden or the click does nothing.
		/// </summary>
		private ButtonItem GetOverItem()
		{
			foreach ( ButtonItem item in PanelReports.Items )
				if ( item.IsMouseOver )
					return item;

			return null;
		}

		//--[678.1.3]----------------------------------------------------------------------
		private void RefreshReportPanel()
		{
			// The filter is trimmed and lower-cased once here. An empty filter matches every form
			// in FormNameContains.
			string filter = SearchReports.SearchText.Trim().ToLower();

			PanelReports.BeginUpdate();
			PanelReports.Items.Clear();

			if ( AGS.Reports.ShowAll )
			{
				foreach ( var f in AGS.Reports.AllReports.Values )
				{
					if ( !AGS.Glob.User.HasAccessToForm( f ) )
						continue;

					// FormsCounter and ExecutionTime forms are skipped by the switch and then
					// re-added below only when their FormType is Statistics. For example, an
					// ExecutionTime form of another type never appears.
					var module = ( ERegisteredModules ) f.IdModule;
					switch ( module )
					{
						case ERegisteredModules.FormsCounter:
							break;

						case ERegisteredModules.ExecutionTime:
							break;

						default:
							{
								if ( FormNameContains( f, filter ) )
									InsertPanelItem( PanelReports, f, ItemPanel_Click, filter );
							}
							break;
					}

					if ( module == ERegisteredModules.FormsCounter || module == ERegisteredModules.ExecutionTime )
					{
						if ( ( f.FormType == EFormType.Statistics ) && FormNameContains( f, filter ) )
							InsertPanelItem( PanelReports, f, ItemPanel_Click, filter );
					}
				}
			}
			else
			{
				foreach ( var f in AGS.Reports.AllReports.Values )
				{
					// In favourites mode a form is listed only if the user has access to it, it is
					// in MyReports and its name matches the filter.
					if ( AGS.Glob.User.HasAccessToForm( f ) && AGS.Reports.MyReports.Contains( f.UniqName ) )
					{
						if ( FormNameContains( f, filter ) )
							InsertPanelItem( PanelReports, f, ItemPanel_Click, filter );
					}
				}
			}

			PanelReports.EndUpdate();
			PanelReports.Refresh();
		}

		private bool FormNameContains( FormInfo fi, string textToCheck )
		{
			if ( string.IsNullOrEmpty( textToCheck ) )
				return true;

			// Both sides are lower-case, so matching ignores case. For example, "Trip Report"
			// becomes "trip report", and filter "rep" is found at index 5, which is a match.
			return fi.MenuItemName.ToLower().IndexOf( textToCheck ) >= 0;
		}

		#region Search

		private void SearchReports_FilterTextChanged( object sender, EventArgs e )
		{
			// Skipped until a user exists, because the rebuild checks access through
			// AGS.Glob.User.
			if ( AGS.Glob.User != null )
				RefreshReportPanel();
		}

		#endregion

		#endregion

		#region Form Events

		#region MainFormResize
		private void MainForm_ResizeBegin( object sender, EventArgs e )
		{
			MainDockPanel.OnResizeBegin();
		}

		#region MainFormResize

		private void MainForm_ResizeEnd( object sender, EventArgs e )
		{
			MainDockPanel.OnResizeEnd();
		}

		#endregion

		private void StatusBarMain_Resize( object sender, EventArgs e )
		{
		}
		#endregion

		#endregion

		#region Ритм

		#region Services

		private bool IsIdleTime()
		{
			// An IdleTime of 0 turns idle shutdown off.
			if ( AGS.IdleTime == 0 )
				return false;

			int tickCount = Environment.TickCount;
			int ticksPassed = 0;
			int iddle = 0;
			var info = new LASTINPUTINFO();
			info.cbSize = ( uint ) Marshal.SizeOf( info );
			info.dwTime = 0;

			// GetLastInputInfo gives the tick count of the last user input. For example, with
			// TickCount 500000 and dwTime 380000, ticksPassed is 120000, which is idle if IdleTime
			// is 60000. If the call fails, ticksPassed stays 0 and the result is false.
			if ( GetLastInputInfo( ref info ) )
			{
				iddle = ( int ) info.dwTime;
				ticksPassed = tickCount - iddle;
			}

			return ( ticksPassed > AGS.IdleTime );
		}
		private void RefreshTimer_Tick( object sender, EventArgs e )
		{
			// The rest of the tick still runs after Close is called.
			if ( IsIdleTime() )
				Close();


			// проверяем, нужно ли перерисовывать кнопку DeGeoCode
			if ( mCheckDegeocodeBlock )
			{
				mCheckDegeocodeBlock = false;
				DegeoCodeOptimalization();
			}


			// mNewSMS is -1 when there is no new SMS. Otherwise it alternates between 0 and 1, so
			// the icon swaps images each tick.
			if ( mNewSMS != -1 )
			{
				BItemNewSMS2.Image = SMSImageList.Images[ mNewSMS ];
				mNewSMS = mNewSMS == 1 ? 0 : 1;
			}

			if ( UpdateBtn.Visible )
			{
				// Tag alternates between 0 and 1 to blink the update button between two images.
				if ( ( int ) UpdateBtn.Tag == 0 )
				{
					UpdateBtn.Image = global::Torlafen.TorlafenClient.Properties.Resources.Update2;
					UpdateBtn.Tag = 1;
				}
				else
				{
					UpdateBtn.Image = global::Torlafen.TorlafenClient.Properties.Resources.Update;
					UpdateBtn.Tag = 0;
				}
			}

			RefreshStatusLabel();

			if ( AGS.Glob.User != null )
			{
				AGS.Glob.User.SaveUserLog( false, false );

				// SMS is checked once mNexSMSCheck has passed, or earlier when FSMS reports
				// CheckReaded.
				if ( DateTime.Now > mNexSMSCheck || Status.FSMS.CheckReaded )
					CheckForNewSMS();
			}

			//проверка необходимости обновления
			if (UpdateCheckTimeout.IsTimeout())
				UpdateProcess.CheckAndStart(true);
		}

		private void RefreshStatusLabel()
		{
			if ( AGS.CliConn != null && AGS.CliConn.IsConnected )
			{
				SrvConnInfo.Image = global::Torlafen.TorlafenClient.Properties.Resources.ServerConnectOn;
				SrvConnInfo.Text = LC.Localizer["Messages.Connected"];
				// Server time is kept in UTC and shown in local time. When disconnected,
				// placeholders of the same shape are shown.
				SrvTimeStatusLabel.Text = AGS.CliConn.ServerTimeUtc.ToLocalTime().ToString( "yyyy-MM-dd HH:mm" );
			}
			else
			{
				SrvConnInfo.Image = global::Torlafen.TorlafenClient.Properties.Resources.ServerConnectOff;
				SrvConnInfo.Text = "";
				SrvTimeStatusLabel.Text = "....-..-.. ..:..";
			}
		}
		#endregion

		#endregion

		#region ActivateAllMessageBoxes

		private void MainForm_Activated( object sender, EventArgs e )
		{
			TorlafenMessageBox.ActivateMsgBoxes();
			Program.ActivateExceptionBoxes();
		}

		#endregion

		#region Timers

		private void PayMsgTimer_Tick( object sender, EventArgs e )
		{
			// The timer is stopped while CheckAndRun works so no tick arrives during it, and the
			// interval restarts only after it returns.
			PayMsgTimer.Stop();

			mPaymentMsg.CheckAndRun();

			PayMsgTimer.Start();
		} // private void PayMsgTimer_Tick

		#endregion

		#region Menu

		#region MI_RemoteHelp_Click

		private void MI_RemoteHelp_Click( object sender, EventArgs e )
		{
			try
			{
				// The executable is started from the application folder. Any failure, such as a
				// missing file, is only logged.
				System.Diagnostics.Process.Start( Application.StartupPath + "\\TeamViewerQS.exe" );
			}
			catch ( Exception ex )
			{
				FentaTo.Log.Logs.Log( FentaTo.Log.Logs.LogLevel.Error, ex );
			}
		}
		#endregion

		#region Ctrl + Click = MenuSHow/Hide

		private void BMainMenu_Click( object sender, EventArgs e )
		{
			// A Ctrl+click on the main menu button toggles the status bar. A plain click does
			// nothing here.
			if ( ( ModifierKeys & Keys.Control ) == Keys.Control )
				StatusBarMain.Visible = !StatusBarMain.Visible;
		}

		#endregion

		#endregion

		#region Legacy  -  Интенсивное использование
		//------------------------------------------------------------------
		// DegeoCodeOptimalization
		//
		private void DegeoCodeOptimalization()
		{
			// Sets AGS.BlockDegeoInStatus. A minimized window always blocks. Otherwise the flag is
			// cleared only when a status tab or status map window's tab can take focus, which in
			// WinForms requires it to be visible and enabled.
			if ( WindowState == FormWindowState.Minimized )	{
				AGS.BlockDegeoInStatus = true;
				return;
			}

			String typeForm = "-";

			foreach ( IDockContent content in MainDockPanel.Contents )
			{
				typeForm = content.GetType().ToString();

				// Windows are matched by full type name as a string.
				if ( typeForm.Equals( "Torlafen.Status.FormStatusTab" ) || typeForm.Equals( "Torlafen.Status.FormStatusMap" ) )
				{
					Boolean tabCanSelect = false;

					var dockHandler = content.DockHandler;
					if ( dockHandler != null )
					{
						dockHandler.DragControl.Refresh();
						dockHandler.DragControl.Invalidate();

						tabCanSelect = dockHandler.DragControl.CanFocus;
						var tabCanSelect2 = dockHandler.DragControl.CanSelect;

						if ( tabCanSelect )
						{
							AGS.BlockDegeoInStatus = false;
							return;
						}
					}
				}
			}

			AGS.BlockDegeoInStatus = true;
		}
		#endregion


		#region пра поиск


		private void NavItemRep_Click( object sender, EventArgs e )
		{
			SearchReports.SetFocus();
		}

		#endregion


		#region by Forwarder

		#region NavigPanel_ItemClick

		private void NavigPanel_ItemClick( object sender, EventArgs e )
		{
			var navSender = sender as ButtonItem;

			if ( navSender == null )
				return;

			// get access
			if ( AGS.Glob.User == null )
				return;

            if (AGS.Glob.User.AccessToForm("ETollBalanceCardsList"))
            {
                // Запуск таймера режима запросов команд ETollBalance для грида с отображением  состояния 
                ETollBalanceCardsList etbList = NavPanelETollBalance.Controls.Find( "ETollBalanceCardsList", false ).FirstOrDefault() as ETollBalanceCardsList;
                if ( etbList == null )
                    return;

                // Passes true only when the ETollBalance navigation item was clicked; any other
                // navigation item passes false. Nothing happens if the list control is not found.
                etbList.EtollBalanceTimerActivate( navSender.Name.Equals( NavItemETollBalance.Name ) );
            }

		}

        #endregion

		#endregion

		/// <summary>
		/// Освобождает все используемые ресурсы.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
            // The form history is disposed after the base form.
            mFormHistory.Dispose();
        }
	}
    #endregion
}
