using Torlafen.Utils;

namespace Torlafen.MapCenter.Protocol
{
    /// <summary>
    /// Поддержка контекста «Информация об ошибках маршрутизации»
    /// </summary>
    public class XMLErrorRouteCalculate : IXMLContent
    {
        /// <summary>
        /// -1 is the default and means no unreachable entry was reported.
        /// </summary>
        int mUnreachableEntry = -1;										// Индекс недостижимого пункта
        
        #region Конструкторы класса
        /// <summary>
        /// Конструирует объект реализации IXMLContent для информации об ошибках маршрутизации
        /// </summary>
        public XMLErrorRouteCalculate()
        { }
        #endregion

        #region Загрузка/сохранение контекста XML-документа
        /// <summary>
        /// Выделяет навигатные данные из контекста XML-документа
        /// </summary>
        /// <param name="doc">XML-документ</param>
        /// <returns>true - если выделение навигатных данных успешно</returns>
        public bool Load(XMLDocSupport doc)
        {
            // A missing UnreachableEntry element loads as -1, so an absent error and an explicit
            // -1 look the same to callers.
            mUnreachableEntry = doc.GetValue("/UnreachableEntry",-1);

            return true;
        }

        /// <summary>
        /// Сохраняет навигатные данные в контекст XML-документа
        /// </summary>
        /// <param name="doc">XML-документ</param>
        public void Save(XMLDocSupport doc)
        {
            // Save always writes the element, even when the value is -1.
            doc.PutValue("/UnreachableEntry", mUnreachableEntry);
        }
        #endregion

        #region Свойства класса XMLErrorRouteCalculate
        /// <summary>
        /// Индекс недостижимого пункта
        /// </summary>
        public int UnreachableEntry
        {
            get { return mUnreachableEntry; }
            set { mUnreachableEntry = value; }
        }

        #endregion
    }
}
