using System;

using Seagull.BtSystem;

/// <summary>
/// Database upgrade advisor
/// </summary>
internal class SDbUpgradeAdvisor : System.IDisposable
{
    /// <summary>
    /// Determine the database upgrade advisor is enabled
    /// </summary>
    /// <returns>True if database upgrade advisor is enabled</returns>
    public static bool IsEnabled()
    {
        // The call to the properties interface is what reaches the service, so a null result or an
        // exception both count as disabled.
        try
        {
            if (SDSInterfaceHelper.ServerProperties != null)
                return true;
        }
        catch (System.Exception)
        {
        }

        return false;
    }

    /// <summary>
    /// Determine the database upgrade is required or not
    /// </summary>
    /// <returns>True if database upgrade is required</returns>
    public static bool IsUpgradeRequired()
    {
        try
        {
            IServerProperties serverProperties = SDSInterfaceHelper.ServerProperties;
            // A null argument is passed through to the service unchanged. Any failure reports that
            // no upgrade is required.
            return serverProperties == null ? false : serverProperties.IsDbUpgradeRequired(null);
        }
        catch (System.Exception)
        {
        }

        return false;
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
