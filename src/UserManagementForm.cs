/*
 * Runs a Windows Forms dialog that lists the users held by a remote service and lets the operator
 * add, update or delete them, along with their level, system rights and per-camera permissions.
 * The constructor points the service client at the connection's video clip server and builds the
 * camera grid; the Shown handler then fills the hide list, sets Guest defaults and loads the
 * users. Every server call goes through _client, and the user list it returns is kept in
 * _dvr_params.UserList, which the lookup helpers search by name. Choosing a list entry either
 * loads that user into the tabs or, for the sentinel entry, clears the form for a new user.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SafeGuard.Server.Divis;
using SafeGuard.WCF.Utilities;
using SafeGuard.Utilities.StringManipulation.Parsing;

namespace VideoClipBuilder.Common
{
    public class UserManagementForm : Form
    {
        /// <summary>
        /// Per-dialog state: the camera count and names, the last user list fetched from the
        /// service, and the names that are left out of the list while hiding is on.
        /// </summary>
        private struct CURRENT_DVR_SYSTEM_PARAMS
        {
            /// <summary>
            /// Set from the camera name array's length in Form1_Shown, so ResetCameraListUI makes
            /// one grid row per name.
            /// </summary>
            public int MaximumSupportedCameras;
            public string[] CameraNames;
            /// <summary>
            /// Replaced on each successful RefreshUserList; buttonAdd_Click also adds to it and
            /// removes from it directly.
            /// </summary>
            public List<UserInformation.UserInfo> UserList;
            /// <summary>
            /// Compared against lower-cased usernames in HideThisUser, so entries must be lower
            /// case to match.
            /// </summary>
            public List<string> UsersToHide;
            /// <summary>
            /// Starts true in Form1_Shown and is flipped by Ctrl+A.
            /// </summary>
            public bool HideUsers;
        }

        /// <summary>
        /// Sentinel list entry always appended last by RefreshUserList; selecting it puts the form
        /// into add-new mode instead of loading a user.
        /// </summary>
        const string ADD_NEW_USER_TEXT = "[ADD NEW USER]";

        /// <summary>
        /// Held as a struct field, so its members are assigned in place here rather than on a copy.
        /// </summary>
        private CURRENT_DVR_SYSTEM_PARAMS _dvr_params = new CURRENT_DVR_SYSTEM_PARAMS();
        private DivisHighLevelAPI.ConnectionParameters _connection;
        private string[] _camera_names;

        /// <summary>
        /// When non-empty, this name is added to the hide list and DeleteUser and EditUser refuse
        /// to act on it; no shown code assigns it.
        /// </summary>
        private string _master_user = string.Empty;

        /// <summary>
        /// The WCF client is configured here but not contacted; the first server call happens in
        /// Form1_Shown through RefreshUserList.
        /// </summary>
        public UserManagementForm(DivisHighLevelAPI.ConnectionParameters connection, string[] camera_names)
        {
            InitializeComponent();

            _connection = connection;
            _client.IPAddress = _connection.VideoClipServer.IPAddress;
            _client.Port = _connection.VideoClipServer.Port;
            _client.ServiceName = _connection.VideoClipServer.ServiceName;

            _camera_names = camera_names;
            // The grid columns must exist before ResetCameraListUI adds rows with three values.
            CreateCameraGrid(dataGridCameras);
            
            this.Text = "User Management";

            this.Shown += new EventHandler(Form1_Shown);                  
            this.FormClosing += new FormClosingEventHandler(this.UserManagementForm_FormClosing);
            this.KeyDown += new KeyEventHandler(this.Form1_KeyDown);
            // KeyPreview lets the form see Ctrl+A before the focused control handles it.
            this.KeyPreview = true;

            // MouseClick, not CheckedChanged, is used so that setting Checked from code, as
            // DisplayUserInformation does, does not overwrite a loaded user's rights with level
            // defaults.
            radioAdmin.MouseClick += new MouseEventHandler(this.radioAdmin_MouseClick);
            radioUser.MouseClick += new MouseEventHandler(this.radioUser_MouseClick);
            radioGuest.MouseClick += new MouseEventHandler(this.radioGuest_MouseClick);
        }

        void UserManagementForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Ctrl+A toggles hiding of the names in UsersToHide and shows the OS access box only while
        /// hiding is off, then reloads the list and selects its first entry.
        /// </summary>
        void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                if (e.KeyCode == Keys.A)
                {
                    _dvr_params.HideUsers = !_dvr_params.HideUsers;
                    checkBoxOS.Visible = !_dvr_params.HideUsers;
                    if (RefreshUserList()) listBoxUsers.SelectedIndex = 0;
                }
            }           
        }

        /// <summary>
        /// The three radio handlers each reset the rights checkboxes and camera grid to the
        /// defaults of the level clicked.
        /// </summary>
        void radioGuest_MouseClick(object sender, MouseEventArgs e)
        {
            if (radioGuest.Checked)
            {
                UserInformation.UserLevel level = UserInformation.UserLevel.Guest;
                ResetAccessRightsUI(level);
            }
        }

        void radioUser_MouseClick(object sender, MouseEventArgs e)
        {
            if (radioUser.Checked)
            {
                UserInformation.UserLevel level = UserInformation.UserLevel.User;
                ResetAccessRightsUI(level);
            }
        }

        void radioAdmin_MouseClick(object sender, MouseEventArgs e)
        {
            if (radioAdmin.Checked)
            {
                UserInformation.UserLevel level = UserInformation.UserLevel.Admin;
                ResetAccessRightsUI(level);
            }
        }

        /// <summary>
        /// Order matters: the camera count and names must be set before ResetCameraListUI, and the
        /// hide list before RefreshUserList. The final selection of the sentinel fires the
        /// selection handler, which clears the fields and puts the form in add mode.
        /// </summary>
        void Form1_Shown(object sender, EventArgs e)
        {                       
            _dvr_params.MaximumSupportedCameras = _camera_names.Length;
            _dvr_params.CameraNames = _camera_names;

            _dvr_params.UsersToHide = new List<string>();
            // Always hidden while HideUsers is true, alongside any master user name.
            _dvr_params.UsersToHide.Add("mpt");
            if (!string.IsNullOrEmpty(_master_user)) _dvr_params.UsersToHide.Add(_master_user);
            _dvr_params.HideUsers = true;

            radioGuest.Checked = true;
            ResetAccessRightsUI(UserInformation.UserLevel.Guest);

            checkBoxOS.Visible = !_dvr_params.HideUsers;
            listBoxUsers.SelectedIndexChanged += new EventHandler(this.listBoxUsers_SelectedIndexChanged);

            textBoxPassword.KeyPress += new KeyPressEventHandler(this.textBoxPassword_KeyPress);
            textBoxPassword2.KeyPress += new KeyPressEventHandler(this.textBoxPassword_KeyPress);
            textBoxUsername.KeyPress += new KeyPressEventHandler(this.textBoxPassword_KeyPress);

            // Starts in add mode with empty fields; the selection of the sentinel below repeats
            // this.
            SetUIControls(false);
            RefreshUserList();
            ResetCameraListUI();
            listBoxUsers.SelectedItem = ADD_NEW_USER_TEXT;
        }

        /// <summary>
        /// Detaches the selection handler first, so that the two message lines cannot be treated as
        /// usernames, then disables the tabs and all three action buttons.
        /// </summary>
        private void DisplayNotConnected()
        {
            listBoxUsers.SelectedIndexChanged -= new EventHandler(this.listBoxUsers_SelectedIndexChanged);
            listBoxUsers.Items.Clear();
            listBoxUsers.Items.Add("ERROR !!");
            listBoxUsers.Items.Add("NOT CONNECTED");
            listBoxUsers.Refresh();
            tabControl1.Enabled = false;
            buttonAdd.Enabled = false;
            buttonDelete.Enabled = false;
            buttonUpdate.Enabled = false;
        }

        /// <summary>
        /// For an existing user only Delete and Update are enabled; for a new user the text fields
        /// are cleared and only Add is enabled. The rights checkboxes and grid are not touched
        /// here.
        /// </summary>
        private void SetUIControls(bool existing_user)
        {
            if (existing_user)
            {
                buttonAdd.Enabled = false;
                buttonDelete.Enabled = true;
                buttonUpdate.Enabled = true;
            }
            else
            {                
                textBoxUsername.Text = string.Empty;
                textBoxPassword.Text = string.Empty;
                textBoxPassword2.Text = string.Empty;

                buttonAdd.Enabled = true;
                buttonDelete.Enabled = false;
                buttonUpdate.Enabled = false;
            }
        }

        /// <summary>
        /// Shared by the username and both password boxes; the sender and a limit of 20 go to
        /// DataParsing.RestrictUserPassTextboxCharacters, and a true result marks the key handled,
        /// which stops the character being entered.
        /// </summary>
        private void textBoxPassword_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = DataParsing.RestrictUserPassTextboxCharacters(sender, e.KeyChar, 20);
        }

        #region refresh_user_list_and_hide_system_users

        /// <summary>
        /// Returns true only when the client is connected, the call succeeds and at least one user
        /// comes back; an empty list, an exception or no connection all end in the not-connected
        /// display with the list disabled. On success the visible names are followed by the
        /// sentinel.
        /// </summary>
        private bool RefreshUserList()
        {
            bool ret_val = false;
            listBoxUsers.Items.Clear();
            tabControl1.Enabled = false;

            // Set before the request so a large user list is not refused for message size.
            _client.MaximumMessageSize = int.MaxValue;
            if (_client.IsConnected())            
            {
                try
                {
                    _dvr_params.UserList = _client.TheService.UserManagementGetUsers();

                    if (_dvr_params.UserList.Count > 0)
                    {
                        foreach (UserInformation.UserInfo info in _dvr_params.UserList)
                        {
                            if (!HideThisUser(info.Name))
                                listBoxUsers.Items.Add(info.Name);
                        }
                        listBoxUsers.Items.Add(ADD_NEW_USER_TEXT);
                        ret_val = true;
                    }
                }
                catch (Exception)
                {
                    ret_val = false;
                }                
            }
            tabControl1.Enabled = ret_val;

            if (!ret_val)
            {
                DisplayNotConnected();
                listBoxUsers.Enabled = false;
            }
            else
            {
                // DisplayNotConnected may have detached the selection handler and disabled the list.
                listBoxUsers.SelectedIndexChanged -= new EventHandler(this.listBoxUsers_SelectedIndexChanged);
                // Removing before adding keeps exactly one subscription, since removing a handler
                // that is not attached has no effect.
                listBoxUsers.SelectedIndexChanged += new EventHandler(this.listBoxUsers_SelectedIndexChanged);
                listBoxUsers.Enabled = true;
            }
            return ret_val;
        }

        private void DisplayMessageBox(string message)
        {
            MessageBox.Show(message,
                            this.Text,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);

        }


        /// <summary>
        /// Matching lower-cases the name first, so "MPT" and "mpt" are both hidden; when HideUsers
        /// is false nothing is hidden.
        /// </summary>
        private bool HideThisUser(string username)
        {
            bool ret_val = false;
            if (_dvr_params.HideUsers)
            {
                if (_dvr_params.UsersToHide.Contains(username.ToLower()))
                {
                    ret_val = true;
                }
            }
            else ret_val = false;
            return ret_val;
        }

        #endregion

        #region ui_selchanged

        /// <summary>
        /// Ignores index -1, which occurs when the list is cleared. A real name loads that user's
        /// data and switches to edit mode; the sentinel switches to add mode.
        /// </summary>
        private void listBoxUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxUsers.SelectedIndex > -1)
            {
                if ((string)listBoxUsers.SelectedItem != ADD_NEW_USER_TEXT)
                {
                    DisplayUserInformation(Convert.ToString(listBoxUsers.Items[listBoxUsers.SelectedIndex]));
                    SetUIControls(true);
                }
                else
                {
                    SetUIControls(false);
                }
            }
        }

        #endregion

        #region creater_and_reset_UI

        /// <summary>
        /// Column order is fixed: index 0 is the camera number, index 1 the permission checkbox,
        /// index 2 the name. Other methods read and write Cells[1] by index, so the checkbox column
        /// must stay second.
        /// </summary>
        private void CreateCameraGrid(DataGridView grid)
        {            
            grid.RowHeadersVisible = false;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToOrderColumns = false;
            grid.AllowUserToResizeRows = false;

            DataGridViewTextBoxColumn column1 = new DataGridViewTextBoxColumn();
            column1.ReadOnly = true;
            column1.Name = "Camera #";            
            column1.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            column1.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            grid.Columns.Add(column1);

            DataGridViewCheckBoxColumn column2 = new DataGridViewCheckBoxColumn();
            column2.ReadOnly = false;
            column2.Name = "Permitted";            
            column2.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            grid.Columns.Add(column2);

            DataGridViewTextBoxColumn column3 = new DataGridViewTextBoxColumn();
            column3.ReadOnly = true;
            column3.Name = "Camera Name";            
            grid.Columns.Add(column3);
            
        }

        /// <summary>
        /// Enabling the six rights boxes first, before applying the level's defaults and
        /// visibility, keeps a box disabled by an earlier level from staying disabled. Admin also
        /// locks the camera grid with every camera permitted.
        /// </summary>
        private void ResetAccessRightsUI(UserInformation.UserLevel user_level)
        {
            SetAllAccessRightsVisible();

            UserInformation.UserAuthority user_auth = new UserInformation.UserAuthority();
            user_auth.SetDefaultAuthority(user_level);
            checkBoxBackup.Checked = user_auth.Backup;
            checkBoxNetwork.Checked = user_auth.Network;
            checkBoxPTZControl.Checked = user_auth.PTZControl;
            checkBoxSearch.Checked = user_auth.Search;
            checkBoxSettings.Checked = user_auth.Settings;
            checkBoxShutdown.Checked = user_auth.ShutDown;
            checkBoxOS.Checked = user_auth.OS;

            user_auth.SetUIVisibility(user_level);
            checkBoxBackup.Enabled = user_auth.Backup_UI_Visibility;
            checkBoxNetwork.Enabled = user_auth.Network_UI_Visibility;
            checkBoxPTZControl.Enabled = user_auth.PTZControl_UI_Visibility;
            checkBoxSearch.Enabled = user_auth.Search_UI_Visibility;
            checkBoxSettings.Enabled = user_auth.Settings_UI_Visibility;
            checkBoxShutdown.Enabled = user_auth.ShutDown_UI_Visibility;
            checkBoxOS.Enabled = user_auth.OS_UI_Visibility;

            if (user_level == UserInformation.UserLevel.Admin)
            {
                EnableCameraSelection(false);
            }
            else
            {
                EnableCameraSelection(true);
            }
        }

        /// <summary>
        /// The OS box is left out here; its enabled state comes only from the visibility values set
        /// afterwards.
        /// </summary>
        private void SetAllAccessRightsVisible()
        {
            checkBoxBackup.Enabled = true;
            checkBoxNetwork.Enabled = true;
            checkBoxPTZControl.Enabled = true;
            checkBoxSearch.Enabled = true;
            checkBoxSettings.Enabled = true;
            checkBoxShutdown.Enabled = true;
        }
        /// <summary>
        /// Rebuilds the grid with every camera permitted. For three names, rows are "1", "2" and
        /// "3", each with the checkbox true and its name; a camera index past the end of the name
        /// array gets no row.
        /// </summary>
        private void ResetCameraListUI()
        {                      
            dataGridCameras.Rows.Clear();            
            
            for (int x = 1; x <= _dvr_params.MaximumSupportedCameras; x++)
            {
                string cam_name = string.Empty;                
                if ((x - 1) < _dvr_params.CameraNames.Length)
                {
                    cam_name = _dvr_params.CameraNames[x - 1];                                                           
                    dataGridCameras.Rows.Add(x.ToString(), true, cam_name);             
                }                                                            
            }

            // Setting this fires checkBoxSelectAllCameras_CheckedChanged only when the value
            // changes, and that handler acts only while the grid is enabled.
            checkBoxSelectAllCameras.Checked = true;
        }

        /// <summary>
        /// Returns null when no user in the last fetched list has this exact, case-sensitive name.
        /// </summary>
        private UserInformation.UserInfo FindUserInfo(string username)
        {
            UserInformation.UserInfo ret_val = null;
            int index = FindUserIndex(username);
            if (index > -1)
                ret_val = _dvr_params.UserList[index];
            return ret_val;
        }

        /// <summary>
        /// Linear search that stops at the first match; returns -1 when none is found.
        /// </summary>
        private int FindUserIndex(string username)
        {
            int ret_val = -1;
            for (int x = 0; x < _dvr_params.UserList.Count; x++)
            {
                if (_dvr_params.UserList[x].Name == username)
                {
                    ret_val = x;
                    break;
                }
            }
            return ret_val;
        }

        /// <summary>
        /// Loads the named user from the cached list into all three tabs; the level branch runs
        /// first because EnableCameraSelection(false) rebuilds the grid.
        /// </summary>
        private void DisplayUserInformation(string username)
        {            
            UserInformation.UserInfo info = FindUserInfo(username);
            if (info != null)
            {
                textBoxUsername.Text = info.Name;
                textBoxPassword.Text = info.Password;
                textBoxPassword2.Text = info.Password;
                checkBoxDefaultUser.Checked= info.DefaultUser;

                switch(info.Level)
                {
                    case UserInformation.UserLevel.Admin:
                        radioAdmin.Checked = true;
                        EnableCameraSelection(false);
                        break;
                    case UserInformation.UserLevel.User:
                        radioUser.Checked = true;
                        EnableCameraSelection(true);
                        break;
                    case UserInformation.UserLevel.Guest:
                        radioGuest.Checked = true;
                        EnableCameraSelection(true);
                        break;
                }

                // Enable everything, then apply the user's visibility, so the box states come only
                // from this user's level.
                SetAllAccessRightsVisible();
                info.Authority.SetUIVisibility(info.Level);
                checkBoxBackup.Enabled = info.Authority.Backup_UI_Visibility;
                checkBoxNetwork.Enabled = info.Authority.Network_UI_Visibility;
                checkBoxPTZControl.Enabled = info.Authority.PTZControl_UI_Visibility;
                checkBoxSearch.Enabled = info.Authority.Search_UI_Visibility;
                checkBoxSettings.Enabled = info.Authority.Settings_UI_Visibility;
                checkBoxShutdown.Enabled = info.Authority.ShutDown_UI_Visibility;
                checkBoxOS.Enabled = info.Authority.OS_UI_Visibility;

                // UncheckAccessRights clears six of the boxes; every box, the OS box included, is
                // then set from the stored rights.
                UncheckAccessRights();
                checkBoxBackup.Checked = info.Authority.Backup;
                checkBoxNetwork.Checked = info.Authority.Network;
                checkBoxPTZControl.Checked = info.Authority.PTZControl;
                checkBoxSearch.Checked = info.Authority.Search;
                checkBoxSettings.Checked = info.Authority.Settings;
                checkBoxShutdown.Checked = info.Authority.ShutDown;
                checkBoxOS.Checked = info.Authority.OS;

                // Grid rows map to zero-based camera indexes: row 1 reads permission 0. This also
                // runs for Admin, overwriting the all-permitted values while the grid stays
                // disabled.
                for (int x = 1; x <= dataGridCameras.Rows.Count; x++)
                {
                    dataGridCameras.Rows[x - 1].Cells[1].Value = info.GetCameraPermission(x - 1);
                }

                dataGridCameras.Rows.Insert(0, new DataGridViewRow());
                dataGridCameras.Rows.RemoveAt(0);
            }
            else
            {
                MessageBox.Show("Error retreiving user information");
            }
        }

        /// <summary>
        /// Disabling rebuilds the grid with every camera permitted and shows the message that
        /// admins have all access; enabling keeps the current check states.
        /// </summary>
        private void EnableCameraSelection(bool enable)
        {
            labelCameraMessage.Visible = !enable;
            if (!enable)
            {
                ResetCameraListUI();
            }

            dataGridCameras.Enabled = enable;
            checkBoxSelectAllCameras.Enabled = enable;
        }

        private void UncheckAccessRights()
        {
            checkBoxBackup.Checked = false;
            checkBoxNetwork.Checked = false;
            checkBoxPTZControl.Checked = false;
            checkBoxSearch.Checked = false;
            checkBoxSettings.Checked = false;
            checkBoxShutdown.Checked = false;
        }

        #endregion

        /// <summary>
        /// Fills user_info from the form and returns true only if all three text boxes are filled,
        /// a user who is already the default keeps the default box checked, and both password
        /// entries match ignoring case. Each failure shows its own message and leaves user_info
        /// unchanged.
        /// </summary>
        private bool GetUserInfoFromUI(ref UserInformation.UserInfo user_info)            
        {
            bool ret_val = false;
            
            if ((!string.IsNullOrEmpty(textBoxUsername.Text))&&        
                (!string.IsNullOrEmpty(textBoxPassword.Text))&&
                (!string.IsNullOrEmpty(textBoxPassword2.Text)))
            {                                
                // Blocks clearing the default flag: if user_info arrives marked default and the
                // box is unchecked, the update is refused.
                if (!user_info.DefaultUser || checkBoxDefaultUser.Checked)
                {
                    if (string.Compare(textBoxPassword.Text, textBoxPassword2.Text, true) == 0)
                    {
                        // Name and password are stored lower-cased, so the list shows the
                        // lower-case name after a refresh.
                        user_info.Name = textBoxUsername.Text.ToLower();
                        user_info.Password = textBoxPassword.Text.ToLower();
                        user_info.Level = GetUILevel();
                        user_info.DefaultUser = checkBoxDefaultUser.Checked;
                       
                        user_info.Authority.Backup = checkBoxBackup.Checked;
                        user_info.Authority.Network = checkBoxNetwork.Checked;
                        user_info.Authority.PTZControl = checkBoxPTZControl.Checked;
                        user_info.Authority.Search = checkBoxSearch.Checked;
                        user_info.Authority.Settings = checkBoxSettings.Checked;
                        user_info.Authority.ShutDown = checkBoxShutdown.Checked;
                        user_info.Authority.OS = checkBoxOS.Checked;

                        // Row x maps to camera index x; each checkbox cell is cast straight to
                        // bool, as ResetCameraListUI fills them with true.
                        for (int x = 0; x < dataGridCameras.Rows.Count; x++)
                        {
                            bool permitted = (bool)dataGridCameras.Rows[x].Cells[1].Value;
                            user_info.SetCameraPermission(x, permitted);
                        }

                        ret_val = true;
                    }
                    else
                    {
                        MessageBox.Show("Passwords do not match.",
                                        this.Text,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand);
                    }
                }
                else
                {
                    MessageBox.Show("Update Failed.\r\nThe selected user is currenty set as the default user.\r\nSet another user as the default first, then try again.",
                                    this.Text,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand);
                }
            }
            else
            {
                MessageBox.Show("Username or password missing.",
                                this.Text,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
            }

            return ret_val;
        }

        /// <summary>
        /// Falls through to Guest when neither Admin nor User is checked.
        /// </summary>
        private UserInformation.UserLevel GetUILevel()
        {
            if (radioAdmin.Checked) return UserInformation.UserLevel.Admin;
            else if (radioUser.Checked) return UserInformation.UserLevel.User;
            else return UserInformation.UserLevel.Guest;
        }

        #region buttonClicks
        
        private void Form1_Load(object sender, EventArgs e)
        {            
        }

        /// <summary>
        /// The new user is added to the cached list before the server call and removed again if the
        /// call fails or throws, so the cache matches the server. On success the list is reloaded
        /// and the lower-cased name selected.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            UserInformation.UserInfo user_info = new UserInformation.UserInfo();
            if (GetUserInfoFromUI(ref user_info))
            {                 
                if (CheckIfConnected())
                {                    
                    _dvr_params.UserList.Add(user_info);
                    bool result = false;
                    try
                    {
                        result = _client.TheService.UserManagementAdd(user_info);
                    }
                    catch (Exception)
                    { }
                    if (!result)
                    {                        
                        _dvr_params.UserList.Remove(user_info);
                        DisplayMessageBox("Failed to add user");
                    }
                    else
                    {
                        if (RefreshUserList()) listBoxUsers.SelectedItem = user_info.Name;
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation before deleting through the service. The result stays Cancel
        /// unless confirmed, so the list is reloaded only after an OK, whether or not the delete
        /// itself succeeded.
        /// </summary>
        private void DeleteUser()
        {
            DialogResult result = DialogResult.Cancel;
            if (listBoxUsers.SelectedIndex > -1)
            {
                string username = Convert.ToString(listBoxUsers.Items[listBoxUsers.SelectedIndex]);
                // Compares trimmed and ignoring case, so " Admin " matches "admin".
                if (string.Compare(username.Trim(), _master_user.Trim(), true) != 0)
                {
                    result = MessageBox.Show("Delete user : " + username,
                                   "Confirm ?",
                                   MessageBoxButtons.OKCancel,
                                   MessageBoxIcon.Question);
                    if (result == DialogResult.OK)
                    {
                        if (CheckIfConnected())
                        {
                            bool successful_delete = false;
                            try
                            {
                                successful_delete = _client.TheService.UserManagementDelete(username);
                            }
                            catch (Exception) {}
                            if (!successful_delete)
                            {
                                DisplayMessageBox("Failed to delete user.");
                            }                           
                        }
                    }
                }
            }
            else
            {               
                DisplayMessageBox("Please select a user first");
            }

            if (result == DialogResult.OK)
            {
                if (RefreshUserList())
                {
                    if (listBoxUsers.Items.Count > 0) listBoxUsers.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then builds new data from the form, looks the original name up on
        /// the server to get its index and updates by that index. The old name is used for the
        /// lookup, so a user can be renamed.
        /// </summary>
        private void EditUser()
        {
            if (listBoxUsers.SelectedIndex > -1)
            {
                string username = Convert.ToString(listBoxUsers.Items[listBoxUsers.SelectedIndex]);
                if (string.Compare(username, _master_user, true) != 0)
                {
                    DialogResult result = DialogResult.Cancel;
                    result = MessageBox.Show("Update user : " + username,
                                        "Confirm ?",
                                        MessageBoxButtons.OKCancel,
                                        MessageBoxIcon.Question);
                    if (result == DialogResult.OK)
                    {
                        UserInformation.UserInfo new_info = new UserInformation.UserInfo();
                        // Carries the selected user's default flag, which GetUserInfoFromUI keeps from being cleared.
                        new_info.DefaultUser = FindUserInfo(username).DefaultUser;
                        UserInformation.UserInfo existing_info;
                        int index = 0;
                        if (GetUserInfoFromUI(ref new_info))
                        {
                            if (CheckIfConnected())
                            {
                                bool successful_update = false;
                                try
                                {
                                    // The service returns the position used by
                                    // UserManagementUpdate; if the lookup fails or throws, the
                                    // update is not attempted.
                                    successful_update = _client.TheService.UserManagementExists(username, out index, out existing_info);
                                }
                                catch (Exception) {}
                                if (successful_update)
                                {
                                    successful_update = false;
                                    try
                                    {
                                        successful_update = _client.TheService.UserManagementUpdate(index, new_info);
                                    }
                                    catch (Exception) {}
                                    if (!successful_update) DisplayMessageBox("Failed to update user");
                                    else
                                    {
                                        if (RefreshUserList())
                                        {
                                            // The name is checked before selecting it, as the
                                            // updated user may be one that the hide list leaves
                                            // out.
                                            if (listBoxUsers.Items.Contains(new_info.Name))
                                            {
                                                listBoxUsers.SelectedItem = new_info.Name;
                                            }
                                        }
                                    }
                                }
                                else DisplayMessageBox("User to upadte not found");
                            }                            
                        }
                    }
                }                
            }
            else
            {                
                DisplayMessageBox("Please select a user first");
            }
        }     

        #endregion

        /// <summary>
        /// Copies the Select All state into every permission cell, but only while the grid is
        /// enabled, so Admin's locked all-permitted grid is left as it is.
        /// </summary>
        private void checkBoxSelectAllCameras_CheckedChanged(object sender, EventArgs e)
        {
            if (dataGridCameras.Enabled)
            {
                for (int x = 0; x < dataGridCameras.Rows.Count; x++)
                {
                    dataGridCameras.Rows[x].Cells[1].Value = checkBoxSelectAllCameras.Checked;
                }
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            DeleteUser();
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            EditUser();
        }

        /// <summary>
        /// Built as a field initializer, so it exists before the constructor copies the address,
        /// port and service name into it.
        /// </summary>
        private WCFClientHelper<IClipStatus> _client = new WCFClientHelper<IClipStatus>();

        /// <summary>
        /// Shows the not-connected state as a side effect when the client reports no connection.
        /// </summary>
        private bool CheckIfConnected()
        {
            bool ret_val = _client.IsConnected();
            if (!ret_val)
            {
                DisplayNotConnected();
            }
            return ret_val;
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container only when called from Dispose, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: creates and places the user list, the three tabs for user details,
        /// camera permissions and system permissions, and the four buttons, and wires the button
        /// and Select All handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.listBoxUsers = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.textBoxPassword2 = new System.Windows.Forms.TextBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioGuest = new System.Windows.Forms.RadioButton();
            this.radioUser = new System.Windows.Forms.RadioButton();
            this.radioAdmin = new System.Windows.Forms.RadioButton();
            this.checkBoxDefaultUser = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.labelCameraMessage = new System.Windows.Forms.Label();
            this.checkBoxSelectAllCameras = new System.Windows.Forms.CheckBox();
            this.dataGridCameras = new System.Windows.Forms.DataGridView();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.checkBoxOS = new System.Windows.Forms.CheckBox();
            this.checkBoxShutdown = new System.Windows.Forms.CheckBox();
            this.checkBoxPTZControl = new System.Windows.Forms.CheckBox();
            this.checkBoxBackup = new System.Windows.Forms.CheckBox();
            this.checkBoxSettings = new System.Windows.Forms.CheckBox();
            this.checkBoxSearch = new System.Windows.Forms.CheckBox();
            this.checkBoxNetwork = new System.Windows.Forms.CheckBox();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonExit = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridCameras)).BeginInit();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBoxUsers
            // 
            this.listBoxUsers.FormattingEnabled = true;
            this.listBoxUsers.Location = new System.Drawing.Point(26, 46);
            this.listBoxUsers.Name = "listBoxUsers";
            this.listBoxUsers.Size = new System.Drawing.Size(173, 251);
            this.listBoxUsers.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Existing Users";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(217, 26);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(391, 271);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.textBoxPassword2);
            this.tabPage1.Controls.Add(this.textBoxPassword);
            this.tabPage1.Controls.Add(this.textBoxUsername);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.checkBoxDefaultUser);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(383, 245);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "User Information";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // textBoxPassword2
            // 
            this.textBoxPassword2.Location = new System.Drawing.Point(156, 75);
            this.textBoxPassword2.Name = "textBoxPassword2";
            this.textBoxPassword2.PasswordChar = '*';
            this.textBoxPassword2.Size = new System.Drawing.Size(179, 20);
            this.textBoxPassword2.TabIndex = 10;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(156, 46);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(179, 20);
            this.textBoxPassword.TabIndex = 9;
            // 
            // textBoxUsername
            // 
            this.textBoxUsername.Location = new System.Drawing.Point(156, 17);
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.Size = new System.Drawing.Size(179, 20);
            this.textBoxUsername.TabIndex = 8;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioGuest);
            this.groupBox1.Controls.Add(this.radioUser);
            this.groupBox1.Controls.Add(this.radioAdmin);
            this.groupBox1.Location = new System.Drawing.Point(26, 123);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(179, 105);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Authority Level";
            // 
            // radioGuest
            // 
            this.radioGuest.AutoSize = true;
            this.radioGuest.Location = new System.Drawing.Point(16, 65);
            this.radioGuest.Name = "radioGuest";
            this.radioGuest.Size = new System.Drawing.Size(53, 17);
            this.radioGuest.TabIndex = 2;
            this.radioGuest.TabStop = true;
            this.radioGuest.Text = "Guest";
            this.radioGuest.UseVisualStyleBackColor = true;
            // 
            // radioUser
            // 
            this.radioUser.AutoSize = true;
            this.radioUser.Location = new System.Drawing.Point(16, 42);
            this.radioUser.Name = "radioUser";
            this.radioUser.Size = new System.Drawing.Size(76, 17);
            this.radioUser.TabIndex = 1;
            this.radioUser.TabStop = true;
            this.radioUser.Text = "Basic User";
            this.radioUser.UseVisualStyleBackColor = true;
            // 
            // radioAdmin
            // 
            this.radioAdmin.AutoSize = true;
            this.radioAdmin.Location = new System.Drawing.Point(16, 19);
            this.radioAdmin.Name = "radioAdmin";
            this.radioAdmin.Size = new System.Drawing.Size(85, 17);
            this.radioAdmin.TabIndex = 0;
            this.radioAdmin.TabStop = true;
            this.radioAdmin.Text = "Administrator";
            this.radioAdmin.UseVisualStyleBackColor = true;
            // 
            // checkBoxDefaultUser
            // 
            this.checkBoxDefaultUser.AutoSize = true;
            this.checkBoxDefaultUser.Location = new System.Drawing.Point(216, 142);
            this.checkBoxDefaultUser.Name = "checkBoxDefaultUser";
            this.checkBoxDefaultUser.Size = new System.Drawing.Size(119, 17);
            this.checkBoxDefaultUser.TabIndex = 6;
            this.checkBoxDefaultUser.Text = "Set As Default User";
            this.checkBoxDefaultUser.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(23, 78);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(103, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Re-enter Password :";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(23, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Password :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Username :";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.labelCameraMessage);
            this.tabPage2.Controls.Add(this.checkBoxSelectAllCameras);
            this.tabPage2.Controls.Add(this.dataGridCameras);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(383, 245);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Camera Permissions";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // labelCameraMessage
            // 
            this.labelCameraMessage.AutoSize = true;
            this.labelCameraMessage.Location = new System.Drawing.Point(119, 17);
            this.labelCameraMessage.Name = "labelCameraMessage";
            this.labelCameraMessage.Size = new System.Drawing.Size(207, 13);
            this.labelCameraMessage.TabIndex = 2;
            this.labelCameraMessage.Text = "Cannot modify. Admin level has all access.";
            // 
            // checkBoxSelectAllCameras
            // 
            this.checkBoxSelectAllCameras.AutoSize = true;
            this.checkBoxSelectAllCameras.Location = new System.Drawing.Point(6, 16);
            this.checkBoxSelectAllCameras.Name = "checkBoxSelectAllCameras";
            this.checkBoxSelectAllCameras.Size = new System.Drawing.Size(70, 17);
            this.checkBoxSelectAllCameras.TabIndex = 1;
            this.checkBoxSelectAllCameras.Text = "Select All";
            this.checkBoxSelectAllCameras.UseVisualStyleBackColor = true;
            this.checkBoxSelectAllCameras.CheckedChanged += new System.EventHandler(this.checkBoxSelectAllCameras_CheckedChanged);
            // 
            // dataGridCameras
            // 
            this.dataGridCameras.AllowUserToAddRows = false;
            this.dataGridCameras.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridCameras.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridCameras.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridCameras.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridCameras.Location = new System.Drawing.Point(6, 50);
            this.dataGridCameras.Name = "dataGridCameras";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridCameras.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridCameras.Size = new System.Drawing.Size(371, 189);
            this.dataGridCameras.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.checkBoxOS);
            this.tabPage3.Controls.Add(this.checkBoxShutdown);
            this.tabPage3.Controls.Add(this.checkBoxPTZControl);
            this.tabPage3.Controls.Add(this.checkBoxBackup);
            this.tabPage3.Controls.Add(this.checkBoxSettings);
            this.tabPage3.Controls.Add(this.checkBoxSearch);
            this.tabPage3.Controls.Add(this.checkBoxNetwork);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(383, 245);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "System Permissions";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // checkBoxOS
            // 
            this.checkBoxOS.AutoSize = true;
            this.checkBoxOS.Location = new System.Drawing.Point(210, 119);
            this.checkBoxOS.Name = "checkBoxOS";
            this.checkBoxOS.Size = new System.Drawing.Size(147, 17);
            this.checkBoxOS.TabIndex = 6;
            this.checkBoxOS.Text = "Operating System Access";
            this.checkBoxOS.UseVisualStyleBackColor = true;
            // 
            // checkBoxShutdown
            // 
            this.checkBoxShutdown.AutoSize = true;
            this.checkBoxShutdown.Location = new System.Drawing.Point(210, 80);
            this.checkBoxShutdown.Name = "checkBoxShutdown";
            this.checkBoxShutdown.Size = new System.Drawing.Size(160, 17);
            this.checkBoxShutdown.TabIndex = 5;
            this.checkBoxShutdown.Text = "Turn Off/Shut Down System";
            this.checkBoxShutdown.UseVisualStyleBackColor = true;
            // 
            // checkBoxPTZControl
            // 
            this.checkBoxPTZControl.AutoSize = true;
            this.checkBoxPTZControl.Location = new System.Drawing.Point(210, 44);
            this.checkBoxPTZControl.Name = "checkBoxPTZControl";
            this.checkBoxPTZControl.Size = new System.Drawing.Size(83, 17);
            this.checkBoxPTZControl.TabIndex = 4;
            this.checkBoxPTZControl.Text = "Control PTZ";
            this.checkBoxPTZControl.UseVisualStyleBackColor = true;
            // 
            // checkBoxBackup
            // 
            this.checkBoxBackup.AutoSize = true;
            this.checkBoxBackup.Location = new System.Drawing.Point(40, 159);
            this.checkBoxBackup.Name = "checkBoxBackup";
            this.checkBoxBackup.Size = new System.Drawing.Size(93, 17);
            this.checkBoxBackup.TabIndex = 3;
            this.checkBoxBackup.Text = "Backup Video";
            this.checkBoxBackup.UseVisualStyleBackColor = true;
            // 
            // checkBoxSettings
            // 
            this.checkBoxSettings.AutoSize = true;
            this.checkBoxSettings.Location = new System.Drawing.Point(40, 119);
            this.checkBoxSettings.Name = "checkBoxSettings";
            this.checkBoxSettings.Size = new System.Drawing.Size(141, 17);
            this.checkBoxSettings.TabIndex = 2;
            this.checkBoxSettings.Text = "Change System Settings";
            this.checkBoxSettings.UseVisualStyleBackColor = true;
            // 
            // checkBoxSearch
            // 
            this.checkBoxSearch.AutoSize = true;
            this.checkBoxSearch.Location = new System.Drawing.Point(40, 80);
            this.checkBoxSearch.Name = "checkBoxSearch";
            this.checkBoxSearch.Size = new System.Drawing.Size(90, 17);
            this.checkBoxSearch.TabIndex = 1;
            this.checkBoxSearch.Text = "Search Video";
            this.checkBoxSearch.UseVisualStyleBackColor = true;
            // 
            // checkBoxNetwork
            // 
            this.checkBoxNetwork.AutoSize = true;
            this.checkBoxNetwork.Location = new System.Drawing.Point(40, 44);
            this.checkBoxNetwork.Name = "checkBoxNetwork";
            this.checkBoxNetwork.Size = new System.Drawing.Size(125, 17);
            this.checkBoxNetwork.TabIndex = 0;
            this.checkBoxNetwork.Text = "Remote Connections";
            this.checkBoxNetwork.UseVisualStyleBackColor = true;
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Location = new System.Drawing.Point(290, 308);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(67, 28);
            this.buttonUpdate.TabIndex = 3;
            this.buttonUpdate.Text = "Update";
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(217, 308);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(67, 28);
            this.buttonAdd.TabIndex = 4;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(363, 308);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(67, 28);
            this.buttonDelete.TabIndex = 5;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.Location = new System.Drawing.Point(541, 308);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(67, 28);
            this.buttonExit.TabIndex = 6;
            this.buttonExit.Text = "Exit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // UserManagementForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(620, 348);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listBoxUsers);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserManagementForm";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridCameras)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Controls created by InitializeComponent; the constructor and Form1_Shown attach the
        /// remaining handlers to them.
        /// </summary>
        private System.Windows.Forms.ListBox listBoxUsers;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBoxDefaultUser;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton radioGuest;
        private System.Windows.Forms.RadioButton radioUser;
        private System.Windows.Forms.RadioButton radioAdmin;
        private System.Windows.Forms.DataGridView dataGridCameras;
        private System.Windows.Forms.CheckBox checkBoxPTZControl;
        private System.Windows.Forms.CheckBox checkBoxBackup;
        private System.Windows.Forms.CheckBox checkBoxSettings;
        private System.Windows.Forms.CheckBox checkBoxSearch;
        private System.Windows.Forms.CheckBox checkBoxNetwork;
        private System.Windows.Forms.CheckBox checkBoxSelectAllCameras;
        private System.Windows.Forms.CheckBox checkBoxOS;
        private System.Windows.Forms.CheckBox checkBoxShutdown;
        private System.Windows.Forms.Button buttonUpdate;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.Label labelCameraMessage;
        private System.Windows.Forms.TextBox textBoxPassword2;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.TextBox textBoxUsername;
    }
}
