using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.IO;

namespace Sylania
{
    public static class XmlUtils
    {
        public static string ToString<T>(T inst, bool readability)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T), new XmlRootAttribute("root"));
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            using (MemoryStream ms = new MemoryStream())
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = readability;
                settings.NewLineChars = "\r\n";
                settings.Encoding = Encoding.UTF8;
                using (XmlWriter writer = XmlWriter.Create(ms, settings))
                {
                    serializer.Serialize(writer, inst, ns);
                    writer.Flush();
                    ms.Flush();
                    return Encoding.UTF8.GetString(ms.ToArray());
                }
            }
        }
    }
}
