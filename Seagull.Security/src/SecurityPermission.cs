namespace Seagull.Security
{
    /// <summary>
    /// An action of one application. The value is (application &lt;&lt; 8) | bit index, so
    /// SecurityManager.GetSecurityApplication and GetPermissionBit compute both from it.
    /// </summary>
    public enum SecurityPermission
    {
        ActivationWizard_Run = (SecurityApplication.ActivationWizard << 8) | 0,
        ActivationWizard_Administer = (SecurityApplication.ActivationWizard << 8) | 1,

        BarTender_Run = (SecurityApplication.BarTender << 8) | 0,
        BarTender_Administer = (SecurityApplication.BarTender << 8) | 1,
        BarTender_ModifyDatabaseSetup = (SecurityApplication.BarTender << 8) | 2,
        BarTender_ModifyLabelDesign = (SecurityApplication.BarTender << 8) | 3,
        BarTender_ModifyPageSetup = (SecurityApplication.BarTender << 8) | 4,
        BarTender_ModifyPrintDialogOptions = (SecurityApplication.BarTender << 8) | 5,
        BarTender_Print = (SecurityApplication.BarTender << 8) | 6,
        BarTender_RunXMLScript = (SecurityApplication.BarTender << 8) | 7,
        BarTender_SaveFormat = (SecurityApplication.BarTender << 8) | 8,
        BarTender_SetLabelFormatPasswords = (SecurityApplication.BarTender << 8) | 9,

        Commander_Run = (SecurityApplication.Commander << 8) | 0,
        Commander_Administer = (SecurityApplication.Commander << 8) | 1,

        HistoryExplorer_Run = (SecurityApplication.HistoryExplorer << 8) | 0,
        HistoryExplorer_Administer = (SecurityApplication.HistoryExplorer << 8) | 1,
        HistoryExplorer_Reprint = (SecurityApplication.HistoryExplorer << 8) | 2,

        LicenseServer_Run = (SecurityApplication.LicenseServer << 8) | 0,
        LicenseServer_Administer = (SecurityApplication.LicenseServer << 8) | 1,

        PrinterMaestro_Run = (SecurityApplication.PrinterMaestro << 8) | 0,
        PrinterMaestro_Administer = (SecurityApplication.PrinterMaestro << 8) | 1,
        PrinterMaestro_ModifyInventoryItems = (SecurityApplication.PrinterMaestro << 8) | 2,
        PrinterMaestro_ModifyItemUsageinPrinter = (SecurityApplication.PrinterMaestro << 8) | 3,
        PrinterMaestro_ModifyStoreRoomStockLevels = (SecurityApplication.PrinterMaestro << 8) | 4,
        PrinterMaestro_Reprint = (SecurityApplication.PrinterMaestro << 8) | 5,

        ReprintConsole_Run = (SecurityApplication.ReprintConsole << 8) | 0,
        ReprintConsole_Administer = (SecurityApplication.ReprintConsole << 8) | 1,
        ReprintConsole_Reprint = (SecurityApplication.ReprintConsole << 8) | 2,

        SystemDatabaseSetup_Run = (SecurityApplication.SystemDatabaseSetup << 8) | 0,
        SystemDatabaseSetup_Administer = (SecurityApplication.SystemDatabaseSetup << 8) | 1
    }
}
