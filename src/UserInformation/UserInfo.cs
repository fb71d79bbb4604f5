/*
 * Holds one user account as a name, a password and a profile string that packs authority flags, a
 * user level and a camera permission mask, and keeps that string in step with the parsed values.
 * Setting ProfileString rebuilds the authority object, the level and the 32-entry camera array
 * from it. Setting Level, a camera or Authority writes back into the matching part of the string.
 * The authority object reports its changes through AuthorityChanged, whose handler rewrites the
 * characters before index 7. Index 7 holds the level digit, indexes 8 to 11 hold cameras 16 to 31
 * in hex, and indexes 12 to 15 hold cameras 0 to 15.
 */
using System;
using System.Collections.Generic;
namespace VideoClipBuilder.Common.UserInformation
{
    [Serializable()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class UserInfo
    {
        /// <summary>
        /// Starting profile strings, one per level, each 16 characters with the level digit at
        /// index 7 and an eight-digit hex camera mask after it.
        /// </summary>
        private const string TEMPLATE_BASE_ADMIN = "11011110FFFFFFFF";
        private const string TEMPLATE_BASE_USER = "01011011FFFFFFFF";
        private const string TEMPLATE_BASE_GUEST = "00010002FFFFFFFF";
        /// <summary>
        /// Position of the level digit; characters before it come from the authority object and the
        /// camera mask starts right after it.
        /// </summary>
        private const int PROFILESTRING_INDEX_USERLEVEL = 7;

        private string _Name;
        private string _Password;
        private string _ProfileString;
        private UserLevel _Level;
        private bool _DefaultUser;
        private UserAuthority _Authority;
        /// <summary>
        /// Camera permissions indexed by camera number, fixed at 32 entries to match the eight hex
        /// digits of the mask.
        /// </summary>
        private bool[] _Camera;
        private int _ClientAutoDisconnect;
        private int _Unknown_NotifyLogin;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProfileString
        {
            get { return _ProfileString; }
            set
            {
                _ProfileString = value;
                // A fresh authority object is built from the new string and subscribed, so later
                // flag changes flow back into the string; level and cameras are then parsed from
                // the same string.
                this._Authority = new UserAuthority(this._ProfileString);
                this._Authority.AuthorityChanged += new UserAuthority.AuthorityChangedDelegate(_Authority_AuthorityChanged);
                this._Level = ParseUserLevel(this._ProfileString);
                this._Camera = ParseCameras(this._ProfileString);
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserLevel Level
        {
            get { return _Level; }
            set
            {
                _Level = value;
                // The level digit and the flags forced off for that level are written first, then
                // the authority object applies its defaults for the level.
                SetUserLevelString();
                this._Authority.SetDefaultAuthority(this._Level);
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DefaultUser
        {
            get { return _DefaultUser; }
            set { _DefaultUser = value; }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserAuthority Authority
        {
            get { return _Authority; }
            set
            {
                // Flags are copied into the existing object rather than storing value, so the
                // AuthorityChanged subscription is kept; value must not be null.
                if (this._Authority == null)
                {
                    this._Authority = new UserAuthority();
                    this._Authority.AuthorityChanged += new UserAuthority.AuthorityChangedDelegate(_Authority_AuthorityChanged);
                }
                this._Authority.Backup = value.Backup;
                this._Authority.Network = value.Network;
                this._Authority.OS = value.OS;
                this._Authority.PTZControl = value.PTZControl;
                this._Authority.Search = value.Search;
                this._Authority.Settings = value.Settings;
                this._Authority.ShutDown = value.ShutDown;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ClientAutoDisconnect
        {
            get { return _ClientAutoDisconnect; }
            set { _ClientAutoDisconnect = value; }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Unknown_NotifyLogin
        {
            get { return _Unknown_NotifyLogin; }
            set { _Unknown_NotifyLogin = value; }
        }

        // Constructors
        public UserInfo()
        {
            this._Name = string.Empty;
            this._Password = string.Empty;
            this._Level = UserLevel.Guest;
            this._DefaultUser = false;
            this._ClientAutoDisconnect = 0;
            this._Unknown_NotifyLogin = 0;
            this._Authority = new UserAuthority();
            this._Authority.AuthorityChanged += new UserAuthority.AuthorityChangedDelegate(_Authority_AuthorityChanged);
            // All 32 cameras start denied.
            this._Camera = new bool[32];
            for (int i = 0; i < this._Camera.Length; i++)
            {
                this._Camera[i] = false;
            }
            this._ProfileString = TEMPLATE_BASE_GUEST;
            // The template's mask grants every camera, so it is rewritten from the cameras above.
            this.SetCameraString();
        }

        // Internal methods
        private void _Authority_AuthorityChanged(string authority_profile_string_part)
        {
            // Keeps the level digit and camera mask from index 7 onward and puts the reported
            // authority part in front; an empty string is first replaced with the Guest template
            // so Substring has characters to keep.
            if (string.IsNullOrEmpty(this._ProfileString)) this._ProfileString = TEMPLATE_BASE_GUEST;
            this._ProfileString = authority_profile_string_part + this._ProfileString.Substring(PROFILESTRING_INDEX_USERLEVEL);
        }
        public void SetCameraPermission(int camera_number, bool permitted)
        {
            // Numbers 0 to 31 set one camera, -1 sets every camera, and any other number is
            // ignored without error; each accepted change re-encodes the mask.
            if (camera_number < this._Camera.Length && camera_number > -1)
            {
                this._Camera[camera_number] = permitted;
                this.SetCameraString();
            }
            else
            {
                if (camera_number == -1)
                {
                    for (int i = 0; i < this._Camera.Length; i++)
                    {
                        this._Camera[i] = permitted;
                    }
                    this.SetCameraString();
                }
            }
        }
        public bool GetCameraPermission(int camera_number)
        {
            // Out-of-range numbers, including -1, read as not permitted.
            return (camera_number < this._Camera.Length && camera_number > -1) ? this._Camera[camera_number] : false;
        }
        // Profile string parsing utility functions
        private UserLevel ParseUserLevel(string profile_string)
        {
            // Null input, strings of seven characters or fewer, and any digit other than 0, 1 or 2
            // all yield Guest.
            UserLevel level = UserLevel.Guest;
            if (!string.IsNullOrEmpty(profile_string))
            {
                if (profile_string.Length > PROFILESTRING_INDEX_USERLEVEL)
                {
                    switch (profile_string.Substring(PROFILESTRING_INDEX_USERLEVEL, 1))
                    {
                        case "0":
                            level = UserLevel.Admin;
                            break;
                        case "1":
                            level = UserLevel.User;
                            break;
                        case "2":
                            level = UserLevel.Guest;
                            break;
                    }
                }
            }
            return level;
        }
        private void SetUserLevelString()
        {
            if (string.IsNullOrEmpty(this._ProfileString)) this._ProfileString = TEMPLATE_BASE_GUEST;
            switch (this._Level)
            {
                case UserLevel.Admin:
                    // Insert followed by Remove of the next character replaces only the digit at
                    // index 7, so "00010002FFFFFFFF" set to Admin becomes "00010000FFFFFFFF".
                    this._ProfileString = this._ProfileString.Insert(PROFILESTRING_INDEX_USERLEVEL, "0");
                    this._ProfileString = this._ProfileString.Remove(PROFILESTRING_INDEX_USERLEVEL + 1, 1);
                    this._Authority.SetUIVisibility(UserLevel.Admin);
                    break;
                case UserLevel.User:
                    this._ProfileString = this._ProfileString.Insert(PROFILESTRING_INDEX_USERLEVEL, "1");
                    this._ProfileString = this._ProfileString.Remove(PROFILESTRING_INDEX_USERLEVEL + 1, 1);
                    // User forces Settings and ShutDown off; Guest below also forces Backup,
                    // PTZControl and Search off, leaving Network and OS unchanged.
                    this._Authority.Settings = false;
                    this._Authority.ShutDown = false;
                    this._Authority.SetUIVisibility(UserLevel.User);
                    break;
                case UserLevel.Guest:
                    this._ProfileString = this._ProfileString.Insert(PROFILESTRING_INDEX_USERLEVEL, "2");
                    this._ProfileString = this._ProfileString.Remove(PROFILESTRING_INDEX_USERLEVEL + 1, 1);
                    this._Authority.Backup = false;
                    this._Authority.PTZControl = false;
                    this._Authority.Search = false;
                    this._Authority.Settings = false;
                    this._Authority.ShutDown = false;
                    this._Authority.SetUIVisibility(UserLevel.Guest);
                    break;
            }
        }
        private bool[] ParseCameras(string profile_string)
        {
            bool[] vals = new bool[32];

            if (!string.IsNullOrEmpty(profile_string))
            {
                // Only the text before the first comma is read.
                string[] tokens = profile_string.Split(new char[] { ',' });
                if (tokens[0].Length == 12)
                {
                    // If the incoming string is 12 letters long... Fill out the array with 'off' values
                    tokens[0] = tokens[0].Insert(8, "0000");
                }
                // Any first-token length other than 12 or 16 leaves every camera denied.
                if (tokens[0].Length == 16)
                {

                    string cameras_0_to_15 = tokens[0].Substring(12, 4);
                    string cameras_16_to_31 = tokens[0].Substring(8, 4);
                    // Each four-digit hex group becomes 16 binary digits; with cameras_16_to_31
                    // placed first, the last character of big_string is camera 0.
                    cameras_0_to_15 = Convert.ToString(Convert.ToInt32(cameras_0_to_15, 16), 2).PadLeft(16, '0');
                    cameras_16_to_31 = Convert.ToString(Convert.ToInt32(cameras_16_to_31, 16), 2).PadLeft(16, '0');
                    string big_string = cameras_16_to_31 + cameras_0_to_15;
                    // Walks big_string from its end, so a mask ending in "0005" (binary ...0101)
                    // gives camera 0 and camera 2 true and camera 1 false.
                    for
                    (
                        int i = 0, j = big_string.Length - 1;
                        j >= 0;
                        j--
                    )
                    {
                        vals[i] = (big_string.Substring(j, 1) == "1" ? true : false);
                        i++;
                    }
                }
            }
            return vals;
        }
        private void SetCameraString()
        {
            string big_string = string.Empty;
            // Builds 32 binary digits with camera 31 first, so camera 0 is the lowest bit; cameras
            // 0 and 3 alone give 1001, hex "9", padded to "00000009".
            for (int i = this._Camera.Length - 1; i >= 0; i--)
            {
                big_string += this._Camera[i] ? "1" : "0";
            }
            // With camera 31 set the value is negative as an int, yet its hex form is still eight
            // digits in two's complement; digits come out in lower case.
            big_string = Convert.ToString(Convert.ToInt32(big_string, 2), 16);
            big_string = big_string.PadLeft(8, '0');

            // Keeps the first eight characters, the authority part and the level digit, and
            // replaces everything after them, so the string must already hold at least eight
            // characters.
            this._ProfileString = this._ProfileString.Substring(0, 8) + big_string;
        }
    }
}
