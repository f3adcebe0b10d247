/*
 * Registers one docking report form with the host and keeps at most one live instance of each form
 * by name. The constructor builds the form list and an empty cache. FormFactory reuses a cached
 * form unless it is disposing or disposed; otherwise it creates one, marks its info open, caches
 * it and handles its close event. Closing clears the open flag and drops the cache entry, so the
 * next call builds a fresh form. MInf holds one shared instance, created in its static
 * constructor.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Personals.Properties;
using Torlafen.Plugins;
using WebApiLibrary.Permissions;

namespace Torlafen.Personals
{
    public class ModuleInfo : IModulePlugin, IGrantable
    {
        public ModuleInfo()
        {
            mFormList = new List<FormInfo>();
            // The first two numbers equal IdObject and the ERegisteredForms value for FPersonals.
            mFormList.Add(new FormInfo(7500, 7501, "FPersonals", EFormType.DockingForm, EGrantObjType.Report,
                LangTools.LC.Localizer["Personals.PersonalsCardTitle"], LangTools.LC.Localizer["Personals.PersonalsCardDesc"], LangTools.LC.Localizer["Personals.PersonalsCardMenu"],
                EDialogType.NotDialog, Resources.Personal, ClientPermission.AssetsCardRead));

            mActiveForms = new Dictionary<string, ContainerControl>();
        }

        #region IModule Members

        public string UniqName { get { return "Personals"; } }

		public EGrantObjType ObjectType { get { return EGrantObjType.SYSTEM; } }
		public ushort IdObject { get { return 7500; } }
        public string ModuleVersion { get { return "1.0.0"; } }
        public string ModuleGroup { get { return "Standard"; } }
        public string Description { get { return LangTools.LC.Localizer["Personals.ModuleDesc"]; } }
        public System.Drawing.Icon ModuleIcon { get { return null; } }
        public List<FormInfo> Forms { get { return mFormList; } }

        private List<FormInfo> mFormList;
		public List<IConfigCanvas> ConfigCanvas { get { return null; } }

        #endregion
        #region IDockableModule Members

        /// <summary>
        /// Keyed by FormInfo.UniqName; an entry can point at a disposed form until FormFactory
        /// replaces it or the close handler removes it.
        /// </summary>
        private Dictionary<string, ContainerControl> mActiveForms;

        public bool FormIsCreated(FormInfo formInfo)
        {
            ContainerControl form;
            if (mActiveForms.TryGetValue(formInfo.UniqName, out form))
                if (!form.Disposing && !form.IsDisposed)
                    return true;
            return false;
        }

        public ContainerControl FormFactory(FormInfo formInfo, out bool isNew)
        {
            isNew = false;
            ContainerControl form;
            if (mActiveForms.TryGetValue(formInfo.UniqName, out form))
                if (!form.Disposing && !form.IsDisposed)
                    return form;
            // Clears a stale entry so the Add below cannot throw on a duplicate key; does nothing
            // when no entry exists.
            mActiveForms.Remove(formInfo.UniqName);

            // Any other name returns null with isNew false and caches nothing.
            if (formInfo.UniqName == "FPersonals")
            {
                FPersonals reportForm = new FPersonals();
                reportForm.Info = formInfo;
                reportForm.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, reportForm);
                reportForm.FormClosed += FormClosed;
                isNew = true;
                return reportForm;
            }
            return null;
        }

        /// <summary>
        /// Returns false when no form is cached under that name.
        /// </summary>
        public bool RemoveForm(FormInfo formInfo)
        {
            return mActiveForms.Remove(formInfo.UniqName);
        }

        private void FormClosed(object sender, FormClosedEventArgs e)
        {
            // Senders that are not IFormPlugin keep their entry; FormFactory later finds it
            // disposed and replaces it.
            IFormPlugin fm = sender as IFormPlugin;
            if (fm != null)
            {
                fm.Info.IsOpen = false;
                this.RemoveForm(fm.Info);
            }
        }

        #endregion
    }

    public static class MInf
    {
        public static readonly ModuleInfo ModInfo;

        static MInf()
        {
            ModInfo = new ModuleInfo();
        }
    }

    public enum ERegisteredForms : ushort { FPersonals = 7501 }
}
