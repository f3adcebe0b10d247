namespace Torlafen.MapCenter.Protocol
{
    /// <summary>
    /// Поддержка контекста «Запрос на открытие сессии получения результатов»
    /// </summary>
    public class XMLQueryCreateSessionID : XMLContent
    {
        #region Конструктор класса XMLQueryCreareSessionID
        /// <summary>
        /// Конструирует объект реализации IXMLConxtent
        /// </summary>
        public XMLQueryCreateSessionID() :
			base("CreateSessionID", QueryType.CreateSessionID, true)
		{}
        #endregion

    }
}
