/*
 * Registers the card-files module with the host: the constructor builds a fixed list of eight form
 * descriptors, and FormFactory turns a descriptor into at most one live form per UniqName.
 * mActiveForms is the shared state: FormFactory reuses a live entry or replaces a disposed one,
 * and FormIsCreated reads it with the same liveness test. Closing a form resets its IsOpen flag
 * and removes its entry through RemoveForm. A descriptor's UniqName must match both a list entry
 * and a FormFactory branch for its menu item to open anything.
 */
using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.CardFiles;
using Torlafen.CardFiles.Solrinia;

using System.Windows.Forms;
using System.Drawing;
using Torlafen.LangTools;
using WebApiLibrary.Permissions;

namespace Torlafen.CardFiles
{
	public class ModuleInfo : IModulePlugin, IGrantable
	{
		/// <summary>
		/// Descriptors in the order they are added; Forms hands out this same list object, so
		/// callers see and can change it directly.
		/// </summary>
		private List<FormInfo> mFormList;
		/// <summary>
		/// Maps a form's UniqName to the control created for it, so each name has at most one entry
		/// at a time.
		/// </summary>
		private Dictionary<string, ContainerControl> mActiveForms;

		public ModuleInfo()
		{
			// Titles, descriptions and menu texts are looked up once here, so they reflect the
			// language active when this instance is built.
			mFormList = new List<FormInfo>();
			
				// Arguments run module id, form id, UniqName, form flags, grant object type,
				// localized texts, dialog type, icon and permission; the UniqName is what
				// FormFactory compares.
				mFormList.Add(new FormInfo(
					(ushort)EObjectId.oidCardsModule ,
					(ushort)EObjectId.oidCardCarsForm,
					"FCardCars",
					EFormType.Regular | EFormType.AccountingForm,
					EGrantObjType.ootForm,
					LC.Localizer["CardFiles.VehicleCardTitle"],
					LC.Localizer["CardFiles.VehicleCardDesc"],
					LC.Localizer["CardFiles.VehicleCardMenu"],
					EDialogType.DESTINATION_EMBEDDED,
					Properties.Resources.Car16,
					ClientPermission.Default,
					null));

				mFormList.Add(new FormInfo(
					(ushort)EObjectId.oidCardsModule,
					(ushort)EObjectId.oidOrgUnitForm,
					"FormOrgUnit",
					EFormType.Regular | EFormType.AccountingForm,
					EGrantObjType.ootForm,
					LC.Localizer["CardFiles.OUnitCardTitle"],
					LC.Localizer["CardFiles.OUnitCardDesc"],
					LC.Localizer["CardFiles.OUnitCardMenu"],
					EDialogType.DESTINATION_EMBEDDED,
					Properties.Resources.Home16,
					ClientPermission.Default,
					null));

				mFormList.Add(new FormInfo(
					(ushort)EObjectId.oidCardsModule,
					(ushort)EObjectId.oidPersonalCardForm,
					"FPersonals",
					EFormType.Regular | EFormType.AccountingForm,
					EGrantObjType.ootForm,
					LC.Localizer["CardFiles.WorkerCardTitle"],
					LC.Localizer["CardFiles.WorkerCardDesc"],
					LC.Localizer["CardFiles.WorkerCardMenu"],
					EDialogType.DESTINATION_EMBEDDED,
					Properties.Resources.UserGroup16,
					ClientPermission.Default,
					null));

				// Unlike the other entries, the user card is granted as an accounting object
				// rather than a form.
				mFormList.Add(new FormInfo(
					(ushort)EObjectId.oidCardsModule,
					(ushort)EObjectId.oidUserCardForm,
					"FUsers",
					EFormType.Regular | EFormType.AccountingForm,
					EGrantObjType.ootAccounting,
					LC.Localizer["CardFiles.UserCardTitle"],
					LC.Localizer["CardFiles.UserCardDesc"],
					LC.Localizer["CardFiles.UserCardMenu"],
					EDialogType.DESTINATION_EMBEDDED,
					Properties.Resources.UserEdit16,
					ClientPermission.Default,
				   null));

				mFormList.Add(new FormInfo(
					(ushort)EObjectId.oidCardsModule,
					(ushort)EObjectId.oidTrailerCardForm,
					"FTrailers",
					EFormType.Regular | EFormType.AccountingForm,
					EGrantObjType.ootForm,
					LC.Localizer["CardFiles.TrailerCardTitle"],
					LC.Localizer["CardFiles.TrailerCardDesc"],
					LC.Localizer["CardFiles.TrailerCardMenu"],
					EDialogType.DESTINATION_EMBEDDED,
					ResData.Properties.Resources.Trailer16,
					ClientPermission.Default,
					null));

				mFormList.Add(new FormInfo(
					(ushort)EObjectId.oidCardsModule,
					(ushort)EObjectId.oidReservationCarsForm,
					"FReservationCars",
					EFormType.Regular | EFormType.AccountingForm,
					EGrantObjType.ootForm,
					LC.Localizer["CardFiles.FReservationCarsTitle"],
					LC.Localizer["CardFiles.FReservationCarsDesc"],
					LC.Localizer["CardFiles.FReservationCarsMenu"],
					EDialogType.DESTINATION_EMBEDDED,
					ResData.Properties.Resources.Calendar16,
					ClientPermission.Default,
					null));

				mFormList.Add(new FormInfo(
					(ushort)EObjectId.oidCardsModule,
					(ushort)EObjectId.oidMailRepForm,
					"FMailRep",
					EFormType.Regular | EFormType.AccountingForm,
					EGrantObjType.ootForm,
					LC.Localizer["CardFiles.FMailRepTitle"],
					LC.Localizer["CardFiles.FMailRepDesc"],
					LC.Localizer["CardFiles.FMailRepMenu"],
					EDialogType.DESTINATION_EMBEDDED,
					ResData.Properties.Resources.AutoGenRep16,
					ClientPermission.Default,
					null));

				// UniqName "FSolrinia" is the key FormFactory compares against; renaming it in only
				// one place leaves the menu entry creating nothing.
				mFormList.Add(new FormInfo(
					(ushort)EObjectId.oidCardsModule,
					(ushort)EObjectId.oidSolriniaForm,
					"FSolrinia",
					EFormType.Regular | EFormType.AccountingForm,
					EGrantObjType.ootForm,
					LC.Localizer["CardFiles.SolriniaTitle"],
					LC.Localizer["CardFiles.SolriniaDesc"],
					LC.Localizer["CardFiles.SolriniaMenu"],
					EDialogType.DESTINATION_EMBEDDED,
					ResData.Properties.Resources.Solrinia,
					ClientPermission.Default,
					null));

			// Starts empty; entries appear only when FormFactory creates a form.
			mActiveForms = new Dictionary<string, ContainerControl>();
		}

		public string UniqName
		{
			// Fixed module key, separate from the per-form UniqName values in mFormList.
			get { return "CardFiles"; }
		}

		public EGrantObjType ObjectType
		{
			// The module itself has no grant type; each form carries its own in its descriptor.
			get { return EGrantObjType.ootUndefined; }
		}

		public ushort IdObject
		{
			get { return (ushort)EObjectId.oidCardsModule; }
		}

		public string ModuleVersion
		{
			get { return "1.0.0"; }
		}

		public string ModuleGroup
		{
			get { return "Standard"; }
		}

		public string Description
		{
			get { return LC.Localizer["CardFiles.ModuleDesc"]; }
		}

		public Icon ModuleIcon
		{
			get
			{
				// No module icon is supplied, so callers receive null here.
				return null;
			}
		}

		public List<FormInfo> Forms
		{
			get { return mFormList; }
		}

		public List<IConfigCanvas> ConfigCanvas
		{
			// No configuration canvases; callers get null, not an empty list.
			get { return null; }
		}

		/// <summary>
		/// True only for an entry that exists and whose control is neither disposing nor disposed;
		/// a stale disposed entry counts as not created but is left in the map.
		/// </summary>
		public bool FormIsCreated(FormInfo formInfo)
		{
			ContainerControl cc;
			if (mActiveForms.TryGetValue(formInfo.UniqName, out cc)
				&& !cc.Disposing && !cc.IsDisposed)
			{
				return true;
			}
			return false;
		}

		public ContainerControl FormFactory(FormInfo formInfo, out bool isNew)
		{
			// Stays false on both the reuse path and the unknown-name path.
			isNew = false;
			ContainerControl cc;
			// Same liveness test as FormIsCreated; opening FCardCars twice returns the first
			// instance the second time, with isNew false.
			if (mActiveForms.TryGetValue(formInfo.UniqName, out cc)
				&& !cc.Disposing && !cc.IsDisposed)
			{
				return cc;
			}
			else
			{
				// Drops a stale entry for a disposed form so the Add in the branch below does not
				// throw on a duplicate key; removing a missing key does nothing.
				mActiveForms.Remove(formInfo.UniqName);
				// Each branch repeats the same order: set Info and mark it open, add to the map,
				// subscribe to close.
				if (formInfo.UniqName == "FCardCars")
				{
					FCardCars cardCars = new FCardCars();
					// IsOpen is written through Info, so Info must be assigned first.
					cardCars.Info = formInfo;
					cardCars.Info.IsOpen = true;
					mActiveForms.Add(formInfo.UniqName, cardCars);
					// Without this subscription, closing the form would leave IsOpen true and keep
					// its entry until the next FormFactory call found it disposed.
					cardCars.FormClosed += new FormClosedEventHandler(FormClosed);
					isNew = true;
					return cardCars;
				}
				else if (formInfo.UniqName == "FormOrgUnit")
				{
					FormOrgUnit orgUnit = new FormOrgUnit();
					orgUnit.Info = formInfo;
					orgUnit.Info.IsOpen = true;
					mActiveForms.Add(formInfo.UniqName, orgUnit);
					orgUnit.FormClosed += new FormClosedEventHandler(FormClosed);
					isNew = true;
					return orgUnit;
				}
				else if (formInfo.UniqName == "FPersonals")
				{
					FPersonals personal = new FPersonals();
					personal.Info = formInfo;
					personal.Info.IsOpen = true;
					mActiveForms.Add(formInfo.UniqName, personal);
					personal.FormClosed += new FormClosedEventHandler(FormClosed);
					isNew = true;
					return personal;
				}
				else if (formInfo.UniqName == "FUsers")
				{
					FUsers users = new FUsers();
					users.Info = formInfo;
					users.Info.IsOpen = true;
					mActiveForms.Add(formInfo.UniqName, users);
					users.FormClosed += new FormClosedEventHandler(FormClosed);
					isNew = true;
					return users;
				}
				else if (formInfo.UniqName == "FTrailers")
				{
					FTrailers trailers = new FTrailers();
					trailers.Info = formInfo;
					trailers.Info.IsOpen = true;
					mActiveForms.Add(formInfo.UniqName, trailers);
					trailers.FormClosed += new FormClosedEventHandler(FormClosed);
					isNew = true;
					return trailers;
				}
				else if (formInfo.UniqName == "FReservationCars")
				{
					FReservationCars reservCar = new FReservationCars();
					reservCar.Info = formInfo;
					reservCar.Info.IsOpen = true;
					mActiveForms.Add(formInfo.UniqName, reservCar);
					reservCar.FormClosed += new FormClosedEventHandler(FormClosed);
					isNew = true;
					return reservCar;
				}
				else if (formInfo.UniqName == "FMailRep")
				{
					FMailRep mailRep = new FMailRep();
					mailRep.Info = formInfo;
					mailRep.Info.IsOpen = true;
					mActiveForms.Add(formInfo.UniqName, mailRep);
					mailRep.FormClosed += new FormClosedEventHandler(FormClosed);
					isNew = true;
					return mailRep;
				}
				else if (formInfo.UniqName == "FSolrinia")
				{
					FSolrinia solrinia = new FSolrinia();
					solrinia.Info = formInfo;
					solrinia.Info.IsOpen = true;
					mActiveForms.Add(formInfo.UniqName, solrinia);
					solrinia.FormClosed += new FormClosedEventHandler(FormClosed);
					isNew = true;
					return solrinia;
				}
				// An unknown UniqName returns null with isNew false and records nothing.
				return null;

			}
		}

		/// <summary>
		/// Only forgets the entry and reports whether one existed; it neither closes nor disposes
		/// the form.
		/// </summary>
		public bool RemoveForm(FormInfo formInfo)
		{
			return mActiveForms.Remove(formInfo.UniqName);
		}

		private void FormClosed(object sender, FormClosedEventArgs e)
		{
			// Senders that do not implement IFormPlugin are skipped, leaving their entry for
			// FormFactory's disposal check.
			IFormPlugin form = sender as IFormPlugin;
			if (form != null)
			{
				// Cleared before removal, so the descriptor reads as closed as soon as the window
				// has closed.
				form.Info.IsOpen = false;
				RemoveForm(form.Info);
			}
		}
	}
}
