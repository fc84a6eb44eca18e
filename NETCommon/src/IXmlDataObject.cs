using System.Xml;

namespace NETCommon
{
    /// <summary>
    /// A data object that reads itself from and writes itself to XML.
    /// </summary>
    public interface IXmlDataObject
    {
        void ReadFromXml(XmlElement el);

        void WriteToXml(XmlWriter writer, bool writeElement);
    }
}
