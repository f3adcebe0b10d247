using System.Collections.Generic;
using System.Xml;
using System.Text;

using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
    /// <summary>
    /// Поддержка контекста «Массив результатов расчета дороги»
    /// </summary>
    public class XMLRoadResultArray : IXMLContent
    {
        string mPath;														// Путь к контексту в XML-документе
        List<RoadResult> mList = new List<RoadResult>();					// Массив результатов расчета дороги

        #region Конструкторы класса
        /// <summary>
        /// Конструирует объект реализации IXMLContent для результатов расчета дороги
        /// </summary>
        /// <param name="path">Путь к контексту в XML-документе</param>
        public XMLRoadResultArray(string path)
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
            // The list is rebuilt on every load; if a number fails to convert, the list keeps only
            // the items read before it.
            mList.Clear();													// Очистка массива о результатах расчета дороги

            // Создание списка выделенных результатов расчета
            XmlNodeList roads = doc.SelectNodes(mPath + "/ITEM");

            foreach (XmlNode n in roads)                                    // Цикл по выделенным пунктам
            {
                // Each ITEM is loaded as a separate document so field paths like /Length resolve
                // inside that item only.
                XMLDocSupport xdoc = new XMLDocSupport("ITEM");
                xdoc.LoadXML(n.OuterXml);
                RoadResult r = new RoadResult();
                // RoadType is kept as text with no check, while every numeric field below must
                // pass the number-format conversion or the load fails.
                r.RoadType = xdoc.GetString("/RoadType");
                // Length, time and the four cost fields are all required; one bad value ends the
                // load with false.
                if (!UICulture.Sep2Local(xdoc.GetString("/Length"), out r.Length)) return false;
                if (!UICulture.Sep2Local(xdoc.GetString("/Time"), out r.Time)) return false;
                if (!UICulture.Sep2Local(xdoc.GetString("/FuelCost"), out r.FuelCost)) return false;
                if (!UICulture.Sep2Local(xdoc.GetString("/VehicleKilometerCost"), out r.VehicleKilometerCost)) return false;
                if (!UICulture.Sep2Local(xdoc.GetString("/VehicleHourCost"), out r.VehicleHourCost)) return false;
                if (!UICulture.Sep2Local(xdoc.GetString("/DriverKilometerCost"), out r.DriverKilometerCost)) return false;
                if (!UICulture.Sep2Local(xdoc.GetString("/DriverHourCost"), out r.DriverHourCost)) return false;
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

            // Цикл по массиву результатов расчета
            foreach (RoadResult r in mList)
            {
                // Добавление вершины для результата расчета
                XmlNode node = doc.CreateNode(root, XmlNodeType.Element, "ITEM");
                doc.CreateNode(node, XmlNodeType.Element, "RoadType",             r.RoadType);
                // All numeric fields are written in the server's number format so that Load, which
                // converts them back, reads the same values.
                doc.CreateNode(node, XmlNodeType.Element, "Length",               UICulture.Sep2MapCenter(r.Length));
                doc.CreateNode(node, XmlNodeType.Element, "Time",                 UICulture.Sep2MapCenter(r.Time));
                doc.CreateNode(node, XmlNodeType.Element, "FuelCost",             UICulture.Sep2MapCenter(r.FuelCost));
                doc.CreateNode(node, XmlNodeType.Element, "VehicleKilometerCost", UICulture.Sep2MapCenter(r.VehicleKilometerCost));
                doc.CreateNode(node, XmlNodeType.Element, "VehicleHourCost",      UICulture.Sep2MapCenter(r.VehicleHourCost));
                doc.CreateNode(node, XmlNodeType.Element, "DriverKilometerCost",  UICulture.Sep2MapCenter(r.DriverKilometerCost));
                doc.CreateNode(node, XmlNodeType.Element, "DriverHourCost",       UICulture.Sep2MapCenter(r.DriverHourCost));
            }
        }
        #endregion

        #region Свойства класса XMLRoadResultArray
        /// <summary>
        /// Массив результатов расчета дороги
        /// </summary>
        public List<RoadResult> RoadResultList
        {
            get { return mList; }
        }
        #endregion
    }
}
