using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.IO;

namespace Sylania
{
    public static class XmlUtils
    {
        /// <summary>
        /// One serializer a type: this constructor builds a new assembly each time it is called.
        /// </summary>
        private static class SerializerOf<T>
        {
            public static readonly XmlSerializer serializer = new XmlSerializer(typeof(T), new XmlRootAttribute("root"));
        }

        /// <summary>
        /// The root element is always named "root", whatever T is; readability turns on indentation
        /// with CRLF line breaks.
        /// </summary>
        public static string ToString<T>(T inst, bool readability)
        {
            XmlSerializer serializer = SerializerOf<T>.serializer;
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            // An empty prefix mapped to an empty namespace keeps the xsi and xsd declarations off
            // the root.
            ns.Add("", "");
            using (MemoryStream ms = new MemoryStream())
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = readability;
                settings.NewLineChars = "\r\n";
                // No byte order mark, so the string starts with the XML itself.
                settings.Encoding = new UTF8Encoding(false);
                using (XmlWriter writer = XmlWriter.Create(ms, settings))
                {
                    serializer.Serialize(writer, inst, ns);
                    // The writer buffers, so it is flushed before the stream's bytes are read.
                    writer.Flush();
                    ms.Flush();
                    return Encoding.UTF8.GetString(ms.ToArray());
                }
            }
        }
    }
}
