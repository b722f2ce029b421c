// Stand-in for the system service: publishes its interfaces over IPC until killed.
using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Service
{
    internal static class Program
    {
        /// <summary>
        /// Usage: BtSystemService [store folder]; the port name comes from Settings.
        /// </summary>
        private static void Main(string[] args)
        {
            Settings settings = new Settings();
            string folder = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "BtSystemService"));

            new DataService(folder).CreateStore();

            IDictionary props = new Hashtable();
            props["name"] = "BtSystemService";
            props["portName"] = settings.IpcPortDataService;
            props["secure"] = true;
            ChannelServices.RegisterChannel(new IpcServerChannel(props, null), false);

            string[] uris = { settings.DataServiceSingleton, typeof(ISystemData).Name, typeof(ISecurityLog).Name, typeof(IDatabaseSetup).Name };
            foreach (string uri in uris)
                RemotingServices.Marshal(new DataService(folder), uri);

            Console.WriteLine("Listening on ipc://{0}/ (store {1})", settings.IpcPortDataService, folder);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
