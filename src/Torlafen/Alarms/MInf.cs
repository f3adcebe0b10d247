/*
 * Describes the alarm module to the host: its fixed identity, five form descriptors with localized
 * texts, icons and required permissions, and one settings page. When the host asks for a form by
 * name, it creates that form and then keeps handing back the same instance while it is alive. The
 * shared MInf.ModInfo instance owns a name-to-control map that FormFactory fills, FormIsCreated
 * reads, and the FormClosed handler empties. A form therefore leaves the map either when it is
 * closed or when a later request finds it already disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Plugins;

namespace Torlafen.Alarms
{
	// ================================================================
	/// <summary>
	///Класс, описывающий обьекты модуля тревог
	/// </summary>
	// ================================================================
	public static class MInf
	{
		public static readonly ModuleInfo ModInfo = new ModuleInfo();
	}

	#region class ModuleInfo : IModulePlugin

	/// <summary>
	/// Module descriptor that the host works with through IModulePlugin; one instance is held in
	/// MInf.ModInfo.
	/// </summary>
	public class ModuleInfo : IModulePlugin
	{
		public ModuleInfo()
		{
			// The descriptor list is built once here, and the Forms property returns this same
			// list.
			mFormList = new List<FormInfo>();
			// The first argument equals the value IdObject returns; the permission argument ORs
			// two flags, so both are passed as one combined value.
			mFormList.Add(new FormInfo(9000, 9001, "FAlarms",
										EFormType.MDIChild,
										EGrantObjType.ObjAlarms,
										LangTools.LC.Localizer["AlarmMod.AlarmsMObjTitle"],
										LangTools.LC.Localizer["AlarmMod.AlarmsMObjDesc"],
										LangTools.LC.Localizer["AlarmMod.AlarmsMObjMenu"],
										EDialogType.ModuleForm,
										Torlafen.Alarms.Properties.Resources.CardFilesAlarm16,
										WebApiLibrary.Permissions.ClientPermission.AccessMeasureObject |
											WebApiLibrary.Permissions.ClientPermission.ViewAlarms,
										null));

			mFormList.Add(new FormInfo(9000, 9003, "FTaskEvents",
										EFormType.MDIChild,
										EGrantObjType.ObjAlarms,
										LangTools.LC.Localizer["AlarmMod.FTaskEventsTitle"],
										LangTools.LC.Localizer["AlarmMod.FTaskEventsDesc"],
										LangTools.LC.Localizer["AlarmMod.FTaskEventsMenu"],
										EDialogType.ModuleForm,
										Torlafen.Alarms.Properties.Resources.TaskList16,
										WebApiLibrary.Permissions.ClientPermission.AccessMeasureObject |
											WebApiLibrary.Permissions.ClientPermission.ViewAlarms,
										null));

			mFormList.Add(new FormInfo(9000, 9004, "RAS_PO",
										EFormType.ReportForm,
										EGrantObjType.ObjAlarms,
										LangTools.LC.Localizer["AlarmMod.RasPoFormTitle"],
										LangTools.LC.Localizer["AlarmMod.RasPoFormDesc"],
										LangTools.LC.Localizer["AlarmMod.RasPoFormMenu"],
										EDialogType.ModuleForm,
										Torlafen.ResData.Properties.Resources.Alarm,
										WebApiLibrary.Permissions.ClientPermission.AccessMeasureObject |
											WebApiLibrary.Permissions.ClientPermission.ViewAlarms,
										null));

			mFormList.Add(new FormInfo(9000, 9005, "RAST_PO",
										EFormType.ReportForm,
										EGrantObjType.ObjAlarms,
										LangTools.LC.Localizer["AlarmMod.RastPoFormTitle"],
										LangTools.LC.Localizer["AlarmMod.RastPoFormDesc"],
										LangTools.LC.Localizer["AlarmMod.RastPoFormMenu"],
										EDialogType.ModuleForm,
										Torlafen.ResData.Properties.Resources.Alarm,
										WebApiLibrary.Permissions.ClientPermission.AccessMeasureObject |
											WebApiLibrary.Permissions.ClientPermission.ViewAlarms,
										null));

			mFormList.Add(new FormInfo(9000, 9006, "RAZ_PO",
										EFormType.ReportForm,
										EGrantObjType.ObjAlarms,
										LangTools.LC.Localizer["AlarmMod.RazPoFormTitle"],
										LangTools.LC.Localizer["AlarmMod.RazPoFormDesc"],
										LangTools.LC.Localizer["AlarmMod.RazPoFormMenu"],
										EDialogType.ModuleForm,
										Torlafen.ResData.Properties.Resources.Alarm,
										WebApiLibrary.Permissions.ClientPermission.AccessMeasureObject |
											WebApiLibrary.Permissions.ClientPermission.ViewAlarms,
										null));

			// Maps a form's UniqName to its live control, so there is at most one cached instance
			// per name.
			mActiveForms = new Dictionary<string, ContainerControl>();
		}

		#region IModulePlugin Members

		public string UniqName
		{
			get { return "Alarms"; }
		}

		public EGrantObjType ObjectType
		{
			get { return EGrantObjType.ObjModule; }
		}

		public UInt16 IdObject
		{
			get { return 9000; }
		}

		public string ModuleVersion
		{
			get { return "1.0.0"; }
		}

		public string ModuleGroup
		{
			get { return "Alarms"; }
		}

		public string Description
		{
			get { return LangTools.LC.Localizer["AlarmMod.ModuleDesc"]; }
		}

		public System.Drawing.Icon ModuleIcon
		{
			get { return null; }
		}

		public List<FormInfo> Forms
		{
			get
			{
				return mFormList;
			}
		}

		public List<IConfigCanvas> ConfigCanvas
		{
			get
			{
				// Built lazily on first access and reused afterwards, so every caller gets the
				// same single AlarmAndTaskCfg instance.
				if (mConfigCanvas == null)
				{
					mConfigCanvas = new List<IConfigCanvas>();
					IConfigCanvas ic = new AlarmAndTaskCfg();
					mConfigCanvas.Add(ic);
				}
				return mConfigCanvas;
			}
		}

		public bool FormIsCreated(FormInfo formInfo)
		{
			ContainerControl cc;
			// A cached control that is disposing or already disposed counts as not created, even
			// if its entry is still in the map.
			if (mActiveForms.TryGetValue(formInfo.UniqName, out cc) && !cc.Disposing && !cc.IsDisposed)
			{
				return true;
			}
			return false;
		}

		public ContainerControl FormFactory(FormInfo formInfo, out bool isNew)
		{
			// Set to true only when a new control is actually built; an existing instance or an
			// unknown name leaves it false.
			isNew = false;

			ContainerControl cc;
			// Reuse applies only to a live instance; a disposed one falls through and is replaced.
			if (mActiveForms.TryGetValue(formInfo.UniqName, out cc) && !cc.Disposing && !cc.IsDisposed)
			{
				return cc;
			}
			// Drops a stale entry for a disposed form, so the Add calls below cannot fail on a
			// duplicate key; if there is no entry this does nothing.
			mActiveForms.Remove(formInfo.UniqName);
			if (formInfo.UniqName == "FAlarms")
			{
				FAlarms ff = new FAlarms();

				ff.Info = formInfo;
				// Info is the same FormInfo object the caller passed in, so the caller's
				// descriptor now shows the form as open.
				ff.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, ff);
				// Subscribing here lets FormClosed reset IsOpen and clear the map entry when the
				// user closes the form.
				ff.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return ff;
			}
			else if (formInfo.UniqName == "FTaskEvents")
			{
				FTaskEvents ff = new FTaskEvents();

				ff.Info = formInfo;
				ff.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, ff);
				ff.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return ff;
			}
			else if (formInfo.UniqName == "RAS_PO")
			{
				RasPoForm ff = new RasPoForm();

				ff.Info = formInfo;
				ff.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, ff);
				ff.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return ff;
			}
			else if (formInfo.UniqName == "RAST_PO")
			{
				RastPoForm ff = new RastPoForm();

				ff.Info = formInfo;
				ff.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, ff);
				ff.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return ff;
			}
			else if (formInfo.UniqName == "RAZ_PO")
			{
				RazPoForm ff = new RazPoForm();

				ff.Info = formInfo;
				ff.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, ff);
				ff.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return ff;
			}
			else if (formInfo.UniqName == "RaztPoForm")
			{
				RaztPoForm ff = new RaztPoForm();

				ff.Info = formInfo;
				ff.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, ff);
				ff.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return ff;
			}
			// For a name that matches no branch, nothing is created or cached and the method
			// returns null.
			return null;
		}

		public bool RemoveForm(FormInfo formInfo)
		{
			// Returns false if no form of that name was cached.
			return mActiveForms.Remove(formInfo.UniqName);
		}

		#endregion IModulePlugin Members

		/// <summary>
		/// Handles FormClosed for every form that FormFactory created. Forms that do not implement
		/// IFormPlugin are ignored, and their map entry stays until FormFactory sees that it is
		/// disposed.
		/// </summary>
		private void FormClosed(object sender, FormClosedEventArgs e)
		{
			IFormPlugin ff = sender as IFormPlugin;

			if (ff != null)
			{
				ff.Info.IsOpen = false;
				RemoveForm(ff.Info);
			}
		}

		List<FormInfo> mFormList;
		Dictionary<string, ContainerControl> mActiveForms;
		List<IConfigCanvas> mConfigCanvas;
	}

	#endregion класс ModuleInfo
}
