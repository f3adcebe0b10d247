/*
 * Maps protocol message content to and from XML documents held by XMLDocSupport. XMLContent reads
 * or writes the message name under /MC_QUERY_NAME or /MC_ANSWER_NAME, and the configuration query
 * adds a CDATA payload under /Config. Each of the other classes binds one path to a value or a
 * list: strings, coordinates, a region, point descriptions, named points, roads, tiles or
 * sessions. Lists are kept as repeated ITEM children, which Load reads and Save rebuilds. A caller
 * builds one of these with a path, then either calls Load on a received document and reads the
 * exposed value, or fills that value and calls Save.
 */
using System;
using System.Xml;
using System.Text;
using FentaTo.Log;
using System.Collections.Generic;
using Torlafen.Utils;
using Torlafen.MapInterface;
using System.Drawing;

using Point = System.Drawing.Point;

namespace Torlafen.MapCenter.Protocol
{
    /// <summary>
    /// Configuration-setting query. It adds a /Config element whose first child must be a CDATA
    /// section holding the configuration text, on top of the name check that XMLContent does.
    /// </summary>
    public class XMLQueryTorlafenSetConfiguration : XMLContent
    {
        /// <summary>
        /// Configuration text; it stays null until the property is set or a Load succeeds.
        /// </summary>
        private string mConfig;

        /// <summary>
        /// Passing true for the third argument marks this as a query, so the base Load and Save use
        /// /MC_QUERY_NAME with the name "TorlafenSetConfiguration".
        /// </summary>
        public XMLQueryTorlafenSetConfiguration() : base("TorlafenSetConfiguration", QueryType.TorlafenSetConfiguration, true) { }

        public override bool Load(XMLDocSupport doc) {
            // The name check runs first, so a document that names any other message is rejected
            // before /Config is looked at.
            if (!base.Load(doc)) return false;
            XmlNode node = doc.SelectSingleNode("/Config");
            if (node == null) return false;
            // Only a CDATA first child is accepted. A /Config that holds plain text, as in
            // <Config>abc</Config>, makes Load return false even though the text is there.
            if (node.FirstChild.NodeType != XmlNodeType.CDATA) return false;
            mConfig = node.FirstChild.Value;
            return true;
        }

        public override void Save(XMLDocSupport doc) {
            base.Save(doc);
            // An existing /Config is reused after RemoveAll clears its children. Because of this,
            // saving twice into the same document leaves one CDATA section instead of appending a
            // second.
            XmlNode node = doc.SelectSingleNode("/Config");
            if (node == null) node = doc.CreateNode("/Config");
            else node.RemoveAll();
            // CDATA lets the configuration contain characters such as < and & without them
            // becoming part of the XML tree. It is also the only form that Load accepts back.
            doc.CreateCDATASection(node, mConfig);
        }

        public string Configuration
        {
            get { return mConfig; }
            set { mConfig = value; }
        }
    } //class

    public class XMLAnswerTorlafenSetConfiguration : XMLContent
    {
        /// <summary>
        /// Answer side of the same exchange. Passing false selects /MC_ANSWER_NAME, and no payload
        /// is carried beyond the name.
        /// </summary>
        public XMLAnswerTorlafenSetConfiguration() : base("TorlafenSetConfiguration", QueryType.TorlafenSetConfiguration, false) { }
    }
    
    
    /// <summary>
    /// X M L   C o n t e n t
    /// состояние участка xml с сообщением (тэги<MC_QUERY_NAME> и т.д.)
    /// </summary>
    public class XMLContent : IXMLContent
    {
        /// <summary>
        /// Name expected by Load and written by Save.
        /// </summary>
        protected string mQueryName;
        protected QueryType mType;
        /// <summary>
        /// True selects the /MC_QUERY_NAME tag and false selects /MC_ANSWER_NAME; the choice is
        /// fixed at construction.
        /// </summary>
        protected bool mIsQuery;

        public XMLContent(string queryName, QueryType type, bool query) {
            mQueryName = queryName;
            mType = type;
            mIsQuery = query;
        }

        /// <summary>
        /// Загружает значения из xml
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public virtual bool Load(XMLDocSupport doc) {
            // For example, the answer object above reads /MC_ANSWER_NAME and succeeds only when
            // that text equals "TorlafenSetConfiguration" exactly. The != comparison is ordinal
            // and case-sensitive.
            string path = mIsQuery == true ? "/MC_QUERY_NAME" : "/MC_ANSWER_NAME";
            string value = doc.GetString(path);
            // Load only validates here and stores nothing. Subclass overrides call it first and
            // stop on false.
            if (value != mQueryName) return false;
            return true;
        }

        /// <summary>
        /// Сохраняет значения в xml
        /// </summary>
        /// <param name="doc"></param>
        public virtual void Save(XMLDocSupport doc) {
            string path = mIsQuery == true ? "/MC_QUERY_NAME" : "/MC_ANSWER_NAME";
            // Only the name is written. Overrides call base.Save before adding their own nodes, so
            // the name tag is always present in the saved message.
            doc.PutValue(path, mQueryName);
        }

        public string QueryName
        {
            get { return mQueryName; }
        }
        public QueryType Type
        {
            get { return mType; }
        }
    }  //class

    /// <summary>
    /// List of strings stored as ITEM children of the element at mPath, for example
    /// &lt;path&gt;&lt;ITEM&gt;a&lt;/ITEM&gt;&lt;ITEM&gt;b&lt;/ITEM&gt;&lt;/path&gt;; each item's
    /// InnerText becomes one entry.
    /// </summary>
    public class XMLWideStringArray : IXMLContent
    {
        private string mPath;
        List<string> mList = new List<string>();
        
        public XMLWideStringArray(string path) {
            mPath = path;
        }

        public bool Load(XMLDocSupport doc) {
            // Clearing first makes the list show only the document just loaded. Callers that hold
            // the StringList reference see the same list change.
            mList.Clear();
            XmlNodeList nodes = doc.SelectNodes(mPath + "/ITEM");
            foreach (XmlNode node in nodes) {
                mList.Add(node.InnerText);
            }
            // No item can fail here, so reaching the end always reports success; an element with
            // no ITEM children yields an empty list.
            return true;
        }

        public void Save(XMLDocSupport doc) {
            // An existing container is cleared of its children and attributes before writing, so
            // repeated saves do not duplicate items.
            XmlNode node = doc.SelectSingleNode(mPath);
            if (node == null) node = doc.CreateNode(mPath);
            else node.RemoveAll();
            foreach (string strNode in mList) {
                doc.CreateNode(node, XmlNodeType.Element, "ITEM", strNode);
            }
        }
        /// <summary>
        /// The live list is returned, not a copy; callers fill it before Save and read it after
        /// Load.
        /// </summary>
        public List<string> StringList
        {
            get { return mList; }
        }
    }  //class

    /// <summary>
    /// X M L   L o n g   L a t   P o i n t
    /// текущее состояние секции с пространственными координатами
    /// </summary>
    public class XMLLongLatPoint : IXMLContent
    {
        private string mPath;
        /// <summary>
        /// Load writes both coordinates of this one instance in place through out arguments.
        /// </summary>
        private PositionPoint mPoisition = new PositionPoint();

        public XMLLongLatPoint(string path) {
            mPath = path;
        }

        /// <summary>
        /// загружает из xml
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public bool Load(XMLDocSupport doc) {
            // Latitude is parsed before longitude. If the longitude fails, Load returns false, but
            // the latitude already holds the newly parsed value.
            if (!UICulture.Sep2Local(doc.GetString(mPath + "/Latitude"), out mPoisition.Latitude)) return false;
            if (!UICulture.Sep2Local(doc.GetString(mPath + "/Longitude"), out mPoisition.Longitude)) return false;
            return true;
        }

        /// <summary>
        /// пишет в xml
        /// </summary>
        /// <param name="doc"></param>
        public void Save(XMLDocSupport doc) {
            // Values are written through UICulture.Sep2MapCenter, which is paired with the
            // Sep2Local call that Load uses to read them back.
            doc.PutValue(mPath + "/Latitude", UICulture.Sep2MapCenter(mPoisition.Latitude));
            doc.PutValue(mPath + "/Longitude", UICulture.Sep2MapCenter(mPoisition.Longitude));
        }
        public PositionPoint Position
        {
            get { return mPoisition; }
            set { mPoisition = value; }
        }
    }  //class

    /// <summary>
    /// Bounding region stored under mPath as TopLeft and BottomRight elements, each with Latitude
    /// and Longitude children.
    /// </summary>
    public class XMLPositionRegion : IXMLContent
    {
        private string mPath;
        private PositionRegion mBounds = new PositionRegion();

        public XMLPositionRegion(string path) {
            mPath = path;
        }

        public bool Load(XMLDocSupport doc) {
            // The four values are read in the order top-left latitude, top-left longitude,
            // bottom-right latitude, bottom-right longitude. The first failure returns false, and
            // values read before it stay overwritten.
            if (!UICulture.Sep2Local(doc.GetString(mPath + "/TopLeft/Latitude"), out mBounds.LeftTopCorner.Latitude)) return false;
            if (!UICulture.Sep2Local(doc.GetString(mPath + "/TopLeft/Longitude"), out mBounds.LeftTopCorner.Longitude)) return false;

            if (!UICulture.Sep2Local(doc.GetString(mPath + "/BottomRight/Latitude"), out mBounds.RightBottomCorner.Latitude)) return false;
            if (!UICulture.Sep2Local(doc.GetString(mPath + "/BottomRight/Longitude"), out mBounds.RightBottomCorner.Longitude)) return false;
            return true;
        }
        public void Save(XMLDocSupport doc) {
            // Writes the same four paths that Load reads, so a region saved here loads back into
            // the same corners.
            doc.PutValue(mPath + "/TopLeft/Latitude", UICulture.Sep2MapCenter(mBounds.LeftTopCorner.Latitude));
            doc.PutValue(mPath + "/TopLeft/Longitude", UICulture.Sep2MapCenter(mBounds.LeftTopCorner.Longitude));
            doc.PutValue(mPath + "/BottomRight/Latitude", UICulture.Sep2MapCenter(mBounds.RightBottomCorner.Latitude));
            doc.PutValue(mPath + "/BottomRight/Longitude", UICulture.Sep2MapCenter(mBounds.RightBottomCorner.Longitude));
        }
        public PositionRegion Bounds
        {
            get { return mBounds; }
            set { mBounds = value; }
        }
    }
    
    
    /// <summary>
    /// List of coordinates, each stored as an ITEM with Latitude and Longitude child elements.
    /// </summary>
    public class XMLLongLatArray : IXMLContent
    {
        private string mPath;
        private List<PositionPoint> mList = new List<PositionPoint>();

        public XMLLongLatArray(string path) {
            mPath = path;
        }

        public bool Load(XMLDocSupport doc) {
            mList.Clear();
            XmlNodeList nodes = doc.SelectNodes(mPath + "/ITEM");
            foreach (XmlNode node in nodes) {
                // These lookups are relative to the current ITEM, so each pair is taken from its
                // own item.
                XmlNode latNode = node.SelectSingleNode("Latitude");
                XmlNode lngNode = node.SelectSingleNode("Longitude");

                PositionPoint pos = new PositionPoint();
                // A failing item returns false and is not added, while items parsed before it stay
                // in the list.
                if (!UICulture.Sep2Local(latNode.InnerText, out pos.Latitude)) return false;
                if (!UICulture.Sep2Local(lngNode.InnerText, out pos.Longitude)) return false;
                
                mList.Add(pos);
            }
            return true;
        }

        public void Save(XMLDocSupport doc) {
            XmlNode node = doc.SelectSingleNode(mPath);
            if (node == null) node = doc.CreateNode(mPath);
            else node.RemoveAll();
            foreach (PositionPoint pos in mList) {
                // Each point gets its own ITEM, which keeps its latitude and longitude paired when
                // Load reads them back.
                XmlNode subNode = doc.CreateNode(node, XmlNodeType.Element, "ITEM");
                doc.CreateNode(subNode, XmlNodeType.Element, "Latitude", UICulture.Sep2MapCenter(pos.Latitude));
                doc.CreateNode(subNode, XmlNodeType.Element, "Longitude", UICulture.Sep2MapCenter(pos.Longitude));
            }
        }
        public List<PositionPoint> PositionList
        {
            get { return mList; }
        }
    }
    
    
    /// <summary>
    /// List of PointDescription objects; PointDescription.ToXML and FromXML produce and parse the
    /// XML of each item.
    /// </summary>
    public class XMLPointDescriptionArray : IXMLContent
    {
        private string mPath;
        private List<PointDescription> mList = new List<PointDescription>();

        public XMLPointDescriptionArray(string path) {
            mPath = path;
        }

        public bool Load(XMLDocSupport doc) {
            mList.Clear();
            XmlNodeList nodes = doc.SelectNodes(mPath + "/ITEM");
            foreach (XmlNode node in nodes) {
                PointDescription desc = new PointDescription();
                // The whole ITEM element, tag included, is passed as text. The first item that
                // FromXML rejects stops the load with false, and earlier items remain in the list.
                if (desc.FromXML(node.OuterXml, false)) mList.Add(desc);
                else return false;
            }
            return true;
        }

        public void Save(XMLDocSupport doc) {
            XmlNode node = doc.SelectSingleNode(mPath);
            if (node == null) node = doc.CreateNode(mPath);
            else node.RemoveAll();
            foreach (PointDescription desc in mList) {
                XmlNode subNode = doc.CreateNode(node, XmlNodeType.Element, "ITEM");
                // Setting InnerXml parses the string returned by ToXML, so that string must be a
                // well-formed fragment or XmlNode raises an XmlException.
                subNode.InnerXml = desc.ToXML(false, false);
            }
        }

        public List<PointDescription> PointDescriptionList
        {
            get { return mList; }
        }
    }//XMLPointDescriptionArray
    
    /// <summary>
    /// Detailed point descriptions. Each ITEM carries AreaName0 to AreaName3 and Zip, plus five
    /// sections of nearby objects: City and Natural hold named points, while Road,
    /// InternationalRoad and Street hold road points.
    /// </summary>
    public class XMLPointDescriptionDetailArray : IXMLContent
    {
        private string mPath;
        private List<PointDescriptionDet> mList = new List<PointDescriptionDet>();

        public XMLPointDescriptionDetailArray(string path)
        {
            mPath = path;
        }

        public bool Load(XMLDocSupport doc)
        {
            mList.Clear();
            XmlNodeList nodes = doc.SelectNodes(mPath + "/ITEM");
            foreach (XmlNode node in nodes)
            {
                PointDescriptionDet desc = new PointDescriptionDet();
                // The area names and Zip are copied as plain text with no parsing, so only the
                // sections below can make an item fail.
                desc.AreaName0 = node.SelectSingleNode("AreaName0").InnerText;
                desc.AreaName1 = node.SelectSingleNode("AreaName1").InnerText;
                desc.AreaName2 = node.SelectSingleNode("AreaName2").InnerText;
                desc.AreaName3 = node.SelectSingleNode("AreaName3").InnerText;
                desc.Zip = node.SelectSingleNode("Zip").InnerText;

                XmlNode subNode = node.SelectSingleNode("City");
                // Sections are loaded one after another. The first section that fails logs its
                // name and returns false, and the item being built is not added.
                if (!LoadNamePoints(subNode, desc.Cities)) { Logs.Log(Logs.LogLevel.Error, "Can't parse City localization"); return false; }
                
                subNode = node.SelectSingleNode("Road");
                if (!LoadRoadPoints(subNode, desc.Roads)) { Logs.Log(Logs.LogLevel.Error, "Can't parse Road localization"); return false; }

                subNode = node.SelectSingleNode("InternationalRoad");
                if (!LoadRoadPoints(subNode, desc.InternationalRoads)) { Logs.Log(Logs.LogLevel.Error, "Can't parse InternationalRoad localization"); return false; }

                subNode = node.SelectSingleNode("Street");
                if (!LoadRoadPoints(subNode, desc.Streets)) { Logs.Log(Logs.LogLevel.Error, "Can't parse Street localization"); return false; }

                subNode = node.SelectSingleNode("Natural");
                if (!LoadNamePoints(subNode, desc.Naturals)) { Logs.Log(Logs.LogLevel.Error, "Can't parse Natural localization"); return false; }

                mList.Add(desc);
            }
            return true;
        }

        public void Save(XMLDocSupport doc)
        {
            XmlNode node = doc.SelectSingleNode(mPath);
            if (node == null) node = doc.CreateNode(mPath);
            else node.RemoveAll();
            foreach (PointDescriptionDet desc in mList)
            {
                XmlNode subNode = doc.CreateNode(node, XmlNodeType.Element, "ITEM");
                // Child element names here must match the ones Load selects, because Load looks
                // each one up by name.
                doc.CreateNode(subNode, XmlNodeType.Element, "AreaName0", desc.AreaName0);
                doc.CreateNode(subNode, XmlNodeType.Element, "AreaName1", desc.AreaName1);
                doc.CreateNode(subNode, XmlNodeType.Element, "AreaName2", desc.AreaName2);
                doc.CreateNode(subNode, XmlNodeType.Element, "AreaName3", desc.AreaName3);
                doc.CreateNode(subNode, XmlNodeType.Element, "Zip", desc.Zip);

                // Every section element is created even when its list is empty, so Load finds each
                // of the five section nodes under the ITEM.
                SaveNamedNodes(doc, subNode, "City", desc.Cities);

                SaveRoadNodes(doc, subNode, "Road", desc.Roads);
                SaveRoadNodes(doc, subNode, "InternationalRoad", desc.InternationalRoads);
                SaveRoadNodes(doc, subNode, "Street", desc.Streets);
                SaveNamedNodes(doc, subNode, "Natural", desc.Naturals);
            }
        }

        /// <summary>
        /// Reads each ITEM of a City or Natural section into a NamedPoint. FoundLength goes into
        /// Lenght, and FoundPoint's Latitude and Longitude go into Position. Points are appended to
        /// the list passed in, which Load takes from the description being built.
        /// </summary>
        private bool LoadNamePoints(XmlNode node, List<NamedPoint> namedPoints)
        {
            XmlNodeList nodes = node.SelectNodes("ITEM");
            foreach (XmlNode cityNode in nodes)
            {
                NamedPoint city = new NamedPoint();
                city.Name = cityNode.SelectSingleNode("Name").InnerText;
                // Each numeric field logs which value failed before returning false, and the
                // caller then logs the section name as well.
                if (!UICulture.Sep2Local(cityNode.SelectSingleNode("FoundLength").InnerText, out city.Lenght)) 
                { Logs.Log(Logs.LogLevel.Error, "Can't load FoundLength from NamedPoint"); return false; }

                XmlNode foundPointNode = cityNode.SelectSingleNode("FoundPoint");
                if (!UICulture.Sep2Local(foundPointNode.SelectSingleNode("Latitude").InnerText, out city.Position.Latitude))
                { Logs.Log(Logs.LogLevel.Error, "Can't load Latitude from NamedPoint"); return false; }
                if (!UICulture.Sep2Local(foundPointNode.SelectSingleNode("Longitude").InnerText, out city.Position.Longitude))
                { Logs.Log(Logs.LogLevel.Error, "Can't load Longitude from NamedPoint"); return false; }
                
                namedPoints.Add(city);
            }
            return true;
        }

        /// <summary>
        /// Reads road ITEMs in the same layout that XMLNamedRoadArray uses and appends them to the
        /// given list.
        /// </summary>
        private bool LoadRoadPoints(XmlNode node, List<RoadPoint> roadPoints)
        {
            XmlNodeList nodes = node.SelectNodes("ITEM");
            foreach (XmlNode roadNode in nodes)
            {
                RoadPoint road = new RoadPoint();
                
                // Each ITEM's OuterXml is copied into its own XMLDocSupport, so the path getters
                // with defaults (GetValue, GetBool, GetInt) apply to that item alone.
                XMLDocSupport docRoad = new XMLDocSupport("ITEM");
                docRoad.LoadXML(roadNode.OuterXml);

                road.Name = docRoad.GetString("/Name");

                // sometimes '1' comes as '-1', while 0 truly _is_ a zero
                int valueI = docRoad.GetValue ("/IsDirectional", -2);
				// -2 serves as the sentinel for a value not read as a number. In that case GetBool
				// reads text such as "True", which is what Save writes through bool.ToString().
				// Any other integer maps 0 to false and every other number, -1 and 1 alike, to
				// true. A stored -2 would also take the GetBool path.
				if (valueI == -2)
                    road.IsDirectional = docRoad.GetBool ("/IsDirectional");
				else
                    road.IsDirectional = (valueI == 0 ? false : true);
				
                // Same rule for IsPassable.
                valueI = docRoad.GetValue ("/IsPassable", -2);
				if (valueI == -2)
	                 road.IsPassable = docRoad.GetBool ("/IsPassable");
				else
	                 road.IsPassable = (valueI == 0 ? false : true);
				
                // The integer is cast to RoadType, and C# does not check that the number names a
                // defined member.
                road.Type = (Torlafen.MapInterface.RoadType) docRoad.GetInt ("/TypeIndex");
                // These failures return false without a log entry of their own; the section-level
                // log in Load reports them.
                if (!UICulture.Sep2Local(docRoad.GetString("/FoundLength"), out road.Lenght)) return false;
                if (!UICulture.Sep2Local(docRoad.GetString("/FoundPoint/Latitude"), out road.Position.Latitude)) return false;
                if (!UICulture.Sep2Local(docRoad.GetString("/FoundPoint/Longitude"), out road.Position.Longitude)) return false;
                roadPoints.Add(road);
            }
            return true;
        }

        /// <summary>
        /// Writes a section element named by name, with one ITEM per point, in the layout that
        /// LoadNamePoints reads.
        /// </summary>
        private void SaveNamedNodes(XMLDocSupport doc, XmlNode parent, string name, List<NamedPoint> namedPoints)
        {
            XmlNode cityNode = doc.CreateNode(parent, XmlNodeType.Element, name);
            foreach (NamedPoint city in namedPoints)
            {
                XmlNode subCityNode = doc.CreateNode(cityNode, XmlNodeType.Element, "ITEM");
                doc.CreateNode(subCityNode, XmlNodeType.Element, "Name", city.Name);
                doc.CreateNode(subCityNode, XmlNodeType.Element, "FoundLength", UICulture.Sep2MapCenter(city.Lenght));
                
                XmlNode foundPointNode = doc.CreateNode(subCityNode, XmlNodeType.Element, "FoundPoint");
                doc.CreateNode(foundPointNode, XmlNodeType.Element, "Latitude", UICulture.Sep2MapCenter(city.Position.Latitude));
                doc.CreateNode(foundPointNode, XmlNodeType.Element, "Longitude", UICulture.Sep2MapCenter(city.Position.Longitude));
            }
        }

        /// <summary>
        /// Counterpart of LoadRoadPoints. Booleans are written as "True" or "False" by
        /// bool.ToString(), and TypeIndex is written as the enum's integer value.
        /// </summary>
        private void SaveRoadNodes(XMLDocSupport doc, XmlNode parent, string name, List<RoadPoint> roadPoints)
        {
            XmlNode roadNode = doc.CreateNode(parent, XmlNodeType.Element, name);
            foreach (RoadPoint road in roadPoints)
            {
                XmlNode subRoadNode = doc.CreateNode(roadNode, XmlNodeType.Element, "ITEM");

                doc.CreateNode(subRoadNode, XmlNodeType.Element, "Name", road.Name);
                doc.CreateNode(subRoadNode, XmlNodeType.Element, "IsDirectional", road.IsDirectional.ToString());
                doc.CreateNode(subRoadNode, XmlNodeType.Element, "IsPassable", road.IsPassable.ToString());
                doc.CreateNode(subRoadNode, XmlNodeType.Element, "TypeIndex", ((int)road.Type).ToString());
                doc.CreateNode(subRoadNode, XmlNodeType.Element, "FoundLength", UICulture.Sep2MapCenter(road.Lenght));
                
                XmlNode foundPointNode = doc.CreateNode(subRoadNode, XmlNodeType.Element, "FoundPoint");
                doc.CreateNode(foundPointNode, XmlNodeType.Element, "Latitude", UICulture.Sep2MapCenter(road.Position.Latitude));
                doc.CreateNode(foundPointNode, XmlNodeType.Element, "Longitude", UICulture.Sep2MapCenter(road.Position.Longitude));
            }
        }

        public List<PointDescriptionDet> PointDescriptionList
        {
            get { return mList; }
        }
    }
    
    /// <summary>
    /// Named points with an optional Category and ID. The constructor flags decide whether those
    /// two elements are read and written, so sender and receiver must use the same flags for those
    /// fields to travel.
    /// </summary>
    public class XMLNamedPointArray : IXMLContent
    {
        private string mPath;
        private bool   mWithCat = false;
        private bool   mWithID = false;
        private List<NamedPoint> mList = new List<NamedPoint>();

        public XMLNamedPointArray(string path, bool withCat, bool withID) {
            mPath = path;
            mWithCat = withCat;
            mWithID = withID;
        }

        public bool Load(XMLDocSupport doc) {
            mList.Clear();
            XmlNodeList nodes = doc.SelectNodes(mPath + "/ITEM");
            foreach (XmlNode node in nodes) {
                NamedPoint namedPoint = new NamedPoint();
                // Per-item document, as in road loading, so paths like /Name address only this
                // ITEM.
                XMLDocSupport docNamedPoint = new XMLDocSupport("ITEM");
                docNamedPoint.LoadXML(node.OuterXml);
                namedPoint.Name = docNamedPoint.GetString("/Name");
                if (!UICulture.Sep2Local(docNamedPoint.GetString("/FoundLength"), out namedPoint.Lenght)) return false;
                // Category and ID are touched only when their flags are set; otherwise they keep
                // the values a new NamedPoint starts with.
                if (mWithCat) namedPoint.Category = docNamedPoint.GetString("/Category");
                if (mWithID) namedPoint.ID = docNamedPoint.GetInt("/ID");
                // Position is read last. A failure here returns false after Name, length, Category
                // and ID were already parsed, and the point is not added.
                if (!UICulture.Sep2Local(docNamedPoint.GetString("/FoundPoint/Latitude"), out namedPoint.Position.Latitude)) return false;
                if (!UICulture.Sep2Local(docNamedPoint.GetString("/FoundPoint/Longitude"), out namedPoint.Position.Longitude)) return false;
                mList.Add(namedPoint);
            }
            return true;
        }

        public void Save(XMLDocSupport doc) {
            XmlNode node = doc.SelectSingleNode(mPath);
            if (node == null) node = doc.CreateNode(mPath);
            else node.RemoveAll();
            foreach (NamedPoint namedPoint in mList) {
                XmlNode subNode = doc.CreateNode(node, XmlNodeType.Element, "ITEM");
                doc.CreateNode(subNode, XmlNodeType.Element, "Name", namedPoint.Name);
                doc.CreateNode(subNode, XmlNodeType.Element, "FoundLength", UICulture.Sep2MapCenter(namedPoint.Lenght));
                // Category and ID are emitted only under the same flags that Load checks, which
                // keeps the two sides symmetric.
                if (mWithCat) doc.CreateNode(subNode, XmlNodeType.Element, "Category", namedPoint.Category);
                if (mWithID) doc.CreateNode(subNode, XmlNodeType.Element, "ID", namedPoint.ID.ToString());
                
                XmlNode posNode = doc.CreateNode(subNode, XmlNodeType.Element, "FoundPoint");
                doc.CreateNode(posNode, XmlNodeType.Element, "Latitude", UICulture.Sep2MapCenter(namedPoint.Position.Latitude));
                doc.CreateNode(posNode, XmlNodeType.Element, "Longitude", UICulture.Sep2MapCenter(namedPoint.Position.Longitude));
            }
        }
        public List<NamedPoint> NamedPointsList
        {
            get { return mList; }
        }
    }

    /// <summary>
    /// Stand-alone list of RoadPoint, in the same ITEM layout that LoadRoadPoints and SaveRoadNodes
    /// use inside the detailed descriptions.
    /// </summary>
    public class XMLNamedRoadArray : IXMLContent
    {
        private string mPath;
        private List<RoadPoint> mList = new List<RoadPoint>();

        public XMLNamedRoadArray(string path)
        {
            mPath = path;
        }

        public bool Load(XMLDocSupport doc)
        {
            mList.Clear();
            XmlNodeList nodes = doc.SelectNodes(mPath + "/ITEM");
            foreach (XmlNode node in nodes)
            {
                RoadPoint road = new RoadPoint();
                XMLDocSupport docRoad = new XMLDocSupport("ITEM");
                docRoad.LoadXML(node.OuterXml);
                road.Name = docRoad.GetString("/Name");

                // sometimes '1' comes as '-1', while 0 truly _is_ a zero
                int valueI = docRoad.GetValue ("/IsDirectional", -2);
				// Same numeric-or-boolean rule as in LoadRoadPoints: 0 gives false, any other
				// integer gives true, and the -2 sentinel falls back to GetBool.
				if (valueI == -2)
                    road.IsDirectional = docRoad.GetBool ("/IsDirectional");
				else
                    road.IsDirectional = (valueI == 0 ? false : true);
				
                valueI = docRoad.GetValue ("/IsPassable", -2);
				if (valueI == -2)
	                 road.IsPassable = docRoad.GetBool ("/IsPassable");
				else
	                 road.IsPassable = (valueI == 0 ? false : true);
				
                // Unchecked cast, as in LoadRoadPoints.
                road.Type = (Torlafen.MapInterface.RoadType) docRoad.GetInt ("/TypeIndex");
                if (!UICulture.Sep2Local(docRoad.GetString("/FoundLength"), out road.Lenght)) return false;
                if (!UICulture.Sep2Local(docRoad.GetString("/FoundPoint/Latitude"), out road.Position.Latitude)) return false;
                if (!UICulture.Sep2Local(docRoad.GetString("/FoundPoint/Longitude"), out road.Position.Longitude)) return false;
                mList.Add(road);
            }
            return true;
        }

        public void Save(XMLDocSupport doc)
        {
            XmlNode node = doc.SelectSingleNode(mPath);
            if (node == null) node = doc.CreateNode(mPath);
            else node.RemoveAll();
            foreach (RoadPoint road in mList)
            {
                XmlNode subNode = doc.CreateNode(node, XmlNodeType.Element, "ITEM");

                doc.CreateNode(subNode, XmlNodeType.Element, "Name", road.Name);
                // bool.ToString() produces "True" or "False", which Load reaches through the -2
                // sentinel and GetBool.
                doc.CreateNode(subNode, XmlNodeType.Element, "IsDirectional", road.IsDirectional.ToString());
                doc.CreateNode(subNode, XmlNodeType.Element, "IsPassable", road.IsPassable.ToString());
                doc.CreateNode(subNode, XmlNodeType.Element, "TypeIndex", ((int)road.Type).ToString());
                doc.CreateNode(subNode, XmlNodeType.Element, "FoundLength", UICulture.Sep2MapCenter(road.Lenght));

                XmlNode posNode = doc.CreateNode(subNode, XmlNodeType.Element, "FoundPoint");
                doc.CreateNode(posNode, XmlNodeType.Element, "Latitude", UICulture.Sep2MapCenter(road.Position.Latitude));
                doc.CreateNode(posNode, XmlNodeType.Element, "Longitude", UICulture.Sep2MapCenter(road.Position.Longitude));
            }
        }
        public List<RoadPoint> RoadPointsList
        {
            get { return mList; }
        }
    }

    /// <summary>
    /// Tile coordinates, each stored as an ITEM with integer PosX and PosY, held as
    /// System.Drawing.Point through the alias at the top of the file.
    /// </summary>
    public class XMLTilesArray : IXMLContent
    {
        private string mPath;
        private List<Point> mList = new List<Point>();

        public XMLTilesArray(string path)
        {
            mPath = path;
        }

        public bool Load(XMLDocSupport doc)
        {
            mList.Clear();
            XmlNodeList nodes = doc.SelectNodes(mPath + "/ITEM");
            foreach (XmlNode node in nodes)
            {
                XmlNode subNodeX = node.SelectSingleNode("PosX");
                XmlNode subNodeY = node.SelectSingleNode("PosY");

                Point pointTile = new Point();
                // Convert.ToInt32 throws FormatException or OverflowException on bad text instead
                // of returning false, so Load returns true whenever it finishes.
                pointTile.X = Convert.ToInt32(subNodeX.InnerText);
                pointTile.Y = Convert.ToInt32(subNodeY.InnerText);
                mList.Add(pointTile);
            }
            return true;
        }

        public void Save(XMLDocSupport doc)
        {
            XmlNode node = doc.SelectSingleNode(mPath);
            if (node == null) node = doc.CreateNode(mPath);
            else node.RemoveAll();
            foreach (Point pointTile in mList)
            {
                XmlNode subNode = doc.CreateNode(node, XmlNodeType.Element, "ITEM");
                // Plain integer text, which Convert.ToInt32 parses back to the same value.
                doc.CreateNode(subNode, XmlNodeType.Element, "PosX", pointTile.X.ToString());
                doc.CreateNode(subNode, XmlNodeType.Element, "PosY", pointTile.Y.ToString());
            }
        }
        public List<Point> Tiles
        {
            get { return mList; }
        }
    }//class

    /// <summary>
    /// Session records. Each ITEM holds an ID, an IP, creation and last-access times, an access
    /// count, a user name and a comment.
    /// </summary>
    public class XMLSessionsArray : IXMLContent
    {
        private string mPath;
        private List<MapSession> mList = new List<MapSession>();

        public XMLSessionsArray(string path)
        {
            mPath = path;
        }

        public bool Load(XMLDocSupport doc)
        {
            mList.Clear();
            XmlNodeList nodes = doc.SelectNodes(mPath + "/ITEM");
            foreach (XmlNode node in nodes)
            {
                MapSession ms = new MapSession();
                // As with tiles, a malformed number throws from long.Parse or int.Parse instead of
                // making Load return false.
                ms.SessionID = long.Parse(node.SelectSingleNode("SessionID").InnerText);
                ms.SessionIP = node.SelectSingleNode("SessionIP").InnerText;
                // Times travel as DateTime tick counts, so one second later is 10,000,000 more
                // ticks. The value round-trips exactly, but new DateTime(long) gives
                // DateTimeKind.Unspecified, so any UTC or local marking is lost.
                ms.SessionCreateTime = new DateTime(long.Parse(node.SelectSingleNode("SessionCreateTime").InnerText));
                ms.SessionAccessTime = new DateTime(long.Parse(node.SelectSingleNode("SessionAccessTime").InnerText));
                ms.SessionAccessTimes = int.Parse(node.SelectSingleNode("SessionAccessTimes").InnerText);
                ms.SessionUserName = node.SelectSingleNode("SessionUserName").InnerText;
                ms.SessionComment = node.SelectSingleNode("SessionComment").InnerText;
                mList.Add(ms);
            }
            return true;
        }

        public void Save(XMLDocSupport doc)
        {
            XmlNode node = doc.SelectSingleNode(mPath);
            if (node == null) node = doc.CreateNode(mPath);
            else node.RemoveAll();
            foreach (MapSession ms in mList)
            {
                XmlNode subNode = doc.CreateNode(node, XmlNodeType.Element, "ITEM");
                doc.CreateNode(subNode, XmlNodeType.Element, "SessionID", ms.SessionID.ToString());
                doc.CreateNode(subNode, XmlNodeType.Element, "SessionIP", ms.SessionIP);
                // Ticks are written in place of formatted dates, which keeps the text free of
                // culture-dependent date formats.
                doc.CreateNode(subNode, XmlNodeType.Element, "SessionCreateTime", ms.SessionCreateTime.Ticks.ToString());
                doc.CreateNode(subNode, XmlNodeType.Element, "SessionAccessTime", ms.SessionAccessTime.Ticks.ToString());
                doc.CreateNode(subNode, XmlNodeType.Element, "SessionAccessTimes", ms.SessionAccessTimes.ToString());
                doc.CreateNode(subNode, XmlNodeType.Element, "SessionUserName", ms.SessionUserName);
                doc.CreateNode(subNode, XmlNodeType.Element, "SessionComment", ms.SessionComment);
            }
        }
        /// <summary>
        /// Live list, cleared and refilled by every Load.
        /// </summary>
        public List<MapSession> SessionList
        {
            get { return mList; }
        }
    }
} //namespace
