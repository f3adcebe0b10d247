/*
 * Registers two no-permission forms and builds the module's windows by their unique name.
 * FormFactory returns a live no-permission form from mActiveForms when it has one. Otherwise it
 * creates the form, marks its FormInfo open, stores it and hooks FormClosed. On close, FormClosed
 * marks the FormInfo closed and removes the entry through RemoveForm. The dictionary, CO2 states
 * and car choice windows are created fresh on every call and never stored, so FormIsCreated stays
 * false for them.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.BaseForms
{
    /// <summary>
    /// The base forms module: registers the no-permission forms (shown instead of a form the
    /// client has no permission for) and makes the shared dictionary windows. FormDict takes
    /// its dictionary helper, FormCo2States its environmental protection id, from FormInfo.Params.
    /// </summary>
    public class ModuleInfo : IModulePlugin, IGrantable
    {
        private List<FormInfo> mFormList;
        /// <summary>
        /// Keyed by FormInfo.UniqName. Only the two no-permission forms are added here, and each
        /// appears at most once.
        /// </summary>
        private Dictionary<string, ContainerControl> mActiveForms;

        public ModuleInfo()
        {
            mFormList = new List<FormInfo>();
            // No menu text: these forms are never put in menus.
            mFormList.Add(new FormInfo(
                (ushort)ERegisteredModules.modBaseForms,
                (ushort)ERegisteredForms.FormNoPermission,
                "FormNoPermission",
                EFormType.Regular,
                EGrantObjType.Forms,
                "", "", "",
                EDialogType.Docked,
                null));
            mFormList.Add(new FormInfo(
                (ushort)ERegisteredModules.modBaseForms,
                (ushort)ERegisteredForms.FormNoPermissionForCo2Report,
                "FormNoPermissionForCo2Report",
                EFormType.Regular,
                EGrantObjType.Forms,
                "", "", "",
                EDialogType.Docked,
                null));

            mActiveForms = new Dictionary<string, ContainerControl>();
        }

        #region IModulePlugin
        public string UniqName
        {
            get { return "BaseForms"; }
        }

        public EGrantObjType ObjectType
        {
            get { return EGrantObjType.Module; }
        }

        public ushort IdObject
        {
            get { return (ushort)ERegisteredModules.modBaseForms; }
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
            get { return "BaseForms"; }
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
            get { return null; }
        }

        public bool FormIsCreated(FormInfo formInfo)
        {
            ContainerControl form;
            // A disposing or disposed entry counts as not created, even though it stays in the
            // dictionary until FormFactory or RemoveForm takes it out.
            return mActiveForms.TryGetValue(formInfo.UniqName, out form) && !form.Disposing && !form.IsDisposed;
        }

        public ContainerControl FormFactory(FormInfo formInfo, out bool isNew)
        {
            // Stays false only on the unknown-name path; every form returned, reused or new, sets
            // it to true.
            isNew = false;
            ContainerControl form;
            if (mActiveForms.TryGetValue(formInfo.UniqName, out form) && !form.Disposing && !form.IsDisposed)
            {
                return form;
            }
            // Clears any stale, disposed entry first. Without this, the Add below would throw
            // ArgumentException for a duplicate key when a closed form is reopened.
            mActiveForms.Remove(formInfo.UniqName);
            switch (formInfo.UniqName)
            {
                case "FormNoPermission":
                    {
                        FormNoPermission f = new FormNoPermission();
                        f.Info = formInfo;
                        form = f;
                        break;
                    }
                case "FormNoPermissionForCo2Report":
                    {
                        FormNoPermissionForCo2Report f = new FormNoPermissionForCo2Report();
                        f.Info = formInfo;
                        form = f;
                        break;
                    }
                case "FormDict":
                    {
                        // A dictionary window opens modal each time with its own helper, so it is
                        // not kept as the single live instance.
                        FormDict f = new FormDict();
                        // A non-null Params of another type makes this cast throw
                        // InvalidCastException.
                        f.InitializeHelper((IDictionaryHelper)formInfo.Params);
                        isNew = true;
                        return f;
                    }
                case "FormCo2States":
                    isNew = true;
                    // This is an unboxing cast, so Params must hold a boxed int. Null throws
                    // NullReferenceException, and any other type throws InvalidCastException.
                    return new Co2States.FormCo2States((int)formInfo.Params);
                case "FormChoiceCar":
                    isNew = true;
                    return new FormChoiceCar();
                case "FormChoiceCars":
                    isNew = true;
                    return new FormChoiceCars();
                // An unknown name returns null, isNew stays false, and nothing is recorded.
                default:
                    return null;
            }
            // These steps run only for the two no-permission forms, the only cases that break out
            // of the switch.
            formInfo.IsOpen = true;
            mActiveForms.Add(formInfo.UniqName, form);
            ((Form)form).FormClosed += new FormClosedEventHandler(FormClosed);
            // Reached only after a new no-permission form is created; a reused form returned
            // earlier with isNew set to false.
            isNew = true;
            return form;
        }

        public bool RemoveForm(FormInfo formInfo)
        {
            // Returns false when the name was never stored or was already removed. A second close
            // therefore does no harm.
            return mActiveForms.Remove(formInfo.UniqName);
        }
        #endregion

        private void FormClosed(object sender, FormClosedEventArgs e)
        {
            IFormPlugin ctrl = sender as IFormPlugin;
            if (ctrl != null)
            {
                ctrl.Info.IsOpen = false;
                RemoveForm(ctrl.Info);
            }
        }
    }
}
