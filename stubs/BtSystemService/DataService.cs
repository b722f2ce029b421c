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

        private static readonly object _lock = new object();
        private readonly string _folder;

        public DataService(string folder)
        {
            _folder = folder;
        }

        private string MessageLogFile { get { return Path.Combine(_folder, "messages.log"); } }
        private string SecurityLogFile { get { return Path.Combine(_folder, "security.log"); } }
        private string ConfiguredFile { get { return Path.Combine(_folder, "configured"); } }
        private string VersionFile { get { return Path.Combine(_folder, "version"); } }
        private string ImageFolder { get { return Path.Combine(_folder, "Images"); } }
        private string DataFolder { get { return Path.Combine(_folder, "Data"); } }

        /// <summary>
        /// Creates the store (stamped with StoreVersion) when the folder has none.
        /// </summary>
        public void CreateStore()
        {
            Directory.CreateDirectory(ImageFolder);
            Directory.CreateDirectory(DataFolder);
            if (!File.Exists(VersionFile))
                File.WriteAllText(VersionFile, StoreVersion.ToString());
        }

        /// <summary>
        /// Published objects live as long as the service.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        #region IDataServices

        public IServerProperties GetProperties() { return this; }
        public IMessageLog GetMessageLog() { return this; }
        public IBtPrintJob GetBtPrintJob() { return this; }

        #endregion

        #region IServerProperties

        public bool IsDbUpgradeRequired(object context)
        {
            return int.Parse(File.ReadAllText(VersionFile)) < StoreVersion;
        }

        public string GetServiceProperties(bool extended, int options, object context)
        {
            lock (_lock)
            {
                XmlDataService properties = new XmlDataService();
                properties.Folder = _folder;
                properties.StoreVersion = int.Parse(File.ReadAllText(VersionFile));
                properties.Configured = File.Exists(ConfiguredFile);
                properties.Messages = File.Exists(MessageLogFile) ? File.ReadLines(MessageLogFile).Count() : 0;
                properties.Images = Directory.GetFiles(ImageFolder).Length;
                properties.SecurityEvents = File.Exists(SecurityLogFile) ? File.ReadLines(SecurityLogFile).Count() : 0;
                return properties.Serialize();
            }
        }

        #endregion

        #region IMessageLog, IBtPrintJob, ISecurityLog

        /// <summary>
        /// Appends the message, one line each.
        /// </summary>
        public void LogMessageXml(string xml, object context)
        {
            lock (_lock)
                File.AppendAllText(MessageLogFile, xml + Environment.NewLine);
        }

        public void LogLabelImage(Guid printJobGuid, byte[] image, string imageFormatType, int pageNumber, int labelNumber, object context)
        {
            string name = string.Format("{0}_p{1}_l{2}.{3}", printJobGuid, pageNumber, labelNumber, imageFormatType.TrimStart('.'));
            lock (_lock)
                File.WriteAllBytes(Path.Combine(ImageFolder, name), image);
        }

        public void LogSecurityEvent(int action, int application, string user, bool overridePrompt, bool signaturePrompt,
            string promptUser, bool promptResult, bool allowed, object context)
        {
            string line = string.Join("\t", DateTime.Now.ToString("s"), action, application, user, overridePrompt,
                signaturePrompt, promptUser, promptResult, allowed);
            lock (_lock)
                File.AppendAllText(SecurityLogFile, line + Environment.NewLine);
        }

        #endregion

        #region ISystemData, IDatabaseSetup

        public byte[] GetData(string name, object context)
        {
            string file = Path.Combine(DataFolder, name);
            lock (_lock)
                return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        public void SaveData(string name, byte[] data, object context)
        {
            lock (_lock)
                File.WriteAllBytes(Path.Combine(DataFolder, name), data);
        }

        public bool CanConnect(ref string errMsg, object context)
        {
            if (File.Exists(ConfiguredFile))
                return true;

            errMsg = "The system database is not configured.";
            return false;
        }

        public string GetConnectionString(out bool configured)
        {
            configured = File.Exists(ConfiguredFile);
            return "Data Source=" + _folder;
        }

        /// <summary>
        /// Marks the database configured, noting the setup's language.
        /// </summary>
        public void Configure(string langCode)
        {
            lock (_lock)
                File.WriteAllText(ConfiguredFile, langCode ?? "");
        }

        #endregion
    }
}
