/*
 * Describes the ConfigTools module to the plugin host. It gives the module's fixed ID, unique
 * name, version and group, plus metadata for five forms. FormFactory maps a FormInfo's UniqName to
 * a new form instance. mActiveForms, keyed by UniqName, keeps each form that is still alive, so a
 * second request returns the same window. When a form closes, FormClosed marks its FormInfo closed
 * and removes the cache entry, so the next request creates a new instance. Configuration canvases
 * are created lazily, once per instance.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.ConfigTools.Canvas;

namespace Torlafen.ConfigTools
{
    /// <summary>
    /// Informacje o module.
    /// </summary>
    public class ModuleInfo : IModulePlugin, IGrantable
    {
        #region Pola składowe

        /// <summary>
        /// Lista obsługiwanych formularzy.
        /// </summary>
        private List<FormInfo> mFormList;

        /// <summary>
        /// Informacje o aktywnych formularzach.
        /// </summary>
        private Dictionary<string, ContainerControl> mActiveForms;

        /// <summary>
        /// Kolekcja obsługiwanych wtyczek konfiguracji.
        /// </summary>
        private List<IConfigCanvas> mConfigCanvas;

        #endregion

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public ModuleInfo() {
            // The UniqName strings given here must match the names tested in FormFactory, or that
            // form can't be created. LC.Localizer is read here without a null check, so it must be
            // set before this constructor runs.
            mFormList = new List<FormInfo>();
            mFormList.Add(new FormInfo((ushort)EAppObject.ModuleConfigTools, (ushort)EModuleForm.ModList,
                "ModList", EFormType.Administration, EGrantObjType.ModuleForm, LC.Localizer["ConfigTools.ModListTitle"],
                LC.Localizer["ConfigTools.ModListDesc"], LC.Localizer["ConfigTools.ModListMenu"],
                EDialogType.Modal, Properties.Resources.Gear));
            mFormList.Add(new FormInfo((ushort)EAppObject.ModuleConfigTools, (ushort)EModuleForm.FReportHdrCfg,
                "FReportHdrCfg", EFormType.Generic, EGrantObjType.ModuleForm, LC.Localizer["ConfigTools.ReportHdrCfgTitle"],
                LC.Localizer["ConfigTools.ReportHdrCfgDesc"], LC.Localizer["ConfigTools.ReportHdrCfgMenu"],
                EDialogType.Modal, Properties.Resources.DocumentTools));
            mFormList.Add(new FormInfo((ushort)EAppObject.ModuleConfigTools, (ushort)EModuleForm.FormDbLogs,
                "FormDbLogs", EFormType.Generic, EGrantObjType.ModuleForm, LC.Localizer["ConfigTools.DbLogsTitle"],
                LC.Localizer["ConfigTools.DbLogsDesc"], LC.Localizer["ConfigTools.DbLogsMenu"],
                EDialogType.Multiple, Properties.Resources.DbLogs16));
            mFormList.Add(new FormInfo((ushort)EAppObject.ModuleConfigTools, (ushort)EModuleForm.FormUserLog,
                "FormUserLog", EFormType.Generic, EGrantObjType.ModuleForm, LC.Localizer["ConfigTools.UserLogTitle"],
                LC.Localizer["ConfigTools.UserLogDesc"], LC.Localizer["ConfigTools.UserLogMenu"],
                EDialogType.Modal, Properties.Resources.UserLogs16));
            mFormList.Add(new FormInfo((ushort)EAppObject.ModuleConfigTools, (ushort)EModuleForm.FConfirmCrashLogs,
                "FConfirmCrashLogs", EFormType.Generic, EGrantObjType.ModuleForm, LC.Localizer["ConfigTools.ConfirmCrashLogsTitle"],
                LC.Localizer["ConfigTools.ConfirmCrashLogsDesc"], LC.Localizer["ConfigTools.ConfirmCrashLogsMenu"],
                EDialogType.Modal, Properties.Resources.UserLogs16));

            // Maps a form's UniqName to its live instance, which allows one instance per form
            // name.
            mActiveForms = new Dictionary<string, ContainerControl>();
        }

        #region IModulePlugin Members

        /// <summary>
        /// Nazwa unikalna modułu.
        /// </summary>
        public string UniqName {
            get { return "ConfigTools"; }
        }

        /// <summary>
        /// Typ obiektu grantującego.
        /// </summary>
        public EGrantObjType ObjectType {
            // The module itself is reported as not grantable. Its forms are registered with
            // EGrantObjType.ModuleForm.
            get { return EGrantObjType.NotGrantable; }
        }

        /// <summary>
        /// Wersja modułu.
        /// </summary>
        public string ModuleVersion {
            get { return "1.0.0"; }
        }

        /// <summary>
        /// Grupa dystrybucyjna modułu.
        /// </summary>
        public string ModuleGroup {
            get { return "Standard"; }
        }

        /// <summary>
        /// Unikalny identyfikator modułu.
        /// </summary>
        public ushort IdObject {
            // The same ID is the first argument of every FormInfo in the constructor.
            get { return (ushort)EAppObject.ModuleConfigTools; }
        }

        /// <summary>
        /// Opis modułu.
        /// </summary>
        public string Description {
            // Read from the localizer on every access.
            get { return LC.Localizer["ConfigTools.ModuleDesc"]; }
        }

        /// <summary>
        /// Ikona modułu.
        /// </summary>
        public System.Drawing.Icon ModuleIcon {
            get { return null; }
        }

        /// <summary>
        /// Lista informacji o obsługiwanych formularzach.
        /// </summary>
        public List<FormInfo> Forms {
            get { return mFormList; }
        }

        /// <summary>
        /// Zwraca informacje o wtyczkach konfiguracyjnych przekazanych do
        /// aplikacji przez dany moduł.
        /// </summary>
        public List<IConfigCanvas> ConfigCanvas {
            get {
                // Both canvases are created on the first access only. Later calls return the same
                // list and the same objects.
                if (mConfigCanvas == null) {
                    mConfigCanvas = new List<IConfigCanvas>();
                    IConfigCanvas cnv = new LocalDataCfgCanv();
                    mConfigCanvas.Add(cnv);
                    IConfigCanvas cnv2 = new ViewConfigCanv();
                    mConfigCanvas.Add(cnv2);
                }
                return mConfigCanvas;
            }
        }

        /// <summary>
        /// Sprawdza czy dany formularz jest już utworzony.
        /// </summary>
        /// <param name="formInfo">Informacje o formularzu.</param>
        /// <returns>Jeżeli formularz jest już utworzony zwraca true, false w przeciwnym wypadku.</returns>
        public bool FormIsCreated(FormInfo formInfo) {
            ContainerControl form;

            // A form that is disposing or already disposed counts as not created. Its entry is
            // left in the map until FormFactory or FormClosed removes it.
            if (mActiveForms.TryGetValue(formInfo.UniqName, out form)) {
                if (!form.Disposing && !form.IsDisposed) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Metoda tworząca formularz. Jeżeli formularz jest już utworzony to zwraca
        /// jego uchwyt (resource).
        /// </summary>
        /// <param name="formInfo">Zasób formularza.</param>
        /// <param name="isNew">Wartość true jeżeli utworzony nowy formularz, false jeżeli odwołano się już do utworzonego.</param>
        /// <returns>Uchwyt do formularza.</returns>
        public ContainerControl FormFactory(FormInfo formInfo, out Boolean isNew) {
            // Stays false when a live form is reused and when the name matches no known form.
            isNew = false;
            ContainerControl resForm;
            // For example, while ModList is open, a second call returns that same window with
            // isNew false.
            if (mActiveForms.TryGetValue(formInfo.UniqName, out resForm)) {
                if (!resForm.Disposing && !resForm.IsDisposed) {
                    return resForm;
                }
            }
            // Clears any dead entry so the Add below can't hit a duplicate key. If the key is
            // absent, Remove does nothing.
            mActiveForms.Remove(formInfo.UniqName);
            // Each branch creates the form, gives it this FormInfo, marks it open, caches it and
            // hooks FormClosed. After that hook fires, the next call for the same name creates a
            // new form.
            if (formInfo.UniqName == "ModList") {
                ModList form = new ModList();
                form.Info = formInfo;
                form.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, form);
                form.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return form;
            }
            if (formInfo.UniqName == "FReportHdrCfg") {
                FReportHdrCfg form = new FReportHdrCfg();
                form.Info = formInfo;
                form.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, form);
                form.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return form;
            }
            if (formInfo.UniqName == "FormDbLogs") {
                FormDbLogs form = new FormDbLogs();
                form.Info = formInfo;
                form.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, form);
                form.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return form;
            }
            if (formInfo.UniqName == "FormUserLog") {
                FormUserLog form = new FormUserLog();
                form.Info = formInfo;
                form.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, form);
                form.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return form;
            }
            if (formInfo.UniqName == "FConfirmCrashLogs") {
                FConfirmCrashLogs form = new FConfirmCrashLogs();
                form.Info = formInfo;
                form.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, form);
                form.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return form;
            }

            // A name with no matching branch returns null without caching anything.
            return null;
        }

        /// <summary>
        /// Usuwa formularz z listy aktywnych formularzy.
        /// </summary>
        /// <param name="formInfo">Informacje o formularzu.</param>
        public Boolean RemoveForm(FormInfo formInfo) {
            // Returns true only if the name had an entry.
            return mActiveForms.Remove(formInfo.UniqName);
        }

        /// <summary>
        /// Zdarzenie obsługujące zamknięcie okna
        /// </summary>
        /// <param name="sender">Obiekt wysyłający zdarzenie.</param>
        /// <param name="e">Argumenty zdarzenia.</param>
        private void FormClosed(object sender, FormClosedEventArgs e) {
            // Senders that are not IFormPlugin are ignored and keep their cache entry. FormFactory
            // later replaces such an entry once the form is disposed.
            IFormPlugin form = sender as IFormPlugin;
            if (form != null) {
                // Clears the flag FormFactory set and drops the cache entry, so the next
                // FormFactory call for this name creates a new form.
                form.Info.IsOpen = false;
                RemoveForm(form.Info);
            }
        }

        #endregion
    }
}
