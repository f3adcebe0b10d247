/*
 * Loads a layered vector overlay from an XML file and answers which of its objects to draw. Init
 * clears the old content, then reads each Layer element into a MapDigLayer and each child element
 * into a typed MapDigObject through ReadObject, WithRect and the Int and Dbl attribute readers.
 * Every object is kept in one flat list tagged with its layer id. MapRegion and Get only read that
 * list, so they must run after Init to see anything. Numbers are parsed with the invariant
 * culture, so files use a dot as the decimal separator whatever the regional settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Xml;

namespace Torlafen.ExternMap
{
    /// <summary>
    /// An additional digital map drawn over the map (/Main/Maps/DigitMapFilePath), read from an
    /// XML file:
    /// &lt;DigitalMap&gt;&lt;Layer id="1" name="..." visible="true"&gt;
    ///   &lt;Line id="" color="#RRGGBB" width="" style="Solid" minZoom="" x1="" y1="" x2="" y2=""/&gt;
    ///   &lt;PolyLine ...&gt;&lt;Point x="" y=""/&gt;...&lt;/PolyLine&gt;
    ///   &lt;Ellipse|Circle|Arc|Text ... left="" top="" right="" bottom="" [start="" sweep=""]&gt;text&lt;/...&gt;
    /// &lt;/Layer&gt;&lt;/DigitalMap&gt;
    /// x is the longitude, y the latitude.
    /// </summary>
    public class ExternMapDS
    {
        /// <summary>
        /// Layers in file order; filled only by Init.
        /// </summary>
        private readonly List<MapDigLayer> mLayers = new List<MapDigLayer>();
        /// <summary>
        /// All objects of all layers in one list; an object's layer is known only through its
        /// LayerID.
        /// </summary>
        private readonly List<MapDigObject> mObjects = new List<MapDigObject>();

        public List<MapDigLayer> Layers
        {
            get { return mLayers; }
        }

        /// <summary>
        /// Loads the map file. False when the file does not exist; a file that is not a digital
        /// map throws.
        /// </summary>
        public bool Init(string filePath)
        {
            // Both lists are cleared before any check, so a missing file leaves an empty map
            // rather than the previous one.
            mLayers.Clear();
            mObjects.Clear();
            if (String.IsNullOrEmpty(filePath) || !System.IO.File.Exists(filePath))
                return false;

            XmlDocument doc = new XmlDocument();
            doc.Load(filePath);
            if (doc.DocumentElement == null || doc.DocumentElement.Name != "DigitalMap")
                throw new XmlException("Not a digital map file: " + filePath);

            foreach (XmlElement layerNode in doc.DocumentElement.SelectNodes("Layer"))
            {
                MapDigLayer layer = new MapDigLayer();
                layer.ID = Int(layerNode, "id", 0);
                layer.Name = layerNode.GetAttribute("name");
                // Any value other than exactly "false" counts as visible, including a missing
                // attribute or "False".
                layer.Visible = layerNode.GetAttribute("visible") != "false";
                mLayers.Add(layer);

                foreach (XmlNode child in layerNode.ChildNodes)
                {
                    XmlElement e = child as XmlElement;
                    if (e == null)
                        continue;
                    // An element name ReadObject does not know throws, which ends the whole load.
                    MapDigObject obj = ReadObject(e);
                    obj.ID = Int(e, "id", 0);
                    // Objects take the id of the enclosing layer, not an attribute of their own.
                    obj.LayerID = layer.ID;
                    obj.Width = (float)Dbl(e, "width", 1);
                    obj.MinZoom = Int(e, "minZoom", 0);
                    if (e.HasAttribute("color"))
                        obj.Color = ColorTranslator.FromHtml(e.GetAttribute("color"));
                    if (e.HasAttribute("style"))
                        obj.LineType = (DashStyle)Enum.Parse(typeof(DashStyle), e.GetAttribute("style"), true);
                    mObjects.Add(obj);
                }
            }
            return true;
        }

        /// <summary>
        /// The rectangle that holds every object of the map (x longitude, y latitude; upper-left
        /// is north-west); an empty rectangle at (0,0) when the map has no objects.
        /// </summary>
        public RectangleD MapRegion
        {
            get
            {
                RectangleD region = new RectangleD();
                bool first = true;
                foreach (MapDigObject obj in mObjects)
                {
                    RectangleD b = obj.Bounds;
                    if (first)
                    {
                        // The first object's corners are copied into new points, because a
                        // rectangle object's Bounds is its own Rect and widening the region in
                        // place would move that object.
                        region.LeftUperCorner = new PointD(b.LeftUperCorner.X, b.LeftUperCorner.Y);
                        region.RightDownCorner = new PointD(b.RightDownCorner.X, b.RightDownCorner.Y);
                        first = false;
                        continue;
                    }
                    // Latitude grows northward, so the upper edge takes the maximum Y and the
                    // lower edge the minimum. For example, bounds (10,55)-(12,54) and
                    // (11,56)-(13,53) give a region of (10,56)-(13,53).
                    region.LeftUperCorner.X = Math.Min(region.LeftUperCorner.X, b.LeftUperCorner.X);
                    region.LeftUperCorner.Y = Math.Max(region.LeftUperCorner.Y, b.LeftUperCorner.Y);
                    region.RightDownCorner.X = Math.Max(region.RightDownCorner.X, b.RightDownCorner.X);
                    region.RightDownCorner.Y = Math.Min(region.RightDownCorner.Y, b.RightDownCorner.Y);
                }
                return region;
            }
        }

        /// <summary>The objects shown at this zoom that lie in the rectangle.</summary>
        public List<MapDigObject> Get(int zoom, RectangleD rect)
        {
            List<MapDigObject> list = new List<MapDigObject>();
            foreach (MapDigObject obj in mObjects)
            {
                // Layer visibility plays no part here; an object is returned when the zoom has
                // reached its MinZoom and its bounds touch the rectangle, edges included.
                if (zoom >= obj.MinZoom && obj.Bounds.IntersectsWith(rect))
                    list.Add(obj);
            }
            return list;
        }

        private static MapDigObject ReadObject(XmlElement e)
        {
            switch (e.Name)
            {
                case "Line":
                    LineDigObject line = new LineDigObject();
                    line.Start = new PointD(Dbl(e, "x1", 0), Dbl(e, "y1", 0));
                    line.Stop = new PointD(Dbl(e, "x2", 0), Dbl(e, "y2", 0));
                    return line;
                case "PolyLine":
                    PolyLineDigObject poly = new PolyLineDigObject();
                    // Only direct Point children are read, in document order, which is the order
                    // the segments connect.
                    foreach (XmlElement p in e.SelectNodes("Point"))
                        poly.Points.Add(new PointD(Dbl(p, "x", 0), Dbl(p, "y", 0)));
                    return poly;
                case "Ellipse":
                    return WithRect(new EllipseDigObject(), e);
                case "Circle":
                    return WithRect(new CircleDigObject(), e);
                case "Arc":
                    ArcDigObject arc = WithRect(new ArcDigObject(), e);
                    arc.StartAngle = (float)Dbl(e, "start", 0);
                    arc.SweepAngle = (float)Dbl(e, "sweep", 0);
                    return arc;
                case "Text":
                    TextDigObject text = WithRect(new TextDigObject(), e);
                    // InnerText joins all text inside the element, including the text of any
                    // nested elements.
                    text.Text = e.InnerText;
                    return text;
            }
            throw new XmlException("Unknown digital map object: " + e.Name);
        }

        /// <summary>
        /// Generic so that the caller gets back the concrete type and can set arc angles or text
        /// without a cast.
        /// </summary>
        private static T WithRect<T>(T obj, XmlElement e) where T : RectDigObject
        {
            // The top attribute is the latitude of the upper edge and bottom the latitude of the
            // lower edge.
            obj.Rect.LeftUperCorner = new PointD(Dbl(e, "left", 0), Dbl(e, "top", 0));
            obj.Rect.RightDownCorner = new PointD(Dbl(e, "right", 0), Dbl(e, "bottom", 0));
            return obj;
        }

        private static int Int(XmlElement e, string name, int def)
        {
            // A missing attribute yields the default; an attribute that is present but empty or
            // not a number throws FormatException.
            return e.HasAttribute(name) ? int.Parse(e.GetAttribute(name), CultureInfo.InvariantCulture) : def;
        }

        private static double Dbl(XmlElement e, string name, double def)
        {
            return e.HasAttribute(name) ? double.Parse(e.GetAttribute(name), CultureInfo.InvariantCulture) : def;
        }
    }
}
