using System.Text;

using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
    /// <summary>
    /// Поддержка контекста «Запрос на поиск местоположения всех искомых объектов»
    /// </summary>
    public class XMLQueryDegeocode : XMLContent
    {
        /// <summary>
        /// Each nested context reads and writes its own part of the document at a fixed path.
        /// </summary>
        XMLLongLatPoint    mMiddlePoint = new XMLLongLatPoint("/MiddlePoint");		// Середина поиска
        XMLLongLatArray    mMapPoints = new XMLLongLatArray("/MapPoints");			// Координаты границ карты
        XMLWideStringArray mDegeocodeLayers = new XMLWideStringArray("/DegeocodeLayers");	// Искомые слои карты
        double mMapAltitude = 0;												// Высота взгляда камеры
        double mMapRotation = 0;												// Поворот взгляда камеры
        double mMapTilt = 0;													// Наклон камеры
        /// <summary>
        /// Defaults are used only when a query is built in code; Load overwrites every one of them.
        /// </summary>
        string mMapProjection = "Mercator";										// Проекция
        string mMapProjectionParams = "";										// Параметры проекции
        /// <summary>
        /// Default search radius of 200, written in the server's number format by Save.
        /// </summary>
        double mQueryRadius = 200;												// Радиус поиска
        bool   mOnlyNamedEntries = true;										// Искать только именнованные объекты
        bool mUseViewVisibility = false;                                        // Использовать для оптимизации поиска текущий визуализируемый слой объекста;

        #region Конструкторы класса
        /// <summary>
		/// Конструирует объект реализации IXMLConxtent
		/// </summary>
		public XMLQueryDegeocode() : 
			base("Degeocode", QueryType.Degeocode, true)
		{  }
        
        /// <summary>
        /// Конструирует объект реализации IXMLConxtent
        /// </summary>
        /// <param name="queryName">Имя запроса</param>
        /// <param name="type">Тип запроса</param>
        protected XMLQueryDegeocode(string queryName,QueryType type) : 
			base(queryName, type, true)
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
			// Fields are read in a fixed order and the first failure returns false, so fields
			// after it keep their old values.
			if (!base.Load(doc))			                            return false;
			if (!mMiddlePoint.Load(doc))		                        return false;
            // Camera altitude, rotation, tilt and the query radius are numbers in the server's
            // format and must convert, or the load fails.
            if (!UICulture.Sep2Local(doc.GetString("/MapAltitude"), out mMapAltitude)) return false;
            if (!UICulture.Sep2Local(doc.GetString("/MapRotation"), out mMapRotation)) return false;
			if (!UICulture.Sep2Local(doc.GetString("/MapTilt"), out mMapTilt))                       return false;
            // Projection and its parameters are plain strings and are read without any check.
            mMapProjection = doc.GetString("/MapProjection");
            mMapProjectionParams = doc.GetString("/MapProjectionParams");
            if (!mMapPoints.Load(doc))						                    return false;
            if (!UICulture.Sep2Local(doc.GetString("/QueryRadius"), out mQueryRadius) ) return false;
            if (!mDegeocodeLayers.Load(doc)) 	                        return false;
            // The two flags are read last and do not affect the result of Load.
            mOnlyNamedEntries   = doc.GetBool("/OnlyNamedEntries");
            mUseViewVisibility  = doc.GetBool("/UseViewVisibility");
			return true;
		}

        /// <summary>
        /// Сохраняет навигатные данные в контекст XML-документа
        /// </summary>
        /// <param name="doc">XML-документ</param>
        public override void Save(XMLDocSupport doc)
        {
            // Save writes the common query fields first, then the fields in the same order Load
            // reads them.
            base.Save(doc);
            mMiddlePoint.Save(doc);
            doc.PutValue("/MapAltitude"         , UICulture.Sep2MapCenter(mMapAltitude));
            doc.PutValue("/MapRotation"         , UICulture.Sep2MapCenter(mMapRotation));
            doc.PutValue("/MapTilt"             , UICulture.Sep2MapCenter(mMapTilt));
            doc.PutValue("/MapProjection"       , mMapProjection);
            doc.PutValue("/MapProjectionParams" , mMapProjectionParams);
            mMapPoints.Save(doc);
            doc.PutValue("/QueryRadius"         , UICulture.Sep2MapCenter(mQueryRadius));
            mDegeocodeLayers.Save(doc);
            doc.PutValue("/OnlyNamedEntries"    , mOnlyNamedEntries);
            doc.PutValue("/UseViewVisibility"   , mUseViewVisibility);
        }
        #endregion

        #region Свойства класса XMLQueryDegeocode
        /// <summary>
        /// Середина поиска
        /// </summary>
        public XMLLongLatPoint MiddlePoint
        {
            get { return mMiddlePoint; }
            set { mMiddlePoint = value; }
        }

        /// <summary>
        /// Координаты границ карты
        /// </summary>
        public XMLLongLatArray MapPoints
        {
            get { return mMapPoints; }
            set { mMapPoints = value; }
        }

        /// <summary>
        /// Искомые слои карты
        /// </summary>
        public XMLWideStringArray DegeocodeLayers
        {
            get { return mDegeocodeLayers; }
            set { mDegeocodeLayers = value; }
        }
        
        /// <summary>
        /// Радиус поиска
        /// </summary>
        public double QueryRadius
        {
            get { return mQueryRadius; }
            set { mQueryRadius = value; }
        }
        
        /// <summary>
        /// Высота взгляда камеры
        /// </summary>
        public double MapAltitude
        {
            get { return mMapAltitude; }
            set { mMapAltitude = value; }
        }
        
        /// <summary>
        /// Поворот камеры
        /// </summary>
        public double MapRotation
        {
            get { return mMapRotation; }
            set { mMapRotation = value; }
        }
        
        /// <summary>
        /// Наклон камеры
        /// </summary>
        public double MapTilt
        {
            get { return mMapTilt; }
            set { mMapTilt = value; }
        }
        
        /// <summary>
        /// Проекция
        /// </summary>
        public string MapProjection
        {
            get { return mMapProjection; }
            set { mMapProjection = value; }
        }
        
        /// <summary>
        /// Параметры проекции
        /// </summary>
        public string MapProjectionParams
        {
            get { return mMapProjectionParams; }
            set { mMapProjectionParams = value; }
        }
        
        /// <summary>
        /// Искать только именованные объекты
        /// </summary>
        public bool OnlyNamedEntries
        {
            get { return mOnlyNamedEntries; }
            set { mOnlyNamedEntries = value; }
        }
        /// <summary>
        /// Использовать для оптимизации поиска текущий визуализируемый слой объекста
        /// </summary>
        public bool UseViewVisibility
        {
            set { mUseViewVisibility = value; }
            get { return mUseViewVisibility; }
        }
        #endregion
    }

    /// <summary>
    /// Поддержка контекста «Запрос на поиск местоположения всех искомых объектов»
    /// </summary>
    public class XMLQueryDegeocodeEx : XMLQueryDegeocode
    {
        /// <summary>
        /// Uses the same fields as Degeocode and differs only by the query name and type sent to
        /// the server.
        /// </summary>
        public XMLQueryDegeocodeEx() : base("DegeocodeEx", QueryType.DegeocodeEx)
        { }
    }

    /// <summary>
    /// Поддержка контекста «Ответ на запрос поиска  местоположения всех искомых объектов»
    /// </summary>
    public class XMLAnswerDegeocode : XMLContent
    {
        /// <summary>
        /// Point descriptions for the answer are read from and written to /Results.
        /// </summary>
        XMLPointDescriptionArray mPointsDesc = new XMLPointDescriptionArray("/Results");		// Описания точек

        #region Конструкторы класса
        /// <summary>
		/// Конструирует объект реализации IXMLConxtent
		/// </summary>
        public XMLAnswerDegeocode() : 
			base("Degeocode", QueryType.Degeocode, false)
		{  }

        /// <summary>
        /// Конструирует объект реализации IXMLConxtent
        /// </summary>
        /// <param name="queryName">Имя запроса</param>
        /// <param name="type">Тип запроса</param>
        protected XMLAnswerDegeocode(string queryName, QueryType type) : 
			base(queryName, type, false)
		{  }
        #endregion

        #region Загрузка/сохранение контекста XML-документа
        /// <summary>
		/// Выделяет навигатные данные из контекста XML-документа
		/// </summary>
		/// <param name="doc">XML-документ</param>
		/// <returns>true - если выделение навигатных данных успешно</returns>
		public override bool Load(XMLDocSupport doc)
		{
            // Загрузка информации общей для всех ответов
            if (!base.Load(doc)) return false;

            // Выделение описания точек
			if (!mPointsDesc.Load(doc)) return false;

			return true;
		}

        /// <summary>
        /// Сохраняет навигатные данные в контекст XML-документа
        /// </summary>
        /// <param name="doc">XML-документ</param>
        public override void Save(XMLDocSupport doc)
        {
            // Статус выполнения запроса
            base.Save(doc);

            // Описания пунктов
            mPointsDesc.Save(doc);
        }
        #endregion

        #region Свойства класса XMLAnswerDegeocode
        /// <summary>
        /// Описания пунктов
        /// </summary>
        public XMLPointDescriptionArray PointsDescription
        {
            get { return mPointsDesc; }
            set { mPointsDesc = value; }
        }
        #endregion
    }

    /// <summary>
    /// Поддержка контекста «Ответ на запрос поиска  местоположения всех искомых объектов»
    /// </summary>
    public class XMLAnswerDegeocodeEx : XMLAnswerDegeocode
    {
        /// <summary>
        /// Other found objects sit under /OtherElements, in addition to the point descriptions read
        /// by the base class.
        /// </summary>
        XMLOtherElementsArray mOtherElements = new XMLOtherElementsArray("/OtherElements");     // Другие найденные примитивы

        /// <summary>
        /// The extended answer reuses the Degeocode answer layout with its own query name and type.
        /// </summary>
        public XMLAnswerDegeocodeEx() : base("DegeocodeEx", QueryType.DegeocodeEx)
        { }

        /// <summary>
        /// Выделяет навигатные данные из контекста XML-документа
        /// </summary>
        /// <param name="doc">XML-документ</param>
        /// <returns>true - если выделение навигатных данных успешно</returns>
        public override bool Load(XMLDocSupport doc)
        {
            // Загрузка информации общей для всех ответов
            if (!base.Load(doc)) return false;

            // Выделение Других элементов контекста
            if (!mOtherElements.Load(doc)) return false;

            // The other elements are loaded only after the common answer fields and point
            // descriptions have loaded.
            return true;
        }

        /// <summary>
        /// Сохраняет навигатные данные в контекст XML-документа
        /// </summary>
        /// <param name="doc">XML-документ</param>
        public override void Save(XMLDocSupport doc)
        {
            // Статус выполнения запроса
            base.Save(doc);

            // Другие элементы контекста
            mOtherElements.Save(doc);
        }

        /// <summary>
        /// Свойство содержащее Другие элементы контекста
        /// </summary>
        public XMLOtherElementsArray OtherElements
        {
            get { return mOtherElements; }
            set { mOtherElements = value; }
        }
    }

    /// <summary>
    /// Поддержка контекста «Запрос на разрушение сессии результатов от плат»
    /// </summary>
    public class XMLQueryDropSession : XMLContent
    {
        #region Конструкторы класса
		/// <summary>
		/// Конструирует объект реализации IXMLConxtent
		/// </summary>
		public XMLQueryDropSession() : 
			base("DropSession", QueryType.DropSession, true)
		{  }
        #endregion
    }

    /// <summary>
    /// Поддержка контекста «Ответ на запрос разрушения сессии результатов от плат»
    /// </summary>
    public class XMLAnswerDropSession : XMLContent
    {
        #region Конструкторы класса
		/// <summary>
		/// Конструирует объект реализации IXMLConxtent
		/// </summary>
		public XMLAnswerDropSession() : 
			base("DropSession", QueryType.DropSession,false)
		{  }
        #endregion
    }
}
