/*
 * Holds seven permission flags and seven separate UI visibility flags, and converts the
 * permissions to and from a seven-character profile code of '1' and '0' characters. Permissions
 * come from the string constructor, level defaults, single-section grants or the property setters.
 * Every path except the constructors ends in SetAuthorityString, which rebuilds the code and
 * passes it to AuthorityChanged. Visibility flags are set only per user level and never affect the
 * code. The event's field is excluded from binary serialization.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;

namespace VideoClipBuilder.Common.UserInformation
{
    [Serializable]
    [DataContract]
    public class UserAuthority
    {
        //where to save as bool vars
        private const int PROFILESTRING_INDEX_BACKUP = 4;
        /// <summary>
        /// Together with Backup at 4, these fill positions 0 to 6 exactly once. Their order differs
        /// from AuthoritySections, so an enum value is not a position.
        /// </summary>
        private const int PROFILESTRING_INDEX_SETTINGS = 0;
        private const int PROFILESTRING_INDEX_SEARCH = 1;
        private const int PROFILESTRING_INDEX_NETWORK = 3;
        private const int PROFILESTRING_INDEX_SHUTDOWN = 5;
        private const int PROFILESTRING_INDEX_PTZCONTROL = 6;
        private const int PROFILESTRING_INDEX_OS = 2;

        //call back when value changed
        public delegate void AuthorityChangedDelegate(string authority_profile_string_part);
        /// <summary>
        /// The attribute targets the compiler-made delegate field, so subscribers are left out of
        /// binary serialization.
        /// </summary>
        [field: NonSerialized]
        public event AuthorityChangedDelegate AuthorityChanged;

        /// <summary>
        /// na is not a permission; SetAuthority treats it as a request to clear every flag.
        /// </summary>
        [DataContract]
        public enum AuthoritySections
        {
            na, 
            Backup,
            Settings,
            Search,
            Network,
            Shutdown,
            PTZControl,
            OS
        };

        #region UI Visibility variables

        private bool _x_ignored;
        
        /// <summary>
        /// Each visibility getter reads a field that only SetUIVisibility assigns. These fields are
        /// independent of the permissions, so Admin visibility shows OS while the Admin defaults
        /// leave OS false.
        /// </summary>
        [DataMember]
        public bool OS_UI_Visibility
        {
            get { return _OS_UI_Visibility; }
            set { _x_ignored = value; }
        }
        [DataMember]
        public bool PTZControl_UI_Visibility
        {
            get { return _PTZControl_UI_Visibility; }
            set { _x_ignored = value; }
        }
        [DataMember]
        public bool ShutDown_UI_Visibility
        {
            get { return _ShutDown_UI_Visibility; }
            set { _x_ignored = value; }
        }
        [DataMember]
        public bool Network_UI_Visibility
        {
            get { return _Network_UI_Visibility; }
            set { _x_ignored = value; }
        }
        [DataMember]
        public bool Search_UI_Visibility
        {
            get { return _Search_UI_Visibility; }
            set { _x_ignored = value; }
        }
        [DataMember]
        public bool Settings_UI_Visibility
        {
            get { return _Settings_UI_Visibility; }
            set { _x_ignored = value; }
        }
        [DataMember]
        public bool Backup_UI_Visibility
        {
            get { return _Backup_UI_Visibility; }
            set { _x_ignored = value; }
        }
        #endregion

        #region Authority Variables and their properties

        private bool _Backup;
        private bool _Settings;
        private bool _Search;
        private bool _Network;
        private bool _ShutDown;
        private bool _PTZControl;
        private bool _OS;

        private bool _Backup_UI_Visibility;
        private bool _Settings_UI_Visibility;
        private bool _Search_UI_Visibility;
        private bool _Network_UI_Visibility;
        private bool _ShutDown_UI_Visibility;
        private bool _PTZControl_UI_Visibility;
        private bool _OS_UI_Visibility;

        /// <summary>
        /// Every permission setter rebuilds the code and raises AuthorityChanged even when the
        /// value is unchanged, so setting all seven in a row raises the event seven times.
        /// </summary>
        [DataMember]
        public bool OS
        {
            get { return _OS; }
            set 
            { 
                _OS = value;
                SetAuthorityString();
            }
        }
        [DataMember]
        public bool PTZControl
        {
            get { return _PTZControl; }
            set 
            { 
                _PTZControl = value;
                SetAuthorityString();
            }
        }
        [DataMember]
        public bool ShutDown
        {
            get { return _ShutDown; }
            set 
            { 
                _ShutDown = value;
                SetAuthorityString();
            }
        }
        [DataMember]
        public bool Network
        {
            get { return _Network; }
            set 
            { 
                _Network = value;
                SetAuthorityString();
            }
        }
        [DataMember]
        public bool Search
        {
            get { return _Search; }
            set 
            { 
                _Search = value;
                SetAuthorityString();
            }
        }
        [DataMember]
        public bool Settings
        {
            get { return _Settings; }
            set 
            { 
                _Settings = value;
                SetAuthorityString();
            }
        }
        [DataMember]
        public bool Backup
        {
            get { return _Backup; }
            set 
            { 
                _Backup = value;
                SetAuthorityString();
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Starts with no permissions and Guest visibility, which shows only Network. ClearAll does
        /// not call SetAuthorityString, so no event fires here.
        /// </summary>
        public UserAuthority()
        {
            ClearAll();
            SetUIVisibility(UserInformation.UserLevel.Guest);
        }
        /// <summary>
        /// Resets only the permission flags; the visibility flags keep their values.
        /// </summary>
        private void ClearAll()
        {
            _Backup = false;
            _Settings = false;
            _Search = false;
            _Network = false;
            _ShutDown = false;
            _PTZControl = false;
            _OS = false;
        }
        /// <summary>
        /// This only grants permissions. Apart from na, nothing here sets a flag back to false. Like
        /// the permission setters, it rebuilds the profile code and raises AuthorityChanged.
        /// </summary>
        public void SetAuthority(AuthoritySections section_to_set)
        {
            switch (section_to_set)
            {
                case AuthoritySections.na:
                    ClearAll();
                    break;
                case AuthoritySections.Backup:
                    _Backup = true;
                    break;
                case AuthoritySections.Settings:
                    _Settings = true;
                    break;
                case AuthoritySections.Search:
                    _Search = true;
                    break;
                case AuthoritySections.Network:
                    _Network = true;
                    break;
                case AuthoritySections.Shutdown:
                    _ShutDown = true;
                    break;
                case AuthoritySections.PTZControl:
                    _PTZControl = true;
                    break;
                
                case AuthoritySections.OS:
                    _OS = true;
                    break;
            }
            // This is reached for every section, so AuthorityChanged fires even when the grant
            // changes nothing.
            SetAuthorityString();
        }
        /// <summary>
        /// Parses a stored profile code. Null, empty, or shorter than seven characters leaves every
        /// permission false. Characters past the seventh are ignored, and any character other than
        /// '1' reads as false. For example, "1101111" gives OS false and the other six true. This
        /// constructor sets no visibility flags and raises no event.
        /// </summary>
        public UserAuthority(string user_profile_string)
        {
            if (string.IsNullOrEmpty(user_profile_string))
                return;
            if (user_profile_string.Length < 7)
                return;
            // Each flag reads the single character at its fixed index; the length check guarantees
            // that index 6 exists.
            _Backup = (user_profile_string.Substring(PROFILESTRING_INDEX_BACKUP, 1) == "1" ? true : false);
            _Settings = (user_profile_string.Substring(PROFILESTRING_INDEX_SETTINGS, 1) == "1" ? true : false);
            _Search = (user_profile_string.Substring(PROFILESTRING_INDEX_SEARCH, 1) == "1" ? true : false);
            _Network = (user_profile_string.Substring(PROFILESTRING_INDEX_NETWORK, 1) == "1" ? true : false);
            _ShutDown = (user_profile_string.Substring(PROFILESTRING_INDEX_SHUTDOWN, 1) == "1" ? true : false);
            _PTZControl = (user_profile_string.Substring(PROFILESTRING_INDEX_PTZCONTROL, 1) == "1" ? true : false);
            _OS = (user_profile_string.Substring(PROFILESTRING_INDEX_OS, 1) == "1" ? true : false);
        }
        /// <summary>
        /// Overwrites all seven permissions for the level and raises AuthorityChanged once. The
        /// resulting codes are Admin "1101111", User "0101101" and Guest "0001000". A level value
        /// outside these three leaves the flags as they were but still raises the event.
        /// </summary>
        public void SetDefaultAuthority(UserLevel user_level)
        {
            switch (user_level)
            {
                case UserLevel.Admin:
                    _Backup = true;
                    _Network = true;
                    _PTZControl = true;
                    _Search = true;
                    _Settings = true;
                    _ShutDown = true;
                    _OS = false;
                    break;
                case UserLevel.User:
                    _Backup = true;
                    _Network = true;
                    _PTZControl = true;
                    _Search = true;
                    _Settings = false;
                    _ShutDown = false;
                    _OS = false;
                    break;
                case UserLevel.Guest:
                    _Backup = false;
                    _Network = true;
                    _PTZControl = false;
                    _Search = false;
                    _Settings = false;
                    _ShutDown = false;
                    _OS = false;
                    break;
            }
            SetAuthorityString();
        }
        /// <summary>
        /// Follows the same pattern as the defaults, except that Admin also shows OS. It leaves the
        /// permissions untouched and raises no event.
        /// </summary>
        public void SetUIVisibility(UserLevel user_level)
        {
            switch (user_level)
            {
                case UserLevel.Admin:
                    _Backup_UI_Visibility = true;
                    _Network_UI_Visibility = true;
                    _PTZControl_UI_Visibility = true;
                    _Search_UI_Visibility = true;
                    _Settings_UI_Visibility = true;
                    _ShutDown_UI_Visibility = true;
                    _OS_UI_Visibility = true;
                    break;
                case UserLevel.User:
                    _Backup_UI_Visibility = true;
                    _Network_UI_Visibility = true;
                    _PTZControl_UI_Visibility = true;
                    _Search_UI_Visibility = true;
                    _Settings_UI_Visibility = false;
                    _ShutDown_UI_Visibility = false;
                    _OS_UI_Visibility = false;
                    break;
                case UserLevel.Guest:
                    _Backup_UI_Visibility = false;
                    _Network_UI_Visibility = true;
                    _PTZControl_UI_Visibility = false;
                    _Search_UI_Visibility = false;
                    _Settings_UI_Visibility = false;
                    _ShutDown_UI_Visibility = false;
                    _OS_UI_Visibility = false;
                    break;
            }
        }
        #endregion

        #region private functions
        /// <summary>
        /// Starts from seven '0' characters. For each flag it inserts the new character at the
        /// flag's index, then removes the old one that was pushed one place right, so the length
        /// stays seven. For example, inserting "1" for Network at 3 gives "00010000", and removing
        /// at 4 gives "0001000". The event receives the whole code, not only the changed character.
        /// </summary>
        private string SetAuthorityString()
        {
            StringBuilder sb = new StringBuilder("0000000");
            sb.Insert(PROFILESTRING_INDEX_BACKUP, (_Backup) ? "1" : "0");
            sb.Remove(PROFILESTRING_INDEX_BACKUP + 1, 1);

            sb.Insert(PROFILESTRING_INDEX_SETTINGS, (_Settings) ? "1" : "0");
            sb.Remove(PROFILESTRING_INDEX_SETTINGS + 1, 1);

            sb.Insert(PROFILESTRING_INDEX_SEARCH, (_Search) ? "1" : "0");
            sb.Remove(PROFILESTRING_INDEX_SEARCH + 1, 1);

            sb.Insert(PROFILESTRING_INDEX_NETWORK, (_Network) ? "1" : "0");
            sb.Remove(PROFILESTRING_INDEX_NETWORK + 1, 1);

            sb.Insert(PROFILESTRING_INDEX_SHUTDOWN, (_ShutDown) ? "1" : "0");
            sb.Remove(PROFILESTRING_INDEX_SHUTDOWN + 1, 1);

            sb.Insert(PROFILESTRING_INDEX_PTZCONTROL, (_PTZControl) ? "1" : "0");
            sb.Remove(PROFILESTRING_INDEX_PTZCONTROL + 1, 1);

            sb.Insert(PROFILESTRING_INDEX_OS, (_OS) ? "1" : "0");
            sb.Remove(PROFILESTRING_INDEX_OS + 1, 1);

            //call the back
            if (AuthorityChanged != null)
                AuthorityChanged(sb.ToString());

            // Returns the same code that AuthorityChanged subscribers just received.
            return sb.ToString();
        }
        #endregion
    }
}
