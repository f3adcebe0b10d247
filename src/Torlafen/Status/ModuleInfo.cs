/*
 * Describes the status module to the plugin host. It supplies the module's identity, a fixed list
 * of three form descriptors and a config canvas list that is built on first use, and it creates or
 * reuses forms through FormFactory. Open forms are tracked in a dictionary keyed by each
 * descriptor's UniqName. FormFactory adds an entry when it creates a form, and the FormClosed
 * handler clears the IsOpen flag and removes the entry through RemoveForm. FormIsCreated and
 * StatusTabActive both read that same dictionary.
 */
using System.Collections.Generic;
using Torlafen.Plugins;
using System.Windows.Forms;
using Torlafen.Kernel;
using System.Drawing;
using Torlafen.LangTools;
using WebApiLibrary.Permissions;
using Torlafen.Status.Properties;

namespace Torlafen.Status
{
    public class ModuleInfo : Plugins.IModulePlugin, Kernel.IGrantable
    {
        public ModuleInfo()
        {
            mFormList = new List<FormInfo>();
            // The first two numbers pair the module id 6000, which matches IdObject, with a
            // per-form id. The name string is the key that FormFactory matches on and uses in the
            // dictionary.
            mFormList.Add(new FormInfo(6000, 6001, "FormStatusTab", EFormType.MDIChild, 
                EGrantObjType.Form, LC.Localizer["StatusMod.FormStatusTabTitle"], LC.Localizer["StatusMod.FormStatusTabDesc"], 
                LC.Localizer["StatusMod.FormStatusTabMenu"], EDialogType.Regular, Resources.StatusTab16, ClientPermission.OperationalControl,
                null));
            mFormList.Add(new FormInfo(6000, 6002, "FormStatusMap", EFormType.MDIChild,
                EGrantObjType.Form, LC.Localizer["StatusMod.FormStatusMapTitle"], LC.Localizer["StatusMod.FormStatusMapDesc"], LC.Localizer["StatusMod.FormStatusMapMenu"], EDialogType.Regular, Resources.StatusMap16, ClientPermission.OperationalControl, null));
            mFormList.Add(new FormInfo(6000, 6004, "ETollBalanceCardsList", EFormType.MDIChild,
                EGrantObjType.Form, LC.Localizer["StatusMod.ETollBalance"], LC.Localizer["StatusMod.ETollBalance"], LC.Localizer["StatusMod.ETollBalance"], EDialogType.Regular, Resources.StatusMap16, ClientPermission.OperationalControl, null));
            mActiveForms = new Dictionary<string, ContainerControl>();
        }

        #region IModulePlugin Members

        public string UniqName { get { return "Status"; } }

        public EGrantObjType ObjectType { get { return EGrantObjType.Module; } }

        public ushort IdObject { get { return 6000; } }

        public string ModuleVersion { get { return "1.0.0"; } }

        public string ModuleGroup { get { return "Status"; } }

        public string Description { get { return LC.Localizer["StatusMod.ModuleDesc"]; } }

        public Icon ModuleIcon { get { return null; } }

        public List<FormInfo> Forms { get { return mFormList; } }

        public List<IConfigCanvas> ConfigCanvas
        {
            get 
            {
                // The list is built on first access and then cached, so every later read returns
                // the same list holding the same StatusCfgCanv instance.
                if (mConfigCanvas == null)
                {
                    mConfigCanvas = new List<IConfigCanvas>();
                    IConfigCanvas first = new StatusCfgCanv();
                    mConfigCanvas.Add(first);
                }

                return mConfigCanvas;
            }
        }

        public bool FormIsCreated(FormInfo formInfo)
        {
            ContainerControl existForm;
            // An entry whose form is disposing or already disposed counts as not created, even
            // though it still sits in the dictionary.
            if (mActiveForms.TryGetValue(formInfo.UniqName, out existForm) && !existForm.Disposing && !existForm.IsDisposed)
            {
                return true;
            }
            return false;
        }

        public ContainerControl FormFactory(FormInfo formInfo, out bool isNew)
        {
            isNew = false;
            ContainerControl existForm;
            // A live form is returned again with isNew left false, so each name has at most one
            // open form.
            if (mActiveForms.TryGetValue(formInfo.UniqName, out existForm) && !existForm.Disposing && !existForm.IsDisposed)
            {
                return existForm;
            }
            // This drops a stale entry left by a disposed form, so the Add calls below don't throw
            // on a duplicate key. Remove does nothing when the key is absent.
            mActiveForms.Remove(formInfo.UniqName);

            if (formInfo.UniqName == "FormStatusTab")
            {
                FormStatusTab newFormStatusTab = new FormStatusTab();
                newFormStatusTab.Info = formInfo;
                formInfo.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, newFormStatusTab);
                // The subscription ties the dictionary entry to the form's lifetime: closing the
                // form removes the entry and marks its descriptor closed.
                newFormStatusTab.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return newFormStatusTab;
            }
            else if(formInfo.UniqName == "FormStatusMap")
            {
                FormStatusMap newFormStatusMap = new FormStatusMap();
                newFormStatusMap.Info = formInfo;
                formInfo.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, newFormStatusMap);
                newFormStatusMap.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return newFormStatusMap;
            }

            // Any other name yields null with isNew false, and nothing is recorded.
            return null;
        }

        public bool RemoveForm(FormInfo formInfo)
        {
            return mActiveForms.Remove(formInfo.UniqName);
        }

        #endregion

        #region BaseStatus Methods

        /// <summary>
        /// This checks only whether the key is present and ignores disposal state, unlike
        /// FormIsCreated.
        /// </summary>
        public bool StatusTabActive { get { return mActiveForms.ContainsKey("FormStatusTab"); } }

        #endregion

        #region Data Protected

        List<FormInfo> mFormList;
        Dictionary<string, ContainerControl> mActiveForms;

        /// <summary>
        /// Stays null until ConfigCanvas is first read.
        /// </summary>
        List<IConfigCanvas> mConfigCanvas;

        #endregion

        #region Data Private

        private void FormClosed(object sender, FormClosedEventArgs e)
        {
            // A sender that doesn't implement IFormPlugin is ignored, so its dictionary entry
            // stays in place.
            IFormPlugin asif = sender as IFormPlugin;
            if (asif != null)
            {
                asif.Info.IsOpen = false;
                RemoveForm(asif.Info);
            }
        }

        #endregion
    }

    public static class MInf
    {
        /// <summary>
        /// Holds a single shared instance, so every caller going through MInf sees the same form
        /// tracking state.
        /// </summary>
        public static readonly ModuleInfo ModInfo = new ModuleInfo();
    }
}
