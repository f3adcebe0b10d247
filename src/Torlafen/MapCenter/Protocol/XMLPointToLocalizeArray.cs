using System.Collections.Generic;
using System.Xml;

using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
    /// <summary>
    /// Поддержка контекста «Массив точек для локализации»
    /// </summary>
    public class XMLPointToLocalizeArray : IXMLContent
    {
        string mPath;																// Путь к контексту в XML-документе
        List<PointToLocalize> mList = new List<PointToLocalize>();					// Массив точек

        #region Конструкторы класса
        /// <summary>
        /// Конструирует объект реальзации IXMLContent для массива точек
        /// </summary>
        /// <param name="path">Путь к контексту в XML-документе</param>
        public XMLPointToLocalizeArray(string path)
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
            // Load replaces the whole list, so points from an earlier load never mix with the new
            // ones; on an empty document the list ends up empty and Load still returns true.
            mList.Clear();											// Очистка массива точек

            // Создание списка выделенных пунктов массива точек
            XmlNodeList its = doc.SelectNodes(mPath + "/ITEM");

            // Each ITEM must carry all seven child elements: a missing one makes SelectSingleNode
            // return null and reading InnerText throws instead of Load returning false.
            foreach (XmlNode n in its)                              // Цикл по выделенным пунктам
            {
                PointToLocalize pdesc = new PointToLocalize();
                pdesc.Country       = n.SelectSingleNode("Country").InnerText;
                pdesc.County        = n.SelectSingleNode("County").InnerText;
                pdesc.District      = n.SelectSingleNode("District").InnerText;
                pdesc.City          = n.SelectSingleNode("City").InnerText;
                pdesc.Zip           = n.SelectSingleNode("Zip").InnerText;
                pdesc.Street        = n.SelectSingleNode("Street").InnerText;
                pdesc.StreetNumber  = n.SelectSingleNode("StreetNumber").InnerText;
                mList.Add(pdesc);
            }

            // This Load never reports failure itself; bad input surfaces only as an exception from
            // a missing child element.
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
            // An existing context node is emptied rather than replaced, so saving twice into one
            // document leaves one set of ITEMs, not two.
            if (root == null) 
                root = doc.CreateNode(mPath);
            else
                root.RemoveAll();

            // Цикл по точкам для локализации
            foreach ( PointToLocalize pd in mList )
            {
                // Добавление вершины для точки
                XmlNode it = doc.CreateNode(root,XmlNodeType.Element,"ITEM");
                // Children are written in the same names Load reads, so a Save followed by a Load
                // returns the same strings in the same order.
                doc.CreateNode(it,XmlNodeType.Element,"Country",pd.Country);
                doc.CreateNode(it,XmlNodeType.Element,"County",pd.County);
                doc.CreateNode(it,XmlNodeType.Element,"District",pd.District);
                doc.CreateNode(it,XmlNodeType.Element,"City",pd.City);
                doc.CreateNode(it,XmlNodeType.Element,"Zip",pd.Zip);
                doc.CreateNode(it,XmlNodeType.Element,"Street",pd.Street);
                doc.CreateNode(it,XmlNodeType.Element,"StreetNumber",pd.StreetNumber);
            }
            
        }
        #endregion

        #region Свойства класса XMLPointToLocalizeArray
        /// <summary>
        /// Возвращает массив точек
        /// </summary>
        public List<PointToLocalize> PointDescriptionList { get { return mList; } }
        #endregion
    }
}
