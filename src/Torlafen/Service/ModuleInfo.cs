/*
 * Two plugin descriptors list their forms and hand out form instances on request. The constructor
 * fills a descriptor list. FormFactory caches each form it creates in a dictionary, keyed by the
 * form's name; for DeviceFrames with a device payload, the device serial number is appended to the
 * key. A cached form is reused only while it is neither disposing nor disposed; otherwise the
 * stale entry is dropped and a fresh form is built. Closing a form clears Info.IsOpen and removes
 * the entry through RemoveForm. MInf keeps one shared static instance of each descriptor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.Service.Tacho;

namespace Torlafen.Service
{
    /// <summary>
    /// Descriptor for module 6500 with System grant type. It offers five forms, and each one is
    /// registered with parent id 6500.
    /// </summary>
    public class ModuleInfo : IModulePlugin
    {
        /// <summary>
        /// Form descriptors in constructor order. Forms returns this same list object, so callers
        /// see and can change the live list.
        /// </summary>
        private readonly List<FormInfo> mFormList;
        /// <summary>
        /// Live form instances keyed by FormInfo.UniqName. FormFactory adds entries. FormClosed,
        /// RemoveForm and the stale-entry check in FormFactory remove them.
        /// </summary>
        private readonly Dictionary<String, ContainerControl> mActiveForms;
        private List<IConfigCanvas> mConfigCanvas;

        /// <summary>
        /// Localized titles, descriptions and menu texts are looked up once here. The descriptors
        /// therefore keep the text of whatever language is active when the instance is created.
        /// </summary>
        public ModuleInfo()
        {
            mFormList = new List<FormInfo>();
            // The first argument matches IdObject (6500) and the second is the form's own id. All
            // five forms share one permission mask: FuelDbaseCorrect, Rate_Full_GDO and
            // Rate_Reader combined.
            mFormList.Add(new FormInfo(6500, 6501, "FuelAggreParams",                   // 6501
                                        EFormType.SingleForm, EGrantObjType.System, Torlafen.LangTools.LC.Localizer["Service.FuelAggregParamsTitle"],
                                        Torlafen.LangTools.LC.Localizer["Service.FuelAggregParamsDesc"], Torlafen.LangTools.LC.Localizer["Service.FuelAggregParamsMenu"], EDialogType.NonModal,
                                        Torlafen.Service.Properties.Resources.FuelCardFile16,
                                        WebApiLibrary.Permissions.ClientPermission.FuelDbaseCorrect | WebApiLibrary.Permissions.ClientPermission.Rate_Full_GDO | WebApiLibrary.Permissions.ClientPermission.Rate_Reader
                                        ));
            mFormList.Add(new FormInfo(6500, 6502, "FuelAggregStatus",                  // 6502
                                        EFormType.SingleForm, EGrantObjType.System, Torlafen.LangTools.LC.Localizer["Service.FuelAggregStatusTitle"],
                                        Torlafen.LangTools.LC.Localizer["Service.FuelAggregStatusDesc"], Torlafen.LangTools.LC.Localizer["Service.FuelAggregStatusMenu"], EDialogType.NonModal,
                                        Torlafen.Service.Properties.Resources.FuelCardFile16,
                                        WebApiLibrary.Permissions.ClientPermission.FuelDbaseCorrect | WebApiLibrary.Permissions.ClientPermission.Rate_Full_GDO | WebApiLibrary.Permissions.ClientPermission.Rate_Reader
                                        ));
            mFormList.Add(new FormInfo(6500, 6503, "FuelAlgAnalize",                    // 6503
                                        EFormType.SingleForm, EGrantObjType.System, Torlafen.LangTools.LC.Localizer["Service.FuelAlgAnalizeTitle"],
                                        Torlafen.LangTools.LC.Localizer["Service.FuelAlgAnalizeDesc"], Torlafen.LangTools.LC.Localizer["Service.FuelAlgAnalizeMenu"], EDialogType.NonModal,
                                        Torlafen.Service.Properties.Resources.FuelCardFile16,
                                        WebApiLibrary.Permissions.ClientPermission.FuelDbaseCorrect | WebApiLibrary.Permissions.ClientPermission.Rate_Full_GDO | WebApiLibrary.Permissions.ClientPermission.Rate_Reader
                                        ));

            // The two event forms take their icon from the ResData assembly, while the three fuel
            // forms use this assembly's resources.
            mFormList.Add(new FormInfo(6500, 6504, "EventAggreParams",                   // 6504
                                        EFormType.SingleForm, EGrantObjType.System, Torlafen.LangTools.LC.Localizer["Service.EventAggregParamsTitle"],
                                        Torlafen.LangTools.LC.Localizer["Service.EventAggregParamsDesc"], Torlafen.LangTools.LC.Localizer["Service.EventAggregParamsMenu"], EDialogType.NonModal,
                                        Torlafen.ResData.Properties.Resources.Diagram16,
                                        WebApiLibrary.Permissions.ClientPermission.FuelDbaseCorrect | WebApiLibrary.Permissions.ClientPermission.Rate_Full_GDO | WebApiLibrary.Permissions.ClientPermission.Rate_Reader
                                        ));

            mFormList.Add(new FormInfo(6500, 6505, "EventAggregStatus",                   // 6505
                                        EFormType.SingleForm, EGrantObjType.System, Torlafen.LangTools.LC.Localizer["Service.EventAggregStatusTitle"],
                                        Torlafen.LangTools.LC.Localizer["Service.EventAggregStatusDesc"], Torlafen.LangTools.LC.Localizer["Service.EventAggregStatusMenu"], EDialogType.NonModal,
                                        Torlafen.ResData.Properties.Resources.Diagram16,
                                        WebApiLibrary.Permissions.ClientPermission.FuelDbaseCorrect | WebApiLibrary.Permissions.ClientPermission.Rate_Full_GDO | WebApiLibrary.Permissions.ClientPermission.Rate_Reader
                                        ));

            mActiveForms = new Dictionary<string, ContainerControl>();
        }

        #region IModulePlugin Members

        public string UniqName
        {
            get { return "Service"; }
        }

        public EGrantObjType ObjectType
        {
            get { return Kernel.EGrantObjType.System; }
        }

        /// <summary>
        /// Equals the parent id passed as the first FormInfo argument for every form in this
        /// module's list.
        /// </summary>
        public ushort IdObject
        {
            get { return 6500; }
        }

        public string ModuleVersion
        {
            get { return "1.0.0"; }
        }

        public string ModuleGroup
        {
            get { return "Service"; }
        }

        public string Description
        {
            get { return Torlafen.LangTools.LC.Localizer["Service.ModuleDesc"]; }
        }

        /// <summary>
        /// No module-level icon is supplied; each FormInfo carries its own icon.
        /// </summary>
        public Icon ModuleIcon
        {
            get { return null; }
        }

        public List<FormInfo> Forms
        {
            get { return mFormList; }
        }

        #endregion

        #region IGrantable Members

        /// <summary>
        /// Returns null rather than an empty list, so this module exposes no configuration
        /// canvases.
        /// </summary>
        public List<IConfigCanvas> ConfigCanvas
        {
            get { return null; }
        }

        /// <summary>
        /// Returns true only when a cached entry exists and that form is neither disposing nor
        /// disposed. A stale entry is left in the dictionary here; FormFactory is what removes it.
        /// </summary>
        public bool FormIsCreated(FormInfo formInfo)
        {
            ContainerControl frm;

            if (mActiveForms.TryGetValue(formInfo.UniqName, out frm) && !frm.Disposing && !frm.IsDisposed)
                return true;
            return false;
        }

        /// <summary>
        /// Returns the live cached form with isNew false when there is one. Otherwise it builds a
        /// new form chosen by UniqName, caches it and sets isNew true. For an unrecognised name it
        /// returns null, leaves isNew false and caches nothing.
        /// </summary>
        public ContainerControl FormFactory(FormInfo formInfo, out bool isNew)
        {
            isNew = false;

            ContainerControl frm;
            if (mActiveForms.TryGetValue(formInfo.UniqName, out frm) && !frm.Disposing && !frm.IsDisposed)
                return frm;
            // Drops a stale entry for a disposed form so the Add in the branches below does not
            // throw on a duplicate key. If no entry exists, this does nothing.
            mActiveForms.Remove(formInfo.UniqName);

            // Every branch follows the same order: attach Info, mark it open, cache the form under
            // UniqName, hook FormClosed, then report isNew. The hook is what later clears the
            // cache entry and the IsOpen flag.
            if (formInfo.UniqName == "FuelAggreParams")
            {
                FuelAggregParams formNew = new FuelAggregParams();
                formNew.Info = formInfo;
                formNew.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, formNew);
                // Without this handler the entry would stay until the next FormFactory call
                // noticed the form was disposed, and Info.IsOpen would stay true.
                formNew.FormClosed += FormClosed;
                isNew = true;
                return formNew;
            }

            else if (formInfo.UniqName == "FuelAggregStatus")
            {
                FFuelAggStatus formNew = new FFuelAggStatus();
                formNew.Info = formInfo;
                formNew.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, formNew);
                formNew.FormClosed += FormClosed;
                isNew = true;
                return formNew;
            }
            else if (formInfo.UniqName == "FuelAlgAnalize")
            {
                FFuelAlgAnalize formNew = new FFuelAlgAnalize();
                formNew.Info = formInfo;
                formNew.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, formNew);
                formNew.FormClosed += FormClosed;
                isNew = true;
                return formNew;
            }
            else if (formInfo.UniqName == "EventAggreParams")
            {
                EventAggregParams formNew = new EventAggregParams();
                formNew.Info = formInfo;
                formNew.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, formNew);
                formNew.FormClosed += FormClosed;
                isNew = true;
                return formNew;
            }
            else if (formInfo.UniqName == "EventAggregStatus")
            {
                FEventAggStatus formNew = new FEventAggStatus();
                formNew.Info = formInfo;
                formNew.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, formNew);
                formNew.FormClosed += FormClosed;
                isNew = true;
                return formNew;
            }
            // Reached only when UniqName matches none of the five registered forms.
            return null;
        }


        /// <summary>
        /// Removes the cache entry keyed by UniqName. Returns false if no such entry existed.
        /// </summary>
        public Boolean RemoveForm(FormInfo formInfo)
        {
            return mActiveForms.Remove(formInfo.UniqName);
        }

        /// <summary>
        /// Runs when a form created by FormFactory closes. It resets the open flag and drops the
        /// form's cache entry.
        /// </summary>
        void FormClosed(object sender, FormClosedEventArgs e)
        {
            // A sender that does not implement IFormPlugin is ignored, and its cache entry stays
            // until the disposal check in FormFactory removes it.
            IFormPlugin form = sender as IFormPlugin;
            if (form != null)
            {
                form.Info.IsOpen = false;
                RemoveForm(form.Info);
            }
        }

        #endregion
    }
    /// <summary>
    /// Descriptor for module 6600 with UserGroup grant type. It follows the same caching pattern as
    /// ModuleInfo, except that DeviceFrames windows can be keyed per device serial number.
    /// </summary>
    public class AdminModuleInfo : IModulePlugin
    {
        private readonly List<FormInfo> mFormList;
        private readonly Dictionary<String, ContainerControl> mActiveForms;
        private List<IConfigCanvas> mConfigCanvas;

        public AdminModuleInfo()
        {
            mFormList = new List<FormInfo>();
            // Each form is registered with parent id 6600 and the same three-flag permission mask
            // used by the Service module.
            mFormList.Add(new FormInfo(6600, 6601, "FormDevicesInfo",                   // 6601
                                        EFormType.SingleForm, EGrantObjType.UserGroup, Torlafen.LangTools.LC.Localizer["Service.FormDevicesInfoTitle"],
                                        Torlafen.LangTools.LC.Localizer["Service.FormDevicesInfoDesc"], Torlafen.LangTools.LC.Localizer["Service.FormDevicesInfoMenu"], EDialogType.NonModal,
                                        Torlafen.Service.Properties.Resources.FStatus16,
                                        WebApiLibrary.Permissions.ClientPermission.FuelDbaseCorrect | WebApiLibrary.Permissions.ClientPermission.Rate_Full_GDO | WebApiLibrary.Permissions.ClientPermission.Rate_Reader
                                        ));
            
            // Form id 6507 sits under parent 6600. Its title and description are fixed Polish text
            // rather than localizer lookups, and its menu text is empty.
            mFormList.Add(new FormInfo(6600, 6507, "DeviceFrames",                   // 6507
                                        EFormType.SingleForm, EGrantObjType.UserGroup, "Ramki",
                                        "Ramki żródłowe ITek'a", "", EDialogType.NonModal,
                                        Torlafen.ResData.Properties.Resources.Device16,
                                        WebApiLibrary.Permissions.ClientPermission.FuelDbaseCorrect | WebApiLibrary.Permissions.ClientPermission.Rate_Full_GDO | WebApiLibrary.Permissions.ClientPermission.Rate_Reader
                                        ));

            mFormList.Add(new FormInfo(6600, 6602, "FormDevicesEfficient",                   
                                        EFormType.SingleForm, EGrantObjType.UserGroup, Torlafen.LangTools.LC.Localizer["Service.FormDevicesEfficientTitle"],
                                        Torlafen.LangTools.LC.Localizer["Service.FormDevicesEfficientDesc"], Torlafen.LangTools.LC.Localizer["Service.FormDevicesEfficientMenu"], EDialogType.NonModal,
                                        Torlafen.Service.Properties.Resources.FStatus16,
                                        WebApiLibrary.Permissions.ClientPermission.FuelDbaseCorrect | WebApiLibrary.Permissions.ClientPermission.Rate_Full_GDO | WebApiLibrary.Permissions.ClientPermission.Rate_Reader
                                        ));

            // Also uses fixed Polish text instead of the localizer, with an icon from this
            // assembly's resources.
            mFormList.Add(new FormInfo(6600, 6508, "TachoDriverActivities",                   // 6508: Tacho - czynności kierowcy
                                        EFormType.SingleForm, EGrantObjType.UserGroup, "Tachograf - czynności kierowcy",
                                        "Tachograf - czynności kierowcy", "Tachograf - czynności kierowcy", EDialogType.NonModal,
                                        Properties.Resources.tachoActivities1,
                                        WebApiLibrary.Permissions.ClientPermission.FuelDbaseCorrect | WebApiLibrary.Permissions.ClientPermission.Rate_Full_GDO | WebApiLibrary.Permissions.ClientPermission.Rate_Reader
                                        ));

            mActiveForms = new Dictionary<string, ContainerControl>();
        }

        #region IModulePlugin Members

        public string UniqName
        {
            get { return "ServerAdmin"; }
        }

        public EGrantObjType ObjectType
        {
            get { return Kernel.EGrantObjType.UserGroup; }
        }

        public ushort IdObject
        {
            get { return 6600; }
        }

        public string ModuleVersion
        {
            get { return "1.0.0"; }
        }

        public string ModuleGroup
        {
            get { return "ServerAdmin"; }
        }

        public string Description
        {
            get { return Torlafen.LangTools.LC.Localizer["ServerAdmin.ModuleDesc"]; }
        }

        public Icon ModuleIcon
        {
            get { return null; }
        }

        public List<FormInfo> Forms
        {
            get { return mFormList; }
        }

        #endregion

        #region IGrantable Members

        public List<IConfigCanvas> ConfigCanvas
        {
            get { return null; }
        }

        /// <summary>
        /// Looks the form up by plain UniqName, without the serial suffix that FormFactory can add
        /// for DeviceFrames.
        /// </summary>
        public bool FormIsCreated(FormInfo formInfo)
        {
            ContainerControl frm;

            if(mActiveForms.TryGetValue(formInfo.UniqName, out frm) && !frm.Disposing && !frm.IsDisposed)
                return true;
            return false;
        }


        /// <summary>
        /// Works like ModuleInfo.FormFactory, except for how the cache key is built. For
        /// unrecognised names it returns null with isNew false.
        /// </summary>
        public ContainerControl FormFactory(FormInfo formInfo, out bool isNew)
        {
            isNew = false;
            
            ContainerControl frm;
            // The cache key defaults to UniqName and is extended only in the DeviceFrames case
            // below.
            string key = formInfo.UniqName;
            // The result is null when Params is not a FormMessageArgs, and the per-device key is
            // then skipped.
            FormMessageArgs msgArgs = formInfo.Params as FormMessageArgs;

            // Only DeviceFrames carrying an MSG_DeviceInfo payload gets a per-device key. For
            // example, serial number 1234 gives the key "DeviceFrames1234", so each device gets
            // its own window.
            if(formInfo.UniqName == "DeviceFrames" && msgArgs != null && msgArgs.Params is Shared.Communication3.MSG_DeviceInfo)
            {
                Shared.Communication3.MSG_DeviceInfo msg = (Shared.Communication3.MSG_DeviceInfo) msgArgs.Params;
                key += msg.S_SerialNumber.ToString();
            }
            
            // A live form under the key is returned as is. A disposing or disposed one is removed,
            // so the Add in a branch below does not throw on a duplicate key.
            if (mActiveForms.TryGetValue(key, out frm))
            {
                if (frm.Disposing == false && frm.IsDisposed == false)
                    return frm;
                else
                    mActiveForms.Remove(key); 
            }

            if(formInfo.UniqName == "FormDevicesInfo")
            {
                FrmDevicesInfo formNew = new FrmDevicesInfo();
                formNew.Info = formInfo;
                formNew.Info.IsOpen = true;
                // Cached under UniqName, which for this form equals key, because only DeviceFrames
                // gets a suffix.
                mActiveForms.Add(formInfo.UniqName, formNew);
                formNew.FormClosed += FormClosed;
                isNew = true;
                return formNew;
            }

            if (formInfo.UniqName == "DeviceFrames")
            {
                FRMDeviceFrames formNew = new FRMDeviceFrames();
                formNew.Info = formInfo;
                formNew.Info.IsOpen = true;
                // Cached under the composite key. Opening frames for a second serial number
                // therefore creates a second window, while repeating the same serial returns the
                // existing one.
                mActiveForms.Add(key, formNew);
                formNew.FormClosed += FormClosed;
                isNew = true;
                return formNew;
            }

            if (formInfo.UniqName == "FormDevicesEfficient")
            {
                FRMDevicesEfficient formNew = new FRMDevicesEfficient();
                formNew.Info = formInfo;
                formNew.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, formNew);
                formNew.FormClosed += FormClosed;
                isNew = true;
                return formNew;
            }

            if (formInfo.UniqName == "TachoDriverActivities")
            {
                FRMTachoDriverActivity formNew = new FRMTachoDriverActivity();
                formNew.Info = formInfo;
                formNew.Info.IsOpen = true;
                // Here key equals UniqName, so this behaves like the other single-instance forms.
                mActiveForms.Add(key, formNew);
                formNew.FormClosed += FormClosed;
                isNew = true;
                return formNew;
            }

            return null;
        }


        /// <summary>
        /// Removes the entry stored under plain UniqName and returns whether it existed.
        /// </summary>
        public Boolean RemoveForm(FormInfo formInfo)
        {
            return mActiveForms.Remove(formInfo.UniqName);
        }

        /// <summary>
        /// Same close handling as in ModuleInfo: clear IsOpen, then remove the cache entry through
        /// RemoveForm.
        /// </summary>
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

    /// <summary>
    /// One shared instance of each descriptor, created during static initialization. Every caller
    /// uses the same form lists and the same cache of open forms.
    /// </summary>
    public static class MInf
    {
        public static readonly ModuleInfo ModInfo = new ModuleInfo();
        public static readonly AdminModuleInfo AdminModInfo = new AdminModuleInfo();
    }
}
