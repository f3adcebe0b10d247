using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;

using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
    /// <summary>
    /// Поддержка контекста «Массив информации о маршрутх»
    /// </summary>
    public class XMLRouteItineraryArray : IXMLContent
    {
        string mPath;															// Путь к контексту в XML-документе
        List<RouteItinerary> mList = new List<RouteItinerary>();				// Массив информации о маршрутах

        #region Конструкторы класса
        /// <summary>
        /// Конструирует объект реализации IXMLContent для информации о маршрутах
        /// </summary>
        /// <param name="path">Путь к контексту в XML-документе</param>
        public XMLRouteItineraryArray(string path)
        {
            mPath = path;
        }
        #endregion

        #region Загрузка/сохранение контекста XML-документа
        /// <summary>
        /// Выделяет навигатные данные из контекста XML-документа
        /// </summary>
        /// <param name="doc">XML-документ</param>
        /// <returns>true - если выделение навигатных данных успешно</returns>
        public bool Load(XMLDocSupport doc)
        {
            // The list is rebuilt on every load, so a failed load leaves only the items read
            // before the failure.
            mList.Clear();														// Очистка массива об информации о маршрутах

            // Создание списка выделенных пунктов
            XmlNodeList roads = doc.SelectNodes(mPath + "/ITEM");

            foreach (XmlNode n in roads)                                        // Цикл по выделенным пунктам
            {
                // Each ITEM is copied into its own small document so the fields below can be read
                // with absolute paths rooted at that item.
                XMLDocSupport xdoc = new XMLDocSupport("ITEM");
                xdoc.LoadXML(n.OuterXml);
                RouteItinerary it = new RouteItinerary();
                // The type is stored as an integer and cast to ItineraryType, so the numbers on
                // both sides must match the enum values.
                it.Type						 = (ItineraryType)xdoc.GetInt("/ItineraryType");
                it.ItineraryName0			 = xdoc.GetString("/ItineraryName0");
                it.ItineraryName1			 = xdoc.GetString("/ItineraryName1");
                // Coordinates, distance, time and cost go through the server-to-local number
                // conversion; the first value that fails makes Load return false and drops the
                // rest of the items.
                if (!UICulture.Sep2Local(xdoc.GetString("/EntryPosition/Latitude"), out it.EntryPosition.Latitude)) return false;
                if (!UICulture.Sep2Local(xdoc.GetString("/EntryPosition/Longitude"), out it.EntryPosition.Longitude)) return false;
                if (!UICulture.Sep2Local(xdoc.GetString("/EntryDistance"), out it.EntryDistance)) return false;
                if (!UICulture.Sep2Local(xdoc.GetString("/EntryTime"), out it.EntryTime)) return false;
                if (!UICulture.Sep2Local(xdoc.GetString("/EntryCost"), out it.EntryCost)) return false;
                mList.Add(it);
            }

            return true;
        }

        /// <summary>
        /// Сохраняет навигатные данные в контекст XML-документа
        /// </summary>
        /// <param name="doc">XML-документ</param>
        public void Save(XMLDocSupport doc)
        {
            // Создание (при необходимости) вершины контекста
            XmlNode root = doc.SelectSingleNode(mPath);
            if (root == null)
                root = doc.CreateNode(mPath);
            else
                root.RemoveAll();

            // Цикл по массиву информации о маршрутах
            foreach (RouteItinerary it in mList)
            {
                // Добавление вершины для информации о маршруте
                XmlNode node = doc.CreateNode(root, XmlNodeType.Element, "ITEM");
                // The type is written as a plain decimal integer, the form GetInt reads back.
                doc.CreateNode(node, XmlNodeType.Element, "ItineraryType",  ((int)it.Type).ToString("D"));
                doc.CreateNode(node, XmlNodeType.Element, "ItineraryName0", it.ItineraryName0);
                doc.CreateNode(node, XmlNodeType.Element, "ItineraryName1", it.ItineraryName1);
                XmlNode ep = doc.CreateNode(node, XmlNodeType.Element, "EntryPosition");
                // Numbers are converted to the server's format on the way out, mirroring the
                // conversion in Load.
                doc.CreateNode(ep, XmlNodeType.Element, "Latitude", UICulture.Sep2MapCenter(it.EntryPosition.Latitude));
                doc.CreateNode(ep, XmlNodeType.Element, "Longitude", UICulture.Sep2MapCenter(it.EntryPosition.Longitude));
                doc.CreateNode(node, XmlNodeType.Element, "EntryDistance",   UICulture.Sep2MapCenter(it.EntryDistance));
                doc.CreateNode(node, XmlNodeType.Element, "EntryTime", UICulture.Sep2MapCenter(it.EntryTime));
                doc.CreateNode(node, XmlNodeType.Element, "EntryCost",    UICulture.Sep2MapCenter(it.EntryCost));
            }
        }
        #endregion

        #region Свойства класса XMLRouteItineraryArray
        /// <summary>
        /// Массив информации о маршрутах
        /// </summary>
        public List<RouteItinerary> RouteItineraryList
        {
            get { return mList; }
        }
        #endregion
    }
}
