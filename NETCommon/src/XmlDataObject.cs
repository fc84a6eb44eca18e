/*
 * Base for objects stored as XML: subclasses supply ReadFromXml and WriteToXml, and this class
 * wraps them to write to a string or a file and to load from a string or a file. Loading always
 * passes the document's root element to ReadFromXml.
 */
using System.Text;
using System.Xml;

namespace NETCommon
{
    public abstract class XmlDataObject : IXmlDataObject
    {
        #region IXmlDataObject Members


        public abstract void ReadFromXml(System.Xml.XmlElement el);
       
       
        public abstract void WriteToXml(System.Xml.XmlWriter writer, bool writeElement);

       
        #endregion

        public virtual string ToXml(ConformanceLevel confLevel, bool omitXmlDecl)
        {
            StringBuilder sb = new StringBuilder();
            // Because the writer targets a StringBuilder, the declaration, when not omitted, names
            // utf-16 encoding.
            XmlWriter writer = XmlWriter.Create(sb, CreateXmlSettings(confLevel, omitXmlDecl));
            this.WriteToXml(writer, true );
            writer.Flush();
            // Close flushes any pending output into sb before it is read.
            writer.Close();

            return sb.ToString();
        }

        public virtual void ToFile(string filePath)
        {
            using (XmlWriter writer = XmlWriter.Create(filePath,
                CreateXmlSettings(ConformanceLevel.Document, false)))
            {
                this.WriteToXml(writer, true);
                writer.Flush();
                writer.Close();
            }
        }

        public virtual void FromXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the input are not
            // fetched.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            this.ReadFromXml( doc.DocumentElement);
        }

        public virtual void FromFile(string filePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filePath);
            this.ReadFromXml(doc.DocumentElement);
        }



        protected virtual XmlWriterSettings CreateXmlSettings(ConformanceLevel confLevel, bool omitXmlDecl)
        {
            // ToFile passes ConformanceLevel.Document, which requires exactly one root element;
            // the output is indented.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.ConformanceLevel = confLevel;
            settings.OmitXmlDeclaration = omitXmlDecl;
            settings.Indent = true;
            settings.CloseOutput = true;
            return settings;
        }
    }
}
