using System;
using System.Collections.Generic;
using System.Xml;

using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
    /// <summary>
    /// Поддержка контекста «Массив позиций и глубин локализации»
    /// </summary>
    public class XMLGeocodePositionArray : IXMLContent
    {
        List<GeocodePositionPoint> mList = new List<GeocodePositionPoint>();			// Массив позиций и глубин локализации

        #region Конструкторы класса
        /// <summary>
        /// Конструирует объект реализации IXMLContent для массива позиций и глубин локализации
        /// </summary>
        public XMLGeocodePositionArray()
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
            // The list is rebuilt from the levels first; the number of GeocodeLevel items decides
            // how many points there are.
            mList.Clear();													// Очистка массива позиций и глубин локализации

            // Создание списка глубин локализации
            XmlNodeList dlvls = doc.SelectNodes("/GeocodeLevel/ITEM");		// Перебор информ. о глубине локализации
            foreach (XmlNode n in dlvls)									// Цикл по выделенным пунктам
            {
                GeocodePositionPoint p = new GeocodePositionPoint();
                // Each level is read as a byte and cast to GeocodeLevel; text that is not a number
                // from 0 to 255 throws rather than returning false.
                p.Information = (GeocodeLevel)Convert.ToByte(n.InnerText);
                mList.Add(p);
            }

            XmlNodeList poss = doc.SelectNodes("/Positions/ITEM");			// Перебор точек позиций
            for ( int i = 0; i < poss.Count; i++ )							// Цикл по выделенным пунктам
            {
                XmlNode n = poss[i];
                // Positions are matched to levels by index, so position i fills the point created
                // from level i; more Positions items than levels throws an index error.
                GeocodePositionPoint p = mList[i];
                // A point whose level is NotFound keeps its default coordinates, whatever the
                // position item holds.
                if (p.Information == GeocodeLevel.NotFound) continue;
                XmlNode lat = n.SelectSingleNode("Latitude");
                XmlNode lon = n.SelectSingleNode("Longitude");
                // Latitude and longitude are converted from the server's number format; a value
                // that does not convert stops the load with false, leaving the list partly filled.
                if (!UICulture.Sep2Local(lat.InnerText, out p.Latitude)) return false;
                if (!UICulture.Sep2Local(lon.InnerText, out p.Longitude)) return false;
            }

            return true;
        }

        /// <summary>
        /// Сохраняет навигатные данные в контекст XML-документа
        /// </summary>
        /// <param name="doc">XML-документ</param>
        public void Save(XMLDocSupport doc)
        {
            // Создание (при необходимости) вершины для глубин локализации
            XmlNode Levels = doc.SelectSingleNode("/GeocodeLevel");
            if (Levels == null)
                Levels = doc.CreateNode("/GeocodeLevel");
            else
                Levels.RemoveAll();

            // Создание (при необходимости) вершины позиций
            XmlNode Positions = doc.SelectSingleNode("/Positions");
            if (Positions == null)
                Positions = doc.CreateNode("/Positions");
            else
                Positions.RemoveAll();

            // Level and position are written as a pair per point, keeping both lists the same
            // length and in the same order that Load relies on.
            foreach ( GeocodePositionPoint p in mList )
            {
                doc.CreateNode(Levels, XmlNodeType.Element, "ITEM", ((byte)p.Information).ToString("D"));
                XmlNode pt = doc.CreateNode(Positions, XmlNodeType.Element, "ITEM");
                doc.CreateNode(pt, XmlNodeType.Element, "Latitude",  UICulture.Sep2MapCenter(p.Latitude));
                doc.CreateNode(pt, XmlNodeType.Element, "Longitude", UICulture.Sep2MapCenter(p.Longitude));
            }
        }
        #endregion

        #region Свойства класса XMLGeocodePositionArray
        /// <summary>
        /// Массив позиций и глубин локализации
        /// </summary>
        public List<GeocodePositionPoint> PositionList
        {
            get { return mList; }
        }
        #endregion
    }
}
