using System.Collections.Generic;
using System.Xml;

using Torlafen.Utils;
using Torlafen.MapInterface;
using FentaTo.Log;

namespace Torlafen.MapCenter.Protocol
{
    /// <summary>
    /// Поддержка контекста «Массив Других объектов контекста»
    /// </summary>
    public class XMLOtherElementsArray : IXMLContent
    {
        string mPath;																// Путь к контексту в XML-документе
        List<OtherElement> mList = new List<OtherElement>();						// Массив Других объектов
        
        #region Конструкторы класса
        /// <summary>
        /// Конструирует объект реализации IXMLContent для массива Других объектов контекста
        /// </summary>
        /// <param name="path">Путь к контексту в XML-документе</param>
        public XMLOtherElementsArray(string path)
        {
            // Only the path is stored; items come either from Load or from AddElement.
            mPath = path;
        }

        /// <summary>
        /// Добавляет в список элемент из переданных параметров
        /// </summary>
        /// <param name="name">Имя объекта</param>
        /// <param name="layer">Слой, в котором он найден</param>
        /// <param name="pointIndex">Индекс точки</param>
        /// <param name="distance">дистанция до выбранной точки, если -1 то расстояние не определено</param>
        /// <param name="lat">широта точки</param>
        /// <param name="lon">долгота точки</param>
        public void AddElement(string name, string layer, int pointIndex, double distance, double lat, double lon)
        {
            // AddElement appends and never clears, so a later Load discards anything added here.
            OtherElement otherElement = new OtherElement();
            otherElement.Name = name;
            otherElement.LayerName = layer;
            otherElement.PointIndex = pointIndex;
            // A distance of -1 is stored as given and stands for a distance that is not known.
            otherElement.Length = distance;
            otherElement.Position.Latitude = lat;
            otherElement.Position.Longitude = lon;
            mList.Add(otherElement);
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
            // The list is rebuilt on every load; on a failure the items read so far stay in the
            // list and the failure is logged.
            mList.Clear();															// Очистка массива Других объектов

            // Создание списка выделенных Других объектов
            XmlNodeList otherElementsXML = doc.SelectNodes(mPath + "/ITEM");

            foreach (XmlNode iXMLNode in otherElementsXML)							// Цикл по выделенным пунктам
            {
                OtherElement otherElement = new OtherElement();
                // Name and LayerName are taken as plain text; a missing element throws instead of
                // returning false.
                otherElement.Name         = iXMLNode.SelectSingleNode("Name").InnerText;
                otherElement.LayerName    = iXMLNode.SelectSingleNode("LayerName").InnerText;
                // PointIndex must be a whole number in invariant digits; anything else is logged
                // and ends the load with false.
                if (!int.TryParse(iXMLNode.SelectSingleNode("PointIndex").InnerText, out otherElement.PointIndex))
                {
                    Logs.Log(Logs.LogLevel.Error, "Can't load PointIndex from OtherLement");
                    return false;
                }
                // The distance is stored under FoundLength in the XML but read into Length; it
                // goes through the server-to-local number conversion.
                if (!UICulture.Sep2Local(iXMLNode.SelectSingleNode("FoundLength").InnerText, out otherElement.Length))
                {
                    Logs.Log(Logs.LogLevel.Error, "Can't load FoundLength from OtherLement");
                    return false;
                }

                // The coordinates sit in a nested FoundPoint element; if it is missing, the next
                // line throws instead of returning false.
                XmlNode otherElementPosition = iXMLNode.SelectSingleNode("FoundPoint");
                if (!UICulture.Sep2Local(otherElementPosition.SelectSingleNode("Latitude").InnerText, out otherElement.Position.Latitude))
                {
                    Logs.Log(Logs.LogLevel.Error, "Can't load Latitude from OtherLement");
                    return false;
                }
                if (!UICulture.Sep2Local(otherElementPosition.SelectSingleNode("Longitude").InnerText, out otherElement.Position.Longitude))
                {
                    Logs.Log(Logs.LogLevel.Error, "Can't load Longitude from OtherLement");
                    return false;
                }
                mList.Add(otherElement);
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

            // Цикл по массиву Других объектов
            foreach (OtherElement otherElement in mList)
            {
                // Добавление вершины для Другого объекта
                XmlNode node = doc.CreateNode(root, XmlNodeType.Element, "ITEM");
                doc.CreateNode(node, XmlNodeType.Element, "Name", otherElement.Name);
                doc.CreateNode(node, XmlNodeType.Element, "LayerName", otherElement.LayerName);
                // The element names here must stay identical to those Load reads, including
                // FoundLength and FoundPoint.
                doc.CreateNode(node, XmlNodeType.Element, "PointIndex", otherElement.PointIndex.ToString());
                doc.CreateNode(node, XmlNodeType.Element, "FoundLength", UICulture.Sep2MapCenter(otherElement.Length));
                XmlNode pointNode = doc.CreateNode(node, XmlNodeType.Element, "FoundPoint");
                doc.CreateNode(pointNode, XmlNodeType.Element, "Latitude", UICulture.Sep2MapCenter(otherElement.Position.Latitude));
                doc.CreateNode(pointNode, XmlNodeType.Element, "Longitude", UICulture.Sep2MapCenter(otherElement.Position.Longitude));
            }
        }
        #endregion

        #region Свойства класса XMLOtherElementsArray
        /// <summary>
        /// Массив Других объектов контекста
        /// </summary>
        public List<OtherElement> OtherElementList
        {
            get { return mList; }
        }
        #endregion
    }
}
