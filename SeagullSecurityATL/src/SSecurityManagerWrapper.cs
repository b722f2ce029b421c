/*
 * Exposes one shared SecurityManager through static methods for encryption keys, label format
 * encryption, login override, permission checks, parent window, interactive session and
 * impersonation. Every method creates the manager on first use with InteractiveSession set to
 * true, so whichever method is called first sets that default. All later calls reuse the same
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Seagull.Security;

/// <summary>
/// Helper wrapper class for using Security Manager object
/// </summary>
internal class SSecurityManagerWrapper : System.IDisposable
{
    /// <summary>
    /// Shared by all callers in the process; it stays null until the first call of any method below
    /// and is never cleared afterwards.
    /// </summary>
    private static SecurityManager m_manager = null;

    public static EncryptionKey EncryptionKey()
    {
        if (m_manager == null)
        {
            m_manager = new SecurityManager();
            // Set right after construction so any query made before SetInteractiveSession sees an
            // interactive session.
            m_manager.InteractiveSession = true;
        }

        return m_manager == null ? null : m_manager.ActiveFormatEncryptionKey;
    }

    public static bool EncryptLabelFormats()
    {
        if (m_manager == null)
        {
            m_manager = new SecurityManager();
            m_manager.InteractiveSession = true;
        }

        return m_manager == null ? false : m_manager.EncryptLabelFormats;
    }

    public static bool AllowLoginOverride()
    {
        if (m_manager == null)
        {
            m_manager = new SecurityManager();
            m_manager.InteractiveSession = true;
        }

        return m_manager == null ? false : m_manager.AllowLoginOverride;
    }

    public static ReadOnlyCollection<EncryptionKey> FormatEncryptionKeys()
    {
        if (m_manager == null)
        {
            m_manager = new SecurityManager();
            m_manager.InteractiveSession = true;
        }

        return m_manager == null ? null : m_manager.FormatEncryptionKeys;
    }

    /// <summary>
    /// Asks the shared manager about one permission; any exception it throws reaches the caller,
    /// since nothing here catches.
    /// </summary>
    public static bool HasPermission(SecurityPermission permission)
    {
        if (m_manager == null)
        {
            m_manager = new SecurityManager();
            m_manager.InteractiveSession = true;
        }

        return m_manager == null ? false : m_manager.HasPermission(permission);
    }

    /// <summary>
    /// Returns whatever sequence the manager gives for the requested permissions.
    /// </summary>
    public static IEnumerable<SecurityPermission> HasPermissions(IEnumerable<SecurityPermission> permissions)
    {
        if (m_manager == null)
        {
            m_manager = new SecurityManager();
            m_manager.InteractiveSession = true;
        }

        return m_manager == null ? null : m_manager.HasPermissions(permissions);
    }

    public static void SetParentWindow(IntPtr parentWindow)
    {
        if (m_manager == null)
        {
            m_manager = new SecurityManager();
            m_manager.InteractiveSession = true;
        }

        if (m_manager != null)
            m_manager.ParentWindow = parentWindow;
    }

    /// <summary>
    /// On a first call the manager is created with true and then set to bSet, so the end value is
    /// always bSet.
    /// </summary>
    public static void SetInteractiveSession(bool bSet)
    {
        if (m_manager == null)
        {
            m_manager = new SecurityManager();
            m_manager.InteractiveSession = true;
        }

        if (m_manager != null)
            m_manager.InteractiveSession = bSet;
    }

    /// <summary>
    /// Passed straight to the shared manager, so it acts on the same instance that answers the
    /// permission queries.
    /// </summary>
    public static void AllowImpersonation()
    {
        if (m_manager == null)
        {
            m_manager = new SecurityManager();
            m_manager.InteractiveSession = true;
        }

        if (m_manager != null)
            m_manager.AllowImpersonation();
    }

    /// <summary>
    /// Acts on the same shared manager as AllowImpersonation.
    /// </summary>
    public static void Revert()
    {
        if (m_manager == null)
        {
            m_manager = new SecurityManager();
            m_manager.InteractiveSession = true;
        }

        if (m_manager != null)
            m_manager.Revert();
    }

    /// <summary>
    /// Uses the same lazy creation as each public method and returns the shared instance.
    /// </summary>
    private static SecurityManager GetManager()
    {
        if (m_manager == null)
        {
            m_manager = new SecurityManager();
            m_manager.InteractiveSession = true;
        }

        return m_manager;
    }

    #region IDisposable Members

    /// <summary>
    /// Holds no resources, so disposing an instance leaves the static manager and its settings in
    /// place.
    /// </summary>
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
