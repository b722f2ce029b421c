// Stand-in for the system service's client library: the service's interfaces.
using System;
using System.IO;
using System.Xml.Serialization;

namespace Seagull.BtSystem
{
    /// <summary>
    /// Entry point of the service; hands out its other interfaces.
    /// </summary>
    public interface IDataServices
    {
        IServerProperties GetProperties();
        IMessageLog GetMessageLog();
        IBtPrintJob GetBtPrintJob();
    }

    /// <summary>
    /// Properties of the service and its store.
    /// </summary>
    public interface IServerProperties
    {
        bool IsDbUpgradeRequired(object context);
        string GetServiceProperties(bool extended, int options, object context);
    }

    /// <summary>
    /// The message log.
    /// </summary>
    public interface IMessageLog
    {
        void LogMessageXml(string xml, object context);
    }

    /// <summary>
    /// Print job records.
    /// </summary>
    public interface IBtPrintJob
    {
        void LogLabelImage(Guid printJobGuid, byte[] image, string imageFormatType, int pageNumber, int labelNumber, object context);
    }

    /// <summary>
    /// The service properties as returned (XML) by IServerProperties.GetServiceProperties.
    /// </summary>
    public class XmlDataService
    {
        public string Folder;
        public int StoreVersion;
        public bool Configured;
        public int Messages;
        public int Images;
        public int SecurityEvents;

        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(XmlDataService));

        public static XmlDataService Deserialize(string xml)
        {
            return (XmlDataService)_serializer.Deserialize(new StringReader(xml));
        }

        public string Serialize()
        {
            StringWriter writer = new StringWriter();
            _serializer.Serialize(writer, this);
            return writer.ToString();
        }

        public override string ToString()
        {
            return string.Format("Folder={0}, StoreVersion={1}, Configured={2}, Messages={3}, Images={4}, SecurityEvents={5}",
                Folder, StoreVersion, Configured, Messages, Images, SecurityEvents);
        }
    }
}
