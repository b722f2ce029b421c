using System;

using Seagull.BtSystem;

/// <summary>
/// Helper class for sharing SDS interface
/// </summary>
internal class SDSInterfaceHelper : System.IDisposable
{
    // Components
    private static SDSChannelRegistrar m_registrar = new SDSChannelRegistrar();
    /// <summary>
    /// Initialising the registrar first ensures the IPC channel exists before any proxy is
    /// requested.
    /// </summary>
    private static Settings m_settings = new Settings();

    #region IDataServices Interface

    /// <summary>
    /// Thirdparty can get IDataServices interface from this property
    /// </summary>
    public static IDataServices DataService
    {
        // Each access creates a new proxy, so callers may cache the result.
        get
        {
            // Default value
            IDataServices instance = null;

            // Activator.GetObject only builds a proxy, without contacting the service. A service
            // that is down shows up as an exception on the first call made through it.
            try
            {
                // Create this instance
                instance = (IDataServices)Activator.GetObject(typeof(IDataServices),
                    "ipc://" + m_settings.IpcPortDataService + "/" + m_settings.DataServiceSingleton);
            }
            catch (System.Exception)
            {
                // ignore
            }

            return instance;
        }
    }

    #endregion

    #region IServerProperties Interface

    /// <summary>
    /// Thirdparty can get IServerProperties interface from this property
    /// </summary>
    public static IServerProperties ServerProperties
    {
        // Returns null instead of throwing when the service is unreachable.
        get
        {
            // Default value
            IServerProperties instance = null;

            try
            {
                // Create this instance
                instance = TryGetInterface<IServerProperties>();
            }
            catch (System.Exception)
            {
                // ignore
            }

            return instance;
        }
    }

    #endregion

    #region IMessageLog Interface

    /// <summary>
    /// Thirdparty can get IMessageLog interface from this property
    /// </summary>
    public static IMessageLog MessageLog
    {
        // Returns null instead of throwing when the service is unreachable.
        get
        {
            // Default value
            IMessageLog messageLog = null;

            try
            {
                // Create this instance
                messageLog = TryGetInterface<IMessageLog>();
            }
            catch (System.Exception)
            {
                // ignore
            }

            return messageLog;
        }
    }

    #endregion

    #region IBtPrintJob Interface

    /// <summary>
    /// Thirdparty can get IBtPrintJob interface from this property
    /// </summary>
    public static IBtPrintJob BtPrintJob
    {
        // Returns null instead of throwing when the service is unreachable.
        get
        {
            // Default value
            IBtPrintJob btPrintJob = null;

            try
            {
                // Create this instance
                btPrintJob = TryGetInterface<IBtPrintJob>();
            }
            catch (System.Exception)
            {
                // ignore
            }

            return btPrintJob;
        }
    }

    #endregion

    /// <summary>
    /// Try to get the requested data service interface
    /// </summary>
    /// <returns>Valid interface or exception thrown</returns>
    private static T TryGetInterface<T>()
        where T : class
    {
        // Only IServerProperties, IMessageLog and IBtPrintJob are handled. Any other T returns
        // null.
        T managedInterface = null;

        // Each call gets a fresh data service proxy and makes one remote request on it.
        IDataServices dataService = DataService;
        if (dataService == null)
            return managedInterface;

        if (typeof(T) == typeof(IServerProperties))
            managedInterface = (T)(object)dataService.GetProperties();
        else if (typeof(T) == typeof(IMessageLog))
            managedInterface = (T)(object)dataService.GetMessageLog();
        else if (typeof(T) == typeof(IBtPrintJob))
            managedInterface = (T)(object)dataService.GetBtPrintJob();

        return managedInterface;
    }

    #region IDisposable Members

    protected virtual void Dispose(bool disposing)
    {
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion
}
