using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using Seagull.Security;
using Xunit;

namespace Security.Tests
{
    public class SecurityManagerTests
    {
        private static readonly uint Print = SecurityManager.GetPermissionBit(SecurityPermission.BarTender_Print);
        private static readonly string CurrentUser = WindowsIdentity.GetCurrent().Name;

        public SecurityManagerTests()
        {
            Settings.Reset();
        }

        private static SecurityManager Store(SecurityXmlDoc doc)
        {
            StorageManager.Save(doc);
            return new SecurityManager();
        }

        private static UserRightElement Everyone(uint allow)
        {
            UserRightElement everyone = Settings.Entry("Everyone", SecurityAccountType.Group, "S-1-1-0");
            everyone.Application[SecurityApplication.BarTender].Allow = allow;
            return everyone;
        }

        [Fact]
        public void PermissionValueCarriesApplicationAndBit()
        {
            Assert.Equal(SecurityApplication.PrinterMaestro,
                SecurityManager.GetSecurityApplication(SecurityPermission.PrinterMaestro_Reprint));
            Assert.NotEqual(SecurityManager.GetPermissionBit(SecurityPermission.BarTender_Run), Print);
        }

        [Fact]
        public void DisabledSecurityAllowsEverything()
        {
            SecurityXmlDoc doc = Settings.Enabled(Everyone(0));
            doc.UserRights["Everyone"].Application[SecurityApplication.BarTender].Deny = uint.MaxValue;
            doc.Security.SecurityEnabled = false;

            Assert.True(Store(doc).HasPermission(SecurityPermission.BarTender_Print));
        }

        [Fact]
        public void EveryoneEntryAllowsItsBitsOnly()
        {
            SecurityManager manager = Store(Settings.Enabled(Everyone(Print)));

            Assert.True(manager.HasPermission(SecurityPermission.BarTender_Print));
            Assert.False(manager.HasPermission(SecurityPermission.BarTender_SaveFormat));
            Assert.False(manager.HasPermission(SecurityPermission.Commander_Run));
        }

        [Fact]
        public void DenyOfTheUsersEntryWins()
        {
            SecurityXmlDoc doc = Settings.Enabled(Everyone(Print));
            UserRightElement user = Settings.Entry(CurrentUser, SecurityAccountType.User, "S-1-5-21-1");
            user.Application[SecurityApplication.BarTender].Deny = Print;
            doc.UserRights.Add(user.Name, user);

            Assert.False(Store(doc).HasPermission(SecurityPermission.BarTender_Print));
        }

        [Fact]
        public void EntriesOfOtherAccountsDoNotApply()
        {
            UserRightElement other = Settings.Entry("someone-else", SecurityAccountType.User, "S-1-5-21-2");
            other.Application[SecurityApplication.BarTender].Allow = Print;
            UserRightElement group = Settings.Entry("no-such-group", SecurityAccountType.Group, "S-1-5-21-3");
            group.Application[SecurityApplication.BarTender].Allow = Print;
            SecurityXmlDoc doc = Settings.Enabled(other);
            doc.UserRights.Add(group.Name, group);

            Assert.False(Store(doc).HasPermission(SecurityPermission.BarTender_Print));
        }

        [Fact]
        public void GroupEntryAppliesToItsMembers()
        {
            // The current user is a member of its own primary group (root under Mono here).
            string groupName = CurrentUser.Contains("\\") ? "BUILTIN\\Users" : CurrentUser;
            UserRightElement group = Settings.Entry(groupName, SecurityAccountType.Group, "S-1-5-32-545");
            group.Application[SecurityApplication.BarTender].Allow = Print;

            Assert.True(Store(Settings.Enabled(group)).HasPermission(SecurityPermission.BarTender_Print));
        }

        [Fact]
        public void HasPermissionsGivesTheAllowedSubset()
        {
            SecurityManager manager = Store(Settings.Enabled(Everyone(Print)));

            SecurityPermission[] allowed = manager.HasPermissions(new[] {
                SecurityPermission.BarTender_SaveFormat, SecurityPermission.BarTender_Print }).ToArray();

            Assert.Equal(new[] { SecurityPermission.BarTender_Print }, allowed);
        }

        [Fact]
        public void SettingsAreReloadedWhenTheFileChanges()
        {
            SecurityManager manager = Store(Settings.Enabled(Everyone(0)));
            Assert.False(manager.HasPermission(SecurityPermission.BarTender_Print));

            SecurityXmlDoc doc = Settings.Enabled(Everyone(Print));
            doc.SecurityOptions.AllowLoginOverride = true;
            doc.EncryptionKeys.Keys.Add(new EncryptionKey("secret", "label key"));
            StorageManager.Save(doc);
            File.SetLastWriteTime(StorageManager.LocalFile, DateTime.Now.AddMinutes(1));

            Assert.True(manager.HasPermission(SecurityPermission.BarTender_Print));
            Assert.True(manager.AllowLoginOverride);
            Assert.Equal("label key", Assert.Single(manager.FormatEncryptionKeys).Comments);
        }
    }
}
