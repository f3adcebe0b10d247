using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.LangTools;
using WebApiLibrary.Permissions;

namespace Torlafen.Reports
{
    /// <summary>
    /// Informacja o module raportow standardowych: the report windows of ERegisteredForms, at most
    /// one live window per report name, and the configuration canvases of the reports.
    /// </summary>
    public partial class ModuleInfo : IModulePlugin, IGrantable
    {
        /// <summary>
        /// Report descriptors in the order of ERegisteredForms; every one needs a branch in
        /// CreateForm, or opening it returns null.
        /// </summary>
        private List<FormInfo> mFormList;

        /// <summary>
        /// Open report windows keyed by FormInfo.UniqName; an entry is removed when its window raises
        /// FormClosed.
        /// </summary>
        private Dictionary<string, ContainerControl> mActiveForms;

        private List<IConfigCanvas> mConfigCanvas;

        public ModuleInfo()
        {
            mFormList = new List<FormInfo>();
            foreach (ERegisteredForms form in Enum.GetValues(typeof(ERegisteredForms)))
            {
                string name = form.ToString();
                mFormList.Add(new FormInfo(IdObject, (ushort)form, name, EFormType.MdiForm,
                    EGrantObjType.OwnerUnit, LC.Localizer["StdReports." + name + "_Title"],
                    LC.Localizer["StdReports." + name + "_Desc"], LC.Localizer["StdReports." + name + "_Menu"],
                    EDialogType.None, Torlafen.ResData.Properties.Resources.Report16,
                    ClientPermission.FSh | ClientPermission.RO));
            }
            mActiveForms = new Dictionary<string, ContainerControl>();
        }

        #region IModulePlugin Members

        public string UniqName
        {
            get { return "Reports"; }
        }

        public EGrantObjType ObjectType
        {
            get { return EGrantObjType.Reports; }
        }

        public string ModuleVersion
        {
            get { return "1.0.0"; }
        }

        public string ModuleGroup
        {
            get { return "Standard"; }
        }

        /// <summary>
        /// The module id the forms carry (FormInfo.IdModule), by which the main form finds this module.
        /// </summary>
        public ushort IdObject
        {
            get { return (ushort)ERegisteredModules.modReports; }
        }

        public string Description
        {
            get { return LC.Localizer["StdReports.ModuleDesc"]; }
        }

        public Icon ModuleIcon
        {
            get { return null; }
        }

        public List<FormInfo> Forms
        {
            get { return mFormList; }
        }

        public List<IConfigCanvas> ConfigCanvas
        {
            get
            {
                // Built on first read and kept, so every caller gets the same canvases.
                if (mConfigCanvas == null)
                {
                    mConfigCanvas = new List<IConfigCanvas>();
                    mConfigCanvas.Add(new ReportsCfgCanv());
                    mConfigCanvas.Add(new RepMailCfgCanv());
                }
                return mConfigCanvas;
            }
        }

        #endregion

        #region IFormPlugin

        public bool FormIsCreated(FormInfo formInfo)
        {
            ContainerControl activeForm;
            if (mActiveForms.TryGetValue(formInfo.UniqName, out activeForm))
            {
                if (!activeForm.Disposing && !activeForm.IsDisposed)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the live window of the report with isNew false, or builds, registers and returns a
        /// new one; null for a name that is no report of this module.
        /// </summary>
        public ContainerControl FormFactory(FormInfo formInfo, out bool isNew)
        {
            isNew = false;
            ContainerControl newForm;
            if (mActiveForms.TryGetValue(formInfo.UniqName, out newForm))
            {
                if (!newForm.Disposing && !newForm.IsDisposed)
                    return newForm;
            }
            mActiveForms.Remove(formInfo.UniqName);

            Form form = null;
            CreateForm(formInfo.UniqName, ref form);
            if (form == null)
                CreateMapForm(formInfo.UniqName, ref form);
            if (form == null)
                CreateAutoGenForm(formInfo.UniqName, ref form);
            if (form == null)
                return null;
            ((IFormPlugin)form).Info = formInfo;
            formInfo.IsOpen = true;
            mActiveForms.Add(formInfo.UniqName, form);
            form.FormClosed += new FormClosedEventHandler(FormClosed);
            isNew = true;
            return form;
        }

        /// <summary>
        /// Makes the report window of the name (ModuleInfo.Forms.cs, which names the windows that do
        /// not build yet);
        /// leaves form null for a name that is no report of this module.
        /// </summary>
        static partial void CreateForm(string uniqName, ref Form form);

        /// <summary>
        /// The same for the windows whose data or views use the maps module (ModuleInfo.MapForms.cs);
        /// while that file is out of the build, these names open nothing.
        /// </summary>
        static partial void CreateMapForm(string uniqName, ref Form form);

        /// <summary>
        /// The same for the windows that offer scheduled mailing (FormAutoGenParams, whose recipient
        /// picker is the CommonComp workers filter) (ModuleInfo.AutoGenForms.cs).
        /// </summary>
        static partial void CreateAutoGenForm(string uniqName, ref Form form);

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
