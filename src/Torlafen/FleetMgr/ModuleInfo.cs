/*
 * Describes the fleet module's five forms as FormInfo entries and builds the matching form objects
 * on request, keeping at most one cached instance per form name. FormFactory returns the cached
 * form while it is neither disposing nor disposed. Otherwise it drops the stale entry, creates the
 * form whose class matches the entry's UniqName, marks its Info open, caches it and subscribes to
 * FormClosed. When a form implementing IFormPlugin closes, the handler clears IsOpen and removes
 * its cache entry, so the next FormFactory call builds a fresh instance. FormIsCreated applies the
 * same liveness test without creating anything.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.FleetMgr.Properties;

namespace Torlafen.FleetMgr
{
    public class ModuleInfo : IModulePlugin, IGrantable
    {
        #region Internal vars
        /// <summary>
        /// Filled once in the constructor and handed out as-is by Forms.
        /// </summary>
        private List<FormInfo> mFormList;
        /// <summary>
        /// Keyed by FormInfo.UniqName. An entry can still hold a closed or disposed form, which is
        /// why every lookup also checks Disposing and IsDisposed.
        /// </summary>
        private Dictionary<string, ContainerControl> mActiveForms;
        #endregion

        #region Constructor & Init
        public ModuleInfo(): base()
        {
            mFormList = new List<FormInfo>();
            // The first argument repeats this module's IdObject (3000), and the second gives each
            // form its own id, 3001 through 3005. The name string must equal one of the names
            // tested in FormFactory, or that form can never be created.
            mFormList.Add(new FormInfo(
                3000,
                3001,
                "FVehicleFleet",
                EFormType.Standalone,
                EGrantObjType.Forms,
                LC.Localizer["FleetMgr.VehicleFleetTitle"],
                LC.Localizer["FleetMgr.VehicleFleetDesc"],
                LC.Localizer["FleetMgr.VehicleFleetMenu"],
                EDialogType.CRUD,
                Properties.Resources.AdminCar16,
                WebApiLibrary.Permissions.ClientPermission.Freight | WebApiLibrary.Permissions.ClientPermission.Passenger,
                null));
            mFormList.Add(new FormInfo(
                3000,
                3002,
                "FAddRefuel",
                EFormType.Frameable,
                EGrantObjType.Forms,
                LC.Localizer["FleetMgr.AddRefuelTitle"],
                LC.Localizer["FleetMgr.AddRefuelDesc"],
                LC.Localizer["FleetMgr.AddRefuelMenu"],
                EDialogType.Submit,
                Torlafen.ResData.Properties.Resources.FuelBlue16,
                WebApiLibrary.Permissions.ClientPermission.Freight | WebApiLibrary.Permissions.ClientPermission.Passenger,
                null));
            mFormList.Add(new FormInfo(
                3000,
                3003,
                "FSyncCounter",
                EFormType.Standalone,
                EGrantObjType.Forms,
                LC.Localizer["FleetMgr.SyncCounterTitle"],
                LC.Localizer["FleetMgr.SyncCounterDesc"],
                LC.Localizer["FleetMgr.SyncCounterMenu"],
                EDialogType.CRUD,
                Torlafen.ResData.Properties.Resources.Counter16,
                WebApiLibrary.Permissions.ClientPermission.Freight | WebApiLibrary.Permissions.ClientPermission.Passenger,
                null));
            mFormList.Add(new FormInfo(
                3000,
                3004,
                "FWizImport",
                EFormType.Frameable,
                EGrantObjType.Forms,
                LC.Localizer["FleetMgr.FWizImportTitle"],
                LC.Localizer["FleetMgr.FWizImportDesc"],
                LC.Localizer["FleetMgr.FWizImportMenu"],
                EDialogType.Report,
                Torlafen.ResData.Properties.Resources.Import16,
                WebApiLibrary.Permissions.ClientPermission.Freight | WebApiLibrary.Permissions.ClientPermission.Passenger,
                null));
            // This entry passes one localizer key for its title, description and menu text, so all
            // three show the same string.
            mFormList.Add(new FormInfo(
                3000,
                3005,
                "FCarProtCfg",
                EFormType.Frameable,
                EGrantObjType.Forms,
                LC.Localizer["FleetMgr.FCarProtCfg"],
                LC.Localizer["FleetMgr.FCarProtCfg"],
                LC.Localizer["FleetMgr.FCarProtCfg"],
                EDialogType.Report,
                Torlafen.ResData.Properties.Resources.Config16,
                WebApiLibrary.Permissions.ClientPermission.Freight | WebApiLibrary.Permissions.ClientPermission.Passenger,
                null));

            mActiveForms = new Dictionary<string, ContainerControl>();
        }
        #endregion

        #region IModulePlugin
        public string UniqName
        {
            get { return "FleetMgr"; }
        }

        public EGrantObjType ObjectType
        {
            get { return EGrantObjType.Module; }
        }

        public ushort IdObject
        {
            // Matches the first argument of every FormInfo built in the constructor.
            get { return 3000; }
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
            get { return Torlafen.LangTools.LC.Localizer["FleetMgr.ModuleDesc"]; }
        }

        public Icon ModuleIcon
        {
            // No icon is supplied, so callers get null here.
            get { return null; }
        }

        public List<FormInfo> Forms
        {
            // Returns the internal list itself, so a caller that adds or removes items changes the
            // module's form list.
            get { return mFormList; }
        }

        public List<IConfigCanvas> ConfigCanvas
        {
            // No configuration canvases; callers receive null rather than an empty list.
            get { return null; }
        }
        #endregion

        #region IModulePlugin methods

        /// <summary>
        /// A cached but disposed or disposing form counts as not created, so this agrees with
        /// whether FormFactory would reuse or rebuild.
        /// </summary>
        public bool FormIsCreated(FormInfo formInfo)
        {
            ContainerControl form;
            if (mActiveForms.TryGetValue(formInfo.UniqName, out form) && !form.Disposing && !form.IsDisposed)
            {
                return true;
            }
            return false;
        }

        public ContainerControl FormFactory(FormInfo formInfo, out bool isNew)
        {
            // The out parameter must be assigned on every path. It stays false for a cache hit and
            // for an unknown name.
            isNew = false;
            ContainerControl form;
            if (mActiveForms.TryGetValue(formInfo.UniqName, out form) && !form.Disposing && !form.IsDisposed)
            {
                return form;
            }
            // Clears a stale entry left by a disposed form so the Add below cannot throw on a
            // duplicate key. It is harmless when no entry exists.
            mActiveForms.Remove(formInfo.UniqName);
            // Dispatch is by exact, case-sensitive name. Each branch repeats the same sequence of
            // create, attach Info, mark open, cache and subscribe.
            if (formInfo.UniqName == "FVehicleFleet")
            {
                FVehicleFleet f = new FVehicleFleet();
                f.Info = formInfo;
                // Set here and reset in FormClosed, so IsOpen tracks whether the form is live.
                f.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, f);
                // Without this subscription a closed form would keep its cache entry until the
                // disposal checks caught it.
                f.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return f;
            }
            if (formInfo.UniqName == "FAddRefuel")
            {
                FAddRefuel f = new FAddRefuel();
                f.Info = formInfo;
                f.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, f);
                f.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return f;
            }
            if (formInfo.UniqName == "FSyncCounter")
            {
                FSyncCounter f = new FSyncCounter();
                f.Info = formInfo;
                f.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, f);
                f.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return f;
            }                
            if (formInfo.UniqName == "FWizImport")
            {
                FWizImport f = new FWizImport();
                // Only this form is initialized before its Info is assigned.
                f.InitContent();
                f.Info = formInfo;
                f.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, f);
                f.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return f;
            }
            if (formInfo.UniqName == "FCarProtCfg")
            {
                FCarProtCfg f = new FCarProtCfg();
                f.Info = formInfo;
                f.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, f);
                f.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return f;
            }
            // An unrecognized name creates and caches nothing and reports isNew as false.
            return null;
        }

        /// <summary>
        /// Only forgets the cached form and returns whether one was stored; the form itself is
        /// neither closed nor disposed.
        /// </summary>
        public bool RemoveForm(FormInfo formInfo)
        {
            return mActiveForms.Remove(formInfo.UniqName);
        }
        #endregion

        #region Event handlers
        private void FormClosed(object sender, FormClosedEventArgs e)
        {
            // A sender that does not implement IFormPlugin is ignored, and its entry is left for
            // the disposal checks in FormFactory and FormIsCreated.
            IFormPlugin ctrl = sender as IFormPlugin;
            if (ctrl != null)
            {
                ctrl.Info.IsOpen = false;
                RemoveForm(ctrl.Info);
            }
        }
        #endregion

    }
}
