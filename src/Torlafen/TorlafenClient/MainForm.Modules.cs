/*
 * Builds the main window's module-driven menus and navigation panels, and opens module forms from
 * them. LoadModules fills the shared AGS.Glob.ModuleList from the license's module string, and
 * InitModules and InitStatusLine then act on whatever that list holds. InsertFromList turns each
 * permitted FormInfo into menu and panel buttons that carry the FormInfo in their Tag. A click on
 * a button routes through RunFromFormInfo, which asks the owning module's FormFactory for the form
 * and then docks it, shows it modally or shows it as an owned child. Forms opened this way are
 * wired to fcomm_OnFormMessage, so they can open or message other module forms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.CardFiles;
using static Torlafen.CardFiles.MInf;
using static Torlafen.Devices.MInf;
using static Torlafen.Organizer.MInf;
using static Torlafen.Maps.MInf;
using Torlafen.Plugins;
using static Torlafen.Reports.MInf;
using static Torlafen.GpsReports.MInf;
using static Torlafen.Analisys.MInf;
using static Torlafen.TrackAreas.MInf;
using static Torlafen.Service.MInf;
using static Torlafen.Status.MInf;
using static Torlafen.Alarms.MInf;
using static Torlafen.ConfigTools.MInf;
using Torlafen.Kernel;
using static Torlafen.RoutePlanning.MInf;
using Torlafen.LangTools;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using static Torlafen.Tacho.MInf;
using static Torlafen.UserReports.MInf;
using WeifenLuo.WinFormsUI.Docking;

namespace Torlafen.TorlafenClient
{
	public partial class MainForm : Form, ILocalizable, IContentNotify {

		/// <summary>
		/// Prints one tab-separated line per form of every loaded module (id, unique name, title,
		/// description, menu item name); modules whose Forms is null are skipped.
		/// </summary>
		private void WriteAllFormsInfoToConsole2()
		{
			foreach (var module in AGS.Glob.ModuleList.Values)
			{
				if (module.Forms == null)
				{
					continue;
				}
				foreach (var info in module.Forms)
				{
					Console.WriteLine($"{info.IdForm}\t{info.UniqName}\t{info.Title}\t{info.Description}\t{info.MenuItemName}");
				}
			}
		}

		/// <summary>Paneļu grupu un menu parādīšana</summary>
		private void HideEmptyMenusAndPanels () {
			// Card files counts as empty unless it has more than two sub-items, and status unless
			// it has more than one; the other menus only need one. Each panel and navigation item
			// follows its menu's visibility.
			BMnuCardfiles.Visible = (BMnuCardfiles.SubItems.Count > 2); 
			PanelCardfiles.Visible = BMnuCardfiles.Visible;
			NavItemCard.Visible = BMnuCardfiles.Visible;

			BMnuService.Visible = (BMnuService.SubItems.Count > 0); 
			PanelService.Visible = BMnuService.Visible;
			NavItemService.Visible = BMnuService.Visible;

			BMnuAnalysis.Visible = (BMnuAnalysis.SubItems.Count > 0); 
			PanelAnalysis.Visible = BMnuAnalysis.Visible;
			NavItemAn.Visible = BMnuAnalysis.Visible;

			BMnuStatus.Visible = (BMnuStatus.SubItems.Count > 1); 
			PanelStatus.Visible = BMnuStatus.Visible;
			NavItemStatus.Visible = BMnuStatus.Visible;
			// This navigation item depends only on the user's access to that form name, not on how
			// many status items were added.
			NavItemETollBalance.Visible = AGS.Glob.User.AccessToForm("ETollBalanceCardsList");

			BMnuTools.Visible = (BMnuTools.SubItems.Count > 0); 

			// Visibility comes from the full reports menu, so the reports group stays visible even
			// when the user's own report list adds nothing to BMnuReports.
			BMnuReports.Visible = (BMnuReportsAll.SubItems.Count > 0);
			PanelReports.Visible = BMnuReports.Visible;
			NavItemRep.Visible = BMnuReports.Visible;

			BMnuMaps.Visible = (BMnuMaps.SubItems.Count > 0);
			PanelMaps.Visible = BMnuMaps.Visible;
			NavItemMap.Visible = BMnuMaps.Visible;

			BMnuTacho.Visible = (BMnuTacho.SubItems.Count > 0); 
			PanelTacho.Visible = BMnuTacho.Visible;
			NavItemTacho.Visible = BMnuTacho.Visible;

			BMnuRoadCards.Visible = (BMnuRoadCards.SubItems.Count > 0); 
			PanelRoadCards.Visible = BMnuRoadCards.Visible;
			NavItemRoadCards.Visible = BMnuRoadCards.Visible;

			// Pārzīmē
			NavigPanel.RecalcLayout ();

			// Set after the layout pass because this is a menu item only, with no panel in the
			// navigation bar.
			BMnuVehEquip.Visible = AGS.Glob.ModuleList.ContainsKey(ERegisteredModules.modVehicleEquipment);
		}

		public static void LoadModules () {
			ClearModules ();

			// The license module list is lowercased, and so is each ModuleGroup below, so matching
			// ignores case. Matching is a substring search: with "reports;tacho", a group "Tacho"
			// becomes "tacho", IndexOf finds it, and that module is added.
			string modules = AGS.LicenseKey.GetString ("/Data/Modules").ToLower ();
			// A license login equal to this value, in any case, always gets the tacho group,
			// appended only when "tacho" is not already in the string.
			if (AGS.LicenseKey.GetString ("/Data/Login").ToLower ().Equals ("serwisadmin")) {
				if (modules.IndexOf ("tacho") < 0) modules += ";tacho";
			}

			// Defaults to true when the setting is absent; when false, every module inside the
			// enableMaps block is skipped whatever the license lists.
			bool enableMaps = AGS.Config.GetValue ("/Main/LoadMaps", true);

			if (modules.IndexOf (Torlafen.CardFiles.MInf.ModInfo.ModuleGroup.ToLower ()) >= 0)
				AGS.Glob.ModuleList.Add (ERegisteredModules.modCardFiles, Torlafen.CardFiles.MInf.ModInfo);

			if (modules.IndexOf (Torlafen.ConfigTools.MInf.ModInfo.ModuleGroup.ToLower ()) >= 0)
				AGS.Glob.ModuleList.Add (ERegisteredModules.modConfigTool, Torlafen.ConfigTools.MInf.ModInfo);

			if (modules.IndexOf (Torlafen.UserReports.MInf.ModInfo2.ModuleGroup.ToLower ()) >= 0)
				AGS.Glob.ModuleList.Add (ERegisteredModules.modUserReports2, Torlafen.UserReports.MInf.ModInfo2);

			if (modules.IndexOf (Reports.MInf.ModInfo.ModuleGroup.ToLower ()) >= 0)
				AGS.Glob.ModuleList.Add (ERegisteredModules.modReports, Torlafen.Reports.MInf.ModInfo);

			if (modules.IndexOf (Devices.MInf.ModInfo.ModuleGroup.ToLower ()) >= 0)
				AGS.Glob.ModuleList.Add (ERegisteredModules.modDevicesMgr, Torlafen.Devices.MInf.ModInfo);

			if (modules.IndexOf (Torlafen.GpsReports.MInf.ModInfo.ModuleGroup.ToLower ()) >= 0)
				AGS.Glob.ModuleList.Add (ERegisteredModules.modGPSReports, Torlafen.GpsReports.MInf.ModInfo);

			if (modules.IndexOf (UserReports.MInf.ModInfo.ModuleGroup.ToLower ()) >= 0)
				AGS.Glob.ModuleList.Add (ERegisteredModules.modUserReports, Torlafen.UserReports.MInf.ModInfo);

			if (modules.IndexOf (Analisys.MInf.ModInfo.ModuleGroup.ToLower ()) >= 0)
				AGS.Glob.ModuleList.Add (ERegisteredModules.modAnalisys, Torlafen.Analisys.MInf.ModInfo);

			if (modules.IndexOf (Torlafen.Analisys.MInf.DDynModInfo.ModuleGroup.ToLower ()) >= 0)
				AGS.Glob.ModuleList.Add (ERegisteredModules.modTimeseries, Torlafen.Analisys.MInf.DDynModInfo);

			if (modules.IndexOf (StatsModInfo.ModuleGroup.ToLower ()) >= 0)
				AGS.Glob.ModuleList.Add (ERegisteredModules.modStats, Torlafen.Reports.MInf.StatsModInfo);

			if (enableMaps) {
				if (modules.IndexOf (Maps.MInf.ModInfo.ModuleGroup.ToLower ()) >= 0) {
					AGS.Glob.ModuleList.Add (ERegisteredModules.modMaps, Torlafen.Maps.MInf.ModInfo);
					// IsMapsModuleLoaded becomes true only when the maps group itself matches;
					// track areas and route planning can still load without it.
					AGS.IsMapsModuleLoaded = true;
				}
				if (modules.IndexOf (TrackAreas.MInf.ModInfo.ModuleGroup.ToLower ()) >= 0)
					AGS.Glob.ModuleList.Add (ERegisteredModules.modTrackAreas, Torlafen.TrackAreas.MInf.ModInfo);

				if (modules.IndexOf (Torlafen.RoutePlanning.MInf.ModInfo.ModuleGroup.ToLower()) >= 0)
					AGS.Glob.ModuleList.Add ( ERegisteredModules.modRoutePlanning, Torlafen.RoutePlanning.MInf.ModInfo );

				if (modules.IndexOf (Torlafen.RoutePlanning.MInf.PetroInfo.ModuleGroup.ToLower ()) >= 0)
					AGS.Glob.ModuleList.Add (ERegisteredModules.modPetrolzTriAppl, Torlafen.RoutePlanning.MInf.PetroInfo);

				if (modules.IndexOf (Torlafen.RoutePlanning.MInf.LorranexInfo.ModuleGroup.ToLower ()) >= 0)
					AGS.Glob.ModuleList.Add (ERegisteredModules.modLorranexZTriAppl, Torlafen.RoutePlanning.MInf.LorranexInfo);
			}
			else {
				// With maps switched off in configuration, the flag is always cleared; with maps
				// on but unlicensed, it is left as it was.
				AGS.IsMapsModuleLoaded = false;
			}

			if (modules.IndexOf (Torlafen.Organizer.MInf.ModInfo.ModuleGroup.ToLower()) >= 0)
				AGS.Glob.ModuleList.Add ( ERegisteredModules.modOrganizer, Torlafen.Organizer.MInf.ModInfo );

			if (modules.IndexOf (Torlafen.Status.MInf.ModInfo.ModuleGroup.ToLower()) >= 0)
				AGS.Glob.ModuleList.Add (ERegisteredModules.modStatus, Torlafen.Status.MInf.ModInfo);

			if (modules.IndexOf (Service.MInf.ModInfo.ModuleGroup.ToLower()) >= 0)
				AGS.Glob.ModuleList.Add (ERegisteredModules.modService, Torlafen.Service.MInf.ModInfo);

			if (modules.IndexOf (Torlafen.FleetMgr.MInf.ModInfo.ModuleGroup.ToLower ()) >= 0)
				AGS.Glob.ModuleList.Add (ERegisteredModules.modVehicleEquipment, Torlafen.FleetMgr.MInf.ModInfo);

			if (modules.IndexOf (Alarms.MInf.ModInfo.ModuleGroup.ToLower ()) >= 0)
				AGS.Glob.ModuleList.Add (ERegisteredModules.modAlarms, Torlafen.Alarms.MInf.ModInfo);

			if (modules.IndexOf (Torlafen.Service.MInf.AdminModInfo.ModuleGroup.ToLower ()) >= 0)
				AGS.Glob.ModuleList.Add (ERegisteredModules.modServiceAdmin, Torlafen.Service.MInf.AdminModInfo);

			if (modules.IndexOf (Torlafen.Tacho.MInf.ModInfo.ModuleGroup.ToLower ()) >= 0)
				AGS.Glob.ModuleList.Add (ERegisteredModules.modTacho, Torlafen.Tacho.MInf.ModInfo);

			// Base forms are added unconditionally, independent of the license string.
			AGS.Glob.ModuleList.Add(ERegisteredModules.modBaseForms, Torlafen.BaseForms.MInf.ModInfo);
		}//LoadModules ()

		/// <summary>Iestatījumi uz alāra iespējamību</summary>
		public void InitStatusLine () {
			// The status engine start setting is read only when the status module was loaded;
			// otherwise StatusEngineOn is left as it was.
			if (AGS.Glob.ModuleList.ContainsKey (ERegisteredModules.modStatus)) {
				AGS.StatusEngineOn = AGS.Config.GetValue ("/Status/StartReciveOnLoad", true);
			}
		}//InitStatusLine ()

		/// <summary>
		///  Veic papildus iestatījumu veikšanu. Dažām klasēm nepieciešams papildus inicializēt iekšējos mgirīgos, lauka vērtības to piesaistē jaunām klasēm un objektiem.
		///  Atšķiras no konstruktora to, kā tas tiek padots nākošajiem konstruktoriem.
		/// </summary>
		public static void InitModules () {
			// Reads the list filled by LoadModules, so it has to run after it; only modules that
			// also implement IMapModule get InitModule, and the maps delegate is set once after
			// all of them.
			foreach (IModulePlugin p in AGS.Glob.ModuleList.Values)
				if (p is IMapModule)
					((IMapModule)p).InitModule ();
			Maps.MapsCfgCanv.SetAMODelegate ();
		}

		private void LoginItems (bool isLogged) {
			// Login is enabled exactly when logged out; logout and password change only when
			// logged in.
			BMnuLogin.Enabled = !isLogged;
			BMnuLogout.Enabled = isLogged;
			BMnuPassChange.Enabled = isLogged;
		}

		/// <summary>
		/// Pievieno FormInfo objektu kucēm atbilstištajiem izvēles saraksta punktiem un kluņām.
		/// </summary>
		/// <param name="list">FormInfo sraksts</param>
		private void InsertFromList (List<FormInfo> list) {
			foreach (FormInfo inf in list) {
				// Forms with an empty menu item name get no button at all.
				if (inf.MenuItemName == "")
					continue;
				// Both the user's rights and the configuration's form access must allow the form;
				// either one denying it skips the form.
				bool b1 = AGS.Glob.User.HasAccessToForm(inf);
				bool b2 = AGS.Config.FormAccess.HasAccessToForm(inf.UniqName);
				if (!(b1 && b2))
					continue;

				// Form types without a case here are skipped. Configuration forms go to
				// InsertConfigForm, whose body adds no menu or panel item.
				switch (inf.FormType) {
				case EFormType.Cardfiles:
					InsertCardfilesForm (inf);
					break;
				case EFormType.Maps:
					InsertMapsForm (inf);
					break;
				case EFormType.Configuration:
					InsertConfigForm (inf);
					break;
				case EFormType.Reports:
					InsertReportForm (inf);
					break;
				case EFormType.Tools:
					InsertToolsForm (inf);
					break;
				case EFormType.Status:
					InsertStatusForm (inf);
					break;
				case EFormType.Service:
					InsertServiceForm (inf);
					break;
				case EFormType.Analisys:
					InsertAnalisysForm (inf);
					break;
				case EFormType.Tacho:
					InsertTachoForm (inf);
					break;
				case EFormType.RoadCards:
					InsertRoadCardForms(inf);
					break;
				}

			}
		}

		private void InsertReportForm (FormInfo inf) {
			// Report forms are registered with AGS.Reports before any menu item, and the full
			// reports menu always gets the entry.
			if (inf.FormType != EFormType.Reports) throw new ArgumentException ("Not a report form");
			AGS.Reports.InsertRepInfo (inf); // Ievieto atbilstošo objektu Kernfl kartotēkā
			InsertMenuItem (BMnuReportsAll, inf, MnuItem_Click); // Ievieto menu punktus
			//Ievietojam izvēlēto punktu, ja pan atrodas navigācijas joslā
			if (AGS.Reports.MyReports.Contains (inf.UniqName))
				InsertMenuItem (BMnuReports, inf, MnuItem_Click);

			// Ievieto nav. punktus
			if (AGS.Reports.ShowAll) {
				// With ShowAll every report gets a panel button; otherwise only reports in
				// MyReports do, the same set that also went into BMnuReports above.
				InsertPanelItem (PanelReports, inf, ItemPanel_Click, "");
				PanelReports.Refresh ();
			} else {
				if (AGS.Reports.MyReports.Contains (inf.UniqName)) {
					InsertPanelItem (PanelReports, inf, ItemPanel_Click, "");
					PanelReports.Refresh ();
				}
			}//if showall
		}//InsertReportForm ()

		private void InsertAnalisysForm (FormInfo inf) {
			// Analysis forms are also registered through the reports object, but without the type
			// check that InsertReportForm applies.
			AGS.Reports.InsertRepInfo (inf);
			InsertMenuItem (BMnuAnalysis, inf, MnuItem_Click); // Ievieto menu punktus
			InsertPanelItem (PanelAnalysis, inf, ItemPanel_Click, ""); // Ievieto nav. punktus
			PanelAnalysis.Refresh ();
		}//InsertAnalisysForm ()

		private void InsertTachoForm (FormInfo inf) {
			InsertMenuItem (BMnuTacho, inf, MnuItem_Click); // Ievieto menu punktus
			InsertPanelItem (PanelTacho, inf, ItemPanel_Click, ""); // Ievieto nav. punktus
			PanelTacho.Refresh ();
		}//InsertTachoForm ()

		private void InsertRoadCardForms(FormInfo inf)
		{
			InsertMenuItem (BMnuRoadCards, inf, MnuItem_Click);
			InsertPanelItem (PanelRoadCards, inf, ItemPanel_Click, ""); 
			PanelRoadCards.Refresh ();	
		}//InsertRoadCardForms ()


		private void InsertToolsForm (FormInfo inf) {
			// Tools forms get a menu item only; no navigation panel exists for them.
			InsertMenuItem (BMnuTools, inf, MnuItem_Click);
		}

		private void InsertCardfilesForm (FormInfo inf) {
			InsertMenuItem (BMnuCardfiles, inf, MnuItem_Click);
			InsertPanelItem (PanelCardfiles, inf, ItemPanel_Click, "");
			PanelCardfiles.Refresh ();
		}

		private void InsertMapsForm (FormInfo inf) {
			InsertMenuItem (BMnuMaps, inf, MnuItem_Click);
			InsertPanelItem (PanelMaps, inf, ItemPanel_Click, "");
			PanelMaps.Refresh ();
		}

		private void InsertStatusForm (FormInfo inf) {
			InsertMenuItem (BMnuStatus, inf, MnuItem_Click);
			InsertPanelItem (PanelStatus, inf, ItemPanel_Click, "");
			PanelStatus.Refresh ();
		}

		private void InsertServiceForm (FormInfo inf) {
			InsertMenuItem (BMnuService, inf, MnuItem_Click);
			InsertPanelItem (PanelService, inf, ItemPanel_Click, "");
			PanelService.Refresh ();
		}

		private void InsertConfigForm (FormInfo inf) {
		}

		private void ItemPanel_Click (object sender, EventArgs e) {
			// Clicks from anything other than a ButtonItem are ignored, while a ButtonItem without
			// a FormInfo tag throws.
			if (!(sender is ButtonItem))
				return;
			ButtonItem a = (ButtonItem)sender;
			if (!(a.Tag is FormInfo))
				throw new InvalidCastException ("Node.Tag is not a FormInfo object");
			FormInfo inf = (FormInfo)a.Tag;

			// The form's IdModule is cast to the module enum to find the module that owns the form
			// in ModuleList.
			RunFromFormInfo (inf, AGS.Glob.ModuleList[(ERegisteredModules)inf.IdModule]);
		}

		//==============================================================================

		private void MnuItem_Click (object sender, EventArgs e) {
			// Same routing as ItemPanel_Click, for the menu buttons.
			if (!(sender is ButtonItem))
				return;
			ButtonItem a = (ButtonItem)sender;
			if (!(a.Tag is FormInfo))
				throw new InvalidCastException ("Node.Tag is not a FormInfo object");
			FormInfo inf = (FormInfo)a.Tag;

			RunFromFormInfo (inf, AGS.Glob.ModuleList[(ERegisteredModules)inf.IdModule]);
		}

		/// <summary>
		/// Izsauc un palaiž formas priekš kuras tiek izmantota plugins intefeisa FormModuleFactory implementācijas
		/// FormFactory funkcija. Modulim ir jāimplementē funkciju palaišana. Pēc palasitā moduļa rezultāta tiek
		/// pārbaudīts darbināto funkciju tips. No slēgta loga informācija tiek nolasīta tad kolkad ir iniciēts loga
		/// aizvēršanas notikums. Modāla loga gadījumā pēc funkcijas palaišanas/izpildes tiek izmantota funkcija
		/// ShowDialog. Logu parādīšanu veic modāla gadījumā modulis, slēgta gadījumā MDI parents forma, kura
		/// ir instancēta lietotāja saskarnes izveidošanai.
		/// </summary>
		private Form RunFromFormInfo (FormInfo info, IModulePlugin module) {
			// Menu and panel clicks always pass true, so the form is shown and focused.
			return RunFromFormInfo (info, module, true);
		}

		private Form RunFromFormInfo (FormInfo info, IModulePlugin module, bool activatePanel) {
			bool hasGrant = info.ClientHasPermission;
			if (!hasGrant) {
				// Without permission the requested form is replaced by a base-forms no-permission
				// form (one name for this unique name, the generic one otherwise) that carries the
				// requested title, and the base-forms module builds it.
				string shortedName = info.UniqName == "ESGCO2" ? "FormNoPermissionForCo2Report" : "FormNoPermission";
				FormInfo noPermissionFormInfo = AGS.GetFormByName (shortedName);
				noPermissionFormInfo.Title = info.Title;
				info = noPermissionFormInfo;
				module = BaseForms.MInf.ModInfo;
			}
			bool fFormIsSubForm = false;
			// The factory sets the out flag. When set, the form's handlers are wired, its title
			// set and it is initialized and shown; when not, it is only shown again or activated.
			Form frm = (Form)module.FormFactory (info, out fFormIsSubForm);
			if (!fFormIsSubForm && !hasGrant) {
				frm.Text = info.Title;
			}
			if (fFormIsSubForm) {
				frm.Text = info.Title;
				switch (info.DialogType) {
				// Docked forms are wired and granted the user level before Show, and InitContent
				// runs after the form is placed in MainDockPanel.
				case EDialogType.Docked:
					if (frm is IContentNotify) {
						((IContentNotify)frm).OnContentNotify += cnf_OnContentNotify;
						((IContentNotify)frm).OnContentNotify += mAnimateIconHelper.OnContentNotify;
					}

					if (frm is IFormCommunication) {
						((IFormCommunication)frm).OnFormMessage += fcomm_OnFormMessage;
					}

					if (frm is IGrantImplementation) {
						((IGrantImplementation)frm).SetGrants (AGS.Glob.User.UserLevel);
					}
					DockContent content = frm as DockContent;

					// With activatePanel false the docked form is created and initialized but not
					// shown in the dock panel.
					if (activatePanel) {
						content.Show (MainDockPanel);//Ŗaitē rodam
					}

					if (frm is IFormInitialize) {
						((IFormInitialize)frm).InitContent ();//Iekšējās vērtības un sastāvs
					}

					content.Update ();//Atjaunojas loga saturs
					break;

				case EDialogType.Modal:
					if (frm is IContentNotify) {
						((IContentNotify)frm).OnContentNotify += cnf_OnContentNotify;
						((IContentNotify)frm).OnContentNotify += mAnimateIconHelper.OnContentNotify;
					}

					if (frm is IFormCommunication) {
						((IFormCommunication)frm).OnFormMessage += fcomm_OnFormMessage;
					}

					// InitContent must come before ShowDialog, because ShowDialog blocks until the
					// dialog is closed.
					if (frm is IFormInitialize) {
						((IFormInitialize)frm).InitContent ();
					}

					// A modal form that is not activated is built and initialized but never
					// displayed.
					if (activatePanel) {
						frm.ShowDialog (this);
					}

					break;

				// Child forms ignore activatePanel and are always shown, owned by this window.
				case EDialogType.Child:
					if (frm is IContentNotify) {
						((IContentNotify)frm).OnContentNotify += cnf_OnContentNotify;
						((IContentNotify)frm).OnContentNotify += mAnimateIconHelper.OnContentNotify;
					}

					if (frm is IFormCommunication) {
						((IFormCommunication)frm).OnFormMessage += fcomm_OnFormMessage;
					}

					if (frm is IFormInitialize) {
						((IFormInitialize)frm).InitContent ();
					}

					frm.Update ();
					frm.Show (this);
					break;
				}
			} else {
				// For a form the factory did not flag, no handlers are attached again; docked
				// forms are re-shown and asked to activate their panel, child forms are activated,
				// and modal forms get nothing.
				switch (info.DialogType) {
				case EDialogType.Docked:
					if (frm != null) {
						DockContent content = frm as DockContent;
						if (activatePanel) {
							content.Show (MainDockPanel);
						}
						if (frm is IActivatePanel) {
							((IActivatePanel)frm).ActivatePanel ();
						}
					}
					break;

				case EDialogType.Child:
					frm.Activate ();
					break;
				}
			}
			return frm;
		}

		/// <summary>
		/// Formu komunikācijai. Norādāmi target formu mantojamie unikālie identifikatori UniqueMapID.
		/// argumentos norāda lietotāja vēlmi. 
		/// </summary>
private void fcomm_OnFormMessage ( Form sender, FormMessageArgs args )
{
  // Target id 0 means a message for the main window itself rather than for any module form.
  if (args.FormTarget == 0) //All Global kind of notifications
  {
    switch ( args.MessageType )
    {
      case EFormMessageType.Command: //Commands here
        // Only the ClearIconFlag command is handled; other command values are ignored.
        if (args.Command == (int)EAlarmGlobalCommands.ClearIconFlag)
        {
			mAnimateIconHelper.ClearIconForAll();
        }
        break;

      case EFormMessageType.ConfigurationChanged: //Comegs config changes 
        RefreshConfiguration ();
        break;
    }

    return;
  }

  // The target form id is mapped to its module; a module that is not loaded makes the message a
  // no-op.
  ERegisteredModules module = (ERegisteredModules)args.GetIdModule( args.FormTarget );
  IModulePlugin m = AGS.Glob.ModuleList.ContainsKey(module) ? AGS.Glob.ModuleList[module] : null;

  if ( m == null )
    return;

  foreach ( FormInfo fi in m.Forms )
  {
    if ( fi.IdForm == args.FormTarget )
    {
      // With OnlyExistingForms set, a target whose form is not created yet is left closed instead
      // of being opened.
      if (!args.OnlyExistingForms || m.FormIsCreated(fi))
      {
        // The message args are stored in Params before the factory runs, so a newly created or
        // reused form can read them; ActivateTarget decides whether it is shown and focused.
        fi.Params = args;
        object forms = RunFromFormInfo(fi, m, args.ActivateTarget);
        
        // The message is forwarded after the form exists, so a newly opened form receives it too.
        if (forms is IFormCommunication)
        {
          ((IFormCommunication)forms).FormMessageInt(sender, args);
        }
      }
    }
  }
}

		private void RunFromSpecial () {
			FormInfo fi = AGS.GetFormByName ("RDZPD_PO");
			ERegisteredModules module = (ERegisteredModules)fi.IdModule;
			IModulePlugin m = AGS.Glob.ModuleList[module];
			bool hasCreated = true;
			// The first form is obtained through its module factory without being shown here; its
			// DockPanel is used below as the host for the second form.
			DockContent content = (Form)m.FormFactory (fi, out hasCreated) as DockContent;
			DockContent panoram = ArmFromDIW ("RSLOT_PO");
			// ArmFromDIW returns null when the second form already exists, was not newly created
			// or is not docked; then nothing more is done.
			if (panoram == null) {
				return;
			}

			// The second form is docked at the bottom of the dock panel that hosts the first form,
			// and is initialized after being shown.
			panoram.Show (content.DockPanel, DockState.DockBottom);
			if (panoram is IFormInitialize) {
				((IFormInitialize)panoram).InitContent ();
			}
			panoram.Update ();
		}

		/// <summary>
		/// Ielādē un uzstāda ARM
		/// </summary>
		/// <param name="symbol">ARM saīsinājuma simbols</param>
		private DockContent ArmFromDIW (string symbol) {
			// The symbol is trimmed before the lookup, and Params gets a fresh empty object before
			// the factory call.
			FormInfo fi = AGS.GetFormByName (symbol.Trim ());
			fi.Params = new object ();
			ERegisteredModules module = (ERegisteredModules)fi.IdModule;
			IModulePlugin m = AGS.Glob.ModuleList[module];

			// An already created form is not opened again; the caller receives null.
			if ( m.FormIsCreated(fi))
				return null;

			bool hasCreated;
			Form frm = (Form)m.FormFactory (fi, out hasCreated);
			

			if (!hasCreated)
				return null;

			// The form is wired and granted here but not shown; RunFromSpecial shows it and calls
			// InitContent.
			frm.Text = fi.Title;
			switch (fi.DialogType) {
			case EDialogType.Docked:
				if (frm is IContentNotify) {
					((IContentNotify)frm).OnContentNotify += cnf_OnContentNotify;
					((IContentNotify)frm).OnContentNotify += mAnimateIconHelper.OnContentNotify;
				}

				if (frm is IFormCommunication) {
					((IFormCommunication)frm).OnFormMessage += fcomm_OnFormMessage;
				}

				if (frm is IGrantImplementation) {
					((IGrantImplementation)frm).SetGrants (AGS.Glob.User.UserLevel);
				}

				return frm as DockContent;
			// Non-docked dialog types return null even though the factory has created the form.
			default:
				return null;
			}
		}
	}
}
