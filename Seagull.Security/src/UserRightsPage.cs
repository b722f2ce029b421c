/*
 * Edits which applications each account may use, and adds a login-override option, working on the
 * rights and options held in a SecurityXmlDoc. The page has two sides: an account list on the left
 * and a report control on the right that holds an allow mask and a deny mask for each of eight
 * applications. DataIn must run first; it takes the document's rights dictionary and options,
 * fills the list and loads the first account's masks into the report control. Selecting an account
 * copies its masks into the control, and each checkbox change copies them back into the dictionary
 * entry named by _currentSelectedSecurityGroup. Adding or removing accounts and toggling the
 * override change those same objects, and each change raises Modified.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Seagull.Security
{
    /// <summary>
    /// Holds no data until DataIn has run, and the add, check and override handlers all read the
    /// fields it sets.
    /// </summary>
    internal class UserRightsPage : UserControl
    {
        #region Construction
        public UserRightsPage()
        {
            InitializeComponent();
            InitializePage();
            // Adding the timer to components means the container disposes it. Its 100 ms delay
            // stops the UI from flickering when the selection moves from one item to another.
            // ListView then raises SelectedIndexChanged twice: first with nothing selected, which
            // starts the timer, and then with the new item, which stops it before it ticks.
            _selectionTimer = new Timer(components);
            _selectionTimer.Interval = 100;
            _selectionTimer.Tick += new EventHandler(_selectionTimer_Tick);
            // Lets the Delete key remove accounts as well as the Remove button, through the same
            // RemoveSelectedUser path.
            this.userListView.KeyDown += new KeyEventHandler(userListView_KeyDown);
        }
        private void InitializePage()
        {
            // The order sets each icon's index, and list items pick their icon by casting
            // AccountType to int, so the enum values must keep in step with this order.
            this.imageList1.Images.Add(Properties.Resources.GroupIcon);
            this.imageList1.Images.Add(Properties.Resources.UserIcon);
            this.imageList1.Images.Add(Properties.Resources.ComputerIcon);

            permissonReportControl.ItemChecked += new EventHandler(permissonReportControl_ItemChecked);
            // Nothing is selected yet, so this starts the Remove button disabled.
            EnableListViewButtons();
        }
        #region Public Methods
        public void DataIn(SecurityXmlDoc securityDoc)
        {
            _userRights = securityDoc.UserRights;
            _securityOptions = securityDoc.SecurityOptions;
            // Clears the stale selection name so no later checkbox event writes into an entry from
            // the previous document.
            _currentSelectedSecurityGroup = null;
            userListView.Items.Clear();
            foreach (KeyValuePair<string, UserRightElement> item in _userRights)
            {
                string name = item.Key;
                UserRightElement user = item.Value;
                
                // The dictionary key becomes the item text, and the icon index comes from the
                // account type. The Tag keeps the element so handlers can reach it without a
                // lookup.
                ListViewItem lvItem =  this.userListView.Items.Add(name, (int)user.AccountType);
                lvItem.Tag = user;
            }

            if (userListView.Items.Count > 0)
            {
                // The list sorts ascending, so this picks the alphabetically first account.
                // Selecting it raises SelectedIndexChanged, which sets
                // _currentSelectedSecurityGroup and loads its masks.
                this.userListView.Items[0].Selected = true;
            }

            if (userListView.Items.Count > 0)
            {
                this.permissonReportControl.EnableCheckBoxes(true);
                // Loads the masks again directly, so the control is filled even if the selection
                // event did not load them.
                LoadPermissions(this.userListView.SelectedItems[0].Tag as UserRightElement);
            }
            else
            {
                this.permissonReportControl.EnableCheckBoxes(false);
            }

            // Setting Checked to a different value raises CheckedChanged, which writes the option
            // back and raises Modified during loading.
            this.checkBoxLoginOverride.Checked = _securityOptions.AllowLoginOverride;
            UpdateListViewItemText();
        }
        #endregion
        /// <summary>
        /// Pushes the allow and deny masks for all eight applications into the report control.
        /// Populate has to come last, so that it builds the display from the complete set of masks.
        /// </summary>
        private void LoadPermissions(UserRightElement user)
        {
            this.permissonReportControl.ActivationWizardAllowRights = user.Application[SecurityApplication.ActivationWizard].Allow;
            this.permissonReportControl.ActivationWizardDenyRights = user.Application[SecurityApplication.ActivationWizard].Deny;

            this.permissonReportControl.BarTenderAllowRights = user.Application[SecurityApplication.BarTender].Allow;
            this.permissonReportControl.BarTenderDenyRights = user.Application[SecurityApplication.BarTender].Deny;

            this.permissonReportControl.CommanderAllowRights = user.Application[SecurityApplication.Commander].Allow;
            this.permissonReportControl.CommanderDenyRights = user.Application[SecurityApplication.Commander].Deny;

            this.permissonReportControl.HistoryExplorerAllowRights = user.Application[SecurityApplication.HistoryExplorer].Allow;
            this.permissonReportControl.HistoryExplorerDenyRights = user.Application[SecurityApplication.HistoryExplorer].Deny;

            this.permissonReportControl.LicenseAllowRights = user.Application[SecurityApplication.LicenseServer].Allow;
            this.permissonReportControl.LicenseDenyRights = user.Application[SecurityApplication.LicenseServer].Deny;

            this.permissonReportControl.PrinterMaestroAllowRights = user.Application[SecurityApplication.PrinterMaestro].Allow;
            this.permissonReportControl.PrinterMaestroDenyRights = user.Application[SecurityApplication.PrinterMaestro].Deny;

            this.permissonReportControl.ReprintConsoleAllowRights = user.Application[SecurityApplication.ReprintConsole].Allow;
            this.permissonReportControl.ReprintConsoleDenyRights = user.Application[SecurityApplication.ReprintConsole].Deny;

            this.permissonReportControl.SystemDbSetupAllowRights = user.Application[SecurityApplication.SystemDatabaseSetup].Allow;
            this.permissonReportControl.SystemDbSetupDenyRights = user.Application[SecurityApplication.SystemDatabaseSetup].Deny;

            //Populate the report control with the security rights for this user.
            this.permissonReportControl.Populate();
        }
        /// <summary>
        /// The inverse of LoadPermissions: it copies every mask from the control back into the
        /// element. The property pairs must match LoadPermissions exactly, or one application's
        /// checkboxes would save into another's mask.
        /// </summary>
        private void SetPermissions(UserRightElement user)
        {
            user.Application[SecurityApplication.ActivationWizard].Allow = this.permissonReportControl.ActivationWizardAllowRights;
            user.Application[SecurityApplication.ActivationWizard].Deny = this.permissonReportControl.ActivationWizardDenyRights;

            user.Application[SecurityApplication.BarTender].Allow = this.permissonReportControl.BarTenderAllowRights;
            user.Application[SecurityApplication.BarTender].Deny = this.permissonReportControl.BarTenderDenyRights;

            user.Application[SecurityApplication.Commander].Allow = this.permissonReportControl.CommanderAllowRights;
            user.Application[SecurityApplication.Commander].Deny = this.permissonReportControl.CommanderDenyRights;

            user.Application[SecurityApplication.HistoryExplorer].Allow = this.permissonReportControl.HistoryExplorerAllowRights;
            user.Application[SecurityApplication.HistoryExplorer].Deny = this.permissonReportControl.HistoryExplorerDenyRights;
            user.Application[SecurityApplication.LicenseServer].Allow = this.permissonReportControl.LicenseAllowRights;
            user.Application[SecurityApplication.LicenseServer].Deny = this.permissonReportControl.LicenseDenyRights;

            user.Application[SecurityApplication.PrinterMaestro].Allow = this.permissonReportControl.PrinterMaestroAllowRights;
            user.Application[SecurityApplication.PrinterMaestro].Deny = this.permissonReportControl.PrinterMaestroDenyRights;

            user.Application[SecurityApplication.ReprintConsole].Allow = this.permissonReportControl.ReprintConsoleAllowRights;
            user.Application[SecurityApplication.ReprintConsole].Deny = this.permissonReportControl.ReprintConsoleDenyRights;

            user.Application[SecurityApplication.SystemDatabaseSetup].Allow = this.permissonReportControl.SystemDbSetupAllowRights;
            user.Application[SecurityApplication.SystemDatabaseSetup].Deny = this.permissonReportControl.SystemDbSetupDenyRights;
        }
        /// <summary>
        /// With an account selected, the resource format string gets the account name as its
        /// argument; otherwise the empty-state text is used.
        /// </summary>
        private void UpdatePermissionHeader()
        {
            if (this._currentSelectedSecurityGroup != null)
            {
                labelPermissions.Text = string.Format(Properties.Resources.UserPagePermissionHeader, this._currentSelectedSecurityGroup);
            }
            else
            {
                labelPermissions.Text = Properties.Resources.UserPagePermissionHeaderEmpty;
            }
        }
        /// <summary>
        /// Sizes the single column to the widest item text plus 24 pixels, but never narrower than
        /// the list width minus 4, so the column always fills the view. For example, with a widest
        /// text of 150 and a list 300 wide, 174 is below 296, so the column is 296. With a widest
        /// text of 320, the column becomes 344 and the list scrolls.
        /// </summary>
        private void ResizeListColumn()
        {
            Graphics graphics = Graphics.FromHwnd(userListView.Handle);

            int width = 0;
            foreach (ListViewItem lvItem in userListView.Items)
            {
                SizeF sizeF = graphics.MeasureString(lvItem.Text, this.userListView.Font);
                int len = (int)sizeF.Width;
                if (len > width)
                {
                    width = len;
                }
            }
            // The Graphics object comes from the list's window handle and must be released once
            // the measuring is done.
            graphics.Dispose();
            width += 24;

            int max = userListView.Width - 4;
            if (width < max)
            {
                width = max;
            }

            this.userListView.Columns[0].Width = width;
        }

        /// <summary>
        /// Rebuilds each text from Name rather than appending, so calling this again never stacks
        /// captions. Items without a caption keep the text they were given when added.
        /// </summary>
        private void UpdateListViewItemText()
        {
            foreach (ListViewItem lvItem in this.userListView.Items)
            {
                UserRightElement userElem = lvItem.Tag as UserRightElement;
                if (userElem != null && !string.IsNullOrEmpty(userElem.Caption))
                {
                    lvItem.Text = userElem.Name + " (" + userElem.Caption + ")";
                }
            }

            ResizeListColumn();
        }
        /// <summary>
        /// The key lookup treats any account with the same Name as a duplicate, so two accounts
        /// that share a name but differ in domain cannot both be added. The loop also catches an
        /// entry stored under a different key whose Name and Caption both match.
        /// </summary>
        private bool HasUserBeenAdded(UserRightElement userElement)
        {
            if (this._userRights.ContainsKey(userElement.Name))
            {
                return true;
            }

            foreach (UserRightElement elem in _userRights.Values)
            {
                if (userElement.Name == elem.Name && userElement.Caption == elem.Caption)
                {
                    return true;
                }
            }

            return false;
        }
        private void EnableListViewButtons()
        {
            bool enabled = this.userListView.SelectedItems.Count > 0;
            this.buttonRemoveUser.Enabled = enabled;
        }
        #endregion
        #region Events
        /// <summary>
        /// Runs on every checkbox change and saves the whole control state into the selected
        /// account's entry. With no selection, nothing is saved, but Modified is still raised.
        /// </summary>
        void permissonReportControl_ItemChecked(object sender, EventArgs e)
        {
            if (this._currentSelectedSecurityGroup != null)
            {
                SetPermissions(_userRights[this._currentSelectedSecurityGroup]);
            }
            this.Modified(this,null);
        }
        void userListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                RemoveSelectedUser();
            }
        }
        /// <summary>
        /// Any exception, such as an item whose Tag is not a UserRightElement, is only written to
        /// the console, and the page is left as it was.
        /// </summary>
        void userListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Cancels a pending no-selection update when the deselect half of a selection move
                // is followed at once by the new item.
                _selectionTimer.Stop();

                if (this.userListView.SelectedItems.Count > 0)
                {
                    UserRightElement userElem = this.userListView.SelectedItems[0].Tag as UserRightElement;
                    this._currentSelectedSecurityGroup = userElem.Name;
                    // Guards the dictionary lookup, because the item's Name might not be a key. In
                    // that case the control keeps showing the previous account's masks.
                    if (this._userRights.ContainsKey(this._currentSelectedSecurityGroup))
                    {
                        this.LoadPermissions(this._userRights[this._currentSelectedSecurityGroup]);
                    }
                    this.UpdateSelectedIndexUI(true);
                }
                else
                {
                    this._currentSelectedSecurityGroup = null;
                    // Defers disabling the checkboxes and the Remove button; see the timer setup
                    // in the constructor.
                    this._selectionTimer.Start();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        private void _selectionTimer_Tick(object sender, EventArgs e)
        {
            UpdateSelectedIndexUI(false);
        }
        /// <summary>
        /// Puts the checkboxes, permission header and Remove button in step with whether an account
        /// is selected.
        /// </summary>
        private void UpdateSelectedIndexUI(bool itemSelected)
        {
            this.permissonReportControl.EnableCheckBoxes(itemSelected);
            UpdatePermissionHeader();
            EnableListViewButtons();
        }
        private void buttonAddUser_Click(object sender, EventArgs e)
        {
            AddSecurityGroupForm frm = new AddSecurityGroupForm();
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                List<UserAccount> accounts = frm.SelectedAccounts;
                foreach(UserAccount account in accounts)
                {
                    UserRightElement userRights = new UserRightElement();
                    userRights.Name = account.Name;
                    userRights.SID = account.SID;
                    userRights.AccountType = account.AccountType;
                    userRights.Domain = account.Domain;
                    userRights.Caption = account.Caption;

                    // The account Name is the dictionary key, and the same key is later used to
                    // find the entry when saving or removing.
                    string securityGroupName = userRights.Name;
                    if (!HasUserBeenAdded(userRights))
                    {
                        _userRights.Add(securityGroupName, userRights);

                        // A newly added account starts with every allow bit set for each
                        // application. Its deny masks are left as the new UserRightElement created
                        // them.
                        AllowAllPermissions(userRights, SecurityApplication.ActivationWizard);
                        AllowAllPermissions(userRights, SecurityApplication.BarTender);
                        AllowAllPermissions(userRights, SecurityApplication.Commander);
                        AllowAllPermissions(userRights, SecurityApplication.HistoryExplorer);
                        AllowAllPermissions(userRights, SecurityApplication.LicenseServer);
                        AllowAllPermissions(userRights, SecurityApplication.PrinterMaestro);
                        AllowAllPermissions(userRights, SecurityApplication.ReprintConsole);
                        AllowAllPermissions(userRights, SecurityApplication.SystemDatabaseSetup);

                        ListViewItem lvItem = this.userListView.Items.Add(userRights.Name, (int)userRights.AccountType);
                        lvItem.Tag = userRights;
                        // MultiSelect is off, so this replaces the current selection. The
                        // selection event then loads the new account's masks. When several
                        // accounts are added at once, the last one added stays selected.
                        lvItem.Selected = true;
                        this.permissonReportControl.EnableCheckBoxes(true);
                    }
                }
                // Runs once after the loop, so captions and the column width are updated for all
                // new items together.
                this.UpdateListViewItemText();
                this.Modified(this, null);
            }
        }
        // Sets all rights to true
        private void AllowAllPermissions(UserRightElement userElement, SecurityApplication application)
        {
            // Builds the mask by OR-ing the bit for each permission of the application. For
            // example, for the history explorer the reprint and run bits are combined into one
            // value. An application not listed here gets 0, which clears its Allow mask.
            uint bits = 0;
            switch (application)
            {
                case SecurityApplication.ActivationWizard:
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.ActivationWizard_Run);
                    break;
                case SecurityApplication.BarTender:
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.BarTender_ModifyDatabaseSetup);
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.BarTender_ModifyLabelDesign);
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.BarTender_SetLabelFormatPasswords);
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.BarTender_ModifyPageSetup);
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.BarTender_ModifyPrintDialogOptions);
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.BarTender_Print);
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.BarTender_RunXMLScript);
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.BarTender_SaveFormat);
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.BarTender_Run);
                    break;
                case SecurityApplication.Commander:
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.Commander_Run);
                    break;
                case SecurityApplication.HistoryExplorer:
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.HistoryExplorer_Reprint);
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.HistoryExplorer_Run);
                    break;
                case SecurityApplication.LicenseServer:
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.LicenseServer_Run);
                    break;
                case SecurityApplication.PrinterMaestro:
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.PrinterMaestro_ModifyInventoryItems);
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.PrinterMaestro_ModifyItemUsageinPrinter);
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.PrinterMaestro_ModifyStoreRoomStockLevels);
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.PrinterMaestro_Reprint);
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.PrinterMaestro_Run);
                    break;
                case SecurityApplication.ReprintConsole:
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.ReprintConsole_Reprint);
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.ReprintConsole_Run);
                    break;
                case SecurityApplication.SystemDatabaseSetup:
                    bits |= SecurityManager.GetPermissionBit(SecurityPermission.SystemDatabaseSetup_Run);
                    break;
            }
            // Only Allow is overwritten; the deny mask is left unchanged.
            userElement.Application[application].Allow = bits;
        }

        private void buttonRemoveUser_Click(object sender, EventArgs e)
        {
            RemoveSelectedUser();
        }
        private void RemoveSelectedUser()
        {
            if (userListView.SelectedIndices.Count == 0)
            {
                return;
            }
            UserRightElement userElement = userListView.SelectedItems[0].Tag as UserRightElement;
            string msg;
            // Groups and single accounts get different confirmation texts.
            if (userElement.AccountType == SecurityAccountType.Group)
            {
                msg = Properties.Resources.ConfirmRemoveGroup;
            }
            else
            {
                msg = Properties.Resources.ConfirmRemoveUser;
            }
            if (MessageBox.Show(this, msg , Properties.Resources.SecurityCenterName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation)== DialogResult.Cancel)
            {
                return;
            }

            // The selection handler sets this name from the same selected item, so it removes the
            // entry that matches the list item removed below.
            if (_currentSelectedSecurityGroup != null)
            {
                _userRights.Remove(_currentSelectedSecurityGroup);
                _currentSelectedSecurityGroup = null;
            }
            // Removing the selected item raises SelectedIndexChanged with nothing selected, which
            // starts the timer that disables the Remove button.
            userListView.Items.RemoveAt(userListView.SelectedIndices[0]);
            // Turns the checkboxes off at once, without waiting for the timer.
            this.permissonReportControl.EnableCheckBoxes(false);
            ResizeListColumn();
            this.Modified(this,null);
        }

        /// <summary>
        /// Writes straight into the options object taken in DataIn, so the change reaches wherever
        /// that object is stored.
        /// </summary>
        private void checkBoxLoginOverride_CheckedChanged(object sender, EventArgs e)
        {
            _securityOptions.AllowLoginOverride = checkBoxLoginOverride.Checked;
            this.Modified(this,null);
        }
        #endregion
        #region ModifiedEventHandler
        /// <summary>
        /// Raised after every edit on this page, always with null event arguments.
        /// </summary>
        public event Seagull.Security.ModifiedEventHandler Modified;
        #endregion

        /// <summary>
        /// Keyed by account Name. It is taken from the document in DataIn, and adding or removing
        /// accounts changes this dictionary directly.
        /// </summary>
        private Dictionary<string, UserRightElement> _userRights;
        private SecurityOptionsElement _securityOptions;
        private Timer _selectionTimer;
        /// <summary>
        /// Name of the selected account, or null when nothing is selected. It is the key used to
        /// save checkbox changes and to remove entries.
        /// </summary>
        private string _currentSelectedSecurityGroup;

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposing the container also disposes the selection timer and the image list, since both
        /// were created with it.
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
        /// Designer layout. Ascending sort, single selection and the handler wiring for the list,
        /// buttons and checkbox all affect the behaviour described above, so keep them if the
        /// layout is regenerated.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserRightsPage));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelUserandGroups = new System.Windows.Forms.Label();
            this.userListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonAddUser = new System.Windows.Forms.Button();
            this.buttonRemoveUser = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.labelPermissions = new System.Windows.Forms.Label();
            this.permissonReportControl = new UserRightsReportControl();
            this.checkBoxLoginOverride = new System.Windows.Forms.CheckBox();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageList1, "imageList1");
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // splitContainer
            // 
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.tableLayoutPanel1);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.tableLayoutPanel2);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.labelUserandGroups, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.userListView, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel5, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelUserandGroups
            // 
            resources.ApplyResources(this.labelUserandGroups, "labelUserandGroups");
            this.labelUserandGroups.Name = "labelUserandGroups";
            // 
            // userListView
            // 
            this.userListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            resources.ApplyResources(this.userListView, "userListView");
            this.userListView.FullRowSelect = true;
            this.userListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.userListView.HideSelection = false;
            this.userListView.MultiSelect = false;
            this.userListView.Name = "userListView";
            this.userListView.SmallImageList = this.imageList1;
            this.userListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.userListView.UseCompatibleStateImageBehavior = false;
            this.userListView.View = System.Windows.Forms.View.Details;
            this.userListView.SelectedIndexChanged += new System.EventHandler(this.userListView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // flowLayoutPanel5
            // 
            this.flowLayoutPanel5.Controls.Add(this.buttonAddUser);
            this.flowLayoutPanel5.Controls.Add(this.buttonRemoveUser);
            resources.ApplyResources(this.flowLayoutPanel5, "flowLayoutPanel5");
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            // 
            // buttonAddUser
            // 
            resources.ApplyResources(this.buttonAddUser, "buttonAddUser");
            this.buttonAddUser.Name = "buttonAddUser";
            this.buttonAddUser.UseVisualStyleBackColor = true;
            this.buttonAddUser.Click += new System.EventHandler(this.buttonAddUser_Click);
            // 
            // buttonRemoveUser
            // 
            resources.ApplyResources(this.buttonRemoveUser, "buttonRemoveUser");
            this.buttonRemoveUser.Name = "buttonRemoveUser";
            this.buttonRemoveUser.UseVisualStyleBackColor = true;
            this.buttonRemoveUser.Click += new System.EventHandler(this.buttonRemoveUser_Click);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.labelPermissions, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.permissonReportControl, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.checkBoxLoginOverride, 0, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // labelPermissions
            // 
            resources.ApplyResources(this.labelPermissions, "labelPermissions");
            this.labelPermissions.Name = "labelPermissions";
            // 
            // permissonReportControl
            // 
            this.permissonReportControl.ActionColumnWidth = 180;
            this.permissonReportControl.ActivationWizardAllowRights = ((uint)(0u));
            this.permissonReportControl.ActivationWizardDenyRights = ((uint)(0u));
            this.permissonReportControl.BarTenderAllowRights = ((uint)(0u));
            this.permissonReportControl.BarTenderDenyRights = ((uint)(0u));
            this.permissonReportControl.CommanderAllowRights = ((uint)(0u));
            this.permissonReportControl.CommanderDenyRights = ((uint)(0u));
            resources.ApplyResources(this.permissonReportControl, "permissonReportControl");
            this.permissonReportControl.HistoryExplorerAllowRights = ((uint)(0u));
            this.permissonReportControl.HistoryExplorerDenyRights = ((uint)(0u));
            this.permissonReportControl.LicenseAllowRights = ((uint)(0u));
            this.permissonReportControl.LicenseDenyRights = ((uint)(0u));
            this.permissonReportControl.Name = "permissonReportControl";
            this.permissonReportControl.PrinterMaestroAllowRights = ((uint)(0u));
            this.permissonReportControl.PrinterMaestroDenyRights = ((uint)(0u));
            this.permissonReportControl.ReprintConsoleAllowRights = ((uint)(0u));
            this.permissonReportControl.ReprintConsoleDenyRights = ((uint)(0u));
            this.permissonReportControl.SystemDbSetupAllowRights = ((uint)(0u));
            this.permissonReportControl.SystemDbSetupDenyRights = ((uint)(0u));
            // 
            // checkBoxLoginOverride
            // 
            resources.ApplyResources(this.checkBoxLoginOverride, "checkBoxLoginOverride");
            this.checkBoxLoginOverride.Name = "checkBoxLoginOverride";
            this.checkBoxLoginOverride.UseVisualStyleBackColor = true;
            this.checkBoxLoginOverride.CheckedChanged += new System.EventHandler(this.checkBoxLoginOverride_CheckedChanged);
            // 
            // UserRightsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "UserRightsPage";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.Label labelUserandGroups;
        private System.Windows.Forms.Label labelPermissions;
        /// <summary>
        /// Each item's Tag holds the account's UserRightElement, and its text is the Name, plus the
        /// Caption when there is one.
        /// </summary>
        private System.Windows.Forms.ListView userListView;
        private System.Windows.Forms.Button buttonAddUser;
        private System.Windows.Forms.Button buttonRemoveUser;
        private System.Windows.Forms.CheckBox checkBoxLoginOverride;
        /// <summary>
        /// The page reads and writes rights through this control's mask properties; LoadPermissions
        /// and SetPermissions are the two places that do it.
        /// </summary>
        private UserRightsReportControl permissonReportControl;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// Filled in InitializePage; its icon order has to follow the account type values.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
    }
}
