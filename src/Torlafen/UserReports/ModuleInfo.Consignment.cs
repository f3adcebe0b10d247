/*
 * Registers one report form, EPP_PO, and creates and tracks its live window. FormFactory returns
 * the existing form while it is not being disposed. Otherwise it builds a new EppPoForm, records
 * it by its unique name and subscribes to its close event. FormClosed then clears IsOpen and drops
 * the entry. MInf holds one shared instance of each module class.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using System.Drawing;

using Torlafen.Kernel;
using Torlafen.Plugins;

using WebApiLibrary.Permissions;

using Torlafen.LangTools;

namespace Torlafen.UserReports
{
	public class ModuleInfo2 : IModulePlugin, IGrantable
	{
		private List<FormInfo> mFormList;
		/// <summary>
		/// Keyed by FormInfo.UniqName, so it holds at most one form per name.
		/// </summary>
		private Dictionary<string, ContainerControl> mActiveForms;
		private List<IConfigCanvas> mConfigCanvas;

		public ModuleInfo2()
		{
			mFormList = new List<FormInfo>();
			mFormList.Add(new FormInfo(
	8100, 8101, "EPP_PO", EFormType.Report, EGrantObjType.Consignment, LC.Localizer["UserReports.EPP_PO_Title"],
	LC.Localizer["UserReports.EPP_PO_Desc"], LC.Localizer["UserReports.EPP_PO_Menu"], EDialogType.DlgAcceptReject, ResData.Properties.Resources.VAT16, ClientPermission.WS_Lordalin));

			mActiveForms = new Dictionary<string, ContainerControl>(mFormList.Count);
		}

		#region IModulePlugin Members
		/// <summary>
		/// An entry whose form is disposing or already disposed counts as not created. That entry
		/// stays in the map until FormFactory or FormClosed removes it.
		/// </summary>
		public bool FormIsCreated(FormInfo formInfo)
		{
			ContainerControl frm;
			if (mActiveForms.TryGetValue(formInfo.UniqName, out frm))
				if (!frm.Disposing && !frm.IsDisposed) return true;
			return false;
		}
		public ContainerControl FormFactory(FormInfo formInfo, out bool isNew)
		{
			isNew = false;
			ContainerControl frm;
			if (mActiveForms.TryGetValue(formInfo.UniqName, out frm))
				if (!frm.Disposing && !frm.IsDisposed) return frm;
			// Drops any stale entry so that the Add below cannot throw on a duplicate key.
			mActiveForms.Remove(formInfo.UniqName);

			if (formInfo.UniqName == "EPP_PO")
			{
				EppPoForm form = new EppPoForm();
				form.Info = formInfo;
				form.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, form);
				form.FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return form;
			}
			// Names other than EPP_PO get null, with isNew still false.
			return null;
		}

		public bool RemoveForm(FormInfo formInfo)
		{
			return mActiveForms.Remove(formInfo.UniqName);
		}

		#endregion

		#region IPluginDescriptor Members

		public string UniqName
		{
			get { return "UserReports2"; }
		}

		public EGrantObjType ObjectType
		{
			get { return EGrantObjType.Module; }
		}

		public string ModuleVersion
		{
			get { return "1.0.0"; }
		}

		public string ModuleGroup
		{
			get { return "Dedicated"; }
		}

		public ushort IdObject
		{
			get { return 8000; }
		}

		public string Description
		{
			get { return LC.Localizer["UserReports.ModuleDesc"]; }
		}

		public Icon ModuleIcon
		{
			get { return null; }
		}

		#endregion

		public List<FormInfo> Forms
		{
			get { return mFormList; }
		}

		public List<IConfigCanvas> ConfigCanvas
		{
			get { return null; }
		}
		private void FormClosed(object sender, FormClosedEventArgs e)
		{
			// If the sender is not an IFormPlugin, its entry stays in mActiveForms.
			IFormPlugin frm = sender as IFormPlugin;
			if (frm != null)
			{
				frm.Info.IsOpen = false;
				RemoveForm(frm.Info);
			}
		}
	}
	public static class MInf
	{
		public static readonly ModuleInfo ModInfo = new ModuleInfo();
		public static readonly ModuleInfo2 ModInfo2 = new ModuleInfo2();
	}
}
