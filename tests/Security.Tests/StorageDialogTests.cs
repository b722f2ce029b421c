using System;
using System.IO;
using System.Windows.Forms;
using Seagull.Security;
using Xunit;

namespace Security.Tests
{
    public class StorageDialogTests
    {
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "security-tests");

        public StorageDialogTests()
        {
            Settings.Reset();
            Directory.CreateDirectory(Folder);
        }

        private static ModifyStorageSecurityForm Open(SecurityXmlDoc doc, string sharedFile)
        {
            ModifyStorageSecurityForm form = new ModifyStorageSecurityForm(false, Seagull.Security.BtEdition.NoneOrUnknown);
            form.DataIn(null, doc);
            Ui.Show(form);
            Ui.Get<CheckBox>(form, "checkBoxEnableSecurity").Checked = true;
            Ui.Get<RadioButton>(form, "radioButtonSharedFile").Checked = true;
            Ui.Get<TextBox>(form, "textBoxSharedFileName").Text = sharedFile;
            return form;
        }

        [Fact]
        public void AccessControlIsTurnedOnWithANewSharedFile()
        {
            string shared = Path.Combine(Folder, "new-" + Guid.NewGuid() + ".xml");
            SecurityXmlDoc doc = new SecurityXmlDoc();
            ModifyStorageSecurityForm form = Open(doc, shared);

            Func<string> message = Ui.Answer(DialogResult.OK);
            Ui.Click(form, "buttonOK");

            Assert.Contains(shared, message());
            Assert.True(File.Exists(shared));
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.True(form.XmlDoc.Security.SecurityEnabled);
            Assert.Equal("File", form.XmlDoc.SecurityStorage.Method);
            Assert.Equal(shared, form.XmlDoc.SecurityStorage.FileName);
        }

        [Fact]
        public void ASharedFileWithSettingsIsLoadedAfterTheQuestion()
        {
            string shared = Path.Combine(Folder, "held-" + Guid.NewGuid() + ".xml");
            File.WriteAllText(shared, Settings.Enabled(Settings.Entry("Shared", SecurityAccountType.Group, "S-1-5-32-999")).ToString());
            ModifyStorageSecurityForm form = Open(new SecurityXmlDoc(), shared);
            Ui.Get<RadioButton>(form, "errorHandlingUseCacheRadioButton").Checked = true;

            Func<string> question = Ui.Answer(DialogResult.Yes);
            Ui.Click(form, "buttonOK");

            Assert.NotNull(question());
            Assert.Equal("Shared", Assert.Single(form.XmlDoc.UserRights.Keys));
            Assert.Equal("Use_Cache", form.XmlDoc.SecurityStorage.ErrorHandling);
            Assert.Equal(shared, form.XmlDoc.SecurityStorage.FileName);
        }

        [Fact]
        public void RelativeLocalAndBrokenFilesAreRefused()
        {
            ModifyStorageSecurityForm form = Open(new SecurityXmlDoc(), "relative.xml");
            Func<string> message = Ui.Answer(DialogResult.OK);
            Ui.Click(form, "buttonOK");
            Assert.StartsWith("Invalid shared file name format.", message());

            Ui.Get<TextBox>(form, "textBoxSharedFileName").Text = StorageManager.LocalFile;
            message = Ui.Answer(DialogResult.OK);
            Ui.Click(form, "buttonOK");
            Assert.Equal(Seagull.Security.Properties.Resources.SharedFileLoadFailed, message());

            string broken = Path.Combine(Folder, "broken.xml");
            File.WriteAllText(broken, "<Other/>");
            Ui.Get<TextBox>(form, "textBoxSharedFileName").Text = broken;
            message = Ui.Answer(DialogResult.OK);
            Ui.Click(form, "buttonOK");
            Assert.Equal(Seagull.Security.Properties.Resources.SharedFileLoadFailed, message());

            Assert.Equal(DialogResult.None, form.DialogResult);
            Assert.Equal("Local", form.XmlDoc.SecurityStorage.Method);
        }

        [Fact]
        public void HelpOpensTheTopicPage()
        {
            string log = Path.Combine(Folder, "viewer.log");
            string viewer = Path.Combine(Folder, "viewer.sh");
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" > '" + log + "'\n");
            File.Delete(log);
            System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);

            Ui.Click(Ui.Show(new ModifyStorageSecurityForm(false, Seagull.Security.BtEdition.NoneOrUnknown)), "buttonHelp");

            for (int i = 0; i < 50 && !File.Exists(log); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            string page = File.ReadAllText(log).Trim();
            Assert.EndsWith("ModifyStorageSecurityForm.html", page);
            Assert.Contains("storage", File.ReadAllText(page).ToLower());
        }
    }
}
