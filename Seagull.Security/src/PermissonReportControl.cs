/*
 * A WinForms control that shows security permissions in an Xtreme report grid, with one record per
 * permission grouped under its application and Allow and Deny checkbox columns. The constructor
 * fills the action-text map and the link table, then builds the designer part and the columns, but
 * it adds no rows. InitializeReport must run before GetPermissions and SetPermissions do anything,
 * because both return early until LoadData sets _initialized. Callers move 32-bit permission masks
 * in and out, one application and one checkbox column at a time. Each ItemCheck from the grid runs
 * EnforcePermissionLinks to keep Allow and Deny exclusive and to spread the change along linked
 * permissions, and then it raises ItemChecked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Seagull.Security
{
    internal class PermissonReportControl : UserControl
    {
        #region Designer

        private System.ComponentModel.IContainer components = null;
        protected AxXtremeReportControl.AxReportControl reportControl;

        /// <summary>
        /// Standard designer dispose: frees the component container only when disposing is true,
        /// then lets the base class release the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer code: creates the report control docked to fill the surface, restores its
        /// ActiveX state from resources, and wires ItemCheck to reportControl_ItemCheck and Load to
        /// BaseReportControl_Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(PermissonReportControl));
            this.reportControl = new AxXtremeReportControl.AxReportControl();
            ((System.ComponentModel.ISupportInitialize)(this.reportControl)).BeginInit();
            this.SuspendLayout();
            // 
            // reportControl
            // 
            this.reportControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportControl.Location = new System.Drawing.Point(0, 0);
            this.reportControl.Name = "reportControl";
            this.reportControl.OcxState =
                ((System.Windows.Forms.AxHost.State)(resources.GetObject("reportControl.OcxState")));
            this.reportControl.Size = new System.Drawing.Size(279, 282);
            this.reportControl.TabIndex = 0;
            this.reportControl.ItemCheck +=
                new AxXtremeReportControl._DReportControlEvents_ItemCheckEventHandler(this.reportControl_ItemCheck);
            // 
            // BaseReportControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.reportControl);
            this.Name = "BaseReportControl";
            this.Size = new System.Drawing.Size(279, 282);
            this.Load += new System.EventHandler(this.BaseReportControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.reportControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Public events

        /// <summary>
        /// Raised with null event args after EnforcePermissionLinks has finished, so handlers see
        /// the grid after all linked boxes have been adjusted.
        /// </summary>
        internal event EventHandler ItemChecked;

        #endregion

        #region Public properties

        /// <summary>
        /// Read only when InitializeControl creates the Action column during construction, and the
        /// default is 180. Setting it later does not resize the column that already exists.
        /// </summary>
        public int ActionColumnWidth
        {
            get { return _actionColumnWidth; }
            set { _actionColumnWidth = value; }
        }


        #endregion

        #region Public members

        /// <summary>
        /// The order matters here: InitializeComponent must create reportControl before
        /// InitializeControl configures it. The two dictionaries are filled first, but they are
        /// only read later, in LoadData and EnforcePermissionLinks.
        /// </summary>
        public PermissonReportControl()
        {
            InitializeStringMap();
            InitializePermissionLinks();
            InitializeComponent();
            InitializeControl();
        }

        /// <summary>
        /// columnIndex is one of the ColumnIndex constants. For example,
        /// ShowColumn(ColumnIndex.ActionCheckbox, true) reveals the checkbox column that
        /// InitializeControl hides.
        /// </summary>
        public void ShowColumn(int columnIndex, bool visible)
        {
            reportControl.Columns[columnIndex].Visible = visible;
        }

        /// <summary>
        /// Each call appends one record per entry in accessText, so a second call adds a second set
        /// of rows.
        /// </summary>
        public void InitializeReport()
        {
            LoadData();
        }

        /// <summary>
        /// Does work only when SetPermissions has changed at least one box since the last call. The
        /// current top row is saved and restored around reportControl.Populate so the view does not
        /// jump.
        /// </summary>
        public void Populate()
        {
            if (_populate)
            {
                RememberScrollPosition();
                reportControl.Populate();
                RestoreScrollPosition();
                _populate = false;
            }
        }

        /// <summary>
        /// Does nothing when the state is unchanged, and _checksEnabled starts true, so the first
        /// EnableCheckBoxes(true) is a no-op. Disabling clears every checkbox in each record,
        /// including the hidden action column. After that, GetPermissions returns 0 until boxes are
        /// ticked again, because re-enabling does not bring the old ticks back.
        /// </summary>
        public void EnableCheckBoxes(bool enable)
        {
            if (enable != _checksEnabled)
            {
                _checksEnabled = enable;

                foreach (XtremeReportControl.ReportRow row in reportControl.Rows)
                {
                    // Group rows come from grouping by the Application column and have no record
                    // of their own, so they are skipped here and in the other row loops.
                    if (!row.GroupRow)
                    {
                        foreach (XtremeReportControl.ReportRecordItem item in
                                    row.Record)
                        {
                            if (item.HasCheckbox)
                            {
                                item.Editable = enable;
                                if (!enable)
                                {
                                    item.Checked = false;
                                }
                            }
                        }
                    }
                }
                reportControl.Populate();
            }
        }

        /// <summary>
        /// Sets one column in every record and only redraws. This method does not call
        /// EnforcePermissionLinks, so Allow/Deny exclusion and link rules are not applied here.
        /// </summary>
        public void CheckAll(bool check, int columnIndex)
        {
            foreach (XtremeReportControl.ReportRow row in reportControl.Rows)
            {
                if (!row.GroupRow)
                {
                    XtremeReportControl.ReportRecordItem item = row.Record[columnIndex];
                    if (item.HasCheckbox)
                    {
                        item.Checked = check;
                    }
                }
            }
            reportControl.Redraw();
        }
        /// <summary>
        /// Builds a mask by ORing the bit of each permission that belongs to the given application
        /// and is ticked in the given column. For example, ticked rows with bits 0x1 and 0x4 give
        /// 0x5. It returns 0 before InitializeReport and also when nothing matches.
        /// </summary>
        public UInt32 GetPermissions(SecurityApplication application, int columnIndex)
        {
            if (!_initialized)
            {
                return 0;
            }
            UInt32 result = 0;
            foreach (XtremeReportControl.ReportRow row in reportControl.Rows)
            {
                if (!row.GroupRow)
                {
                    XtremeReportControl.ReportRecord rec = row.Record;
                    // Tag holds the permission that LoadData stored on the record.
                    SecurityPermission permission =
                        (SecurityPermission)(rec.Tag);
                    if ((SecurityManager.GetSecurityApplication(permission) ==
                            application) && rec[columnIndex].Checked)
                    {
                        result |= SecurityManager.GetPermissionBit(permission);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Ticks a row only when every bit of its permission is present in the mask. For example,
        /// with a mask of 0x5, a row with bit 0x4 is ticked and a row with bit 0x2 is cleared. Rows
        /// of other applications are left alone. The grid is only marked dirty here, so the caller
        /// must call Populate to refresh it. This method does not call EnforcePermissionLinks.
        /// </summary>
        public void SetPermissions(SecurityApplication application,
            UInt32 permissions, int columnIndex)
        {
            if (!_initialized)
            {
                return;
            }
            foreach (XtremeReportControl.ReportRow row in reportControl.Rows)
            {
                if (!row.GroupRow)
                {
                    SecurityPermission permission =
                        (SecurityPermission)(row.Record.Tag);
                    if (SecurityManager.GetSecurityApplication(permission) ==
                        application)
                    {
                        UInt32 bit = SecurityManager.GetPermissionBit(permission);
                        row.Record[columnIndex].Checked = ((permissions & bit) == bit);
                        // Set once any row of the application is touched, even when its box
                        // already had that value.
                        _populate = true;
                    }
                }
            }
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Column positions. InitializeControl adds the columns in this order and LoadData adds
        /// each record's items in the same order, so record[index] and item.Index agree with these
        /// values.
        /// </summary>
        public class ColumnIndex
        {
            public const int ActionCheckbox = 0;
            public const int Action = 1;
            public const int Application = 2;
            public const int AllowCheckbox = 3;
            public const int DenyCheckbox = 4;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Paired with RestoreScrollPosition around Populate; _scrollPosition holds only the latest
        /// saved top row.
        /// </summary>
        private void RememberScrollPosition()
        {
            _scrollPosition = reportControl.TopRowIndex;
        }

        private void RestoreScrollPosition()
        {
            reportControl.TopRowIndex = _scrollPosition;
        }

        /// <summary>
        /// Maps each permission that will get a row to its Action column text. LoadData creates
        /// rows only for keys in this map, so a permission missing here never appears in the grid.
        /// Many rows share generic texts such as Run or Administer, and they are told apart by the
        /// application group they sit under.
        /// </summary>
        private void InitializeStringMap()
        {
            accessText[SecurityPermission.ActivationWizard_Run] =
                Properties.Resources._Run;
            accessText[SecurityPermission.ActivationWizard_Administer] =
                Properties.Resources._Administer;
            accessText[SecurityPermission.BarTender_Run] =
                Properties.Resources._Run;
            accessText[SecurityPermission.BarTender_Administer] =
                Properties.Resources._Administer;
            accessText[SecurityPermission.BarTender_ModifyDatabaseSetup] =
                Properties.Resources.BarTender_ModifyDatabaseSetup;
            accessText[SecurityPermission.BarTender_ModifyLabelDesign] =
                Properties.Resources.BarTender_ModifyLabelDesign;
            accessText[SecurityPermission.BarTender_ModifyPageSetup] =
                Properties.Resources.BarTender_ModifyPageSetup;
            accessText[SecurityPermission.BarTender_ModifyPrintDialogOptions] =
                Properties.Resources.BarTender_ModifyPrintDialogOptions;
            accessText[SecurityPermission.BarTender_Print] =
                Properties.Resources.BarTender_Print;
            accessText[SecurityPermission.BarTender_RunXMLScript] =
                Properties.Resources.BarTender_RunXMLScript;
            accessText[SecurityPermission.BarTender_SaveFormat] =
                Properties.Resources.BarTender_SaveFormat;
            accessText[SecurityPermission.BarTender_SetLabelFormatPasswords] =
                Properties.Resources.BarTender_SetLabelFormatPasswords;

            accessText[SecurityPermission.Commander_Run] =
                Properties.Resources._Run;
            accessText[SecurityPermission.Commander_Administer] =
                Properties.Resources._Administer;

            accessText[SecurityPermission.HistoryExplorer_Run] =
                Properties.Resources._Run;
            accessText[SecurityPermission.HistoryExplorer_Administer] =
                Properties.Resources._Administer;
            accessText[SecurityPermission.HistoryExplorer_Reprint] =
                Properties.Resources._Reprint;

            accessText[SecurityPermission.LicenseServer_Run] =
                Properties.Resources._Run;
            accessText[SecurityPermission.LicenseServer_Administer] =
                Properties.Resources._Administer;

            accessText[SecurityPermission.PrinterMaestro_Run] =
                Properties.Resources._Run;
            accessText[SecurityPermission.PrinterMaestro_Administer] =
                Properties.Resources._Administer;
            accessText[SecurityPermission.PrinterMaestro_ModifyInventoryItems] =
                Properties.Resources.PrinterMaestro_ModifyInventoryItems;
            accessText[SecurityPermission.PrinterMaestro_ModifyItemUsageinPrinter] =
                Properties.Resources.PrinterMaestro_ModifyItemUsageinPrinter;
            accessText[SecurityPermission.PrinterMaestro_ModifyStoreRoomStockLevels] =
                Properties.Resources.PrinterMaestro_ModifyStoreRoomStockLevels;
            accessText[SecurityPermission.PrinterMaestro_Reprint] =
                Properties.Resources._Reprint;

            accessText[SecurityPermission.ReprintConsole_Run] =
                Properties.Resources._Run;
            accessText[SecurityPermission.ReprintConsole_Administer] =
                Properties.Resources._Administer;
            accessText[SecurityPermission.ReprintConsole_Reprint] =
                Properties.Resources._Reprint;

            accessText[SecurityPermission.SystemDatabaseSetup_Run] =
                Properties.Resources._Run;
            accessText[SecurityPermission.SystemDatabaseSetup_Administer] =
                Properties.Resources._Administer;
        }

        /// <summary>
        /// Maps a key permission to the permissions that depend on it, as EnforcePermissionLinks
        /// applies the table. Allowing any listed permission also allows the key, and denying the
        /// key also denies every listed one. For example, allowing BarTender_Print allows
        /// BarTender_Run, and denying BarTender_Run denies all eight BarTender permissions it
        /// lists. Those in turn deny BarTender_Administer, because each of them lists it.
        /// </summary>
        private void InitializePermissionLinks()
        {
            permissionLinks[SecurityPermission.ActivationWizard_Run] = new
                SecurityPermission[] { SecurityPermission.ActivationWizard_Administer };

            permissionLinks[SecurityPermission.BarTender_Print] = new
                SecurityPermission[] { SecurityPermission.BarTender_Administer };
            permissionLinks[SecurityPermission.BarTender_ModifyLabelDesign] = new
                SecurityPermission[] { SecurityPermission.BarTender_Administer };
            permissionLinks[SecurityPermission.BarTender_SaveFormat] = new
                SecurityPermission[] { SecurityPermission.BarTender_Administer };
            permissionLinks[SecurityPermission.BarTender_ModifyPageSetup] = new
                SecurityPermission[] { SecurityPermission.BarTender_Administer };
            permissionLinks[SecurityPermission.BarTender_ModifyDatabaseSetup] = new
                SecurityPermission[] { SecurityPermission.BarTender_Administer };
            permissionLinks[SecurityPermission.BarTender_ModifyPrintDialogOptions] = new
                SecurityPermission[] { SecurityPermission.BarTender_Administer };
            permissionLinks[SecurityPermission.BarTender_SetLabelFormatPasswords] = new
                SecurityPermission[] { SecurityPermission.BarTender_Administer };
            permissionLinks[SecurityPermission.BarTender_RunXMLScript] = new
                SecurityPermission[] { SecurityPermission.BarTender_Administer };
            permissionLinks[SecurityPermission.BarTender_Run] = new
                SecurityPermission[]
                    {
                        SecurityPermission.BarTender_ModifyDatabaseSetup,
                        SecurityPermission.BarTender_ModifyLabelDesign,
                        SecurityPermission.BarTender_SetLabelFormatPasswords,
                        SecurityPermission.BarTender_ModifyPageSetup,
                        SecurityPermission.BarTender_ModifyPrintDialogOptions,
                        SecurityPermission.BarTender_Print,
                        SecurityPermission.BarTender_RunXMLScript,
                        SecurityPermission.BarTender_SaveFormat
                    };

            permissionLinks[SecurityPermission.Commander_Run] = new
                SecurityPermission[] { SecurityPermission.Commander_Administer};

            permissionLinks[SecurityPermission.HistoryExplorer_Reprint] = new
                SecurityPermission[]
                    { SecurityPermission.HistoryExplorer_Administer };
            permissionLinks[SecurityPermission.HistoryExplorer_Run] = new
                SecurityPermission[]
                    { SecurityPermission.HistoryExplorer_Reprint };

            permissionLinks[SecurityPermission.LicenseServer_Run] = new
                SecurityPermission[]
                    { SecurityPermission.LicenseServer_Administer };

            permissionLinks[SecurityPermission.PrinterMaestro_ModifyInventoryItems] = 
                new SecurityPermission[]
                    { SecurityPermission.PrinterMaestro_Administer };
            permissionLinks[SecurityPermission.PrinterMaestro_Reprint] =
                new SecurityPermission[]
                    { SecurityPermission.PrinterMaestro_Administer };
            permissionLinks[SecurityPermission.PrinterMaestro_ModifyItemUsageinPrinter] = 
                new SecurityPermission[]
                    { SecurityPermission.PrinterMaestro_Administer };
            permissionLinks[SecurityPermission.PrinterMaestro_ModifyStoreRoomStockLevels] = 
                new SecurityPermission[]
                    { SecurityPermission.PrinterMaestro_Administer };
            permissionLinks[SecurityPermission.PrinterMaestro_Run] = new
                SecurityPermission[]
                    {
                        SecurityPermission.PrinterMaestro_ModifyInventoryItems,
                        SecurityPermission.PrinterMaestro_ModifyItemUsageinPrinter,
                        SecurityPermission.PrinterMaestro_ModifyStoreRoomStockLevels,
                        SecurityPermission.PrinterMaestro_Reprint
                    };

            permissionLinks[SecurityPermission.ReprintConsole_Reprint] = new
                SecurityPermission[]
                    { SecurityPermission.ReprintConsole_Administer };
            permissionLinks[SecurityPermission.ReprintConsole_Run] = new
                SecurityPermission[]
                    { SecurityPermission.ReprintConsole_Reprint };

            permissionLinks[SecurityPermission.SystemDatabaseSetup_Run] = new
                SecurityPermission[]
                    { SecurityPermission.SystemDatabaseSetup_Administer };

        }
        /// <summary>
        /// Sets up the grid's look and behaviour and creates the five columns in ColumnIndex order.
        /// Column sorting, reordering, removal and selection are all turned off.
        /// </summary>
        private void InitializeControl()
        {
            // Configure the report control
            reportControl.BorderStyle = (XtremeReportControl.XTPReportBorderStyle)5;
            reportControl.AllowColumnRemove = false;
            reportControl.AllowColumnReorder = false;
            reportControl.AllowColumnSort = false;
            reportControl.SelectionEnable = false;
            reportControl.ShowRowFocus = false;
            reportControl.PaintManager.ColumnStyle = XtremeReportControl.XTPReportColumnStyle.xtpColumnExplorer;

            // Create the columns
            _columnActionCheckbox = reportControl.Columns.Add(
                                        ColumnIndex.ActionCheckbox, string.Empty, 8, true);
            // The width comes from _actionColumnWidth as it stands at construction time.
            _columnAction = reportControl.Columns.Add(
                                        ColumnIndex.Action, Properties.Resources._Action, _actionColumnWidth, true);
            _columnApplication = reportControl.Columns.Add(
                                        ColumnIndex.Application, Properties.Resources._Application, 5, true);
            _columnAllowCheckbox = reportControl.Columns.Add(
                                        ColumnIndex.AllowCheckbox, Properties.Resources._Allow, 30, true);
            _columnDenyCheckbox = reportControl.Columns.Add(
                                        ColumnIndex.DenyCheckbox, Properties.Resources._Deny, 30, true);

            // Initialize the columns
            _columnActionCheckbox.Visible = false;
            _columnAction.Visible = true;
            // The Application column is hidden, but it still drives grouping, so its value shows
            // as the group header.
            _columnApplication.Visible = false;
            _columnAllowCheckbox.Visible = true;
            _columnDenyCheckbox.Visible = true;
            _columnActionCheckbox.Sortable = false;
            _columnAction.Sortable = false;
            _columnAllowCheckbox.Sortable = false;
            _columnDenyCheckbox.Sortable = false;
            _columnActionCheckbox.HeaderAlignment =
                XtremeReportControl.XTPColumnAlignment.xtpAlignmentCenter;
            _columnAllowCheckbox.HeaderAlignment =
                XtremeReportControl.XTPColumnAlignment.xtpAlignmentCenter;
            _columnDenyCheckbox.HeaderAlignment =
                XtremeReportControl.XTPColumnAlignment.xtpAlignmentCenter;
            // Grouping by application inserts a group row before each application's records, and
            // this is why every row loop checks GroupRow.
            reportControl.GroupsOrder.Add(_columnApplication);

            // Configure properties
            reportControl.MultipleSelection = false;
        }

        /// <summary>
        /// Adds one record per accessText entry, with items added in ColumnIndex order: action
        /// checkbox, action text, application caption, Allow checkbox and Deny checkbox. The
        /// permission is stored in the record's Tag for later lookups. It then marks the control
        /// initialized and populates the grid.
        /// </summary>
        private void LoadData()
        {
            foreach (KeyValuePair<SecurityPermission, string> mapEntry in
                accessText)
            {
                SecurityPermission permission = mapEntry.Key;
                string accessString = mapEntry.Value;

                XtremeReportControl.ReportRecord rec = reportControl.Records.Add();

                XtremeReportControl.ReportRecordItem actionCheckbox =
                    rec.AddItem(string.Empty);
                actionCheckbox.HasCheckbox = true;
                actionCheckbox.Editable = true;

                rec.AddItem(accessString);

                XtremeReportControl.ReportRecordItem applicationGroup = null;
                // The application name is used both as the cell text and as the group caption, so
                // the records of one application fall under one heading.
                switch (SecurityManager.GetSecurityApplication(permission))
                {
                    case SecurityApplication.ActivationWizard:
                        applicationGroup = rec.AddItem(
                                Properties.Resources._ActivationWizard);
                        applicationGroup.GroupCaption =
                            Properties.Resources._ActivationWizard;
                        break;

                    case SecurityApplication.BarTender:
                        applicationGroup = rec.AddItem(
                            Properties.Resources._BarTender);
                        applicationGroup.GroupCaption =
                            Properties.Resources._BarTender;
                        break;
                    case SecurityApplication.Commander:
                        applicationGroup = rec.AddItem(
                            Properties.Resources._Commander);
                        applicationGroup.GroupCaption =
                            Properties.Resources._Commander;
                        break;
                    case SecurityApplication.HistoryExplorer:
                        applicationGroup = rec.AddItem(
                            Properties.Resources._HistoryExplorer);
                        applicationGroup.GroupCaption =
                            Properties.Resources._HistoryExplorer;
                        break;
                    case SecurityApplication.LicenseServer:
                        applicationGroup = rec.AddItem(
                            Properties.Resources._LicenseServer);
                        applicationGroup.GroupCaption =
                            Properties.Resources._LicenseServer;
                        break;
                    case SecurityApplication.PrinterMaestro:
                        applicationGroup = rec.AddItem(
                            Properties.Resources._PrintMaestro);
                        applicationGroup.GroupCaption =
                            Properties.Resources._PrintMaestro;
                        break;
                    case SecurityApplication.ReprintConsole:
                        applicationGroup = rec.AddItem(
                            Properties.Resources._ReprintConsole);
                        applicationGroup.GroupCaption =
                            Properties.Resources._ReprintConsole;
                        break;
                    case SecurityApplication.SystemDatabaseSetup:
                        applicationGroup = rec.AddItem(
                            Properties.Resources._SystemDatabaseSetup);
                        applicationGroup.GroupCaption =
                            Properties.Resources._SystemDatabaseSetup;
                        break;
                    default:
                        // An application with no case still gets an empty item, so the Allow and
                        // Deny items stay at indexes 3 and 4. This item has no group caption.
                        applicationGroup = rec.AddItem(string.Empty);
                        break;
                }


                XtremeReportControl.ReportRecordItem allowCheckbox =
                rec.AddItem(
                    string.Empty);
                allowCheckbox.HasCheckbox = true;
                allowCheckbox.Editable = true;
                allowCheckbox.Alignment = XtremeReportControl.XTPColumnAlignment.xtpAlignmentIconCenter;

                XtremeReportControl.ReportRecordItem denyCheckbox =
                rec.AddItem(
                    string.Empty);
                denyCheckbox.HasCheckbox = true;
                denyCheckbox.Editable = true;
                denyCheckbox.Alignment = XtremeReportControl.XTPColumnAlignment.xtpAlignmentIconCenter;

                rec.Tag = permission;
            }
            // Set before Populate and never cleared. GetPermissions and SetPermissions check this
            // flag.
            _initialized = true;
            reportControl.Populate();
        }

        /// <summary>
        /// Applies two rules to a changed Allow or Deny box, and changes in other columns are
        /// ignored. First, ticking one box of a record clears the other box of that record. Second,
        /// the change spreads through permissionLinks in the same column. The method calls itself
        /// for each box it changes. It stops at any box that is already in the target state, so
        /// each chain ends once no further change is needed.
        /// </summary>
        private void EnforcePermissionLinks(XtremeReportControl.ReportRecordItem item)
        {
            if ((item.Index != ColumnIndex.AllowCheckbox) && (item.Index != ColumnIndex.DenyCheckbox))
            {
                return;
            }

            SecurityPermission changedPermission = (SecurityPermission)(item.Record.Tag);

            // Ensure that adding one permission to the one of the checkboxes removes it from the other
            bool changedIsAllow = item.Index == ColumnIndex.AllowCheckbox;

            // Clearing the opposite box goes through the same rules, so, for example, an Allow
            // that is cleared by a Deny tick also drops the Allow on dependent rows.
            if (item.Checked)
            {
                int checkedColumn = (changedIsAllow) ? ColumnIndex.DenyCheckbox : ColumnIndex.AllowCheckbox;

                XtremeReportControl.ReportRecordItem checkBox = item.Record[checkedColumn];

                if (checkBox.Checked)
                {
                    checkBox.Checked = false;
                    EnforcePermissionLinks(checkBox);
                }
            }

            // This branch covers an Allow being ticked or a Deny being cleared. Any key that lists
            // the changed permission takes the same value. For example, allowing
            // HistoryExplorer_Administer allows HistoryExplorer_Reprint, which in turn allows
            // HistoryExplorer_Run.
            if (item.Checked == changedIsAllow)
            {
                foreach (XtremeReportControl.ReportRecord record in reportControl.Records)
                {
                    SecurityPermission permission = (SecurityPermission)(record.Tag);
                    if (permissionLinks.ContainsKey(permission))
                    {
                        foreach (SecurityPermission link in permissionLinks[permission])
                        {
                            if (link == changedPermission)
                            {
                                XtremeReportControl.ReportRecordItem checkBox = record[item.Index];
                                if (checkBox.Checked == item.Checked)
                                {
                                    // This break leaves only the link list of this record, so the
                                    // scan goes on with the next record.
                                    break;
                                }
                                checkBox.Checked = item.Checked;
                                EnforcePermissionLinks(checkBox);
                                break;
                            }
                        }
                    }
                }
            }
            else if (permissionLinks.ContainsKey(changedPermission))
            {
                // This branch covers an Allow being cleared or a Deny being ticked. Each
                // permission listed under the changed key takes the same value. For example,
                // denying ReprintConsole_Run denies ReprintConsole_Reprint, which then denies
                // ReprintConsole_Administer.
                foreach (SecurityPermission permission in
                    permissionLinks[changedPermission])
                {
                    foreach (XtremeReportControl.ReportRecord record in
                            reportControl.Records)
                    {
                        if (permission == (SecurityPermission)(record.Tag))
                        {
                            XtremeReportControl.ReportRecordItem checkBox = record[item.Index];
                            if (checkBox.Checked == item.Checked)
                            {
                                // This break ends the record search for this linked permission,
                                // whose single row has been found, and the next linked permission
                                // is then handled.
                                break;
                            }
                            checkBox.Checked = item.Checked;
                            EnforcePermissionLinks(checkBox);
                            break;
                        }
                    }
                }
            }

        }

        #endregion

        #region Private event handlers

        private void BaseReportControl_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Links are enforced before ItemChecked is raised, so listeners never see a half-updated
        /// grid.
        /// </summary>
        private void reportControl_ItemCheck(object sender,
            AxXtremeReportControl._DReportControlEvents_ItemCheckEvent e)
        {
            EnforcePermissionLinks(e.item);
            if (ItemChecked != null)
                ItemChecked(this, null);
        }

        #endregion

        #region Private fields / properties / types

        private XtremeReportControl.ReportColumn _columnActionCheckbox;
        private XtremeReportControl.ReportColumn _columnAction;
        private XtremeReportControl.ReportColumn _columnApplication;
        private XtremeReportControl.ReportColumn _columnAllowCheckbox;
        private XtremeReportControl.ReportColumn _columnDenyCheckbox;
        /// <summary>
        /// Becomes true in LoadData. Until then, GetPermissions returns 0 and SetPermissions does
        /// nothing.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// Set by SetPermissions and cleared by Populate, so repeated Populate calls without
        /// changes cost nothing.
        /// </summary>
        private bool _populate;
        private int _scrollPosition;

        /// <summary>
        /// Its keys decide which permissions get rows, and its values are the Action column texts.
        /// </summary>
        private Dictionary<SecurityPermission, string> accessText =
            new Dictionary<SecurityPermission, string>();
        /// <summary>
        /// A key's array lists the permissions that depend on it. EnforcePermissionLinks walks this
        /// table in both directions.
        /// </summary>
        private Dictionary<SecurityPermission, SecurityPermission[]> permissionLinks =
            new Dictionary<SecurityPermission, SecurityPermission[]>();

        /// <summary>
        /// Starts true because LoadData creates every checkbox as editable.
        /// </summary>
        private bool _checksEnabled = true;
        private int _actionColumnWidth = 180;
        #endregion


    }
}
