/*
 * Converts objects to and from XML with XmlSerializer, either through strings or through files. A
 * single shared instance is created the first time Instance is read. The SerializeToXml and
 * WriteToFile overloads leave out options by passing false, and they all pass through the private
 * Serialize, which always indents its output. Reading works the same way for strings and files: an
 * XmlReader is wrapped around the text and passed to a serializer built for T.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace FentaTo
{
    public class XmlSerializationSupport
    {
        protected XmlSerializationSupport()
        {
        }

        public static XmlSerializationSupport Instance{
            get
            {
                if (InstanceValue == null)
                {
                    InstanceValue = new XmlSerializationSupport();
                }

                return InstanceValue;
            }
        }

        public T DeserializeFormXml<T>(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        public string SerializeToXml<T>(T obj)
        {
            return SerializeToXml(obj, false);
        }

        public string SerializeToXml<T>(T obj, bool removeDefaultNamespace)
        {
            return SerializeToXml(obj, removeDefaultNamespace, false);
        }

        public string SerializeToXml<T>(T obj, bool removeDefaultNamespace, bool omitXmlDeclaration)
        {
            var sb = new StringBuilder();
            using (var writer = new StringWriter(sb))
            {                
                Serialize(writer, obj, removeDefaultNamespace, omitXmlDeclaration);

                // A StringWriter reports UTF-16 as its encoding, so unless omitXmlDeclaration is
                // set, the declaration in the returned string says utf-16 rather than utf-8.
                return sb.ToString();
            }
        }

        public void WriteToFile<T>(string fileName, T obj)
        {
            WriteToFile(fileName, obj, false);
        }

        public void WriteToFile<T>(string fileName, T obj, bool removeDefaultNamespace)
        {
            WriteToFile(fileName, obj, removeDefaultNamespace, false);
        }

        public void WriteToFile<T>(string fileName, T obj, bool removeDefaultNamespace, bool omitXmlDeclaration)
        {
            // The false argument overwrites any existing file rather than appending to it.
            using (TextWriter writer = new StreamWriter(fileName, false, Encoding.UTF8))
            {
                Serialize(writer, obj, removeDefaultNamespace, omitXmlDeclaration);                
            }
        }

        public T LoadFromFile<T>(string fileName)
        {
            using (var textReader = new StreamReader(fileName, Encoding.UTF8))
            {
                using (XmlReader reader = XmlReader.Create(textReader))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    return (T)serializer.Deserialize(reader);
                }
            }
        }

        private void Serialize<T>(TextWriter writer, T obj, bool removeDefaultNamespace, bool omitXmlDeclaration)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            XmlWriterSettings settings = new XmlWriterSettings
            {
                OmitXmlDeclaration = omitXmlDeclaration,
                Indent = true
            };
            // Disposing this XmlWriter flushes it but leaves the given TextWriter open, because
            // CloseOutput defaults to false; the caller's using block closes it.
            using (var xmlWriter = XmlWriter.Create(writer, settings))
            {
                if (removeDefaultNamespace)
                {
                    XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                    // Mapping the empty prefix to the empty namespace stops XmlSerializer from
                    // adding its default xsi and xsd namespace declarations to the root element.
                    namespaces.Add(string.Empty, string.Empty);
                    serializer.Serialize(xmlWriter, obj, namespaces);
                }
                else
                {
                    serializer.Serialize(xmlWriter, obj);
                }
            }
        }

        private static XmlSerializationSupport InstanceValue;
    }
}
