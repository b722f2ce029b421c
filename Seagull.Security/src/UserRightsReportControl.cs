namespace Seagull.Security
{
    /// <summary>
    /// The user-rights grid: each property is the Allow or Deny column of one application as a
    /// bit mask. The rows are loaded on construction.
    /// </summary>
    internal class UserRightsReportControl : PermissonReportControl
    {
        private const int Allow = ColumnIndex.AllowCheckbox;
        private const int Deny = ColumnIndex.DenyCheckbox;

        public UserRightsReportControl()
        {
            InitializeReport();
        }

        #region Public properties

        public uint ActivationWizardAllowRights
        {
            get { return GetPermissions(SecurityApplication.ActivationWizard, Allow); }
            set { SetPermissions(SecurityApplication.ActivationWizard, value, Allow); }
        }

        public uint ActivationWizardDenyRights
        {
            get { return GetPermissions(SecurityApplication.ActivationWizard, Deny); }
            set { SetPermissions(SecurityApplication.ActivationWizard, value, Deny); }
        }

        public uint BarTenderAllowRights
        {
            get { return GetPermissions(SecurityApplication.BarTender, Allow); }
            set { SetPermissions(SecurityApplication.BarTender, value, Allow); }
        }

        public uint BarTenderDenyRights
        {
            get { return GetPermissions(SecurityApplication.BarTender, Deny); }
            set { SetPermissions(SecurityApplication.BarTender, value, Deny); }
        }

        public uint CommanderAllowRights
        {
            get { return GetPermissions(SecurityApplication.Commander, Allow); }
            set { SetPermissions(SecurityApplication.Commander, value, Allow); }
        }

        public uint CommanderDenyRights
        {
            get { return GetPermissions(SecurityApplication.Commander, Deny); }
            set { SetPermissions(SecurityApplication.Commander, value, Deny); }
        }

        public uint HistoryExplorerAllowRights
        {
            get { return GetPermissions(SecurityApplication.HistoryExplorer, Allow); }
            set { SetPermissions(SecurityApplication.HistoryExplorer, value, Allow); }
        }

        public uint HistoryExplorerDenyRights
        {
            get { return GetPermissions(SecurityApplication.HistoryExplorer, Deny); }
            set { SetPermissions(SecurityApplication.HistoryExplorer, value, Deny); }
        }

        public uint LicenseAllowRights
        {
            get { return GetPermissions(SecurityApplication.LicenseServer, Allow); }
            set { SetPermissions(SecurityApplication.LicenseServer, value, Allow); }
        }

        public uint LicenseDenyRights
        {
            get { return GetPermissions(SecurityApplication.LicenseServer, Deny); }
            set { SetPermissions(SecurityApplication.LicenseServer, value, Deny); }
        }

        public uint PrinterMaestroAllowRights
        {
            get { return GetPermissions(SecurityApplication.PrinterMaestro, Allow); }
            set { SetPermissions(SecurityApplication.PrinterMaestro, value, Allow); }
        }

        public uint PrinterMaestroDenyRights
        {
            get { return GetPermissions(SecurityApplication.PrinterMaestro, Deny); }
            set { SetPermissions(SecurityApplication.PrinterMaestro, value, Deny); }
        }

        public uint ReprintConsoleAllowRights
        {
            get { return GetPermissions(SecurityApplication.ReprintConsole, Allow); }
            set { SetPermissions(SecurityApplication.ReprintConsole, value, Allow); }
        }

        public uint ReprintConsoleDenyRights
        {
            get { return GetPermissions(SecurityApplication.ReprintConsole, Deny); }
            set { SetPermissions(SecurityApplication.ReprintConsole, value, Deny); }
        }

        public uint SystemDbSetupAllowRights
        {
            get { return GetPermissions(SecurityApplication.SystemDatabaseSetup, Allow); }
            set { SetPermissions(SecurityApplication.SystemDatabaseSetup, value, Allow); }
        }

        public uint SystemDbSetupDenyRights
        {
            get { return GetPermissions(SecurityApplication.SystemDatabaseSetup, Deny); }
            set { SetPermissions(SecurityApplication.SystemDatabaseSetup, value, Deny); }
        }

        #endregion
    }
}
