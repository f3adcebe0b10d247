namespace Torlafen.Reports
{
  /// <summary>
  ///Класс предоставляющий стандартные типы организационных расчетов
  /// </summary>
  public static class CalcType
  {
    /// <summary>
    /// Функция возвращает локализованное название типа расчета.
    /// </summary>
    /// <param name="typ">Тип расчет</param>
    /// <returns>Локализованное название типа расчета.</returns>
    public static string GetName(EOrgUnitCalculationType typ)
    {
      // Any type other than Separate or Summary yields an empty name.
      string s = "";
      switch (typ)
      {
        case EOrgUnitCalculationType.Separate:
          s = Torlafen.LangTools.LC.Localizer["StdReports.CalTypeSeparate"];
          break;
        case EOrgUnitCalculationType.Summary:
          s = Torlafen.LangTools.LC.Localizer["StdReports.CalTypeSummary"];
          break;
      }
      return s;
    }
  }

  /// <summary>
  ///Содержит тип расчета и соответствующее тип расчета локализованное название, для отображения в формах.
  /// </summary>
  public class CalculationTypeObj
  {
    /// <summary>
    /// Pairs a calculation type with its display name, so a combo box can show the name and still
    /// return the type.
    /// </summary>
    public EOrgUnitCalculationType CalcType;
    public string TypeName;

    /// <summary>
    /// Конструктор - создает объект класса.
    /// </summary>
    /// <param name="typ">Тип расчета</param>
    /// <param name="name">Локализованное навание типа расчета</param>
    public CalculationTypeObj(EOrgUnitCalculationType typ, string name)
    {
      CalcType = typ;
      TypeName = name;
    }

    /// <summary>
    /// Преобразует объект в строку - используется для отображения в комбо бокклон контролов
    /// </summary>
    public override string ToString()
    {
      // A combo box uses this text for the item it shows.
      return TypeName;
    }
  }
}
