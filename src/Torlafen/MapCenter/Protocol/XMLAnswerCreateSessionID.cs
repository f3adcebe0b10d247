using Torlafen.Utils;

namespace Torlafen.MapCenter.Protocol
{
    /// <summary>
    /// Поддержка контекста «Ответ на запрос открытия сессии получения результатов»
    /// </summary>
    public class XMLAnswerCreateSessionID : XMLContent
    {
        long mSessionID;                                // Идентификатор сессии получения результатов
        
        #region Конструктор класса
        /// <summary>
        ///  Конструирует объект реализации IXMLConxtent
        /// </summary>
        public XMLAnswerCreateSessionID() : 
			base("CreateSessionID", QueryType.CreateSessionID,false)
		{
            // 0 stands for no session until an answer is loaded.
            mSessionID = 0;
		}
        #endregion
        
        #region Загрузка/сохранение контекста XML-документа
        /// <summary>
		/// Загружает навигатные данные из контекста XML-документа
		/// </summary>
		/// <param name="doc">XML-документ</param>
		/// <returns>true - если выделение навигатных данных успешно</returns>
		public override bool Load(XMLDocSupport doc)
		{
            // Загрузка информации общей для всех ответов
            if (!base.Load(doc)) return false;

            // A missing SessionID loads as 0, the same value the constructor sets.
            mSessionID = doc.GetValue("/SessionID", 0L);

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

            // The session ID is written after the common answer fields that base.Save puts into
            // the document.
            doc.PutValue("/SessionID", mSessionID);
        }
        #endregion

        #region Свойства класса XMLAnswerCreateSessionID
        /// <summary>
        /// Идентификатор сессии получения результатов
        /// </summary>
        public long SessionID
        {
            get { return mSessionID; }
            set { mSessionID = value; }
        }
        #endregion
    }
}
