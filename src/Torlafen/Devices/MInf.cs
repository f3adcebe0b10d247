/*
 * Registers the Devices module with the plugin host. The constructor lists five windows under
 * module id 0xDAC, and FormFactory turns a FormInfo into a live form, reusing one that is still
 * open. Open forms are kept in mActiveForms, keyed by UniqName. FormFactory adds an entry and
 * hooks the form's FormClosed; the FormClosed handler then clears IsOpen and removes the entry
 * through RemoveForm. FormIsCreated reads the same registry without changing it, and MInf holds
 * the single ModuleInfo instance.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Devices.Properties;
using WebApiLibrary.Permissions;

namespace Torlafen.Devices
{
    /// <summary>
    /// Module entry point that lists the module's windows, builds them on request and keeps one
    /// open instance per window name.
    /// </summary>
    public class ModuleInfo : IModulePlugin
    {
        /// <summary>
        /// Every listed window is given this same permission value.
        /// </summary>
        private const ClientPermission FormPermission = (ClientPermission)37;

        public ModuleInfo()
            : base()
        {
            // Each entry pairs module id 0xDAC with its own form id, 0xDAD to 0xDB1, and with the
            // UniqName that FormFactory matches. The titles are read from LC.Localizer here, so it
            // must be set before MInf is first touched; otherwise the indexer calls fail.
            mFormList = new List<FormInfo>();

            //Naglowka nie dodawac!
            mFormList.Add(new FormInfo(0xDAC, 0xDAD, "FListDevices", (EFormType)0x1, EGrantObjType.Main, LC.Localizer["Devices.DeviceCardTitle"], LC.Localizer["Devices.DeviceCardDesc"], LC.Localizer["Devices.DeviceCardMenu"], EDialogType.NoModal, Resources.Hardware16, FormPermission, null));
            mFormList.Add(new FormInfo(0xDAC, 0xDAE, "FMMCManager", (EFormType)0x40, EGrantObjType.Main, LC.Localizer["Devices.MMCManagerTitle"], LC.Localizer["Devices.MMCManagerDesc"], LC.Localizer["Devices.MMCManagerMenu"], EDialogType.Window, Resources.SDCardRead16, FormPermission, null));
            mFormList.Add(new FormInfo(0xDAC, 0xDAF, "FMMCCardFormat", (EFormType)0x40, EGrantObjType.Main, LC.Localizer["Devices.MMCCardFormatTitle"], LC.Localizer["Devices.MMCCardFormatDesc"], LC.Localizer["Devices.MMCCardFormatMenu"], EDialogType.Modal, Resources.SDCardFormat16, FormPermission, null));
            // Id 0xDB0 is FormMsgsTypes.ftMeasObjCard. For this name FormFactory builds FCardCars
            // from Torlafen.CardFiles.
            mFormList.Add(new FormInfo(0xDAC, 0xDB0, "FCardMObjects", (EFormType)0x1, EGrantObjType.Main, LC.Localizer["Devices.MeasureObjCardTitle"], LC.Localizer["Devices.MeasureObjCardDesc"], LC.Localizer["Devices.MeasureObjCardMenu"], EDialogType.NoModal, Resources.MObj16, FormPermission, null));
            mFormList.Add(new FormInfo(0xDAC, 0xDB1, "FMMCStatus", (EFormType)0x40, EGrantObjType.Main, LC.Localizer["Devices.MMCStatusTitle"], LC.Localizer["Devices.MMCStatusDesc"], LC.Localizer["Devices.MMCStatusMenu"], EDialogType.Modal, Resources.SerwerDataStatus16, FormPermission, null));

            // Keyed by FormInfo.UniqName. An entry stays here from creation until its form is
            // closed.
            mActiveForms = new Dictionary<string, ContainerControl>();

        }

        #region IModeule Members

        private List<FormInfo> mFormList;
        private Dictionary<string, ContainerControl> mActiveForms;

        public string UniqName
        {
            get { return "Devices"; }
        }

        public EGrantObjType ObjectType
        {
            // The module itself reports EGrantObjType.None, while each of its forms uses Main.
            get { return EGrantObjType.None; }
        }

        public ushort IdObject
        {
            // Same value as the module id in every FormInfo above and as
            // FormMsgsTypes.ptListDevice.
            get { return 0xDAC; }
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
            get { return LC.Localizer["Devices.ModuleDesc"]; }
        }

        public System.Drawing.Icon ModuleIcon
        {
            get { return null; }
        }

        /// <summary>
        /// Returns the list itself, not a copy, so changes made by a caller reach the module.
        /// </summary>
        public List<FormInfo> Forms
        {
            get { return mFormList; }
        }

        #endregion

        #region IPlugins Members

        private List<IConfigCanvas> mConfigCanvas;
        public List<IConfigCanvas> ConfigCanvas
        {
            get
            {
                // Built on first access; later calls return the same list and the same page
                // instance.
                if (mConfigCanvas == null)
                {
                    mConfigCanvas = new List<IConfigCanvas>();
                    // The only settings page is the MMC manager's.
                    IConfigCanvas cfgCtrl = new MMCMngrCfgCanv();
                    mConfigCanvas.Add(cfgCtrl);
                }
                return mConfigCanvas;
            }
        }

        /// <summary>
        /// A form that is being disposed counts as not created, so it can be replaced.
        /// </summary>
        public bool FormIsCreated(FormInfo formInfo)
        {
            ContainerControl ctrl;

            // An entry for a disposed form is left in place here; FormFactory removes it before
            // building the next one.
            if (mActiveForms.TryGetValue(formInfo.UniqName, out ctrl))
            {
                if (!ctrl.Disposing && !ctrl.IsDisposed)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the live instance for this name with isNew false, or builds a new one with isNew
        /// true. Returns null for an unknown name.
        /// </summary>
        public ContainerControl FormFactory(FormInfo formInfo, out bool isNew)
        {
            isNew = false;
            ContainerControl ctrl;

            // Same liveness test as FormIsCreated.
            if (mActiveForms.TryGetValue(formInfo.UniqName, out ctrl) && !ctrl.Disposing && !ctrl.IsDisposed)
            {
                return ctrl;
            }
            else
            {
                // The stale entry must be dropped first because Dictionary.Add throws on a key
                // that is already present. For a missing key, Remove does nothing.
                mActiveForms.Remove(formInfo.UniqName);
                // Every branch follows the same steps: mark the info as open, register the form,
                // then hook FormClosed so the entry is removed again.
                if (formInfo.UniqName == "FListDevices")
                {
                    FListDevices formDev = new FListDevices();
                    formDev.Info = formInfo;
                    // FormClosed clears this flag again when the form closes.
                    formDev.Info.IsOpen = true;

                    mActiveForms.Add(formInfo.UniqName, formDev);
                    formDev.FormClosed += new FormClosedEventHandler(FormClosed);

                    isNew = true;
                    return formDev;
                }
                else if (formInfo.UniqName == "FMMCManager")
                {
                    FMMCManager formMMC = new FMMCManager();
                    formMMC.Info = formInfo;
                    formMMC.Info.IsOpen = true;

                    mActiveForms.Add(formInfo.UniqName, formMMC);
                    formMMC.FormClosed += new FormClosedEventHandler(FormClosed);

                    isNew = true;
                    return formMMC;
                }
                else if (formInfo.UniqName == "FMMCCardFormat")
                {
                    FMMCCardFormat formCrd = new FMMCCardFormat();
                    formCrd.Info = formInfo;
                    formCrd.Info.IsOpen = true;

                    mActiveForms.Add(formInfo.UniqName, formCrd);
                    formCrd.FormClosed += new FormClosedEventHandler(FormClosed);

                    isNew = true;
                    return formCrd;
                }
                else if (formInfo.UniqName == "FCardMObjects")
                {
                    Torlafen.CardFiles.FCardCars formObj = new Torlafen.CardFiles.FCardCars();
                    formObj.Info = formInfo;
                    formObj.Info.IsOpen = true;

                    mActiveForms.Add(formInfo.UniqName, formObj);
                    formObj.FormClosed += new FormClosedEventHandler(FormClosed);

                    isNew = true;
                    return formObj;
                }
                else if (formInfo.UniqName == "FMMCStatus")
                {
                    FMMCStatus formMMCStatus = new FMMCStatus();
                    formMMCStatus.Info = formInfo;
                    formMMCStatus.Info.IsOpen = true;

                    mActiveForms.Add(formInfo.UniqName, formMMCStatus);
                    formMMCStatus.FormClosed += new FormClosedEventHandler(FormClosed);

                    isNew = true;
                    return formMMCStatus;
                }
                else if (formInfo.UniqName == "FormEmail")
                {
                    FormEmail formEmail = new FormEmail();
                    formEmail.Info = formInfo;
                    formEmail.Info.IsOpen = true;

                    mActiveForms.Add(formInfo.UniqName, formEmail);
                    formEmail.FormClosed += new FormClosedEventHandler(FormClosed);

                    isNew = true;
                    return formEmail;
                }
            }

            // An unknown name ends here with isNew false and no entry added, after any stale entry
            // for it was removed.
            return null;
        }

        public bool RemoveForm(FormInfo formInfo)
        {
            // Returns false when no entry existed, for example when the form had already been
            // removed.
            return mActiveForms.Remove(formInfo.UniqName);
        }

        /// <summary>
        /// Clears the open flag and drops the registry entry, so the next request creates a fresh
        /// form. Senders that are not IFormPlugin are ignored.
        /// </summary>
        void FormClosed(object sender, FormClosedEventArgs e)
        {
            IFormPlugin formPlg = sender as IFormPlugin;
            if (!(formPlg == null))
            {
                formPlg.Info.IsOpen = false;
                // The entry is found through the form's own Info, which FormFactory set from the
                // FormInfo the form was built for.
                RemoveForm(formPlg.Info);
            }
        }

        #endregion
    }//Klasa ModuleInfo

    /// <summary>
    /// Holds the single shared ModuleInfo, created when this class is first used.
    /// </summary>
    public static class MInf
    {
        /// <summary>
        /// All calls through ModInfo share one mActiveForms, so the one-form-per-name rule holds
        /// across them.
        /// </summary>
        public static readonly ModuleInfo ModInfo = new ModuleInfo();
    }
}
