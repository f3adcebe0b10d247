/*
 * Describes the Organizer module and acts as the factory for its two forms, keeping at most one
 * live instance per form name. FormFactory returns the stored form unless it is disposing or
 * disposed; otherwise it creates a new one, records it and subscribes to FormClosed. When a form
 * closes, the handler marks it not open and removes the entry, so the next request builds a fresh
 * form. MInf holds one shared static instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.LangTools;

using WebApiLibrary.Permissions;

namespace Torlafen.Organizer {
	public class ModuleInfo : IModulePlugin, IGrantable {
		/// <summary>
		/// Both descriptors pass 5500 as the first argument and differ in the second, form name and
		/// icon; both require OrganizerWorkdayControl.
		/// </summary>
		private List<FormInfo> mFormList;
		/// <summary>
		/// Keyed by FormInfo.UniqName; values are the live form instances.
		/// </summary>
		private Dictionary<string, ContainerControl> mActiveForms;

		//*************************************************
		public ModuleInfo() {
			mFormList = new List<FormInfo>();
			this.mFormList.Add(new FormInfo(5500, 5501, "FormNewShift", EFormType.View, EGrantObjType.Form, LC.Localizer["Organizer.FormNewShiftTitle"],
											LC.Localizer["Organizer.FormNewShiftDesc"], LC.Localizer["Organizer.FormNewShiftMenu"], EDialogType.None,
											Torlafen.Organizer.Properties.Resources.Shiftwork16, ClientPermission.OrganizerWorkdayControl, null));

			this.mFormList.Add(new FormInfo(5500, 5502, "FormCalendar", EFormType.View, EGrantObjType.Form, LC.Localizer["Organizer.FormCalendarTitle"],
											LC.Localizer["Organizer.FormCalendarDesc"], LC.Localizer["Organizer.FormCalendarMenu"], EDialogType.None,
											Torlafen.Organizer.Properties.Resources.Calendar16, ClientPermission.OrganizerWorkdayControl, null));
			mActiveForms = new Dictionary<string, ContainerControl>();
		}

		#region IModulePlugin
		public string UniqName {
			get { return "Organizer"; }
		}

		public EGrantObjType ObjectType {
			get { return EGrantObjType.Module; }
		}

		public ushort IdObject {
			get { return 1500; }
		}

		public string ModuleVersion {
			get { return "1.0.0"; }
		}

		public string ModuleGroup {
			get { return "Standard"; }
		}

		public string Description {
			get { return LC.Localizer["Organizer.ModuleDesc"]; }
		}

		public Icon ModuleIcon {
			get { return null; }
		}

		public List<FormInfo> Forms {
			get { return mFormList; }
		}

		public List<IConfigCanvas> ConfigCanvas {
			get { return null; }
		}

		public bool FormIsCreated(FormInfo formInfo) {
			ContainerControl form;
			// True only when an entry exists and that form is neither disposing nor disposed.
			if (mActiveForms.TryGetValue(formInfo.UniqName, out form))
				if (!form.Disposing && !form.IsDisposed) return true;

			return false;
		}

		public ContainerControl FormFactory(FormInfo formInfo, out bool isNew) {
			isNew = false;
			ContainerControl form;
			if (mActiveForms.TryGetValue(formInfo.UniqName, out form))
				if (!form.Disposing && !form.IsDisposed)
					return form;
			// Clears a stale entry for a disposed form, so the Add calls below don't throw on a
			// duplicate key.
			mActiveForms.Remove(formInfo.UniqName);

			switch (formInfo.UniqName) {
				case "FormNewShift": {
						FormNewShift showForm = new FormNewShift();
						showForm.Info = formInfo;
						// The FormInfo passed in is flagged open; for FormCalendar it is also
						// stored in that form's static field.
						showForm.Info.IsOpen = true;
						mActiveForms.Add(formInfo.UniqName, showForm);
						showForm.FormClosed += new FormClosedEventHandler(FormClosed);
						isNew = true;
						return showForm;
					}

				case "FormCalendar": {
						FormCalendar showForm = new FormCalendar();
						showForm.Info = formInfo;
						showForm.Info.IsOpen = true;
						mActiveForms.Add(formInfo.UniqName, showForm);
						showForm.FormClosed += new FormClosedEventHandler(FormClosed);
						isNew = true;
						return showForm;
					}
			}
			// For an unknown name, returns null with isNew false.
			return null;
		}

		public bool RemoveForm(FormInfo formInfo) {
			// Returns false when no entry exists for the name.
			return mActiveForms.Remove(formInfo.UniqName);
		}
		#endregion

		#region Event handlers
		private void FormClosed(Object sender, FormClosedEventArgs e) {
			// Senders that don't implement IFormPlugin are ignored and their entry stays.
			IFormPlugin form = sender as IFormPlugin;

			if (form != null) {
				form.Info.IsOpen = false;
				this.RemoveForm(form.Info);
			}
		}
		#endregion
	}

	//Для того, чтобы можно было загружать библиотеку статически (в  TORLAFEN!). 
	public static class MInf {
		/// <summary>
		/// Built by the static initializer on first access to MInf and shared from then on.
		/// </summary>
		public static readonly ModuleInfo ModInfo = new ModuleInfo();
	}
}
