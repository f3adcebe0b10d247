/*
 * Registers a plugin module with Id 8000 that offers a fixed set of report windows, and through
 * FormFactory it hands out at most one live window per report name. The constructor builds the
 * list of FormInfo descriptors that the host reads through Forms, and it creates an empty map of
 * open windows keyed by each descriptor's UniqName. FormFactory returns a window from that map
 * while it is neither disposing nor disposed. Otherwise it picks a form class by exact UniqName
 * match, marks the descriptor open, records the window and subscribes to its FormClosed event.
 * When that window closes, the handler clears the open flag and drops the map entry, so the next
 * FormFactory call for the same name builds a fresh window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.ResData.Properties;
using WebApiLibrary.Permissions;
using Torlafen.LangTools;

namespace Torlafen.UserReports
{
	/// <summary>
	/// Host-facing module object. Its state is the descriptor list, built once in the constructor,
	/// and the open-window map, which FormFactory, RemoveForm and the FormClosed handler change as
	/// windows open and close.
	/// </summary>
	public class ModuleInfo : IModulePlugin
	{
		/// <summary>
		/// Descriptors for every report this module offers, in the order they are added below.
		/// Forms returns this same list object, so a caller that edits it changes the module's own
		/// list.
		/// </summary>
		private List<FormInfo> mFormList;
		/// <summary>
		/// Open windows keyed by FormInfo.UniqName, so each key maps to one window. An entry can
		/// stay behind for a control that is already disposed, which is why both lookups also test
		/// Disposing and IsDisposed before trusting it.
		/// </summary>
		private Dictionary<string, ContainerControl> mActiveForms;
		private List<IConfigCanvas> mConfigCanvas;

		/// <summary>
		/// Fills the descriptor list and creates the empty window map. No window is created here;
		/// windows are built only on demand in FormFactory.
		/// </summary>
		public ModuleInfo()
		{
			// Each entry below passes the module Id 8000 (the same value IdObject returns), a form
			// Id, the UniqName that FormFactory switches on, the Report form and grant types,
			// three localized strings, a Single dialog type, an icon and a permission mask.
			mFormList = new List<FormInfo>();
			// In every entry the permission argument combines Vehicle, MarkDrawing and SpeedRegime
			// with bitwise OR, so all reports here carry the same three-flag mask. The title,
			// description and menu texts come from localizer keys built as "UserReports." +
			// UniqName + a suffix, for example "UserReports.RSDP_PO_Title".
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8001, //Id формы
				"RSDP_PO", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.RSDP_PO_Title"],
				LC.Localizer["UserReports.RSDP_PO_Desc"],
				LC.Localizer["UserReports.RSDP_PO_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			// The third string in each entry is looked up with the _Menu key. The inline comments
			// label only the title and description strings.
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8002, //Id формы
				"RDPP_ARS", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.RDPP_ARS_Title"], //имя формы в выпадющем меню модуля
				LC.Localizer["UserReports.RDPP_ARS_Desc"], //описание формы
				LC.Localizer["UserReports.RDPP_ARS_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8003, //Id формы
				"SYLETEC_R1", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.SYLETEC_R1_Title"], //имя формы в выпадющем меню модуля
				LC.Localizer["UserReports.SYLETEC_R1_Desc"], //описание формы
				LC.Localizer["UserReports.SYLETEC_R1_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8004, //Id формы
				"SYLETEC_R2", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.SYLETEC_R2_Title"], //имя формы в выпадющем меню модуля
				LC.Localizer["UserReports.SYLETEC_R2_Desc"], //описание формы
				LC.Localizer["UserReports.SYLETEC_R2_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8005, //Id формы
				"SYLETEC_R3", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.SYLETEC_R3_Title"], //имя формы в выпадющем меню модуля
				LC.Localizer["UserReports.SYLETEC_R3_Desc"], //описание формы
				LC.Localizer["UserReports.SYLETEC_R3_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8006, //Id формы
				"RDSLPM_PO", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.RDSLPM_PO_Title"],
				LC.Localizer["UserReports.RDSLPM_PO_Desc"],
				LC.Localizer["UserReports.RDSLPM_PO_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8007, //Id формы
				"RLOKZD_PO", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.RLOKZD_PO_Title"],
				LC.Localizer["UserReports.RLOKZD_PO_Desc"],
				LC.Localizer["UserReports.RLOKZD_PO_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8008, //Id формы
				"RLOKZDM_PO", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.RLOKZDM_PO_Title"],
				LC.Localizer["UserReports.RLOKZDM_PO_Desc"],
				LC.Localizer["UserReports.RLOKZDM_PO_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8009, //Id формы
				"RDZPD_POD", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.RDZPD_POD_Title"],
				LC.Localizer["UserReports.RDZPD_POD_Desc"],
				LC.Localizer["UserReports.RDZPD_POD_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8010, //Id формы
				"RZZPMT_PO", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.RZZPMT_PO_Title"],
				LC.Localizer["UserReports.RZZPMT_PO_Desc"],
				LC.Localizer["UserReports.RZZPMT_PO_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8011, //Id формы
				"PPWOK_PO", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.PPWOK_PO_Title"],
				LC.Localizer["UserReports.PPWOK_PO_Desc"],
				LC.Localizer["UserReports.PPWOK_PO_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			// Form Ids are not added in numeric order. 8013 follows 8011 here, 8027 is added
			// before 8012, and 8028 comes before 8022, so list order and Id order differ for
			// anyone iterating Forms.
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8013, //Id формы
				"RD_ARS", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.RD_ARS_Title"], //имя формы в выпадющем меню модуля
				LC.Localizer["UserReports.RD_ARS_Desc"], //описание формы
				LC.Localizer["UserReports.RD_ARS_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8014, //Id формы
				"RDTP_PO", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.RDTP_PO_Title"], //имя формы в выпадющем меню модуля
				LC.Localizer["UserReports.RDTP_PO_Desc"], //описание формы
				LC.Localizer["UserReports.RDTP_PO_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8015, //Id формы
				"RD_PO", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.RD_PO_Title"], //имя формы в выпадющем меню модуля
				LC.Localizer["UserReports.RD_PO_Desc"], //описание формы
				LC.Localizer["UserReports.RD_PO_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			// DEALLIMIT takes form Id 8027 even though it sits between 8015 and 8012 in the list.
			// A new report must use an Id that no entry already uses, not just the next one in
			// sequence.
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8027, //Id формы
				"DEALLIMIT", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.DEALLIMIT_Title"], //имя формы в выпадющем меню модуля
				LC.Localizer["UserReports.DEALLIMIT_Desc"], //описание формы
				LC.Localizer["UserReports.DEALLIMIT_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8012, //Id формы
				"EVNEREX3", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.EVNEREX3_Title"],
				LC.Localizer["UserReports.EVNEREX3_Desc"],
				LC.Localizer["UserReports.EVNEREX3_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8016, //Id формы
				"PRDM1", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.PRDM1_Title"],
				LC.Localizer["UserReports.PRDM1_Desc"],
				LC.Localizer["UserReports.PRDM1_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8017, //Id формы
				"LORDALIN", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.LORDALIN_Title"],
				LC.Localizer["UserReports.LORDALIN_Desc"],
				LC.Localizer["UserReports.LORDALIN_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8028, //Id формы
				"RZPP_ME", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.RZPP_ME_Title"], //имя формы в выпадющем меню модуля
				LC.Localizer["UserReports.RZPP_ME_Desc"], //описание формы
				LC.Localizer["UserReports.RZPP_ME_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8022, //Id формы
				"ZT_PO", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.ZT_PO_Title"],
				LC.Localizer["UserReports.ZT_PO_Desc"],
				LC.Localizer["UserReports.ZT_PO_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8023, //Id формы
				"ECO_CUP", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.ECO_CUP_Title"],
				LC.Localizer["UserReports.ECO_CUP_Desc"],
				LC.Localizer["UserReports.ECO_CUP_Menu"],
				EDialogType.Single,
				Resources.Report16,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			// From this entry on, the icons differ from the shared Resources.Report16 image. ZPDUD
			// and RZPUR share one icon, and so do the JPJS pair of reports, each of which has its
			// own image.
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8018, //Id формы
				"COUNTRY", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.COUNTRY_Title"],
				LC.Localizer["UserReports.COUNTRY_Desc"],
				LC.Localizer["UserReports.COUNTRY_Menu"],
				EDialogType.Single,
				Resources.ReportCountry,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8019, //Id формы
				"JPJS_WO", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.JPJS_WO_Title"],
				LC.Localizer["UserReports.JPJS_WO_Desc"],
				LC.Localizer["UserReports.JPJS_WO_Menu"],
				EDialogType.Single,
				Resources.JpJsWo,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000, //модуль
				(ushort)8020, //Id формы
				"JPJS_W", // уникальное имя формы
				EFormType.Report, //тип формы - окно отчета, диалоговое окно и т.д.
				EGrantObjType.Report,
				LC.Localizer["UserReports.JPJS_W_Title"],
				LC.Localizer["UserReports.JPJS_W_Desc"],
				LC.Localizer["UserReports.JPJS_W_Menu"],
				EDialogType.Single,
				Resources.JpJsW, 
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			// The last five entries leave out the inline comments, but they pass their arguments
			// in the same order and with the same meaning as the entries above.
			mFormList.Add(new FormInfo(
				(ushort)8000,
				(ushort)8021,
				"TANK_GS",
				EFormType.Report, 
				EGrantObjType.Report,
				LC.Localizer["UserReports.TANK_GS_Title"],
				LC.Localizer["UserReports.TANK_GS_Desc"],
				LC.Localizer["UserReports.TANK_GS_Menu"],
				EDialogType.Single,
				Resources.ReportFuel16_red,	 
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000,
				(ushort)8024,
				"RPA",
				EFormType.Report, 
				EGrantObjType.Report,
				LC.Localizer["UserReports.RPA_Title"],
				LC.Localizer["UserReports.RPA_Desc"],
				LC.Localizer["UserReports.RPA_Menu"],
				EDialogType.Single,
				Resources.RapAgregat,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000,
				(ushort)8025,
				"ZPDUD",
				EFormType.Report, 
				EGrantObjType.Report,
				LC.Localizer["UserReports.ZPDUD_Title"],
				LC.Localizer["UserReports.ZPDUD_Desc"],
				LC.Localizer["UserReports.ZPDUD_Menu"],
				EDialogType.Single,
				Resources.ReportFuel161,
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));
			mFormList.Add(new FormInfo(
				(ushort)8000,
				(ushort)8026,
				"RZPUR",
				EFormType.Report, 
				EGrantObjType.Report,
				LC.Localizer["UserReports.RZPUR_Title"],
				LC.Localizer["UserReports.RZPUR_Desc"],
				LC.Localizer["UserReports.RZPUR_Menu"],
				EDialogType.Single,				
				Resources.ReportFuel161,			
				ClientPermission.Vehicle | ClientPermission.MarkDrawing | ClientPermission.SpeedRegime
				));


			// Created after the list and empty at first, so FormIsCreated returns false for every
			// name until FormFactory has built a window.
			mActiveForms = new Dictionary<string, ContainerControl>();
		}

		#region Члены IModulePlugin
		/// <summary>
		/// Fixed module name. It is a different value from the per-form UniqName strings used as
		/// keys in mActiveForms.
		/// </summary>
		public string UniqName
		{
			get { return "UserReports"; }
		}
		/// <summary>
		/// The module itself is reported as a Module grant object, while each of its forms is
		/// registered as a Report grant object in the constructor.
		/// </summary>
		public EGrantObjType ObjectType
		{
			get { return EGrantObjType.Module; }
		}
		/// <summary>
		/// Constant version string. It is not read anywhere in this file.
		/// </summary>
		public string ModuleVersion
		{
			get { return "1.0.0"; }
		}
		/// <summary>
		/// Constant group name returned to the host as is.
		/// </summary>
		public string ModuleGroup
		{
			get { return "Dedicated"; }
		}

		/// <summary>
		/// Уникальный идентификатор модуля
		/// </summary>
		public ushort IdObject
		{
			// Must stay equal to the first argument of every FormInfo above (8000). Changing only
			// one of them would make the module Id and its forms' module Id disagree.
			get { return 8000; }
		}
		/// <summary>
		/// Описание плагин
		/// </summary>
		public string Description
		{
			// The localizer is queried on each read, so the text follows whatever LC.Localizer
			// returns at that moment.
			get { return LC.Localizer["UserReports.ModuleDesc"]; }
		}
		/// <summary>
		/// Иконка плагина
		/// </summary>
		public Icon ModuleIcon
		{
			// No module icon is supplied; callers receive null.
			get { return null; }
		}
		public List<FormInfo> Forms
		{
			// Returns the field itself, not a copy.
			get { return mFormList; }
		}
		/// <summary>
		/// Страницы конфигурации
		/// </summary>
		public List<IConfigCanvas> ConfigCanvas
		{
			// No configuration pages are offered; callers receive null rather than an empty list.
			get { return null; }
		}
		/// <summary>
		/// Проверка создана ли форма
		/// </summary>
		/// <param name="formInfo"></param>
		/// <returns></returns>
		public bool FormIsCreated(FormInfo formInfo)
		{
			// Reports true only when a window for this UniqName is in the map and still usable. An
			// entry whose control is disposing or already disposed counts as not created, the same
			// rule FormFactory applies before reusing a window.
			ContainerControl control;
			if (mActiveForms.TryGetValue(formInfo.UniqName, out control) && !control.Disposing && !control.IsDisposed)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Создание формы
		/// </summary>
		/// <param name="formInfo"></param>
		/// <param name="isNew"></param>
		/// <returns></returns>
		public ContainerControl FormFactory(FormInfo formInfo, out bool isNew)
		{
			// Set first so that the reuse path and the unknown-name path both report false.
			isNew = false;
			ContainerControl control;
			// Reuse path. For example, a second request for "RD_PO" while its window is still open
			// returns the same RdPoForm instance with isNew false, and nothing new is subscribed.
			if (mActiveForms.TryGetValue(formInfo.UniqName, out control) && !control.Disposing && !control.IsDisposed)
			{
				return control;
			}
			// Clears any stale entry left for a disposed control before a new window is stored.
			// Dictionary.Add throws on a duplicate key, so without this step recreating a form
			// whose old entry was never removed would fail. Remove on a missing key just returns
			// false.
			mActiveForms.Remove(formInfo.UniqName);
			// Every branch below follows the same steps: construct the form, attach the caller's
			// descriptor, mark it open, store it under UniqName, subscribe to FormClosed, set
			// isNew and return. A new report needs both a descriptor in the constructor and a
			// matching branch here, with the same exact, case-sensitive name.
			if (formInfo.UniqName == "RSDP_PO")
			{
				RsdpPoForm RSDP_PO = new RsdpPoForm();
				RSDP_PO.Info = formInfo;
				// The open flag is set through the form's Info right after it is assigned, and the
				// FormClosed handler clears it through the same property.
				RSDP_PO.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, RSDP_PO);
				// This subscription is what removes the map entry and clears the open flag when
				// the user closes the window. A branch that leaves it out keeps its entry until
				// the disposed check in a later lookup replaces it.
				RSDP_PO.FormClosed += new FormClosedEventHandler(FormClosed);
				// Only a freshly constructed window reports isNew true, which lets the caller tell
				// a new window apart from one returned from the map.
				isNew = true;
				return RSDP_PO;
			}
			if (formInfo.UniqName == "RDPP_ARS")
			{
				RdppArsForm rdpp = new RdppArsForm();
				rdpp.Info = formInfo;
				rdpp.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, rdpp);
				rdpp.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return rdpp;
			}
            if (formInfo.UniqName == "SYLETEC_R1")
            {
                SyletecR1Form syletecR1 = new SyletecR1Form();
                syletecR1.Info = formInfo;
                syletecR1.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, syletecR1);
                syletecR1.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return syletecR1;
            }
            if (formInfo.UniqName == "SYLETEC_R2")
            {
                SyletecR2Form syletecR2 = new SyletecR2Form();
                syletecR2.Info = formInfo;
                syletecR2.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, syletecR2);
                syletecR2.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return syletecR2;
            }
            if (formInfo.UniqName == "SYLETEC_R3")
            {
                SyletecR3Form syletecR3 = new SyletecR3Form();
                syletecR3.Info = formInfo;
                syletecR3.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, syletecR3);
                syletecR3.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return syletecR3;
            }
            if (formInfo.UniqName == "RDSLPM_PO")
			{
				RdslpmPoForm RDSLPM_PO = new RdslpmPoForm();
				RDSLPM_PO.Info = formInfo;
				RDSLPM_PO.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, RDSLPM_PO);
				RDSLPM_PO.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return RDSLPM_PO;
			}
			if (formInfo.UniqName == "RLOKZD_PO")
			{
				RlokzdPoForm RLOKZD_PO = new RlokzdPoForm();
				RLOKZD_PO.Info = formInfo;
				RLOKZD_PO.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, RLOKZD_PO);
				RLOKZD_PO.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return RLOKZD_PO;
			}
			if (formInfo.UniqName == "RLOKZDM_PO")
			{
				RlokzdmPoForm RLOKZDM_PO = new RlokzdmPoForm();
				RLOKZDM_PO.Info = formInfo;
				RLOKZDM_PO.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, RLOKZDM_PO);
				RLOKZDM_PO.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return RLOKZDM_PO;
			}
			if (formInfo.UniqName == "RDZPD_POD")
			{
				RdzpdPoDForm RDZPD_POD = new RdzpdPoDForm();
				RDZPD_POD.Info = formInfo;
				RDZPD_POD.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, RDZPD_POD);
				RDZPD_POD.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return RDZPD_POD;
			}
			if (formInfo.UniqName == "RZZPMT_PO")
			{
				RzzpmtPoForm RZZPMT_PO = new RzzpmtPoForm();
				RZZPMT_PO.Info = formInfo;
				RZZPMT_PO.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, RZZPMT_PO);
				RZZPMT_PO.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return RZZPMT_PO;
			}
			if (formInfo.UniqName == "PPWOK_PO")
			{
				PpwokPoForm PPWOK_PO = new PpwokPoForm();
				PPWOK_PO.Info = formInfo;
				PPWOK_PO.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, PPWOK_PO);
				PPWOK_PO.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return PPWOK_PO;
			}
			// Traced for "RD_ARS" on a first request: there is no map entry, so Remove does
			// nothing, an RdArsForm is built, added under "RD_ARS" and returned with isNew true.
			if (formInfo.UniqName == "RD_ARS")
			{
				RdArsForm rdp = new RdArsForm();
				rdp.Info = formInfo;
				rdp.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, rdp);
				rdp.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return rdp;
			}
			if (formInfo.UniqName == "RDTP_PO")
			{
				RdtpPoForm rdt = new RdtpPoForm();
				rdt.Info = formInfo;
				rdt.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, rdt);
				rdt.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return rdt;
			}
			if (formInfo.UniqName == "RD_PO")
			{
				RdPoForm rd = new RdPoForm();
				rd.Info = formInfo;
				rd.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, rd);
				rd.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return rd;
			}
			// The map key comes from formInfo.UniqName, not from the form class, so two
			// descriptors with different names always get separate windows even if they used the
			// same class.
			if (formInfo.UniqName == "DEALLIMIT")
			{
				DealLimitForm form_deal = new DealLimitForm();
				form_deal.Info = formInfo;
				form_deal.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, form_deal);
				form_deal.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return form_deal;
			}
			if (formInfo.UniqName == "EVNEREX3")
			{
				Evnerex3Form RDPO = new Evnerex3Form();
				RDPO.Info = formInfo;
				RDPO.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, RDPO);
				RDPO.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return RDPO;
			}
			if (formInfo.UniqName == "PRDM1")
			{
				Prdm1Form RDPO = new Prdm1Form();
				RDPO.Info = formInfo;
				RDPO.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, RDPO);
				RDPO.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return RDPO;
			}
			if (formInfo.UniqName == "LORDALIN")
			{
				LordalinForm RDPO = new LordalinForm();
				RDPO.Info = formInfo;
				RDPO.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, RDPO);
				RDPO.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return RDPO;
			}
			// RzppMEForm serves the descriptor with form Id 8028. The branch order here does not
			// have to match the descriptor order, because each branch tests for one exact name.
			if (formInfo.UniqName == "RZPP_ME")
			{
				RzppMEForm RDME = new RzppMEForm();
				RDME.Info = formInfo;
				RDME.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, RDME);
				RDME.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return RDME;
			}
			if (formInfo.UniqName == "ZT_PO")
			{
				ZtPoForm form_zt = new ZtPoForm();
				form_zt.Info = formInfo;
				form_zt.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, form_zt);
				form_zt.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return form_zt;
			}
			if (formInfo.UniqName == "ECO_CUP")
			{
				EcoCupForm form_eco = new EcoCupForm();
				form_eco.Info = formInfo;
				form_eco.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, form_eco);
				form_eco.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return form_eco;
			}
			if (formInfo.UniqName == "COUNTRY")
			{
				CountryForm form_country = new CountryForm();
				form_country.Info = formInfo;
				form_country.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, form_country);
				form_country.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return form_country;
			}
			if (formInfo.UniqName == "JPJS_WO")
			{
				JpJsWoForm form_jp = new JpJsWoForm();
				form_jp.Info = formInfo;
				form_jp.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, form_jp);
				form_jp.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return form_jp;
			}
			if (formInfo.UniqName == "JPJS_W")
			{
				JpJsWForm form_jp = new JpJsWForm();
				form_jp.Info = formInfo;
				form_jp.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, form_jp);
				form_jp.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return form_jp;
			}
			// TankGSForm is built for the TANK_GS descriptor, whose entry in the list uses the red
			// fuel icon.
			if (formInfo.UniqName == "TANK_GS")
			{
				TankGSForm TGS = new TankGSForm();
				TGS.Info = formInfo;
				TGS.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, TGS);
				TGS.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return TGS;
			}
			if (formInfo.UniqName == "RPA")
			{
				RpaForm Rpa = new RpaForm();
				Rpa.Info = formInfo;
				Rpa.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, Rpa);
				Rpa.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return Rpa;
			}
			if (formInfo.UniqName == "ZPDUD")
			{
				ZpdudForm Zpddx = new ZpdudForm();
				Zpddx.Info = formInfo;
				Zpddx.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, Zpddx);
				Zpddx.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return Zpddx;
			}
			// Last known name. Any UniqName not matched above falls through to the null return.
			if (formInfo.UniqName == "RZPUR")
			{
				RzpUrForm RZPUR = new RzpUrForm();
				RZPUR.Info = formInfo;
				RZPUR.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, RZPUR);
				RZPUR.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return RZPUR;
			}
			// Unknown names yield null with isNew false. A stale entry under that name was already
			// removed above, and nothing new is stored.
			return null;
		}
		/// <summary>
		/// Очистка формы из менеджера (при закрытии)
		/// </summary>
		/// <param name="formInfo"></param>
		/// <returns></returns>
		public bool RemoveForm(FormInfo formInfo)
		{
			// Returns false when no window is stored under the name, so calling it twice, or after
			// the FormClosed handler has already run, is harmless.
			return mActiveForms.Remove(formInfo.UniqName);
		}
		#endregion
		/// <summary>
		/// Handler subscribed to every window FormFactory creates. It marks the descriptor closed
		/// and removes the window from the map, so after closing, FormIsCreated returns false and
		/// FormFactory builds a new instance.
		/// </summary>
		private void FormClosed(object sender, FormClosedEventArgs e)
		{
			// A sender that does not implement IFormPlugin is ignored, and its map entry is left
			// in place. Later lookups still skip it once the control reports IsDisposed.
			IFormPlugin form = sender as IFormPlugin;
			if (form != null)
			{
				// The flag is cleared before the entry is removed. Removal uses
				// form.Info.UniqName, which is the same key FormFactory stored the window under,
				// because Info was set to that descriptor.
				form.Info.IsOpen = false;
				RemoveForm(form.Info);
			}
		}
	}
}
