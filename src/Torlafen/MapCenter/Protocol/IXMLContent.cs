using Torlafen.Utils;
using FentaTo;

namespace Torlafen.MapCenter.Protocol {
  /// <summary>Содержимое XML анкеты</summary>
  public interface IXMLContent {
    /// <summary>Разбор полей анкеты</summary>
    /// <param name="doc">Ссылка на анкету</param>
    bool Load(XMLDocSupport doc);

    /// <summary>Сохранение полей анкеты</summary>
    /// <param name="doc">Ссылка на анкету</param>
    void Save(XMLDocSupport doc);
  }
}
