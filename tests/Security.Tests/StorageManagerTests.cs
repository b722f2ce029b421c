using System;
using System.IO;
using Seagull.Security;
using Xunit;

namespace Security.Tests
{
    public class StorageManagerTests
    {
        private static readonly string SharedFile = Path.Combine(Path.GetTempPath(), "security-tests", "Shared.xml");

        public StorageManagerTests()
        {
            Settings.Reset();
            Directory.CreateDirectory(Path.GetDirectoryName(SharedFile));
            File.Delete(SharedFile);
        }

        [Fact]
        public void DocumentReadBackEqualsTheOneWritten()
        {
            SecurityXmlDoc doc = Settings.Enabled(Settings.Entry("Users", SecurityAccountType.Group, "S-1-5-32-545"));
            doc.UserRights["Users"].Domain = "BUILTIN";
            doc.UserRights["Users"].Application[SecurityApplication.BarTender].Deny = 0x14;
            doc.SecurityStorage.Method = "File";
            doc.SecurityStorage.FileName = SharedFile;
            doc.SecurityStorage.ErrorHandling = "Use_Cache";
            doc.SecurityOptions.AllowLoginOverride = true;
            doc.DigitalSignatures[SecurityApplication.Commander].Actions = 3;
            doc.Logging[SecurityApplication.ReprintConsole].Actions = 4;
            doc.EncryptionKeys.EncryptLabelFormats = true;
            doc.EncryptionKeys.Keys.Add(new EncryptionKey("first", "one"));
            doc.EncryptionKeys.Keys.Add(new EncryptionKey("second", "two"));
            doc.EncryptionKeys.ActiveKey = doc.EncryptionKeys.Keys[1];

            SecurityXmlDoc read = new SecurityXmlDoc();
            Assert.True(read.Load(doc.ToString()));

            Assert.Equal(doc.ToString(), read.ToString());
            Assert.Equal("two", read.EncryptionKeys.ActiveKey.Comments);
            Assert.Equal(SecurityAccountType.Group, read.UserRights["Users"].AccountType);
        }

        [Fact]
        public void LoadAcceptsOnlyASettingsDocument()
        {
            Assert.False(new SecurityXmlDoc().Load("<Settings Enabled=\"True\" Version=\"9.1\"/>"));
            Assert.True(new SecurityXmlDoc().Load(Seagull.Security.Properties.Resources.DefaultSecuritySettings));
        }

        [Fact]
        public void SaveThenGetGivesTheLocalSettings()
        {
            SecurityXmlDoc doc = Settings.Enabled(Settings.Entry("Operators", SecurityAccountType.Group, "S-1-5-32-999"));
            doc.EncryptionKeys.Keys.Add(new EncryptionKey("secret", "local key"));

            StorageManager.Save(doc);

            Assert.Equal(doc.ToString(), StorageManager.GetSecurityXmlDocument().ToString());
        }

        [Fact]
        public void WithoutLocalFileTheDefaultsComeBackWithEveryone()
        {
            SecurityXmlDoc doc = StorageManager.GetSecurityXmlDocument();

            Assert.False(doc.Security.SecurityEnabled);
            Assert.Equal("Local", doc.SecurityStorage.Method);
            UserRightElement everyone = Assert.Single(doc.UserRights.Values);
            Assert.Equal("S-1-1-0", everyone.SID);
            uint barTender = everyone.Application[SecurityApplication.BarTender].Allow;
            Assert.NotEqual(0u, barTender & SecurityManager.GetPermissionBit(SecurityPermission.BarTender_Print));
            Assert.Equal(0u, barTender & SecurityManager.GetPermissionBit(SecurityPermission.BarTender_Administer));
            Assert.Equal(SecurityManager.GetPermissionBit(SecurityPermission.Commander_Run),
                everyone.Application[SecurityApplication.Commander].Allow);
        }

        [Fact]
        public void FileMethodReadsTheSharedFileWithTheLocalKeys()
        {
            File.WriteAllText(SharedFile, string.Empty);
            SecurityXmlDoc doc = Settings.Enabled(Settings.Entry("Shared", SecurityAccountType.Group, "S-1-5-32-999"));
            doc.SecurityStorage.Method = "File";
            doc.SecurityStorage.FileName = SharedFile;
            doc.EncryptionKeys.Keys.Add(new EncryptionKey("secret", "local key"));
            StorageManager.Save(doc);
            Assert.DoesNotContain("Encryption", File.ReadAllText(SharedFile));

            // The shared copy changes behind the local one.
            SecurityXmlDoc shared = new SecurityXmlDoc();
            shared.Load(File.ReadAllText(SharedFile));
            shared.UserRights.Clear();
            shared.UserRights.Add("Other", Settings.Entry("Other", SecurityAccountType.User, "S-1-5-21-1"));
            File.WriteAllText(SharedFile, shared.ToString());

            SecurityXmlDoc read = StorageManager.GetSecurityXmlDocument();

            Assert.Equal("Other", Assert.Single(read.UserRights.Keys));
            Assert.Equal("local key", Assert.Single(read.EncryptionKeys.Keys).Comments);
        }

        [Fact]
        public void UnreadableSharedFileFallsBackByErrorHandling()
        {
            SecurityXmlDoc doc = Settings.Enabled(Settings.Entry("Cached", SecurityAccountType.Group, "S-1-5-32-999"));
            doc.SecurityStorage.Method = "File";
            doc.SecurityStorage.FileName = SharedFile;
            doc.SecurityStorage.ErrorHandling = "Deny_All";
            Directory.CreateDirectory(Path.GetDirectoryName(StorageManager.LocalFile));
            File.WriteAllText(StorageManager.LocalFile, doc.ToString());

            // Missing shared file: one Everyone entry denying everything.
            UserRightElement denied = Assert.Single(StorageManager.GetSecurityXmlDocument().UserRights.Values);
            Assert.Equal("S-1-1-0", denied.SID);
            foreach (ApplicationRightElement rights in denied.Application.Values)
            {
                Assert.Equal(uint.MaxValue, rights.Deny);
            }

            // Broken shared file with Use_Cache: the local copy.
            File.WriteAllText(SharedFile, "not xml");
            doc.SecurityStorage.ErrorHandling = "Use_Cache";
            File.WriteAllText(StorageManager.LocalFile, doc.ToString());

            Assert.Equal("Cached", Assert.Single(StorageManager.GetSecurityXmlDocument().UserRights.Keys));
        }
    }
}
