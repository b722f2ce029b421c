using System;
using System.Collections;
using System.Security.Principal;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Tcp;

using Seagull.BtSystem;

/// <summary>
/// Register channel
/// </summary>
internal class SDSChannelRegistrar : System.IDisposable
{
    // SDS channels
    private static IChannel m_ipcChannel = null;
    /// <summary>
    /// Unregistered on dispose together with the IPC channel. It is only released when it is set.
    /// </summary>
    private static TcpChannel m_tcpChannel = null;

    // Settings
    private static Settings m_settings = new Settings(); 

    /// <summary>
    /// Static constructor
    /// </summary>
    static SDSChannelRegistrar()
    {
        // Runs once per application domain, on first use of this class. A failure here is
        // swallowed, so later remote calls simply fail.
        RegisterChannel();
    }

    /// <summary>
    /// Create and register channel
    /// </summary>
    /// <returns>True if register is successful</returns>
    private static bool RegisterChannel()
    {
        IDictionary props = null;
        try
        {
            // Only a client channel is needed to reach the data service.
            m_ipcChannel = new IpcChannel();
            if (m_ipcChannel != null)
            {
                props = new Hashtable();
                props["name"] = "ipc";
                // Secure mode with Impersonation lets the service act with this caller's identity.
                props["secure"] = true;
                // The timeout comes from Settings, so it can be tuned without code changes.
                props["connectionTimeout"] = m_settings.IpcChannelConnectionTimeout;
                props["tokenImpersonationLevel"] = TokenImpersonationLevel.Impersonation;

                // Registering a second channel named "ipc" in the same domain throws. The catch
                // turns that into a false return. The registered channel is kept for UnregisterChannel.
                ChannelServices.RegisterChannel(m_ipcChannel = new IpcClientChannel(props, null), false);
                return true;
            }
        }
        catch (System.Exception)
        {
            // ignore
        }

        return false;
    }

    /// <summary>
    /// Unregister channel
    /// </summary>
    /// <returns>True if unregister is successful</returns>
    private static bool UnregisterChannel()
    {
        // Any failure while unregistering returns false and leaves the remaining fields unchanged.
        try
        {
            if (m_ipcChannel != null)
            {
                ChannelServices.UnregisterChannel(m_ipcChannel);
                m_ipcChannel = null;
            }

            if (m_tcpChannel != null)
            {
                ChannelServices.UnregisterChannel(m_tcpChannel);
                m_tcpChannel = null;
            }

            return true;
        }
        catch (System.Exception)
        {
            // ignore
        }

        return false;
    }

    #region IDisposable Members

    /// <summary>
    /// Channels are static, so disposing any instance unregisters them for the whole domain.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
            UnregisterChannel();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion
}
