using System.Collections.Generic;
using System.Xml;
using System.Text;

using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
    /// <summary>
    /// Поддержка контекста «Характеристика отдельного типа участка дороги»
    /// </summary>
    public class XMLRoadParamsArray : IXMLContent
    {
        /// <summary>
        /// Path of the context in the XML document; items live under it as ITEM elements.
        /// </summary>
        string mPath;															// Путь к контексту в XML-документе
        List<RoadParam> mList = new List<RoadParam>();							// Массив характеристик отдельных участков дороги

        #region Конструкторы класса
        /// <summary>
        /// Конструирует объект реализации IXMLContent для характеристик отдельных участков дороги
        /// </summary>
        /// <param name="path">Путь к контексту в XML-документе</param>
        public XMLRoadParamsArray(string path)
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
            // The list is rebuilt on every load; a failed number conversion leaves only the items
            // read before it.
            mList.Clear();														// Очистка массива характеристик участков дорог

            // Создание списка выделенных характеристик участков дорог
            XmlNodeList roads = doc.SelectNodes(mPath + "/ITEM");

            foreach (XmlNode n in roads)                                        // Цикл по выделенным пунктам
            {
                XMLDocSupport xdoc = new XMLDocSupport("ITEM");
                xdoc.LoadXML(n.OuterXml);
                RoadParam r = new RoadParam();
                r.RoadType = xdoc.GetString("/RoadType");
                // Use is accepted either as an integer, where -1 means in use and any other number
                // means not, or as boolean text; 2 marks a value that did not read as an integer,
                // so it is re-read as a boolean.
                int use = xdoc.GetValue("/Use",2);
                if (use == 2) r.Use = xdoc.GetBool("/Use"); 
                else r.Use = use == -1; 
                // Speed and fuel use must both convert from the server's number format, or the
                // whole load fails.
                if (!UICulture.Sep2Local(xdoc.GetString("/Speed"), out r.Speed)) return false;
                if (!UICulture.Sep2Local(xdoc.GetString("/Combustion"), out r.Combustion)) return false;                
                mList.Add(r);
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

            // Цикл по массиву характеристик участков дорог
            foreach (RoadParam r in mList)
            {
                // Добавление вершины для характеристики участка дороги
                XmlNode node = doc.CreateNode(root, XmlNodeType.Element, "ITEM");
                doc.CreateNode(node, XmlNodeType.Element, "RoadType", r.RoadType);
                // Use is saved as True or False text, which Load handles through its boolean
                // branch.
                doc.CreateNode(node, XmlNodeType.Element, "Use", r.Use.ToString());
                doc.CreateNode(node, XmlNodeType.Element, "Speed", UICulture.Sep2MapCenter(r.Speed));
                doc.CreateNode(node, XmlNodeType.Element, "Combustion", UICulture.Sep2MapCenter(r.Combustion));
            }
        }
        #endregion

        #region Свойства класса XMLRoadParamsArray
        /// <summary>
        /// Массив характеристик отдельных участков дорог
        /// </summary>
        public List<RoadParam> RoadParams
        {
            get { return mList; }
        }
        #endregion
    }
}
