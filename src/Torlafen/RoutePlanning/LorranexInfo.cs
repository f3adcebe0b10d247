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
  public class LorranexInfo: IModulePlugin
  {
    #region Блок констант

    #region Блок констант модуля "FLorranexRoutePlanning"
    /// <summary>
    /// Константы модуля "FLorranexRoutePlanning"
    /// </summary>
    private const ushort LorranexRoutePlanningId = 8800;

    /// <summary>
    /// Константы формы FLorranexRoutePlanning
    /// </summary>
    private const ushort FormLorranexRoutePlanningId = 8801;

    private const EFormType LorranexRoutePlanningFormType =
                    EFormType.ftMap | EFormType.ftComponent;

    private const EGrantObjType LorranexRoutePlanningGrantObjType =
                    EGrantObjType.ROUTE;

    private const ClientPermission LorranexRoutePlanningClientPerm =
                    ClientPermission.emLocalAdmin | ClientPermission.emObjectAdmin;
    private static readonly UserPermission? LorranexRoutePlanningUserPerm = null;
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
    /// Registers this module's single planner form under module id 8800 and form id 8801, and
    /// starts with no open forms.
    /// </summary>
    public LorranexInfo()
    {
      mFormList = new List<FormInfo>();

      mFormList.Add(new FormInfo(
                              LorranexRoutePlanningId,
                              FormLorranexRoutePlanningId,
                              "FLorranexRoutePlanning",
                              LorranexRoutePlanningFormType,
                              LorranexRoutePlanningGrantObjType,
                              LC.Localizer["RoutePlan.FLorranexRoutePlanningTitle"], 
                              LC.Localizer["RoutePlan.FLorranexRoutePlanningDesc"],
                              LC.Localizer["RoutePlan.FLorranexRoutePlanningMenu"],
                              EDialogType.dtConfig,
                              Resources.MapRoute16,
                              LorranexRoutePlanningClientPerm,
                              LorranexRoutePlanningUserPerm));

      mActiveForms = new Dictionary<string, ContainerControl>();
    }

    #endregion

    #region IModulePlugin member

    /// <summary>
    /// Уникальное имя компонента (модуля)
    /// </summary>
    public string UniqName { get { return "Lorranex"; } }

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
    public string ModuleGroup { get { return "Lorranex"; } }

    /// <summary>
    /// Уникальный идентификатор модуля (формы)
    /// </summary>
    public ushort IdObject { get { return LorranexRoutePlanningId; } }

    /// <summary>
    /// Описание модуля
    /// </summary>
    public string Description
    {
      // The description comes from the RoutePlan resource group even though this module's UniqName
      // is "Lorranex".
      get { return LC.Localizer["RoutePlan.LorranexModuleDesc"]; }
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
        // Nothing in this class assigns mConfigCanvas, so this returns null and callers must allow
        // for that.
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
      // A form that is being disposed counts as not created. An untracked name gives false.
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
      isNew = false;
      ContainerControl activeForm;
      
      // Reuses the open instance and leaves isNew false, so only one copy of the form is shown at
      // a time.
      if (mActiveForms.TryGetValue(formInfo.UniqName, out activeForm) && !activeForm.Disposing && !activeForm.IsDisposed)
      {
        return activeForm;
      }
      mActiveForms.Remove(formInfo.UniqName);

      //Форма планирования маршрутов
      if (formInfo.UniqName == "FLorranexRoutePlanning")
      {
        Lorranex.FLorranexRoutePlanning result = new Lorranex.FLorranexRoutePlanning();

        // The form holds the caller's FormInfo, so the open flag is visible through Forms.
        result.Info = formInfo;
        result.Info.IsOpen = true;

        mActiveForms.Add(formInfo.UniqName, result);
        result.FormClosed += FormClosed;

        isNew = true;
        return result;
      }
      
      // Any name other than "FLorranexRoutePlanning" yields null with isNew false.
      return null;
    }

    /// <summary>
    /// Удалить форму из списка активных
    /// </summary>
    /// <param name="formInfo">Информация о форме</param>
    /// <returns>Истина - если форма была удалена</returns>
    public bool RemoveForm(FormInfo formInfo)
    {
      return mActiveForms.Remove(formInfo.UniqName);
    }

    /// <summary>
    /// Resets IsOpen on the shared FormInfo and drops the entry, so the next FormFactory call
    /// builds a new form.
    /// </summary>
    void FormClosed(object sender, FormClosedEventArgs e)
    {
      IFormPlugin form = sender as IFormPlugin;
      if(form != null)
      {
        form.Info.IsOpen = false;
        RemoveForm(form.Info);
      }
    }

    #endregion
  }
}
