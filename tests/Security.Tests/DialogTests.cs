using System;
using System.IO;
using System.Windows.Forms;
using Seagull.Security;
using Seagull.Security.Pages.DigitalSignatures;
using Xunit;

namespace Security.Tests
{
    public class DialogTests
    {
        private const int Allow = PermissonReportControl.ColumnIndex.AllowCheckbox;

        public DialogTests()
        {
            Settings.Reset();
        }

        [Fact]
        public void MessagesAreLookedUpAndFormatted()
        {
            Assert.Equal("Save failed := 'disk full'", SeagullMessage.GetDescription(SeagullMessage.MsgNum.MSG1004, "disk full"));
            Assert.Null(SeagullMessage.GetDescription((SeagullMessage.MsgNum)999));
            Assert.Null(SeagullMessage.GetDescription(SeagullMessage.MsgNum.MSG1004));

            Func<string> text = Ui.Answer(DialogResult.No);
            Assert.Equal(DialogResult.No, SeagullMessage.Show(SeagullMessage.MsgNum.MSG1011));
            Assert.StartsWith("System database access control settings not found.", text());
        }

        [Fact]
        public void BuiltInAccountsAreFoundByTheStartOfTheirName()
        {
            UserAccount everyone = Assert.Single(BuiltInAccountManager.Find("every"));
            Assert.Equal("S-1-1-0", everyone.SID);
            Assert.Equal(SecurityAccountType.Group, everyone.AccountType);
            Assert.Contains(LocalAccountManager.Find(null), account => account.SID == "S-1-5-32-544");
        }

        [Fact]
        public void AnAddedGroupGetsItsDefaultRightsAndOkSavesWhatTheRunTimeCheckReads()
        {
            SecurityXmlDoc doc = Settings.Enabled(Settings.Entry("Everyone", SecurityAccountType.Group, "S-1-1-0"));
            SecurityCenterForm form = Ui.Show(new SecurityCenterForm(doc, Seagull.Security.BtEdition.NoneOrUnknown));
            UserRightsPage page = Ui.Get<UserRightsPage>(form, "_userRightsPage");

            Ui.When<AddSecurityGroupForm>(dialog =>
            {
                Ui.Get<TextBox>(dialog, "textName").Text = "Authenticated";
                Ui.Click(dialog, "buttonSearch");
                Ui.Get<ListView>(dialog, "listViewAccounts").Items[0].Selected = true;
                Ui.Click(dialog, "buttonOK");
            });
            Ui.Click(page, "buttonAddUser");

            UserRightElement added = doc.UserRights["Authenticated Users"];
            Assert.Equal("S-1-5-11", added.SID);
            Assert.NotEqual(0u, added.Application[SecurityApplication.BarTender].Allow
                & SecurityManager.GetPermissionBit(SecurityPermission.BarTender_Print));

            UserRightElement everyone = doc.UserRights["Everyone"];
            Ui.Get<ListView>(page, "userListView").FindItemWithText("Everyone").Selected = true;
            Ui.Check(Ui.Get<UserRightsReportControl>(page, "permissonReportControl"), SecurityPermission.Commander_Administer, Allow);
            Ui.Click(form, "buttonOK");

            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.True(new SecurityManager().HasPermission(SecurityPermission.Commander_Administer));
        }

        [Fact]
        public void KeysAreAddedAndDeletedAfterTheQuestion()
        {
            SecurityXmlDoc doc = Settings.Enabled(Settings.Entry("Everyone", SecurityAccountType.Group, "S-1-1-0"));
            SecurityCenterForm form = Ui.Show(new SecurityCenterForm(doc, Seagull.Security.BtEdition.NoneOrUnknown));

            Ui.Get<TabControl>(form, "tabControl").SelectedTab = Ui.Get<TabPage>(form, "tabPageKeys");
            Ui.When<AddEncryptionKeyForm>(dialog =>
            {
                Ui.Get<TextBox>(dialog, "textPassword").Text = "secret";
                Ui.Get<TextBox>(dialog, "textComments").Text = "2026 formats";
                Ui.Click(dialog, "buttonOK");
            });
            Ui.Click(form, "buttonAddKey");

            Assert.Equal("2026 formats", doc.EncryptionKeys.ActiveKey.Comments);
            Assert.Equal(1, Ui.Get<ListBox>(form, "listBoxKeys").Items.Count);

            Ui.When<Form>(question => question.DialogResult = DialogResult.Yes, "MessageBoxForm");
            Ui.Click(form, "buttonDeleteKey");

            Assert.Empty(doc.EncryptionKeys.Keys);
            Assert.Null(doc.EncryptionKeys.ActiveKey);
        }

        [Fact]
        public void SignaturePageWritesTheCheckedActions()
        {
            SecurityXmlDoc doc = new SecurityXmlDoc();
            doc.DigitalSignatures[SecurityApplication.BarTender].Actions =
                SecurityManager.GetPermissionBit(SecurityPermission.BarTender_Print);
            DigitalSignaturePage page = Ui.Show(new DigitalSignaturePage());
            page.Modified += delegate { };
            page.DataIn(doc);

            Ui.Check(Ui.Get<PermissonReportControl>(page, "digitalSignatureReportControl"),
                SecurityPermission.BarTender_SaveFormat, PermissonReportControl.ColumnIndex.ActionCheckbox);

            Assert.Equal(SecurityManager.GetPermissionBit(SecurityPermission.BarTender_Print)
                | SecurityManager.GetPermissionBit(SecurityPermission.BarTender_SaveFormat),
                doc.DigitalSignatures[SecurityApplication.BarTender].Actions);

            Ui.Click(page, "buttonUncheckAll");
            Assert.Equal(0u, doc.DigitalSignatures[SecurityApplication.BarTender].Actions);
        }
    }
}
