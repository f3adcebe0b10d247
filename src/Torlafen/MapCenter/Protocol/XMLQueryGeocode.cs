using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
    /// <summary>
    /// Поддержка контекста «Запрос на локализацию объекта в пространстве карты»
    /// </summary>
    public class XMLQueryGeocode : XMLContent
    {
        /// <summary>
        /// Off by default; it is sent as a flag in the query document.
        /// </summary>
        bool mASCIISearch = false;                                              // Поиск только с использованием ASCII символов
        /// <summary>
        /// Points to localize are stored under /Points in the query document.
        /// </summary>
        XMLPointToLocalizeArray mLocalizePoints = new XMLPointToLocalizeArray("/Points");   // Точки для локализации

        #region Конструкторы класса
        /// <summary>
        /// Конструрует объект реализации  IXMLContent
        /// </summary>
        public XMLQueryGeocode() : 
			base("Geocode", QueryType.Geocode, true)
		{  }
        #endregion
        #region Загрузка/сохранение контекста XML-документа
        /// <summary>
        /// Загружает навигатные данные из контекста XML-документа
        /// </summary>
        /// <param name="doc">XML-документ</param>
        /// <returns>true - если выделение навигатных данных успешно</returns>
        public override bool Load(XMLDocSupport doc)
        {
            if (!base.Load(doc)) return false;
            // ASCIISearch is read before the points; a failure in the points leaves this flag
            // already set.
            mASCIISearch = doc.GetBool("/ASCIISearch");

            if (!mLocalizePoints.Load(doc)) return false;

            return true;
        }

        /// <summary>
        /// Сохраняет навигатные данные в контекст XML-документа
        /// </summary>
        /// <param name="doc">XML-документ</param>
        public override void Save(XMLDocSupport doc)
        {
            base.Save(doc);
            doc.PutValue("/ASCIISearch", mASCIISearch);   

            mLocalizePoints.Save(doc);
        }
        #endregion

        #region Свойства класса XMLQueryGeocode
        /// <summary>
        /// Поиск только с использованиением ASCII-символов
        /// </summary>
        public bool ASCIISearch { get { return mASCIISearch; } set { mASCIISearch = value; } }
        
        /// <summary>
        /// Точки для локализации
        /// </summary>
        public XMLPointToLocalizeArray LocalizePoints { get { return mLocalizePoints; } set { mLocalizePoints = value;} }
        #endregion
    }

    /// <summary>
    /// Поддержка контекста «Ответ на запрос локализации объекта в пространстве карты»
    /// </summary>
    public class XMLAnswerGeocode : XMLContent
    {
        /// <summary>
        /// The positions have no path of their own and use the fixed /GeocodeLevel and /Positions
        /// nodes.
        /// </summary>
        XMLGeocodePositionArray mGeocodePositions = new XMLGeocodePositionArray();  // Позиции и глубины локализации

        #region Конструкторы класса
        /// <summary>
        /// Конструирует объект реализации IXMLContent
        /// </summary>
        public XMLAnswerGeocode() : 
			base("Geocode", QueryType.Geocode,false)
		{  }
        #endregion

        #region Загрузка/выгрузка контекста XML-документа
        /// <summary>
        /// Выделяет навигатные данные из контекста XML-документа
        /// </summary>
        /// <param name="doc">XML-документ</param>
        /// <returns>true - если выделение навигатных данных успешно</returns>
        public override bool Load(XMLDocSupport doc)
        {
            if (!base.Load(doc)) return false;
            // The answer fails if any non-NotFound position has a coordinate that does not
            // convert.
            if (!mGeocodePositions.Load(doc)) return false;
            
            return true;
        }

        /// <summary>
        /// Сохраняет навигатные данные в контекст XML-документа
        /// </summary>
        /// <param name="doc">XML-документ</param>
        public override void Save(XMLDocSupport doc)
        {
            base.Save(doc);

            mGeocodePositions.Save(doc);
        }
        #endregion

        #region Свойства класса XMLAnswerGeocode
        /// <summary>
        /// Позиции и глубины локализации
        /// </summary>
        public XMLGeocodePositionArray GeocodePositions
        {
            get { return mGeocodePositions; }
            set { mGeocodePositions = value; }
        }
        #endregion
    }
}
