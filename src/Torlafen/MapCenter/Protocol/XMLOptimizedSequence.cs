using System.Collections.Generic;
using System.Xml;

using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
    /// <summary>
    /// Поддержка контекста «Последовательность входов в оптимизированном маршруте»
    /// </summary>
    public class XMLOptimizedSequence : IXMLContent
    {
        string mPath;														    // Путь к контексту в XMLдокументе
        List<OptimizedPoint> mList = new List<OptimizedPoint>();				// Информация о последовательности входов

        #region Конструкторы класса
        /// <summary>
        /// Конструирует объект реализации IXMLContent
        /// </summary>
        /// <param name="path">Путь к контексту проекта</param>
        public XMLOptimizedSequence( string path )
        {
            mPath = path;
        }
        #endregion

        #region Загрузка/сохранение контекста XML документа
        /// <summary>
        /// Загружает навигатные данные из контекста XML-документа
        /// </summary>
        /// <param name="doc">XML-документ</param>
        /// <returns>true - если выделение навигатных данных успешно</returns>
        public bool Load( XMLDocSupport doc )
        {
            // Load replaces the sequence; items keep the document order, which is the order of the
            // optimized route.
            mList.Clear();														// Очистка списка Последовательность входов в оптимальном пути

            // Создание списка выделенных пунктов Последовательность входов в оптимальном пути
            XmlNodeList items = doc.SelectNodes(mPath + "/ITEM");

            foreach (XmlNode n in items)										// Цикл по выделенным пунктам
            {
                // Each ITEM is read as its own document so the absolute paths below stay inside
                // that item.
                XMLDocSupport xdoc = new XMLDocSupport("ITEM");
                xdoc.LoadXML(n.OuterXml);
                OptimizedPoint p = new OptimizedPoint();
                p.SourceEntryIndex		= xdoc.GetInt   ("/SourceEntryIndex");
                p.DestinationEntryIndex = xdoc.GetInt("/DestinationEntryIndex");
                // DroppedEntry is accepted in two forms: an integer, where -1 means dropped and
                // any other number means kept, or boolean text. The default 2 marks a value that
                // did not read as an integer, and then it is read again as a boolean.
                int drop = xdoc.GetValue("/DroppedEntry",2);
                if (drop == 2) p.DroppedEntry = xdoc.GetBool("/DroppedEntry");
                else p.DroppedEntry = drop == -1;
                p.DayAssigment			= xdoc.GetInt   ("/DayAssigment");
                p.DriverAssigment       = xdoc.GetInt("/DriverAssigment");                
                mList.Add(p);
            }

            return true;
        }

        /// <summary>
        /// Сохраняет навигатные данные в контекст XML-документа
        /// </summary>
        /// <param name="doc">XML-документ</param>
        public void Save(XMLDocSupport doc)
        {
            XmlNode root = doc.SelectSingleNode(mPath);							// Создание (при необходимости) вершины контекста
            if (root == null)
                root = doc.CreateNode(mPath);
            else
                root.RemoveAll();

            foreach (OptimizedPoint p in mList)									// Цикл по участкам пути 
            {
                XmlNode node = doc.CreateNode(root,XmlNodeType.Element,"ITEM");	// Добавление вершины для Последовательность входов в оптимальном пути
                // The flag is saved with bool.ToString, so it goes out as True or False text,
                // which Load handles through the boolean branch.
                doc.CreateNode(node, XmlNodeType.Element, "SourceEntryIndex", p.SourceEntryIndex.ToString());
                doc.CreateNode(node, XmlNodeType.Element, "DestinationEntryIndex", p.DestinationEntryIndex.ToString());
                doc.CreateNode(node, XmlNodeType.Element, "DroppedEntry", p.DroppedEntry.ToString());
                doc.CreateNode(node, XmlNodeType.Element, "DayAssigment", p.DayAssigment.ToString());
                doc.CreateNode(node, XmlNodeType.Element, "DriverAssigment", p.DriverAssigment.ToString());
            }
        }
        #endregion

        #region Свойства класса XMLOptimizedSequence
        /// <summary>
        /// Последовательность входов в оптимальном пути
        /// </summary>
        public List<OptimizedPoint> Sequence
        {
            get { return mList; }
        }
        #endregion
    }
}
