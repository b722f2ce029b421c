using Seagull.Security;
using Xunit;

namespace Security.Tests
{
    public class ReportControlTests
    {
        private const int Allow = PermissonReportControl.ColumnIndex.AllowCheckbox;
        private const int Deny = PermissonReportControl.ColumnIndex.DenyCheckbox;

        private static uint Bits(params SecurityPermission[] permissions)
        {
            uint bits = 0;
            foreach (SecurityPermission permission in permissions)
            {
                bits |= SecurityManager.GetPermissionBit(permission);
            }
            return bits;
        }

        [Fact]
        public void MasksSetIntoAColumnComeBackForTheirApplicationOnly()
        {
            UserRightsReportControl grid = new UserRightsReportControl();
            uint printAndSave = Bits(SecurityPermission.BarTender_Print, SecurityPermission.BarTender_SaveFormat);

            grid.SetPermissions(SecurityApplication.BarTender, printAndSave | 0x80000000, Deny);
            grid.SetPermissions(SecurityApplication.Commander, uint.MaxValue, Allow);

            Assert.Equal(printAndSave, grid.GetPermissions(SecurityApplication.BarTender, Deny));
            Assert.Equal(0u, grid.GetPermissions(SecurityApplication.BarTender, Allow));
            Assert.Equal(Bits(SecurityPermission.Commander_Run, SecurityPermission.Commander_Administer), grid.CommanderAllowRights);
            Assert.Equal(0u, new PermissonReportControl().GetPermissions(SecurityApplication.Commander, Allow));
        }

        [Fact]
        public void AllowingAnActionAllowsWhatItNeedsAndDenyingRunDeniesEverything()
        {
            uint allBarTender = Bits(SecurityPermission.BarTender_Print, SecurityPermission.BarTender_Run,
                SecurityPermission.BarTender_Administer, SecurityPermission.BarTender_ModifyDatabaseSetup,
                SecurityPermission.BarTender_ModifyLabelDesign, SecurityPermission.BarTender_ModifyPageSetup,
                SecurityPermission.BarTender_ModifyPrintDialogOptions, SecurityPermission.BarTender_RunXMLScript,
                SecurityPermission.BarTender_SaveFormat, SecurityPermission.BarTender_SetLabelFormatPasswords);
            UserRightsReportControl grid = new UserRightsReportControl();
            int changes = 0;
            grid.ItemChecked += delegate { changes++; };
            grid.BarTenderDenyRights = Bits(SecurityPermission.BarTender_Print);

            Ui.Check(grid, SecurityPermission.BarTender_Print, Allow);

            Assert.Equal(Bits(SecurityPermission.BarTender_Print, SecurityPermission.BarTender_Run), grid.BarTenderAllowRights);
            Assert.Equal(0u, grid.BarTenderDenyRights);
            Assert.Equal(1, changes);

            Ui.Check(grid, SecurityPermission.BarTender_Administer, Allow);
            Assert.Equal(allBarTender, grid.BarTenderAllowRights);

            Ui.Check(grid, SecurityPermission.BarTender_Run, Deny);

            Assert.Equal(0u, grid.BarTenderAllowRights);
            Assert.Equal(allBarTender, grid.BarTenderDenyRights);
            Assert.Equal(0u, grid.CommanderDenyRights);
        }

        [Fact]
        public void ClearingAllowOnAChainClearsWhatDependsOnIt()
        {
            UserRightsReportControl grid = new UserRightsReportControl();
            grid.HistoryExplorerAllowRights = Bits(SecurityPermission.HistoryExplorer_Run,
                SecurityPermission.HistoryExplorer_Reprint, SecurityPermission.HistoryExplorer_Administer);

            Ui.Check(grid, SecurityPermission.HistoryExplorer_Reprint, Allow);

            Assert.Equal(Bits(SecurityPermission.HistoryExplorer_Run), grid.HistoryExplorerAllowRights);
        }
    }
}
