using System.Windows.Forms;

namespace Torlafen.BaseForms
{
 /// <summary>
 /// Contract for the helper behind a dictionary editor: text properties for titles and column
 /// headers, plus operations to list, add, change and delete values.
 /// </summary>
 public interface IDictionaryHelper
 {
  string DictionaryTitle { get; set; }
  string ListTitle { get; set; }
  string ColumnLp { get; set; }
  string Column1Value { get; set; }
  string Column2Value { get; set; }
  /// <summary>
  /// Holds one of the Windows Forms casing values: Normal, Upper or Lower.
  /// </summary>
  CharacterCasing CharacterCasing { get; set; }
     /// <summary>
     /// This is read-only, unlike the other properties, so the limit comes from the implementation
     /// and a caller cannot change it.
     /// </summary>
     int MaxLength { get; }
  int Category { get; set; }
  string CategoryLabel { get; set; }

  /// <summary>
  /// Zapisz podaną wartość słownika.
  /// </summary>
  /// <param name="value"></param>
  /// <returns></returns>
  bool SaveValue(string value);

  /// <summary>
  /// Zmień w bazie danych słownik o podanym ID.
  /// </summary>
  /// <param name="id"></param>
  /// <param name="value"></param>
  /// <returns></returns>
  bool ModValue(int id, string value);

  /// <summary>
  /// Usuń wartość o podanym ID
  /// </summary>
  /// <param name="id"></param>
  bool DelValue(int id);

  /// <summary>
  /// Wypełnij listę wartościami.
  /// </summary>
  /// <param name="list"></param>
  void FillList(System.Windows.Forms.ListView list);

  /// <summary>
  /// Wypełnij słownik kategoriami
  /// </summary>
  /// <param name="cb"></param>
  void FillCategories(ComboBox cb);
 }

 /// <summary>
 /// Interfejs do obsługi słownika krajów.
 /// </summary>
 public interface IDictionaryCountryHelper : IDictionaryHelper
 {
  /// <summary>
  /// Nazwa kolumny w dataview, która będzie przechowywać kod.
  /// </summary>
  string ColumnCode { get; set; }

  /// <summary>
  /// Nazwa kolumny w dataview, która będzie przechowywać nazwę kraju.
  /// </summary>
  string ColumnName { get; set; }

  /// <summary>
  /// Nazwa kolumny w dataview, która będzie przechowywać nazwę angielską.
  /// </summary>
  string ColumnEng { get; set; }

  /// <summary>
  /// Maksymalna długość kodu kraju.
  /// </summary>
  int MaxCodeLength { get; }

  /// <summary>
  /// Zapisz wartość słownika o podanym kodzie i nazwie.
  /// </summary>
  /// <param name="code"></param>
  /// <param name="name"></param>
  /// <param name="engName"></param>
  /// <returns></returns>
  bool SaveValue(string code, string name, string engName);

  /// <summary>
  /// Zmień w bazie danych słownik o podanym ID.
  /// </summary>
  /// <param name="id"></param>
  /// <param name="code"></param>
  /// <param name="name"></param>
  /// <param name="engName"></param>
  /// <returns></returns>
  bool ModValue(int id, string code, string name, string engName);
 }
}
