using System;
using System.Runtime.InteropServices;

using Seagull.BtSystem;

/// <summary>
/// Helper wrapper class for using message log, status log, audit log, debug log data services
/// </summary>
internal class SMsgDataServices : System.IDisposable
{
    /// <summary>
    /// Log XML message in the Message log
    /// </summary>
    /// <param name="xml">XML message for message log</param>
    /// <returns>true if log is successful</returns>
    public static unsafe bool LogMessageXml(char* xml)
    {
        // xml must point at a null-terminated UTF-16 string. A null pointer yields a null string,
        // which is passed on.
        return LogMessageXml(Marshal.PtrToStringUni(new IntPtr(xml)));
    }

    /// <summary>
    /// Log XML message in the Message log
    /// </summary>
    /// <param name="xml">XML message for message log</param>
    /// <returns>true if log is successful</returns>
    public static bool LogMessageXml(string xml)
    {
        // Every failure, including an unreachable service, returns false rather than throwing.
        try
        {
            IMessageLog messageLog = SDSInterfaceHelper.MessageLog;
            if (messageLog != null)
                messageLog.LogMessageXml(xml, null);
            else
                return false;
        }
        catch (System.Exception)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Log Label Image
    /// </summary>
    /// <param name="printJobGuid">Print job guid</param>
    /// <param name="image">Image content.</param>
    /// <param name="imageFormatType">Extension of Image to get format type.</param>
    /// <param name="pageNumber">Page number of current label.</param>
    /// <param name="labelNumber">Label number of current label.</param>
    public static void LogLabelImage(Guid printJobGuid, byte[] image, string imageFormatType, int pageNumber, int labelNumber)
    {
        // A failure to log the image is ignored, so printing is not interrupted by logging errors.
        try
        {
            IBtPrintJob btPrintJob = SDSInterfaceHelper.BtPrintJob;
            if (btPrintJob != null)
                btPrintJob.LogLabelImage(printJobGuid, image, imageFormatType, pageNumber, labelNumber, null);
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Determine the Message log, status log, audit log, debug log data services Use is enabled
    /// </summary>
    /// <returns>True if message log use is enabled</returns>
    public static bool IsEnabled()
    {
        // Availability is judged by the print-job interface alone. The message log may still fail
        // separately.
        try
        {
            if (SDSInterfaceHelper.BtPrintJob != null)
                return true;
        }
        catch (System.Exception)
        {
        }

        return false;
    }

    /// <summary>
    /// Get Server Properties
    /// </summary>
    /// <returns>XmlDataService object</returns>
    public static XmlDataService GetServerProperties()
    {
        // This method has no catch, so exceptions from GetServiceProperties or Deserialize reach
        // the caller. Only an unreachable service returns null.
        IServerProperties serverProperties = SDSInterfaceHelper.ServerProperties;

        return serverProperties == null ? null : XmlDataService.Deserialize(serverProperties.GetServiceProperties(false, 0, null));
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
