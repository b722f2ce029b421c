using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using Seagull.Security;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Starts the stand-in system service on a port of its own, with an empty store.
    /// </summary>
    public sealed class ServiceFixture : IDisposable
    {
        public readonly string Store = Path.Combine(Path.GetTempPath(), "security-tests-store-" + Process.GetCurrentProcess().Id);
        public readonly string Port = "security-tests-" + Process.GetCurrentProcess().Id;
        private readonly Process _service;

        public ServiceFixture()
        {
            Environment.SetEnvironmentVariable("BTSYSTEM_IPC_PORT", Port);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BtSystemService.exe");
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + Store + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            _service = Process.Start(start);
            _service.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            _service.Kill();
            _service.WaitForExit();
            Directory.Delete(Store, true);
        }
    }

    public class ServiceTests : IClassFixture<ServiceFixture>
    {
        private readonly ServiceFixture _service;

        public ServiceTests(ServiceFixture service)
        {
            _service = service;
            Environment.SetEnvironmentVariable("BTSYSTEM_IPC_PORT", service.Port);
        }

        [Fact]
        public void MessagesAndLabelImagesAreLoggedToTheService()
        {
            Guid job = Guid.NewGuid();

            Assert.True(SMsgDataServices.LogMessageXml("<Message Id=\"7\">Printed</Message>"));
            SMsgDataServices.LogLabelImage(job, new byte[] { 1, 2, 3 }, ".png", 2, 3);

            Assert.Contains("<Message Id=\"7\">Printed</Message>", File.ReadAllText(Path.Combine(_service.Store, "messages.log")));
            string image = Assert.Single(Directory.GetFiles(Path.Combine(_service.Store, "Images"), job + "*"));
            Assert.EndsWith("_p2_l3.png", image);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(image));
            Assert.True(SMsgDataServices.IsEnabled());
            Assert.Contains("Messages=1", SMsgDataServices.GetServerProperties().ToString());
            Assert.True(SDbUpgradeAdvisor.IsEnabled());
            Assert.False(SDbUpgradeAdvisor.IsUpgradeRequired());
        }

        [Fact]
        public void DisposingTheRegistrarReleasesTheChannelItRegistered()
        {
            Assert.True(SMsgDataServices.IsEnabled());

            new SDSChannelRegistrar().Dispose();

            Assert.Null(ChannelServices.GetChannel("ipc"));
            ChannelServices.RegisterChannel(new IpcClientChannel(), false);
            Assert.True(SMsgDataServices.IsEnabled());
        }

        [Fact]
        public void WithoutTheServiceTheAnswersAreFalseOrNull()
        {
            Environment.SetEnvironmentVariable("BTSYSTEM_IPC_PORT", "security-tests-nobody");

            Assert.False(SMsgDataServices.LogMessageXml("<Message/>"));
            SMsgDataServices.LogLabelImage(Guid.NewGuid(), new byte[1], "png", 1, 1);
            Assert.False(SMsgDataServices.IsEnabled());
            Assert.Null(SMsgDataServices.GetServerProperties());
            Assert.False(SDbUpgradeAdvisor.IsEnabled());
            Assert.False(SDbUpgradeAdvisor.IsUpgradeRequired());
        }

        [Fact]
        public void DatabaseStorageKeepsTheSettingsInTheService()
        {
            Settings.Reset();
            SecurityXmlDoc doc = Settings.Enabled(Settings.Entry("Database", SecurityAccountType.Group, "S-1-5-32-999"));
            doc.EncryptionKeys.Keys.Add(new EncryptionKey("secret", "local key"));
            ModifyStorageSecurityForm form = new ModifyStorageSecurityForm(false, Seagull.Security.BtEdition.EnterprisePrintServer);
            form.DataIn(null, doc);
            Ui.Show(form);
            string error = null;
            Assert.False(SystemDatabase.CanConnect(ref error));

            Ui.Get<System.Windows.Forms.RadioButton>(form, "radioButtonSystemDatabase").Checked = true;
            Ui.Click(form, "buttonDatabaseSetup");
            Func<string> message = Ui.Answer(System.Windows.Forms.DialogResult.OK);
            Ui.Click(form, "buttonOK");

            Assert.Equal(SeagullMessage.GetDescription(SeagullMessage.MsgNum.MSG1009), message());
            Assert.Equal("Database", form.XmlDoc.SecurityStorage.Method);
            StorageManager.Save(form.XmlDoc);
            Assert.True(SystemDatabase.HasSettings);

            SecurityXmlDoc read = StorageManager.GetSecurityXmlDocument();

            Assert.Equal("Database", Assert.Single(read.UserRights.Keys));
            Assert.Equal("local key", Assert.Single(read.EncryptionKeys.Keys).Comments);
            Assert.Empty(SystemDatabase.GetSecurityXmlDocument(ref error).EncryptionKeys.Keys);
        }
    }
}
