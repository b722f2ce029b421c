/*
 * Shows each application's digital signature action bits as checkboxes in one report column and
 * writes changes back to the document. DataIn keeps the document's signature dictionary and fills
 * the Action column from it. Each item check, and each click of Check All or Uncheck All, then
 * calls UpdateSecurityDoc, which reads every application's bits back from the report into that
 * dictionary and raises Modified. DataIn must run before any of these events, because
 * UpdateSecurityDoc writes into the dictionary that DataIn stores.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Seagull.Security.Pages.DigitalSignatures
{
    internal partial class DigitalSignaturePage : UserControl
    {
        public event ModifiedEventHandler Modified;

        /// <summary>
        /// Keyed by application; DataIn sets it and UpdateSecurityDoc writes into it.
        /// </summary>
        Dictionary<SecurityApplication, ApplicationSignatureElement> _applicationSignatures;

        public DigitalSignaturePage()
        {
            InitializeComponent();

            // Only the Action column, index 0, is shown. The Allow and Deny columns are hidden.
            digitalSignatureReportControl.ShowColumn(CheckIndex.Action, true);
            digitalSignatureReportControl.ShowColumn(PermissonReportControl.ColumnIndex.AllowCheckbox, false);
            digitalSignatureReportControl.ShowColumn(PermissonReportControl.ColumnIndex.DenyCheckbox, false);

            digitalSignatureReportControl.InitializeReport();
            digitalSignatureReportControl.ItemChecked += new EventHandler(digitalSignatureReportControl_ItemChecked);
        }

        public void DataIn(SecurityXmlDoc securityDoc)
        {
            _applicationSignatures = securityDoc.DigitalSignatures;

            foreach (KeyValuePair<SecurityApplication, ApplicationSignatureElement> kvp in _applicationSignatures)
            {
                SecurityApplication application = kvp.Key;
                ApplicationSignatureElement element = kvp.Value;

                uint permission = element.Actions;

                // Just write values to the Permission column
                digitalSignatureReportControl.SetPermissions(application, permission, CheckIndex.Action);
            }
        }

        /// <summary>
        /// Any single checkbox change rewrites the bits of all applications, not just the one that
        /// changed.
        /// </summary>
        void digitalSignatureReportControl_ItemChecked(object sender, EventArgs e)
        {
            UpdateSecurityDoc();
        }

        void buttonCheckAll_Click(object sender, EventArgs e)
        {
            digitalSignatureReportControl.CheckAll(true, CheckIndex.Action);
            UpdateSecurityDoc();
        }

        void buttonUncheckAll_Click(object sender, EventArgs e)
        {
            digitalSignatureReportControl.CheckAll(false, CheckIndex.Action);
            UpdateSecurityDoc();
        }

        private void UpdateSecurityDoc()
        {
            // Walks the enum rather than the dictionary, so every application's Action bits are
            // read back from the report.
            foreach (SecurityApplication application in Enum.GetValues(typeof(SecurityApplication)))
            {
                _applicationSignatures[application].Actions =
                    digitalSignatureReportControl.GetPermissions(application, CheckIndex.Action);
            }

            // Fire a modified event to call the parent's PageModified() method
            Modified(this, null);
        }

        private static class CheckIndex
        {
            public const int Action = 0;
        }
    }
}
