/*
 * Registers the route-planning plugin module. The constructor builds a fixed catalogue of nine
 * FormInfo descriptors, covering map forms and reports, and FormFactory turns a descriptor into a
 * live form by matching its UniqName. Forms it opens are tracked in mActiveForms under that name,
 * so a repeat request returns the running instance instead of building a second one. FormIsCreated
 * reads the same dictionary, and the FormClosed handler clears IsOpen and drops the entry, so the
 * next FormFactory call builds a fresh form. The ConfigCanvas list is built lazily on its first
 * read.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.ResData.Properties;

using WebApiLibrary.Permissions;
using Torlafen.LangTools;

namespace Torlafen.RoutePlanning
{
  /// <summary>
  /// Информация о модуле
  /// </summary>
  public class ModuleInfo: IModulePlugin
  {
    #region Блок констант

    #region Блок констант модуля "FMarsRoutePlanning"
    /// <summary>
    /// Константы модуля "FMarsRoutePlanning"
    /// </summary>
    private const ushort MarsRoutePlanningId = 8500;

    /// <summary>
    /// Константы формы FMarsRoutePlanning
    /// </summary>
    private const ushort FormMarsRoutePlanningId = 8501;

    /// <summary>
    /// Map forms combine the ftMap and ftComponent flags with a bitwise OR, while the report
    /// entries further down use ftRep alone.
    /// </summary>
    private const EFormType MarsRoutePlanningFormType =
                    EFormType.ftMap | EFormType.ftComponent;

    private const EGrantObjType MarsRoutePlanningGrantObjType =
                    EGrantObjType.ROUTE;

    private const ClientPermission MarsRoutePlanningClientPerm =
                    ClientPermission.emLocalAdmin | ClientPermission.emObjectAdmin;
    /// <summary>
    /// A nullable type cannot be declared const in C#, so the null user permission is held in a
    /// static readonly field instead. The same pattern repeats in every block below.
    /// </summary>
    private static readonly UserPermission? MarsRoutePlanningUserPerm = null;
    #endregion

    #region Блок констант модуля "FormRoutePlannerMap"
    /// <summary>
    /// Константы модуля "FormRoutePlannerMap"
    /// </summary>
    private const ushort FormRoutePlannerMapId = 8502;

    /// <summary>
    /// This block has no module id of its own; the constructor registers this form under
    /// MarsRoutePlanningId, which has the same value, 8500.
    /// </summary>
    private const EFormType FormRoutePlannerMapFormType =
        EFormType.ftMap | EFormType.ftComponent;

    private const EGrantObjType FormRoutePlannerMapGrantObjType =
        EGrantObjType.ROUTE;

    private const ClientPermission FormRoutePlannerMapClientPerm =
                    ClientPermission.emLocalAdmin | ClientPermission.emObjectAdmin;
    private static readonly UserPermission? FormRoutePlannerMapUserPerm = null;
    #endregion

    #region Блок констант модуля "RRT_TR"
    /// <summary>
    /// Константы модуля "RRT_TR"
    /// </summary>
    private const ushort RrtTrId = 8500;

    /// <summary>
    /// Константы формы RrtTrForm
    /// </summary>
    private const ushort RrtTrFormId = 8503;

    /// <summary>
    /// Every module id in this class is 8500, the same literal that IdObject returns. Entries are
    /// told apart by their form ids, 8501 through 8509.
    /// </summary>
    private const EFormType RrtTrFormType = EFormType.ftRep;
    private const EGrantObjType RrtTrGrantObjType = EGrantObjType.ROUTE;

    private const ClientPermission RrtTrClientPerm =
                    ClientPermission.emLocalAdmin | ClientPermission.emObjectAdmin;
    private static readonly UserPermission? RrtTrUserPerm = null;
    #endregion

    #region Блок констант модуля "RPT_POL"
    /// <summary>
    /// Константы модуля "RPT_POL"
    /// </summary>
    private const ushort RptPolId = 8500;

    /// <summary>
    /// Константы формы RptPolForm
    /// </summary>
    private const ushort RptPolFormId = 8508;

    /// <summary>
    /// RPT_POL takes form id 8508 although it is added fourth, so form ids do not follow the order
    /// of the Forms list.
    /// </summary>
    private const EFormType RptPolFormType = EFormType.ftRep;
    private const EGrantObjType RptPolGrantObjType = EGrantObjType.ROUTE;

    private const ClientPermission RptPolClientPerm =
                    ClientPermission.emLocalAdmin | ClientPermission.emObjectAdmin;
    private static readonly UserPermission? RptPolUserPerm = null;
    #endregion

    #region Блок констант модуля "RRT_PO"
    /// <summary>
    /// Константы модуля "RRT_PO"
    /// </summary>
    private const ushort RrtPoId = 8500;

    /// <summary>
    /// Константы формы RrtPoForm
    /// </summary>
    private const ushort RrtPoFormId = 8504;

    private const EFormType RrtPoFormType = EFormType.ftRep;
    private const EGrantObjType RrtPoGrantObjType = EGrantObjType.ROUTE;

    private const ClientPermission RrtPoClientPerm =
                    ClientPermission.emLocalAdmin | ClientPermission.emObjectAdmin;
    private static readonly UserPermission? RrtPoUserPerm = null;
    #endregion

    #region Блок констант модуля "ROPT_PO"
    /// <summary>
    /// Константы модуля "ROPT_PO"
    /// </summary>
    private const ushort RoptPoId = 8500;

    /// <summary>
    /// Константы формы RoptPoForm
    /// </summary>
    private const ushort RoptPoFormId = 8505;

    private const EFormType RoptPoFormType = EFormType.ftRep;
    private const EGrantObjType RoptPoGrantObjType = EGrantObjType.ROUTE;

    private const ClientPermission RoptPoClientPerm =
                    ClientPermission.emLocalAdmin | ClientPermission.emObjectAdmin;
    private static readonly UserPermission? RoptPoUserPerm = null;
    #endregion

    #region Блок констант модуля "RSRP_PO"
    /// <summary>
    /// Константы модуля "RSRP_PO"
    /// </summary>
    private const ushort RsrpPoId = 8500;

    /// <summary>
    /// Константы формы RsrpPoForm
    /// </summary>
    private const ushort RsrpPoFormId = 8506;

    private const EFormType RsrpPoFormType = EFormType.ftRep;
    private const EGrantObjType RsrpPoGrantObjType = EGrantObjType.ROUTE;

    private const ClientPermission RsrpPoClientPerm =
                    ClientPermission.emLocalAdmin | ClientPermission.emObjectAdmin;
    private static readonly UserPermission? RsrpPoUserPerm = null;
    #endregion

    #region Блок констант модуля "FSolleniaRoutePlanning"
    /// <summary>
    /// Константы модуля "FSolleniaRoutePlanning"
    /// </summary>
    private const ushort SolleniaRoutePlanningId = 8500;

    /// <summary>
    /// Константы формы FSolleniaRoutePlanning
    /// </summary>
    private const ushort FormSolleniaRoutePlanningId = 8507;

    /// <summary>
    /// The Sollenia planning form is grouped with the map forms by its flags, but its localisation
    /// keys sit in the RoutePlan group like the others.
    /// </summary>
    private const EFormType SolleniaRoutePlanningFormType =
                    EFormType.ftMap | EFormType.ftComponent;

    private const EGrantObjType SolleniaRoutePlanningGrantObjType =
                    EGrantObjType.ROUTE;

    private const ClientPermission SolleniaRoutePlanningClientPerm =
                    ClientPermission.emLocalAdmin | ClientPermission.emObjectAdmin;
    private static readonly UserPermission? SolleniaRoutePlanningUserPerm = null;
    #endregion

    #region Блок констант модуля "FPrivibexRoutePlanning"
    /// <summary>
    /// Константы модуля "FPrivibexRoutePlanning"
    /// </summary>
    private const ushort PrivibexRoutePlanningId = 8500;

    /// <summary>
    /// Константы формы FPrivibexRoutePlanning
    /// </summary>
    private const ushort FormPrivibexRoutePlanningId = 8509;

    private const EFormType PrivibexRoutePlanningFormType =
                    EFormType.ftMap | EFormType.ftComponent;

    private const EGrantObjType PrivibexRoutePlanningGrantObjType =
                    EGrantObjType.ROUTE;

    private const ClientPermission PrivibexRoutePlanningClientPerm =
                    ClientPermission.emLocalAdmin | ClientPermission.emObjectAdmin;
    private static readonly UserPermission? PrivibexRoutePlanningUserPerm = null;
    #endregion

    #endregion

    #region Поля + Автосвойства

    //Информация о формах введенных в состав модуля
    private List<FormInfo> mFormList;

    //Открытые формы в составе модуля
    private Dictionary<string, ContainerControl> mActiveForms;

    //Элементы конфигурации
    private List<IConfigCanvas> mConfigCanvas;

    #endregion Поля + Автосвойства

    #region Конструктор класса

    /// <summary>
    /// Fills the catalogue once per instance. The order of the Add calls is the order consumers see
    /// in Forms. mConfigCanvas is deliberately left null here and is built by its getter.
    /// </summary>
    public ModuleInfo()
    {
      mFormList = new List<FormInfo>();

      // The arguments run in this order: module id, form id, form UniqName, form type, grant
      // object type, then localised title, description and menu text, dialog type, icon, client
      // permission and user permission. The UniqName string must match a branch in FormFactory, or
      // that entry can never be opened.
      mFormList.Add(new FormInfo(
                              MarsRoutePlanningId,
                              FormMarsRoutePlanningId,
                              "FMarsRoutePlanning",
                              MarsRoutePlanningFormType,
                              MarsRoutePlanningGrantObjType,
                              LC.Localizer["RoutePlan.FMarsRoutePlanningTitle"], 
                              LC.Localizer["RoutePlan.FMarsRoutePlanningDesc"],
                              LC.Localizer["RoutePlan.FMarsRoutePlanningMenu"],
                              EDialogType.dtConfig,
                              Resources.MapRoute16,
                              MarsRoutePlanningClientPerm,
                              MarsRoutePlanningUserPerm));

      // Passes MarsRoutePlanningId rather than a separate constant; the value is 8500, the same as
      // every other entry.
      mFormList.Add(new FormInfo(
                              MarsRoutePlanningId,
                              FormRoutePlannerMapId,
                              "FormRoutePlannerMap",
                              FormRoutePlannerMapFormType, FormRoutePlannerMapGrantObjType,
                              LC.Localizer["RoutePlan.FormRoutePlannerMapTitle"], 
                              LC.Localizer["RoutePlan.FormRoutePlannerMapDesc"],
                              LC.Localizer["RoutePlan.FormRoutePlannerMapMenu"],
                              EDialogType.dtConfig,
                              Resources.MapRoute16,
                              FormRoutePlannerMapClientPerm,
                              FormRoutePlannerMapUserPerm));

      // The report entries take their texts from the StdReports resource group rather than
      // RoutePlan.
      mFormList.Add(new FormInfo(
                              RrtTrId,
                              RrtTrFormId,
                              "RRT_TR",
                              RrtTrFormType,
                              RrtTrGrantObjType,
                              LC.Localizer["StdReports.RRT_TR_Title"], 
                              LC.Localizer["StdReports.RRT_TR_Desc"],
                              LC.Localizer["StdReports.RRT_TR_Menu"],
                              EDialogType.dtConfig,
                              Resources.MapRoute16,
                              RrtTrClientPerm,
                              RrtTrUserPerm));

      mFormList.Add(new FormInfo(
                              RptPolId,
                              RptPolFormId,
                              "RPT_POL",
                              RptPolFormType,
                              RptPolGrantObjType,
                              LC.Localizer["StdReports.RPT_POL_Title"],
                              LC.Localizer["StdReports.RPT_POL_Desc"],
                              LC.Localizer["StdReports.RPT_POL_Menu"],
                              EDialogType.dtConfig,
                              Resources.MapRoute16,
                              RptPolClientPerm,
                              RptPolUserPerm));

      mFormList.Add(new FormInfo(
                              RrtPoId,
                              RrtPoFormId,
                              "RRT_PO",
                              RrtPoFormType,
                              RrtPoGrantObjType,
                              LC.Localizer["StdReports.RRT_PO_Title"], 
                              LC.Localizer["StdReports.RRT_PO_Desc"],
                              LC.Localizer["StdReports.RRT_PO_Menu"],
                              EDialogType.dtConfig,
                              Resources.MapRoute16,
                              RrtPoClientPerm,
                              RrtPoUserPerm));

      mFormList.Add(new FormInfo(
                              RoptPoId,
                              RoptPoFormId,
                              "ROPT_PO",
                              RoptPoFormType,
                              RoptPoGrantObjType,
                              LC.Localizer["StdReports.ROPT_PO_Title"], 
                              LC.Localizer["StdReports.ROPT_PO_Desc"],
                              LC.Localizer["StdReports.ROPT_PO_Menu"],
                              EDialogType.dtConfig,
                              Resources.MapRoute16,
                              RoptPoClientPerm,
                              RoptPoUserPerm));

      // Unlike the other report entries, RSRP_PO reads its texts from the RoutePlan resource
      // group.
      mFormList.Add(new FormInfo(
                              RsrpPoId,
                              RsrpPoFormId,
                              "RSRP_PO",
                              RsrpPoFormType,
                              RsrpPoGrantObjType,
                              LC.Localizer["RoutePlan.RSRP_PO_Title"], 
                              LC.Localizer["RoutePlan.RSRP_PO_Desc"],
                              LC.Localizer["RoutePlan.RSRP_PO_Menu"],
                              EDialogType.dtConfig,
                              Resources.MapRoute16,
                              RsrpPoClientPerm,
                              RsrpPoUserPerm));

      mFormList.Add(new FormInfo(
                              SolleniaRoutePlanningId,
                              FormSolleniaRoutePlanningId,
                              "FSolleniaRoutePlanning",
                              SolleniaRoutePlanningFormType,
                              SolleniaRoutePlanningGrantObjType,
                              LC.Localizer["RoutePlan.FSolleniaRoutePlanningTitle"], 
                              LC.Localizer["RoutePlan.FSolleniaRoutePlanningDesc"],
                              LC.Localizer["RoutePlan.FSolleniaRoutePlanningMenu"],
                              EDialogType.dtConfig,
                              Resources.MapRoute16,
                              SolleniaRoutePlanningClientPerm,
                              SolleniaRoutePlanningUserPerm));

      mFormList.Add(new FormInfo(
                              PrivibexRoutePlanningId,
                              FormPrivibexRoutePlanningId,
                              "FPrivibexRoutePlanning",
                              PrivibexRoutePlanningFormType,
                              PrivibexRoutePlanningGrantObjType,
                              LC.Localizer["RoutePlan.FPrivibexRoutePlanningTitle"], 
                              LC.Localizer["RoutePlan.FPrivibexRoutePlanningDesc"],
                              LC.Localizer["RoutePlan.FPrivibexRoutePlanningMenu"],
                              EDialogType.dtConfig,
                              Resources.MapRoute16,
                              PrivibexRoutePlanningClientPerm,
                              PrivibexRoutePlanningUserPerm));

      // Maps a form UniqName to its open form instance. It is empty until FormFactory adds a form,
      // and it is shrunk by RemoveForm and by the FormClosed handler.
      mActiveForms = new Dictionary<string, ContainerControl>();
    }

    #endregion

    #region IModulePlugin member

    /// <summary>
    /// Уникальное имя компонента (модуля)
    /// </summary>
    public string UniqName { get { return "RoutePlan"; } }

    /// <summary>
    /// Тип объекта, который обрабатывает модуль
    /// </summary>
    public EGrantObjType ObjectType { get { return EGrantObjType.NONE; } }

    /// <summary>
    /// Версия модуля
    /// </summary>
    public string ModuleVersion { get { return "1.0.0"; } }

    /// <summary>
    /// Группа модуля
    /// </summary>
    public string ModuleGroup { get { return "RoutePlan"; } }

    /// <summary>
    /// Уникальный идентификатор модуля (формы)
    /// </summary>
    public ushort IdObject { get { return 8500; } }

    /// <summary>
    /// Описание модуля
    /// </summary>
    public string Description
    {
      // The text is resolved through the localiser on every read, so it follows the current
      // language rather than being cached.
      get { return LC.Localizer["RoutePlan.ModuleDesc"]; }
    }

    /// <summary>
    /// Иконка модуля
    /// </summary>
    public Icon ModuleIcon { get { return null; } }

    /// <summary>
    /// Формы, которые обрабатывает компонент
    /// </summary>
    public List<FormInfo> Forms
    {
      get { return mFormList; }
    }

    /// <summary>
    /// Элементы конфигурации
    /// </summary>
    public List<IConfigCanvas> ConfigCanvas
    {
      get
      {
        // The list stays null until the first read. That first read creates it with a single
        // RoutePlannerCfgCanv, and every later read returns the same list.
        if (mConfigCanvas == null)
        {
          mConfigCanvas = new List<IConfigCanvas>();

          IConfigCanvas RouteConfigCanvas = new RoutePlannerCfgCanv();
          mConfigCanvas.Add(RouteConfigCanvas);
        }

        return mConfigCanvas;
      }
    }

    /// <summary>
    /// Проверить, активна ли форма в текущий момент
    /// </summary>
    /// <param name="formInfo">Информация о форме</param>
    /// <returns>Истина - форма запущена</returns>
    public bool FormIsCreated(FormInfo formInfo)
    {
      ContainerControl activeForm;
      // An entry whose form is disposing or already disposed counts as not created. The stale
      // entry is left in place; FormFactory removes it later.
      if (mActiveForms.TryGetValue(formInfo.UniqName, out activeForm) && !activeForm.Disposing && !activeForm.IsDisposed)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Сформировать(создать) форму
    /// </summary>
    /// <param name="formInfo">Информация о форме</param>
    /// <param name="isNew">Новая ли форма</param>
    /// <returns>Сформированная форма</returns>
    public ContainerControl FormFactory(FormInfo formInfo, out bool isNew)
    {
      // Set false first so that both early exits, returning an existing form or returning null,
      // report no new form.
      isNew = false;
      ContainerControl activeForm;
      
      // Reuses a running instance. For example, a second request for FMarsRoutePlanning while the
      // first is still open returns the same form with isNew false.
      if (mActiveForms.TryGetValue(formInfo.UniqName, out activeForm) && !activeForm.Disposing && !activeForm.IsDisposed)
      {
        return activeForm;
      }
      // Clears any stale entry left by a disposed form that never raised FormClosed. Without this,
      // the Dictionary.Add in the branch below would throw on the duplicate key. Removing a
      // missing key is a no-op.
      mActiveForms.Remove(formInfo.UniqName);

      //Форма планирования маршрута по детекторам автомобильных номеров 
      if (formInfo.UniqName == "FMarsRoutePlanning")
      {
        // Each branch below follows the same steps: create the form, attach the descriptor, mark
        // it open, record it, subscribe to closing, and report isNew true.
        FMarsRoutePlanning result = new FMarsRoutePlanning();

        result.Info = formInfo;
        // The IsOpen flag is set through the form's Info, and the FormClosed handler resets it
        // through the same path.
        result.Info.IsOpen = true;

        // The form is recorded before returning, so FormIsCreated reports true from this point
        // until the form closes or is disposed.
        mActiveForms.Add(formInfo.UniqName, result);
        // Subscribing to FormClosed is what takes the entry out again. Without it, a closed form
        // would stay in the dictionary until its disposal is noticed.
        result.FormClosed += FormClosed;

        isNew = true;
        return result;
      }

      //Форма построения маршрута на карте
      if (formInfo.UniqName == "FormRoutePlannerMap")
      {
        FormRoutePlannerMap result = new FormRoutePlannerMap();
        result.Info = formInfo;
        result.Info.IsOpen = true;

        mActiveForms.Add(formInfo.UniqName, result);
        result.FormClosed += FormClosed;

        isNew = true;
        return result;
      }

      //Маршруты ТС
      if (formInfo.UniqName == "RRT_TR")
      {
        // The report forms are created the same way as the map forms; only their form type in the
        // catalogue differs.
        RrtTrForm result = new RrtTrForm();
        result.Info = formInfo;
        result.Info.IsOpen = true;

        mActiveForms.Add(formInfo.UniqName, result);
        result.FormClosed += FormClosed;

        isNew = true;
        return result;
      }

      //Простоя ТС
      if (formInfo.UniqName == "RPT_POL")
      {
        RptPolForm result = new RptPolForm();
        result.Info = formInfo;
        result.Info.IsOpen = true;

        mActiveForms.Add(formInfo.UniqName, result);
        result.FormClosed += FormClosed;

        isNew = true;
        return result;
      }

      //Обзор маршрутов и выборки
      if (formInfo.UniqName == "RRT_PO")
      {
        RrtPoForm result = new RrtPoForm();
        result.Info = formInfo;
        result.Info.IsOpen = true;

        mActiveForms.Add(formInfo.UniqName, result);
        result.FormClosed += FormClosed;

        isNew = true;
        return result;
      }

      //Отчета о выполнении заданий по маршрутам
      if (formInfo.UniqName == "ROPT_PO")
      {
        RoptPoForm result = new RoptPoForm();
        result.Info = formInfo;
        result.Info.IsOpen = true;

        mActiveForms.Add(formInfo.UniqName, result);
        result.FormClosed += FormClosed;

        isNew = true;
        return result;
      }

      //Просмотр и загрузка маршрутов выборки
      if (formInfo.UniqName == "RSRP_PO")
      {
        RsrpPoForm result = new RsrpPoForm();
        result.Info = formInfo;
        result.Info.IsOpen = true;

        mActiveForms.Add(formInfo.UniqName, result);
        result.FormClosed += FormClosed;

        isNew = true;
        return result;
      }

      //Форма планирования маршрутов Sollenia
      if (formInfo.UniqName == "FSolleniaRoutePlanning")
      {
        // Qualified with the Sollenia namespace, unlike the other form classes here.
        Sollenia.FSolleniaRoutePlanning result = new Sollenia.FSolleniaRoutePlanning();

        result.Info = formInfo;
        result.Info.IsOpen = true;

        mActiveForms.Add(formInfo.UniqName, result);
        result.FormClosed += FormClosed;

        isNew = true;
        return result;
      }

      //Форма планирования маршрутов Privibex
      if (formInfo.UniqName == "FPrivibexRoutePlanning")
      {
        FPrivibexRoutePlanning result = new FPrivibexRoutePlanning();

        result.Info = formInfo;
        result.Info.IsOpen = true;

        mActiveForms.Add(formInfo.UniqName, result);
        result.FormClosed += FormClosed;

        isNew = true;
        return result;
      }

      // A name with no branch gives null and isNew false. Any stale entry for it was already
      // removed above.
      return null;
    }

    /// <summary>
    /// Удалить форму из списка активных
    /// </summary>
    /// <param name="formInfo">Информация о форме</param>
    /// <returns>Истина - если форма была удалена</returns>
    public bool RemoveForm(FormInfo formInfo)
    {
      // Returns false when no form is recorded under that name, for example when it was already
      // removed.
      return mActiveForms.Remove(formInfo.UniqName);
    }

    /// <summary>
    /// Runs when a form made by FormFactory closes. Trace: open FMarsRoutePlanning, which is added
    /// with IsOpen true. Closing it brings us here, where IsOpen becomes false and the entry is
    /// removed. The next FormFactory call then builds a new instance.
    /// </summary>
    void FormClosed(object sender, FormClosedEventArgs e)
    {
      // A sender that does not implement IFormPlugin is ignored, and its entry stays in the
      // dictionary.
      IFormPlugin form = sender as IFormPlugin;
      if(form != null)
      {
        form.Info.IsOpen = false;
        // Removal goes by form.Info.UniqName, the same key that FormFactory used when it added the
        // form.
        RemoveForm(form.Info);
      }
    }

    #endregion
  }
}
