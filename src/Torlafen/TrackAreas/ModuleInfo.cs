using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.Plugins;
using WebApiLibrary.Permissions;

namespace Torlafen.TrackAreas
{
	/// <summary>
	/// The areas (geofence) module: the areas map (FormClientAreasMap), which 023 and 037 open by
	/// name, and the new-area wizard (FWizArea). Made like the other modules' ModuleInfo: one live
	/// instance of each form, dropped from the table when it closes.
	/// </summary>
	public class ModuleInfo : IModulePlugin
	{
		private const ushort TrackAreasId = (ushort)ERegisteredModules.modTrackAreas;
		private const ushort FormClientAreasMapId = 601;
		private const ushort FWizAreaId = 602;

		private List<FormInfo> mFormList;
		private Dictionary<string, ContainerControl> mActiveForms;
		private List<IConfigCanvas> mConfigCanvas = new List<IConfigCanvas>();

		public ModuleInfo()
		{
			mFormList = new List<FormInfo>();

			mFormList.Add(new FormInfo(
					TrackAreasId,
					FormClientAreasMapId,
					"FormClientAreasMap",
					EFormType.ftMap | EFormType.ftComponent,
					EGrantObjType.Maps,
					LC.Localizer["TrackAreas.FormClientAreasMapTitle"],
					LC.Localizer["TrackAreas.FormClientAreasMapDesc"],
					LC.Localizer["TrackAreas.FormClientAreasMapTitle"],
					EDialogType.PermanentControl,
					Torlafen.ResData.Properties.Resources.MapAreas16,
					ClientPermission.Default,
					null));

			mFormList.Add(new FormInfo(
					TrackAreasId,
					FWizAreaId,
					"FWizArea",
					EFormType.ftMap | EFormType.ftComponent,
					EGrantObjType.Maps,
					LC.Localizer["TrackAreas.FWizAreaTitle"],
					LC.Localizer["TrackAreas.FWizAreaTitle"],
					"", // the areas map opens it (FormClientAreasMap), it has no menu item
					EDialogType.dtConfig,
					Torlafen.ResData.Properties.Resources.MapAreas16,
					ClientPermission.Default,
					null));

			mActiveForms = new Dictionary<string, ContainerControl>();
		}

		#region IModulePlugin Members

		public string UniqName { get { return "TrackAreas"; } }

		public EGrantObjType ObjectType { get { return EGrantObjType.NONE; } }

		public string ModuleVersion { get { return "1.0.0"; } }

		public string ModuleGroup { get { return "TrackAreas"; } }

		public ushort IdObject { get { return TrackAreasId; } }

		public string Description { get { return LC.Localizer["TrackAreas.FormClientAreasMapDesc"]; } }

		public Icon ModuleIcon { get { return null; } }

		public List<FormInfo> Forms { get { return mFormList; } }

		public List<IConfigCanvas> ConfigCanvas { get { return mConfigCanvas; } }

		public bool FormIsCreated(FormInfo formInfo)
		{
			ContainerControl activeForm;
			return mActiveForms.TryGetValue(formInfo.UniqName, out activeForm) && !activeForm.Disposing && !activeForm.IsDisposed;
		}

		/// <summary>
		/// An open, not disposing form is returned again with isNew false; an unknown name gives
		/// null. The wizard opened on its own works on a map control of its own.
		/// </summary>
		public ContainerControl FormFactory(FormInfo formInfo, out bool isNew)
		{
			isNew = false;
			ContainerControl activeForm;
			if (mActiveForms.TryGetValue(formInfo.UniqName, out activeForm) && !activeForm.Disposing && !activeForm.IsDisposed)
				return activeForm;
			mActiveForms.Remove(formInfo.UniqName);

			Form result = null;
			if (formInfo.UniqName == "FormClientAreasMap")
			{
				FormClientAreasMap form = new FormClientAreasMap();
				form.Info = formInfo;
				result = form;
			}
			else if (formInfo.UniqName == "FWizArea")
			{
				MapCtrl map = new MapCtrl();
				map.SetMapSource(Torlafen.Maps.MInf.ModInfo.GetMapDataSource());
				FWizArea form = new FWizArea(map);
				form.Info = formInfo;
				result = form;
			}
			if (result == null)
				return null;

			formInfo.IsOpen = true;
			mActiveForms.Add(formInfo.UniqName, result);
			result.FormClosed += FormClosed;
			isNew = true;
			return result;
		}

		public bool RemoveForm(FormInfo formInfo)
		{
			return mActiveForms.Remove(formInfo.UniqName);
		}

		void FormClosed(object sender, FormClosedEventArgs e)
		{
			IFormPlugin form = sender as IFormPlugin;
			if (form != null)
			{
				form.Info.IsOpen = false;
				RemoveForm(form.Info);
			}
		}

		#endregion
	}
}
