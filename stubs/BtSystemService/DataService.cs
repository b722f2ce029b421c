// Stand-in for the system service: keeps what it is given in a folder.
using System;
using System.IO;
using System.Linq;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Service
{
    /// <summary>
    /// Every interface of the service, over one store folder.
    /// </summary>
    internal class DataService : MarshalByRefObject, IDataServices, IServerProperties, IMessageLog, IBtPrintJob,
        ISystemData, ISecurityLog, IDatabaseSetup
    {
        /// <summary>
        /// Store version this service expects.
        /// </summary>
        public const int StoreVersion = 2;

        private const string MessageLog = "messages.log", SecurityLog = "security.log", ConfiguredMarker = "configured",
            VersionFile = "version", Images = "Images", Data = "Data";

        private static readonly object _lock = new object();
        private readonly string _folder;

        public DataService(string folder)
        {
            _folder = folder;
        }

        /// <summary>
        /// Creates the store, stamped with StoreVersion, unless the folder holds one.
        /// </summary>
        public void CreateStore()
        {
            Directory.CreateDirectory(In(Images));
            Directory.CreateDirectory(In(Data));
            if (!File.Exists(In(VersionFile)))
                File.WriteAllText(In(VersionFile), StoreVersion.ToString());
        }

        /// <summary>
        /// Published objects live as long as the service.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        private string In(string name)
        {
            return Path.Combine(_folder, name);
        }

        private int Lines(string name)
        {
            return File.Exists(In(name)) ? File.ReadLines(In(name)).Count() : 0;
        }

        #region IDataServices, IServerProperties

        public IServerProperties GetProperties() { return this; }
        public IMessageLog GetMessageLog() { return this; }
        public IBtPrintJob GetBtPrintJob() { return this; }

        public bool IsDbUpgradeRequired(object context)
        {
            return int.Parse(File.ReadAllText(In(VersionFile))) < StoreVersion;
        }

        public string GetServiceProperties(bool extended, int options, object context)
        {
            lock (_lock)
            {
                XmlDataService properties = new XmlDataService();
                properties.Folder = _folder;
                properties.StoreVersion = int.Parse(File.ReadAllText(In(VersionFile)));
                properties.Configured = File.Exists(In(ConfiguredMarker));
                properties.Messages = Lines(MessageLog);
                properties.Images = Directory.GetFiles(In(Images)).Length;
                properties.SecurityEvents = Lines(SecurityLog);
                return properties.Serialize();
            }
        }

        #endregion

        #region IMessageLog, IBtPrintJob, ISecurityLog

        public void LogMessageXml(string xml, object context)
        {
            lock (_lock)
                File.AppendAllText(In(MessageLog), xml + Environment.NewLine);
        }

        public void LogLabelImage(Guid printJobGuid, byte[] image, string imageFormatType, int pageNumber, int labelNumber, object context)
        {
            string name = string.Format("{0}_p{1}_l{2}.{3}", printJobGuid, pageNumber, labelNumber, imageFormatType.TrimStart('.'));
            lock (_lock)
                File.WriteAllBytes(Path.Combine(In(Images), name), image);
        }

        public void LogSecurityEvent(int action, int application, string user, bool overridePrompt, bool signaturePrompt,
            string promptUser, bool promptResult, bool allowed, object context)
        {
            string line = string.Join("\t", DateTime.Now.ToString("s"), action, application, user, overridePrompt,
                signaturePrompt, promptUser, promptResult, allowed);
            lock (_lock)
                File.AppendAllText(In(SecurityLog), line + Environment.NewLine);
        }

        #endregion

        #region ISystemData, IDatabaseSetup

        public byte[] GetData(string name, object context)
        {
            string file = Path.Combine(In(Data), name);
            lock (_lock)
                return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        public void SaveData(string name, byte[] data, object context)
        {
            lock (_lock)
                File.WriteAllBytes(Path.Combine(In(Data), name), data);
        }

        public bool CanConnect(ref string errMsg, object context)
        {
            bool configured;
            GetConnectionString(out configured);
            if (!configured)
                errMsg = "The system database is not configured.";
            return configured;
        }

        public string GetConnectionString(out bool configured)
        {
            configured = File.Exists(In(ConfiguredMarker));
            return "Data Source=" + _folder;
        }

        /// <summary>
        /// Marks the database configured, noting the setup's language.
        /// </summary>
        public void Configure(string langCode)
        {
            lock (_lock)
                File.WriteAllText(In(ConfiguredMarker), langCode ?? "");
        }

        #endregion
    }
}
