using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Torlafen.POI
{
    /// <summary>A point of interest.</summary>
    public class POI
    {
        public string Name = "";
        public string Description = "";
        public double Latitude;
        public double Longitude;
    }

    /// <summary>A category of points with its icon; main categories hold subcategories.</summary>
    public class POICategory
    {
        /// <summary>The category's number (attribute id); panels keep its shown state under it.</summary>
        public int ID;
        public string Name = "";
        /// <summary>Least zoom at which the category is drawn.</summary>
        public int MinZoom;
        public Image Icon;
        public List<POI> POIList = new List<POI>();
        public List<POICategory> Categories = new List<POICategory>();
    }

    /// <summary>
    /// The points of interest of the poi folder (AGS.PoiPointsFilePath), an XML file:
    /// &lt;POI&gt;&lt;Category id="" name="" minZoom="" icon="file.png"&gt;
    ///   &lt;Category name="" icon=""&gt;&lt;Point name="" lat="" lon=""&gt;description&lt;/Point&gt;...
    /// Icons are image files beside the POI file; a category without one gets a blank icon.
    /// </summary>
    public class ExternPoiDS
    {
        private readonly List<POICategory> mCategories = new List<POICategory>();

        public List<POICategory> Categories
        {
            get { return mCategories; }
        }

        /// <summary>
        /// Loads the file. False when it does not exist; a file that is not a POI file throws.
        /// </summary>
        public bool Open(string filePath)
        {
            mCategories.Clear();
            if (!File.Exists(filePath))
                return false;

            XmlDocument doc = new XmlDocument();
            doc.Load(filePath);
            if (doc.DocumentElement == null || doc.DocumentElement.Name != "POI")
                throw new XmlException("Not a POI file: " + filePath);

            string dir = Path.GetDirectoryName(filePath);
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Category"))
                mCategories.Add(ReadCategory(e, dir));
            return true;
        }

        private static POICategory ReadCategory(XmlElement e, string dir)
        {
            POICategory cat = new POICategory();
            cat.Name = e.GetAttribute("name");
            cat.ID = e.HasAttribute("id") ? int.Parse(e.GetAttribute("id"), CultureInfo.InvariantCulture) : 0;
            cat.MinZoom = e.HasAttribute("minZoom") ? int.Parse(e.GetAttribute("minZoom"), CultureInfo.InvariantCulture) : 0;
            string icon = e.GetAttribute("icon");
            cat.Icon = !String.IsNullOrEmpty(icon) && File.Exists(Path.Combine(dir, icon))
                ? Image.FromFile(Path.Combine(dir, icon))
                : new Bitmap(16, 16);

            foreach (XmlElement sub in e.SelectNodes("Category"))
                cat.Categories.Add(ReadCategory(sub, dir));
            foreach (XmlElement p in e.SelectNodes("Point"))
            {
                POI poi = new POI();
                poi.Name = p.GetAttribute("name");
                poi.Description = p.InnerText;
                poi.Latitude = double.Parse(p.GetAttribute("lat"), CultureInfo.InvariantCulture);
                poi.Longitude = double.Parse(p.GetAttribute("lon"), CultureInfo.InvariantCulture);
                cat.POIList.Add(poi);
            }
            return cat;
        }
    }
}
