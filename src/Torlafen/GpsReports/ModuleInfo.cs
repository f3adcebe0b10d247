/*
 * Registers a module of report windows with the host. The constructor fills a list of FormInfo
 * entries, one per report, and FormFactory turns one of those entries into a window. FormFactory
 * keys each live window by the entry's UniqName in mActiveForms, so only one window per entry
 * exists at a time, and FormIsCreated checks the same map. When a window closes, the FormClosed
 * handler clears its open flag and drops its key through RemoveForm, so the next FormFactory call
 * builds a fresh window. MInf holds one shared instance.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Plugins;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.ResData;

namespace Torlafen.GpsReports
{
  public class ModuleInfo : IModulePlugin, IGrantable
  {
    #region IModulePlgugin Members

    /// <summary>
    /// Form descriptors returned by Forms. The list is filled once in the constructor and handed
    /// out by reference, so every caller sees and can change the same list.
    /// </summary>
    private List<FormInfo> mFormList;

    /// <summary>
    /// Live windows keyed by FormInfo.UniqName. FormFactory adds an entry when it builds a window,
    /// and the entry is removed when the window closes or FormFactory finds it disposed.
    /// </summary>
    private Dictionary<string, ContainerControl> mActiveForms;

    /// <summary>
    /// Built lazily on the first read of ConfigCanvas and null until then.
    /// </summary>
    private List<IConfigCanvas> mConfigCanvas;

    public ModuleInfo()
    {
      mFormList = new List<FormInfo>();
      // Every entry passes 4500 as its first argument, the same value IdObject returns, plus a
      // second number unique to that entry. The UniqName given here is the string FormFactory
      // later matches to choose the window class. Entries differ only in those numbers, the
      // localizer keys built from the UniqName, and the icon; all of them carry the same two
      // permission flags.
      mFormList.Add(new FormInfo(4500, 4501, "RZTP_JO", EFormType.MdiForm, 
        EGrantObjType.OwnerUnit, LC.Localizer["GpsReports.RZTP_JO_Title"], 
        LC.Localizer["GpsReports.RZTP_JO_Desc"], LC.Localizer["GpsReports.RZTP_JO_Menu"],
        EDialogType.None, Torlafen.ResData.Properties.Resources.ReportGPS16,
        WebApiLibrary.Permissions.ClientPermission.FSh | WebApiLibrary.Permissions.ClientPermission.RO));
      mFormList.Add(new FormInfo(4500, 4502, "RZTP_PO", EFormType.MdiForm,
        EGrantObjType.OwnerUnit, LC.Localizer["GpsReports.RZTP_PO_Title"],
        LC.Localizer["GpsReports.RZTP_PO_Desc"], LC.Localizer["GpsReports.RZTP_PO_Menu"],
        EDialogType.None, Torlafen.ResData.Properties.Resources.ReportGPS16,
        WebApiLibrary.Permissions.ClientPermission.FSh | WebApiLibrary.Permissions.ClientPermission.RO));

            // RSLOT_PO and RSLOT_WO map to the same window class in FormFactory and differ only in
            // the type passed to its constructor.
            mFormList.Add(new FormInfo(4500, 4504, "RSLOT_PO", EFormType.MdiForm,
      EGrantObjType.OwnerUnit, LC.Localizer["GpsReports.RSLOT_PO_Title"],
      LC.Localizer["GpsReports.RSLOT_PO_Desc"], LC.Localizer["GpsReports.RSLOT_PO_Menu"],
      EDialogType.None, Torlafen.ResData.Properties.Resources.ReportGPS16_2,
      WebApiLibrary.Permissions.ClientPermission.FSh | WebApiLibrary.Permissions.ClientPermission.RO));

            mFormList.Add(new FormInfo(4500, 4511, "RSLOT_WO", EFormType.MdiForm,
  EGrantObjType.OwnerUnit, LC.Localizer["GpsReports.RSLOT_WO_Title"],
  LC.Localizer["GpsReports.RSLOT_WO_Desc"], LC.Localizer["GpsReports.RSLOT_WO_Menu"],
  EDialogType.None, Torlafen.ResData.Properties.Resources.ReportGPS16_2,
  WebApiLibrary.Permissions.ClientPermission.FSh | WebApiLibrary.Permissions.ClientPermission.RO));


            mFormList.Add(new FormInfo(4500, 4505, "RSLPO_PO", EFormType.MdiForm,
     EGrantObjType.OwnerUnit, LC.Localizer["GpsReports.RSLPO_PO_Title"],
     LC.Localizer["GpsReports.RSLPO_PO_Desc"], LC.Localizer["GpsReports.RSLPO_PO_Menu"],
     EDialogType.None, Torlafen.ResData.Properties.Resources.ReportGPS16,
     WebApiLibrary.Permissions.ClientPermission.FSh | WebApiLibrary.Permissions.ClientPermission.RO));

      mFormList.Add(new FormInfo(4500, 4506, "RZT_ZZ_PO", EFormType.MdiForm,
        EGrantObjType.OwnerUnit, LC.Localizer["GpsReports.RZT_ZZ_PO_Title"],
        LC.Localizer["GpsReports.RZT_ZZ_PO_Desc"], LC.Localizer["GpsReports.RZT_ZZ_PO_Menu"],
        EDialogType.None, Torlafen.ResData.Properties.Resources.ReportGPS16,
        WebApiLibrary.Permissions.ClientPermission.FSh | WebApiLibrary.Permissions.ClientPermission.RO));
      mFormList.Add(new FormInfo(4500, 4507, "RST_ZZ_PO", EFormType.MdiForm,
        EGrantObjType.OwnerUnit, LC.Localizer["GpsReports.RST_ZZ_PO_Title"],
        LC.Localizer["GpsReports.RST_ZZ_PO_Desc"], LC.Localizer["GpsReports.RST_ZZ_PO_Menu"],
        EDialogType.None, Torlafen.ResData.Properties.Resources.ReportGPS16,
        WebApiLibrary.Permissions.ClientPermission.FSh | WebApiLibrary.Permissions.ClientPermission.RO));
      mFormList.Add(new FormInfo(4500, 4508, "RSPGPS_PO", EFormType.MdiForm,
        EGrantObjType.OwnerUnit, LC.Localizer["GpsReports.RSPGPS_PO_Title"],
        LC.Localizer["GpsReports.RSPGPS_PO_Desc"], LC.Localizer["GpsReports.RSPGPS_PO_Menu"],
        EDialogType.None, Torlafen.ResData.Properties.Resources.ReportGPS16,
        WebApiLibrary.Permissions.ClientPermission.FSh | WebApiLibrary.Permissions.ClientPermission.RO));

      mFormList.Add(new FormInfo(4500, 4510, "RSLOT_N", EFormType.MdiForm,
        EGrantObjType.OwnerUnit, LC.Localizer["GpsReports.RSLOT_N_Title"],
        LC.Localizer["GpsReports.RSLOT_N_Desc"], LC.Localizer["GpsReports.RSLOT_N_Menu"],
        EDialogType.None, Torlafen.ResData.Properties.Resources.ReportGPS16,
        WebApiLibrary.Permissions.ClientPermission.FSh | WebApiLibrary.Permissions.ClientPermission.RO));

      // The order of the Add calls sets the order of Forms, and it does not follow the second
      // number: 4510 is added before 4509.
      mFormList.Add(new FormInfo(4500, 4509, "RASL_PO_JO", EFormType.MdiForm,
        EGrantObjType.OwnerUnit, LC.Localizer["GpsReports.RASL_PO_JO_Title"],
        LC.Localizer["GpsReports.RASL_PO_JO_Desc"], LC.Localizer["GpsReports.RASL_PO_JO_Menu"],
        EDialogType.None, Torlafen.ResData.Properties.Resources.Counter16,
        WebApiLibrary.Permissions.ClientPermission.FSh | WebApiLibrary.Permissions.ClientPermission.RO));
      // Starts empty; windows are created only on demand by FormFactory.
      mActiveForms = new Dictionary<string, ContainerControl>();
    }


    public string UniqName
    {
      get { return "GpsReports"; }
    }

    public EGrantObjType ObjectType
    {
      get { return EGrantObjType.Reports; }
    }

    public string ModuleVersion
    {
      get
      {
        return "1.0.0";
      }
    }

    public string ModuleGroup
    {
      get
      {
        return "Standard";
      }
    }

    public ushort IdObject
    {
      get { return 4500; }
    }

    public string Description
    {
      get { return LC.Localizer["GpsReports.ModuleDesc"]; }
    }

    /// <summary>
    /// Returns null; icons are carried per entry in the FormInfo list.
    /// </summary>
    public System.Drawing.Icon ModuleIcon
    {
      get { return null; }
    }

    public List<FormInfo> Forms
    {
      get
      {
        return mFormList;
      }
    }

    /// <summary>
    /// Created on the first read with a single ReportsDetCfgCanv and then cached, so later reads
    /// return the same list and the same canvas instance.
    /// </summary>
    public List<Torlafen.Kernel.IConfigCanvas> ConfigCanvas
    {
      get
      {
        if (mConfigCanvas == null)
        {
          mConfigCanvas = new List<Torlafen.Kernel.IConfigCanvas>();
          IConfigCanvas confCanvas = new ReportsDetCfgCanv();
          mConfigCanvas.Add(confCanvas);
        }
        return mConfigCanvas;
      }
    }
    #endregion


    #region IModulePlugin Members

    /// <summary>
    /// Returns true only for a window that is in the map and neither disposing nor disposed. A
    /// disposed entry counts as not created, but it stays in the map until FormFactory removes it.
    /// </summary>
    public bool FormIsCreated(FormInfo formInfo)
    {
      ContainerControl curForm;
      if (mActiveForms.TryGetValue(formInfo.UniqName, out curForm))
      {
        if (!curForm.Disposing && !curForm.IsDisposed)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Returns the existing live window with isNew false, or builds a new one with isNew true. A
    /// UniqName that matches no branch returns null with isNew false.
    /// </summary>
    public ContainerControl FormFactory(FormInfo formInfo, out bool isNew)
    {
      isNew = false;
      ContainerControl curForm;
      // A disposing or disposed window falls through to creation, and its key is removed first.
      if (mActiveForms.TryGetValue(formInfo.UniqName, out curForm))
      {
        if (!curForm.Disposing && !curForm.IsDisposed)
        {
          return curForm;
        }
      }
      // Removing the key before any Add stops Dictionary.Add from throwing on a stale disposed
      // window. Remove on an absent key simply returns false.
      mActiveForms.Remove(formInfo.UniqName);
      if (formInfo.UniqName == "RZTP_JO")
      {
        // Every branch follows the same steps: attach the caller's FormInfo, mark it open, record
        // the window under its UniqName, and hook FormClosed so the map and the flag are reset on
        // close. The branch then reports the window as new.
        RztpJoForm newForm = new RztpJoForm();
        newForm.Info = formInfo;
        newForm.Info.IsOpen = true;
        mActiveForms.Add(formInfo.UniqName, newForm);
        newForm.FormClosed += new FormClosedEventHandler(FormClosed);
        isNew = true;
        return newForm;
      }
      if (formInfo.UniqName == "RZTP_PO")
      {
        RztpPoForm newForm = new RztpPoForm();
        newForm.Info = formInfo;
        newForm.Info.IsOpen = true;
        mActiveForms.Add(formInfo.UniqName, newForm);
        newForm.FormClosed += new FormClosedEventHandler(FormClosed);
        isNew = true;
        return newForm;
      }

      if (formInfo.UniqName == "RSLOT_PO")
      {
        // RSLOT_PO builds RslotPoForm in Vehicle mode; the RSLOT_WO branch below builds the same
        // class in Worker mode.
        RslotPoForm newForm = new RslotPoForm(RslotPoForm.RSLOT_POType.Vehicle);
        newForm.Info = formInfo;
        newForm.Info.IsOpen = true;
        mActiveForms.Add(formInfo.UniqName, newForm);
        newForm.FormClosed += new FormClosedEventHandler(FormClosed);
        isNew = true;
        return newForm;
      }

            if (formInfo.UniqName == "RSLOT_WO")
            {
                RslotPoForm newForm = new RslotPoForm(RslotPoForm.RSLOT_POType.Worker);
                newForm.Info = formInfo;
                newForm.Info.IsOpen = true;
                mActiveForms.Add(formInfo.UniqName, newForm);
                newForm.FormClosed += new FormClosedEventHandler(FormClosed);
                isNew = true;
                return newForm;
            }


            if (formInfo.UniqName == "RSLPO_PO")
      {
        RslpoPoForm newForm = new RslpoPoForm();
        newForm.Info = formInfo;
        newForm.Info.IsOpen = true;
        mActiveForms.Add(formInfo.UniqName, newForm);
        newForm.FormClosed += new FormClosedEventHandler(FormClosed);
        isNew = true;
        return newForm;
      }

      if (formInfo.UniqName == "RZT_ZZ_PO")
      {
        RztZzPoForm newForm = new RztZzPoForm();
        newForm.Info = formInfo;
        newForm.Info.IsOpen = true;
        mActiveForms.Add(formInfo.UniqName, newForm);
        newForm.FormClosed += new FormClosedEventHandler(FormClosed);
        isNew = true;
        return newForm;
      }
      if (formInfo.UniqName == "RST_ZZ_PO")
      {
        RstZzPoForm newForm = new RstZzPoForm();
        newForm.Info = formInfo;
        newForm.Info.IsOpen = true;
        mActiveForms.Add(formInfo.UniqName, newForm);
        newForm.FormClosed += new FormClosedEventHandler(FormClosed);
        isNew = true;
        return newForm;
      }
      if (formInfo.UniqName == "RSPGPS_PO")
      {
        RspGpsPoForm newForm = new RspGpsPoForm();
        newForm.Info = formInfo;
        newForm.Info.IsOpen = true;
        mActiveForms.Add(formInfo.UniqName, newForm);
        newForm.FormClosed += new FormClosedEventHandler(FormClosed);
        isNew = true;
        return newForm;
      }
      if (formInfo.UniqName == "RASL_PO_JO")
      {
        RaslPoJoForm newForm = new RaslPoJoForm();
        newForm.Info = formInfo;
        newForm.Info.IsOpen = true;
        mActiveForms.Add(formInfo.UniqName, newForm);
        newForm.FormClosed += new FormClosedEventHandler(FormClosed);
        isNew = true;
        return newForm;
      }
      if (formInfo.UniqName == "RSLOT_N")
      {
        RslotNForm newForm = new RslotNForm();
        newForm.Info = formInfo;
        newForm.Info.IsOpen = true;
        mActiveForms.Add(formInfo.UniqName, newForm);
        newForm.FormClosed += new FormClosedEventHandler(FormClosed);
        isNew = true;
        return newForm;
      }



      // Reached when formInfo.UniqName matches none of the names above; nothing is added to the
      // map.
      return null;
    }

    /// <summary>
    /// Returns true when a window was registered under the entry's UniqName. The window itself is
    /// not closed or disposed here.
    /// </summary>
    public bool RemoveForm(Torlafen.Plugins.FormInfo formInfo)
    {
      return mActiveForms.Remove(formInfo.UniqName);
    }
    #endregion

    /// <summary>
    /// Hooked on every window FormFactory creates. A sender that does not implement IFormPlugin is
    /// ignored, and its map entry stays.
    /// </summary>
    private void FormClosed(object sender, FormClosedEventArgs e)
    {
      IFormPlugin closedForm = sender as IFormPlugin;
      if (closedForm != null)
      {
        // Clears the open flag that FormFactory set to true, then drops the key. After that,
        // FormIsCreated returns false and the next FormFactory call builds a new window.
        closedForm.Info.IsOpen = false;
        RemoveForm(closedForm.Info);
      }
    }

  }

  /// <summary>
  /// Holds one ModuleInfo, created when MInf is first used, so all callers share the same form list
  /// and active-window map.
  /// </summary>
  public static class MInf
  {
    public static readonly ModuleInfo ModInfo = new ModuleInfo();
  }
}
