/*
 * Describes two plugin modules to the host and manages the report forms each one offers. Each
 * descriptor fills a fixed list of FormInfo entries in its constructor and exposes that list
 * through Forms. FormFactory later receives one of those entries and either returns the live form
 * already cached under its UniqName or builds a new one and records it in mActiveForms. Each new
 * form has its FormClosed event wired back to the descriptor, which clears the entry's IsOpen flag
 * and drops the cache entry, so the next FormFactory call for that name builds a fresh form. MInf
 * holds one shared instance of each descriptor.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using Torlafen.Plugins;
using Torlafen.Kernel;
using Torlafen.Reports;
using WebApiLibrary.Permissions;
using Torlafen.LangTools;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Module descriptor that gives the host and the grant system fixed identity values and offers
    /// ten report forms; every name put into the form list has a matching branch in FormFactory.
    /// </summary>
    public class ModuleInfo : IModulePlugin, IGrantable
    {
        /// <summary>
        /// Fixed module key, distinct from the "DynamicDrive" key of DriveDynamicModuleInfo below.
        /// </summary>
        public string UniqName
        {
            get { return "Analisys"; }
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
            get { return "Standard"; }
        }

        /// <summary>
        /// Grant id of the module itself; it is not the 9500 passed as the first argument of every
        /// FormInfo built in the constructor.
        /// </summary>
        public ushort IdObject
        {
            get { return 8000; }
        }

        /// <summary>
        /// The localizer is queried on every read; the text is not cached here.
        /// </summary>
        public string Description
        {
            get { return LC.Localizer["Analisys.ModuleDesc"]; }
        }

        public Icon ModuleIcon
        {
            get 
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the list object itself rather than a copy, so any change a caller makes to it
        /// changes what this module reports.
        /// </summary>
        public List<FormInfo> Forms
        {
            get { return mFormList; }
        }

        /// <summary>
        /// This module supplies no configuration canvases and returns null, unlike
        /// DriveDynamicModuleInfo, which builds one lazily.
        /// </summary>
        public List <IConfigCanvas> ConfigCanvas
        { 
            get{return null;}
        }

        /// <summary>
        /// Cache of forms built by FormFactory, keyed by FormInfo.UniqName, so each name has at
        /// most one entry; entries leave through FormClosed, through RemoveForm, or when
        /// FormFactory finds the cached control already disposed.
        /// </summary>
        private Dictionary<string, ContainerControl> mActiveForms;
        /// <summary>
        /// Filled once in the constructor and never rebuilt; the order of the Add calls is the
        /// order callers see in Forms.
        /// </summary>
        private List<FormInfo> mFormList;
        
        private List <IConfigCanvas> mConfigCanvas; // список конфигурационных объектов модуля

        /// <summary>
        /// Builds the form catalogue first and the cache last; all localized titles, descriptions
        /// and menu texts are resolved now, once, rather than on each read.
        /// </summary>
        public ModuleInfo()
        {
            mFormList = new List<FormInfo>();
            // The third argument is the string FormFactory tests against UniqName, so a new entry
            // needs a matching branch there or FormFactory returns null for it. This entry is
            // added first although its second id, 9509, is the highest of the group.
            mFormList.Add(new FormInfo(9500,
                                       9509,
                                       "RWF_PO",
                                       EFormType.FormFromFileSystem,
                                       EGrantObjType.Plugin,
                                       LC.Localizer["StdReports.Rwf_PO_Title"],
                                       LC.Localizer["StdReports.Rwf_PO_Desc"],
                                       LC.Localizer["StdReports.Rwf_POL_Menu"],
                                       EDialogType.None,
                                       Torlafen.ResData.Properties.Resources.RepRwfPo, 
                                       ClientPermission.OperationManagement | ClientPermission.StandardReports,
                                       null));

            // The entries from RWF_PO through AGCVForm use EFormType.FormFromFileSystem and
            // require both flags, OperationManagement and StandardReports, combined with a bitwise
            // OR.
            mFormList.Add(new FormInfo(9500,
                                       9501,
                                       "ASP_PO",
                                       EFormType.FormFromFileSystem,
                                       EGrantObjType.Plugin,
                                       LC.Localizer["Analisys.ASP_PO_Title"],
                                       LC.Localizer["Analisys.ASP_PO_Desc"],
                                       LC.Localizer["Analisys.ASP_PO_Menu"],
                                       EDialogType.None,
                                       Torlafen.ResData.Properties.Resources.Diagram16,
                                       ClientPermission.OperationManagement | ClientPermission.StandardReports,
                                       null));

            mFormList.Add(new FormInfo(9500,
                                       9502,
                                       "AP_PO",
                                       EFormType.FormFromFileSystem,
                                       EGrantObjType.Plugin,
                                       LC.Localizer["Analisys.AP_PO_Title"],
                                       LC.Localizer["Analisys.AP_PO_Desc"],
                                       LC.Localizer["Analisys.AP_PO_Menu"],
                                       EDialogType.None,
                                       Torlafen.ResData.Properties.Resources.Diagram16,
                                       ClientPermission.OperationManagement | ClientPermission.StandardReports,
                                       null));

            mFormList.Add(new FormInfo(9500,
                                       9510,
                                       "ASPM_PO",
                                       EFormType.FormFromFileSystem,
                                       EGrantObjType.Plugin,
                                       LC.Localizer["Analisys.ASPM_PO_Title"],
                                       LC.Localizer["Analisys.ASPM_PO_Desc"],
                                       LC.Localizer["Analisys.ASPM_PO_Menu"],
                                       EDialogType.None,
                                       Torlafen.ResData.Properties.Resources.Diagram16,
                                       ClientPermission.OperationManagement | ClientPermission.StandardReports,
                                       null));

            mFormList.Add(new FormInfo(9500,
                                       9503,
                                       "AGCVForm",
                                       EFormType.FormFromFileSystem,
                                       EGrantObjType.Plugin,
                                       LC.Localizer["Analisys.AGCVForm_Title"],
                                       LC.Localizer["Analisys.AGCVForm_Desc"],
                                       LC.Localizer["Analisys.AGCVForm_Menu"],
                                       EDialogType.None,
                                       Torlafen.ResData.Properties.Resources.Diagram16,
                                       ClientPermission.OperationManagement | ClientPermission.StandardReports,
                                       null));

            // From here on the entries use EFormType.Form, carry the money16 image and require
            // StandardReports alone.
            mFormList.Add(new FormInfo(9500,
                                       9504,
                                       "AV_FUEL",
                                       EFormType.Form,
                                       EGrantObjType.Plugin,
                                       LC.Localizer["Analisys.AV_FUEL_Title"],
                                       LC.Localizer["Analisys.AV_FUEL_Desc"],
                                       LC.Localizer["Analisys.AV_FUEL_Menu"],
                                       EDialogType.None,
                                       Torlafen.ResData.Properties.Resources.money16,
                                       ClientPermission.StandardReports,
                                       null));

            mFormList.Add(new FormInfo(9500,
                                       9505,
                                       "AV_FUEL_PO",
                                       EFormType.Form,
                                       EGrantObjType.Plugin,
                                       LC.Localizer["Analisys.AV_FUEL_PO_Title"],
                                       LC.Localizer["Analisys.AV_FUEL_PO_Desc"],
                                       LC.Localizer["Analisys.AV_FUEL_PO_Menu"],
                                       EDialogType.None,
                                       Torlafen.ResData.Properties.Resources.money16,
                                       ClientPermission.StandardReports,
                                       null));

            mFormList.Add(new FormInfo(9500,
                                       9506,
                                       "COST_PO",
                                       EFormType.Form,
                                       EGrantObjType.Plugin,
                                       LC.Localizer["Analisys.COST_PO_Title"],
                                       LC.Localizer["Analisys.COST_PO_Desc"],
                                       LC.Localizer["Analisys.COST_PO_Menu"],
                                       EDialogType.None,
                                       Torlafen.ResData.Properties.Resources.money16,
                                       ClientPermission.StandardReports,
                                       null));

            mFormList.Add(new FormInfo(9500,
                                       9507,
                                       "COST_ALL",
                                       EFormType.Form,
                                       EGrantObjType.Plugin,
                                       LC.Localizer["Analisys.COST_ALL_Title"],
                                       LC.Localizer["Analisys.COST_ALL_Desc"],
                                       LC.Localizer["Analisys.COST_ALL_Menu"],
                                       EDialogType.None,
                                       Torlafen.ResData.Properties.Resources.money16,
                                       ClientPermission.StandardReports,
                                       null));

            mFormList.Add(new FormInfo(9500,
                                       9508,
                                       "KM_POL",
                                       EFormType.Form,
                                       EGrantObjType.Plugin,
                                       LC.Localizer["Analisys.KM_POL_Title"],
                                       LC.Localizer["Analisys.KM_POL_Desc"],
                                       LC.Localizer["Analisys.KM_POL_Menu"],
                                       EDialogType.None,
                                       Torlafen.ResData.Properties.Resources.money16,
                                       ClientPermission.StandardReports,
                                       null));
            
            // Created empty; forms are only added when FormFactory builds them.
            mActiveForms = new Dictionary<string, ContainerControl>();
        }


        /// <summary>
        /// Reports whether a usable form is cached for this name. A cached control that is
        /// disposing or disposed counts as absent, but its stale entry stays until FormFactory or
        /// RemoveForm removes it.
        /// </summary>
        public bool FormIsCreated(FormInfo formInfo)
        {
            ContainerControl ctrl;
            if (mActiveForms.TryGetValue(formInfo.UniqName, out ctrl))
            {
                if (!ctrl.Disposing && !ctrl.IsDisposed)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the cached form when it is still alive, with isNew false. Otherwise it builds
        /// the form chosen by the exact, case-sensitive UniqName, caches it and sets isNew true, so
        /// the caller can tell whether the control still needs to be shown or placed.
        /// </summary>
        public ContainerControl FormFactory(FormInfo formInfo, out bool isNew)
        {
            // Stays false on both the reuse path and the unknown-name path.
            isNew = false;
            ContainerControl ctrl;
            if (mActiveForms.TryGetValue(formInfo.UniqName, out ctrl))
            {
                // A control that is disposing or disposed falls through, so closing a form never
                // blocks it from being opened again.
                if (!ctrl.Disposing && !ctrl.IsDisposed)
                    return ctrl;
            }
            // Clears any stale entry before the branches below call Dictionary.Add, which throws
            // ArgumentException when the key is already present; removing a key that is absent
            // does nothing.
            mActiveForms.Remove(formInfo.UniqName);

            if (formInfo.UniqName == "ASP_PO")
            {
                AspPoForm form = new AspPoForm();
                form.Info = formInfo;
                // Assigns the caller's FormInfo object to the form and flags it open; FormClosed
                // later clears the same flag through the form's Info.
                form.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, form);
                // Without this subscription a closed form would stay in mActiveForms until the
                // next FormFactory call found it disposed.
                form.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return form;
            }

            if (formInfo.UniqName == "AP_PO")
            {
                ApPoForm form = new ApPoForm();
                form.Info = formInfo;
                form.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, form);
                form.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return form;
            }

            if (formInfo.UniqName == "ASPM_PO")
            {
                AspmPoForm form = new AspmPoForm();
                form.Info = formInfo;
                form.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, form);
                form.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return form;
            }

            if (formInfo.UniqName == "AGCVForm")
            {
                AGCVForm form = new AGCVForm();
                form.Info = formInfo;
                form.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, form);
                form.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return form;
            }

            if (formInfo.UniqName == "AV_FUEL")
            {
                AvFuelForm form = new AvFuelForm();
                form.Info = formInfo;
                form.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, form);
                form.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return form;
            }

            if (formInfo.UniqName == "AV_FUEL_PO")
            {
                AvFuelPoForm form = new AvFuelPoForm();
                form.Info = formInfo;
                form.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, form);
                form.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return form;
            }


            if (formInfo.UniqName == "COST_PO")
            {
                CostPoForm form = new CostPoForm();
                form.Info = formInfo;
                form.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, form);
                form.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return form;
            }
            if (formInfo.UniqName == "COST_ALL")
            {
                CostAllForm form = new CostAllForm();
                form.Info = formInfo;
                form.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, form);
                form.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return form;
            }

            if (formInfo.UniqName == "KM_POL")
            {
                KmPolForm form = new KmPolForm();
                form.Info = formInfo;
                form.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, form);
                form.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return form;
            }

            if (formInfo.UniqName == "RWF_PO")
            {
                RwfPoForm form = new RwfPoForm();
                form.Info = formInfo;
                form.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, form);
                form.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return form;
            }
            // Unknown names produce no form and leave the cache unchanged; isNew is still false
            // here.
            return null;
        }

        /// <summary>
        /// Only forgets the cache entry and returns whether one existed; it neither closes nor
        /// disposes the control.
        /// </summary>
        public bool RemoveForm(FormInfo formInfo)
        {
            return mActiveForms.Remove(formInfo.UniqName);
        }

        /// <summary>
        /// Close handler shared by every form this descriptor builds. A sender that does not
        /// implement IFormPlugin is ignored, and its entry is then dropped only when FormFactory
        /// next finds it disposed.
        /// </summary>
        private void FormClosed(System.Object sender, FormClosedEventArgs e)
        {
            IFormPlugin ctrl = sender as IFormPlugin;
            if (ctrl != null)
            {
                ctrl.Info.IsOpen = false;
                this.RemoveForm(ctrl.Info);
            }
        }
    }

    /// <summary>
    /// Second descriptor with the same caching pattern as ModuleInfo; it offers a single form and
    /// one configuration canvas, and its IdObject, 9600, equals the first argument of its FormInfo.
    /// </summary>
    public class DriveDynamicModuleInfo : IModulePlugin, IGrantable
    {
        public string UniqName
        {
            get { return "DynamicDrive"; }
        }

        public EGrantObjType ObjectType
        {
            get { return EGrantObjType.DynamicDrivePlugin; }
        }

        public string ModuleVersion
        {
            get { return "1.0.0"; }
        }

        public string ModuleGroup
        {
            get { return "DynamicDrive"; }
        }

        public ushort IdObject
        {
            get { return 9600; }
        }

        public string Description
        {
            get { return LC.Localizer["Analisys.DynamicModuleDesc"]; }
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
        /// Built on first read and then reused, so every caller gets the same list holding a single
        /// AnalisysCfgCanv instance.
        /// </summary>
        public List<IConfigCanvas> ConfigCanvas
        {
            get 
            {
                if (mConfigCanvas == null)
                {
                    mConfigCanvas = new List<IConfigCanvas>();
                    AnalisysCfgCanv ctrl = new AnalisysCfgCanv();
                    mConfigCanvas.Add(ctrl);
                }
                
                return mConfigCanvas;
            }
        }

        private Dictionary<string, ContainerControl> mActiveForms;
        private List<FormInfo> mFormList;

        private List<IConfigCanvas> mConfigCanvas; // список конфигурационных объектов модуля

        /// <summary>
        /// Fills the one-entry catalogue, then creates the empty cache.
        /// </summary>
        public DriveDynamicModuleInfo()
        {
            mFormList = new List<FormInfo>();

            mFormList.Add(new FormInfo(9600,
                                       9601,
                                       "ADYN_PO",
                                       EFormType.FormFromFileSystem,
                                       EGrantObjType.DynamicDrivePlugin,
                                       LC.Localizer["Analisys.ADYN_PO_Title"],
                                       LC.Localizer["Analisys.ADYN_PO_Desc"],
                                       LC.Localizer["Analisys.ADYN_PO_Menu"],
                                       EDialogType.None,
                                       Torlafen.ResData.Properties.Resources.Diagram16,
                                       ClientPermission.OperationManagement | ClientPermission.StandardReports,
                                       null));

            mActiveForms = new Dictionary<string, ContainerControl>();
        }

        public bool FormIsCreated(FormInfo formInfo)
        {
            ContainerControl ctrl;
            if (mActiveForms.TryGetValue(formInfo.UniqName, out ctrl))
            {
                if (!ctrl.Disposing && !ctrl.IsDisposed)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Same reuse-or-build logic as ModuleInfo.FormFactory, with "ADYN_PO" as the only name
        /// that produces a form.
        /// </summary>
        public ContainerControl FormFactory(FormInfo formInfo, out bool isNew)
        {
            isNew = false;
            ContainerControl ctrl;
            if (mActiveForms.TryGetValue(formInfo.UniqName, out ctrl))
            {
                if (!ctrl.Disposing && !ctrl.IsDisposed)
                    return ctrl;
            }
            // Needed before Add below for the same reason as in ModuleInfo: a stale key would make
            // Dictionary.Add throw.
            mActiveForms.Remove(formInfo.UniqName);

            if (formInfo.UniqName == "ADYN_PO")
            {
                ADynPoForm form = new ADynPoForm();
                form.Info = formInfo;
                form.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, form);
                form.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return form;
            }
            // Any other name yields null with isNew false.
            return null;
        }

        public bool RemoveForm(FormInfo formInfo)
        {
            return mActiveForms.Remove(formInfo.UniqName);
        }

        /// <summary>
        /// Marks the closed form's entry as not open and drops it from this descriptor's cache.
        /// </summary>
        private void FormClosed(System.Object sender, FormClosedEventArgs e)
        {
            IFormPlugin ctrl = sender as IFormPlugin;
            if (ctrl != null)
            {
                ctrl.Info.IsOpen = false;
                this.RemoveForm(ctrl.Info);
            }
        }
    }

    /// <summary>
    /// Holds one process-wide instance of each descriptor, so their form caches and IsOpen flags
    /// are shared by every caller that goes through MInf.
    /// </summary>
    public static class MInf
    { 
        public static readonly ModuleInfo ModInfo = new ModuleInfo();
        public static readonly DriveDynamicModuleInfo DDynModInfo = new DriveDynamicModuleInfo();
    }
}
