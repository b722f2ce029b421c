// Stand-in for the system service's client library: connection and client-level interfaces.
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using Seagull.BtSystem.Network;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Network
{
    /// <summary>
    /// A machine running the service.
    /// </summary>
    public class Peer
    {
        public Peer(string host)
        {
            Host = host;
        }

        public string Host { get; }
    }
}

namespace Seagull.BtSystem.Client
{
    /// <summary>
    /// Named data kept by the service.
    /// </summary>
    public interface ISystemData
    {
        /// <summary>
        /// The data saved under name, or null.
        /// </summary>
        byte[] GetData(string name, object context);
        void SaveData(string name, byte[] data, object context);
        bool CanConnect(ref string errMsg, object context);
    }

    /// <summary>
    /// The security event log.
    /// </summary>
    public interface ISecurityLog
    {
        void LogSecurityEvent(int action, int application, string user, bool overridePrompt, bool signaturePrompt,
            string promptUser, bool promptResult, bool allowed, object context);
    }

    /// <summary>
    /// A connection to the service; each call goes to the service on its own.
    /// </summary>
    public class ServerStatelessConnection
    {
        private static readonly object _channelLock = new object();
        private readonly Settings _settings = new Settings();
        private readonly Peer _peer;

        public ServerStatelessConnection(Peer peer)
        {
            _peer = peer;
        }

        /// <summary>
        /// Registers an IPC client channel unless the process already has one.
        /// </summary>
        public void ConnectLocal()
        {
            lock (_channelLock)
            {
                foreach (IChannel channel in ChannelServices.RegisteredChannels)
                {
                    if (channel is IpcClientChannel || channel is IpcChannel)
                        return;
                }

                IDictionary props = new Hashtable();
                props["name"] = "BtSystemClient";
                props["secure"] = true;
                props["connectionTimeout"] = _settings.IpcChannelConnectionTimeout;
                ChannelServices.RegisterChannel(new IpcClientChannel(props, null), false);
            }
        }

        /// <summary>
        /// A proxy to the service's object for interface T.
        /// </summary>
        public T GetDataService<T>()
        {
            return (T)Activator.GetObject(typeof(T), "ipc://" + _settings.IpcPortDataService + "/" + typeof(T).Name);
        }

        /// <summary>
        /// The database connection string; sets configured to whether the database is set up.
        /// </summary>
        public string GetConnectionString(ref bool? configured)
        {
            bool isConfigured;
            string connectionString = GetDataService<IDatabaseSetup>().GetConnectionString(out isConfigured);
            configured = isConfigured;
            return connectionString;
        }
    }
}

namespace Seagull.BtSystem.Support
{
    /// <summary>
    /// Setup of the service's database.
    /// </summary>
    public interface IDatabaseSetup
    {
        string GetConnectionString(out bool configured);
        void Configure(string langCode);
    }

    /// <summary>
    /// The database setup program.
    /// </summary>
    public static class SInstallManager
    {
        /// <summary>
        /// Configures the service's database (no window is shown).
        /// </summary>
        public static void ShowBtSystemSetup(IntPtr parentHandle, string langCode)
        {
            Client.ServerStatelessConnection connection = new Client.ServerStatelessConnection(new Peer("localhost"));
            connection.ConnectLocal();
            connection.GetDataService<IDatabaseSetup>().Configure(langCode);
        }
    }
}
