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
  public class SollelioInfo: IModulePlugin
  {
    #region Блок констант

    #region Блок констант модуля "FQuariraRoutePlanning"
    /// <summary>
    /// Константы модуля "FQuariraRoutePlanning"
    /// </summary>
    private const ushort QuariraRoutePlanningId = 8700;

    /// <summary>
    /// Константы формы FQuariraRoutePlanning
    /// </summary>
    private const ushort FormQuariraRoutePlanningId = 8701;

    private const EFormType QuariraRoutePlanningFormType =
                    EFormType.ftMap | EFormType.ftComponent;

    private const EGrantObjType QuariraRoutePlanningGrantObjType =
                    EGrantObjType.ROUTE;

    private const ClientPermission QuariraRoutePlanningClientPerm =
                    ClientPermission.emLocalAdmin | ClientPermission.emObjectAdmin;
    private static readonly UserPermission? QuariraRoutePlanningUserPerm = null;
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
    /// Registers this module's single planner form under module id 8700 and form id 8701, and
    /// starts with no open forms.
    /// </summary>
    public SollelioInfo()
    {
      mFormList = new List<FormInfo>();

      mFormList.Add(new FormInfo(
                              QuariraRoutePlanningId,
                              FormQuariraRoutePlanningId,
                              "FQuariraRoutePlanning",
                              QuariraRoutePlanningFormType,
                              QuariraRoutePlanningGrantObjType,
                              LC.Localizer["RoutePlan.FQuariraRoutePlanningTitle"], 
                              LC.Localizer["RoutePlan.FQuariraRoutePlanningDesc"],
                              LC.Localizer["RoutePlan.FQuariraRoutePlanningMenu"],
                              EDialogType.dtConfig,
                              Resources.MapRoute16,
                              QuariraRoutePlanningClientPerm,
                              QuariraRoutePlanningUserPerm));

      mActiveForms = new Dictionary<string, ContainerControl>();
    }

    #endregion

    #region IModulePlugin member

    /// <summary>
    /// Уникальное имя компонента (модуля)
    /// </summary>
    public string UniqName { get { return "Sollelio"; } }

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
    public string ModuleGroup { get { return "Sollelio"; } }

    /// <summary>
    /// Уникальный идентификатор модуля (формы)
    /// </summary>
    public ushort IdObject { get { return QuariraRoutePlanningId; } }

    /// <summary>
    /// Описание модуля
    /// </summary>
    public string Description
    {
      // The description comes from the RoutePlan resource group even though this module's UniqName
      // is "Sollelio".
      get { return LC.Localizer["RoutePlan.SollelioModuleDesc"]; }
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
      // A tracked form that is being disposed is reported as not created. An untracked name gives
      // false.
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
      
      // The existing live instance is returned with isNew false, which keeps the form to a single
      // open copy.
      if (mActiveForms.TryGetValue(formInfo.UniqName, out activeForm) && !activeForm.Disposing && !activeForm.IsDisposed)
      {
        return activeForm;
      }

      //Форма планирования маршрутов
      if (formInfo.UniqName == "FQuariraRoutePlanning")
      {
        Sollelio.FQuariraRoutePlanning result = new Sollelio.FQuariraRoutePlanning();

        // The form shares the caller's FormInfo, so IsOpen changes on the entry held in Forms.
        result.Info = formInfo;
        result.Info.IsOpen = true;

        mActiveForms[formInfo.UniqName] = result;
        result.FormClosed += FormClosed;

        isNew = true;
        return result;
      }
      
      // Any name other than "FQuariraRoutePlanning" yields null with isNew false.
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
    /// Clears the open flag on the shared FormInfo and stops tracking the closed form, so a later
    /// request creates a new one.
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
