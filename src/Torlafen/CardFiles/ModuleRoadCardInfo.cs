/*
 * Describes three road-card screens, builds at most one live screen per screen name on request,
 * and drops that screen from tracking when it closes. The constructor fills the descriptor list
 * and an empty tracking dictionary. FormFactory checks the dictionary and either reuses an open
 * screen or creates and registers a new one. The close handler clears the screen's open flag and
 * removes its entry, so the next request builds a fresh screen. The configuration page list is
 * built once, on first access, and then reused.
 */
using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.CardFiles;
using Torlafen.ResData;

using System.Windows.Forms;
using System.Drawing;

using Torlafen.LangTools;
using Torlafen.CardFiles.RoadCards;
using WebApiLibrary.Permissions;

namespace Torlafen.CardFiles
{
	/// <summary>
	/// Road-card module: same single-instance screen tracking as ModuleInfo, under
	/// oidRoadCardModule, plus one configuration page.
	/// </summary>
	public class ModuleRoadCardInfo : IModulePlugin, IGrantable
	{
		/// <summary>
		/// Screen descriptors in registration order; Forms hands out this same list object.
		/// </summary>
		private List<FormInfo> mFormList;
		/// <summary>
		/// Live screens keyed by FormInfo.UniqName, holding at most one control per name; an entry
		/// can outlive a disposed control if no close event reached this module.
		/// </summary>
		private Dictionary<string, ContainerControl> mActiveForms;
		private List<IConfigCanvas> mConfigCanvas;

		public ModuleRoadCardInfo()
		{
			mFormList = new List<FormInfo>();
			
			// All three road-card screens share the traffic-journal grant type.
			mFormList.Add(new FormInfo(
				(ushort)EObjectId.oidRoadCardModule,
				(ushort)EObjectId.oidRoadCardForm,
				"FormRoadCards",
				EFormType.Regular | EFormType.RoadCardForm,
				EGrantObjType.ootTrafficJournal,
				LC.Localizer["CardFiles.RoadCardTitle"],
				LC.Localizer["CardFiles.RoadCardDesc"],
				LC.Localizer["CardFiles.RoadCardMenu"],
				EDialogType.DESTINATION_EMBEDDED,
				ResData.Properties.Resources.Calendar16,
				ClientPermission.Default,
				null));

			mFormList.Add(new FormInfo(
				(ushort)EObjectId.oidRoadCardModule,
				(ushort)EObjectId.oidCostListForm,
				"FormCostList",
				EFormType.Regular | EFormType.RoadCardForm,
				EGrantObjType.ootTrafficJournal,
				LC.Localizer["CardFiles.CostListTitle"],
				LC.Localizer["CardFiles.CostListDesc"],
				LC.Localizer["CardFiles.CostListMenu"],
				EDialogType.DESTINATION_EMBEDDED,
				ResData.Properties.Resources.Calendar16,
				ClientPermission.Default,
				null));

			// This screen is the only one passing UserPermission.Accountant as the last argument;
			// the others pass null.
			mFormList.Add(new FormInfo(
				(ushort)EObjectId.oidRoadCardModule,
				(ushort)EObjectId.oidApprovalCostsForm,
				"FormApprovalCosts",
				EFormType.Regular | EFormType.RoadCardForm,
				EGrantObjType.ootTrafficJournal,
				LC.Localizer["CardFiles.ApprovalCostsTitle"],
				LC.Localizer["CardFiles.ApprovalCostsDesc"],
				LC.Localizer["CardFiles.ApprovalCostsMenu"],
				EDialogType.DESTINATION_EMBEDDED,
				ResData.Properties.Resources.Calendar16,
				ClientPermission.Default,
				UserPermission.Accountant));

			mActiveForms = new Dictionary<string, ContainerControl>();
		}

		public string UniqName
		{
			get { return "RoadCard"; }
		}

		public EGrantObjType ObjectType
		{
			get { return EGrantObjType.ootUndefined; }
		}

		public string ModuleVersion
		{
			get { return "1.0.0"; }
		}

		public string ModuleGroup
		{
			get { return "RoadCard"; }
		}

		public ushort IdObject
		{
			get { return (ushort)EObjectId.oidRoadCardModule; }
		}

		public string Description
		{
			get { return LC.Localizer["RoadCard.RoadCardModuleDesc"]; }
		}

		public Icon ModuleIcon
		{
			get
			{
				return null;
			}
		}

		public List<FormInfo> Forms
		{
			get { return mFormList; }
		}

		/// <summary>
		/// Built lazily on first access and cached, so every caller gets the same list and the same
		/// RoadCardCfgCanv instance.
		/// </summary>
		public List<IConfigCanvas> ConfigCanvas
		{
			get 
			{
				if (mConfigCanvas == null)
				{
					mConfigCanvas = new List<IConfigCanvas>();
					
					IConfigCanvas conf = new RoadCardCfgCanv();
					mConfigCanvas.Add(conf);
				}

				return mConfigCanvas; 
			}
		}
		
		public bool FormIsCreated(FormInfo formInfo)
		{
			ContainerControl cc;
			// An entry whose control is disposing or disposed counts as not created, even though
			// it is still in the dictionary.
			if (mActiveForms.TryGetValue(formInfo.UniqName, out cc)
				&& !cc.Disposing && !cc.IsDisposed)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same contract as ModuleInfo.FormFactory: reuse an open, non-disposing screen; otherwise
		/// create and register it, and return null for an unknown name.
		/// </summary>
		public ContainerControl FormFactory(FormInfo formInfo, out bool isNew)
		{
			isNew = false;
			ContainerControl cc;
			if (mActiveForms.TryGetValue(formInfo.UniqName, out cc)
				&& !cc.Disposing && !cc.IsDisposed)
			{
				return cc;
			}
			else
			{
				// The stale entry must go first, because Dictionary.Add throws on an existing key
				// and the Add calls below would fail for a screen that was disposed without its
				// entry being removed.
				mActiveForms.Remove(formInfo.UniqName);
				// Names are matched against the literals registered in the constructor; any other
				// name falls through to return null with isNew left false.
				if (formInfo.UniqName == "FormRoadCards")
				{
					FormRoadCards roadCard = new FormRoadCards();
					roadCard.Info = formInfo;
					// Marks the descriptor as open; FormClosed resets it to false.
					roadCard.Info.IsOpen = true;
					mActiveForms.Add(formInfo.UniqName, roadCard);
					// Without this subscription a closed screen would keep its entry until
					// FormFactory found it disposed.
					roadCard.FormClosed += new FormClosedEventHandler(FormClosed);
					isNew = true;
					return roadCard;
				}
				else if (formInfo.UniqName == "FormCostList")
				{
					FormCostList costList = new FormCostList();
					costList.Info = formInfo;
					costList.Info.IsOpen = true;
					mActiveForms.Add(formInfo.UniqName, costList);
					costList.FormClosed += new FormClosedEventHandler(FormClosed);
					isNew = true;
					return costList;
				}
				else if (formInfo.UniqName == "FormApprovalCosts")
				{
					FormApprovalCosts approvalCost = new FormApprovalCosts();
					approvalCost.Info = formInfo;
					approvalCost.Info.IsOpen = true;
					mActiveForms.Add(formInfo.UniqName, approvalCost);
					approvalCost.FormClosed += new FormClosedEventHandler(FormClosed);
					isNew = true;
					return approvalCost;
				}
				return null;
			}
		}

		public bool RemoveForm(FormInfo formInfo)
		{
			// Returns false when no screen is tracked under that name, for example after
			// FormClosed has already removed it.
			return mActiveForms.Remove(formInfo.UniqName);
		}

		/// <summary>
		/// Runs on close, so a closed screen is rebuilt rather than reused on its next request.
		/// </summary>
		private void FormClosed(object sender, FormClosedEventArgs e)
		{
			// A sender that is not an IFormPlugin is ignored, so its entry stays until FormFactory
			// sees the control is disposed.
			IFormPlugin form = sender as IFormPlugin;
			if (form != null)
			{
				form.Info.IsOpen = false;
				// form.Info holds the same UniqName used as the key at registration, so this
				// removes the matching entry.
				RemoveForm(form.Info);
			}
		}
	}
}
