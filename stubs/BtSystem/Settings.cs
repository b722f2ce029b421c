// Stand-in for the system service's client library: where the service listens.
using System;

namespace Seagull.BtSystem
{
    /// <summary>
    /// Where the system service listens; read by its clients and by the service.
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// IPC port name; the environment variable BTSYSTEM_IPC_PORT overrides it.
        /// </summary>
        public string IpcPortDataService
        {
            get
            {
                string port = Environment.GetEnvironmentVariable("BTSYSTEM_IPC_PORT");
                return string.IsNullOrEmpty(port) ? "BtSystemDataService" : port;
            }
        }

        /// <summary>
        /// Object URI of the IDataServices singleton.
        /// </summary>
        public string DataServiceSingleton => "DataServices";

        /// <summary>
        /// Milliseconds a client waits to connect (Mono's IPC channel ignores it).
        /// </summary>
        public int IpcChannelConnectionTimeout => 5000;
    }
}
