namespace Seagull.Security
{
    /// <summary>
    /// The applications whose actions access control governs. The value is the application's ID
    /// in the settings document and the high part of each of its SecurityPermission values.
    /// </summary>
    public enum SecurityApplication
    {
        ActivationWizard,
        BarTender,
        Commander,
        HistoryExplorer,
        LicenseServer,
        PrinterMaestro,
        ReprintConsole,
        SystemDatabaseSetup
    }
}
